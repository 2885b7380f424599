// Stand-in for the CAD host's application API (Autodesk.AutoCAD.ApplicationServices and
// Autodesk.AutoCAD.EditorInput): documents kept in memory, system variables with their change
// event, the strings sent to the command line kept so that a run can read them, regens counted.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        private static readonly Dictionary<string, object> s_systemVariables = new Dictionary<string, object>
        {
            { "*QAFLAGS", (short)0 },
            { "CVPORT", (short)1 },
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Version Version { get; set; } = new Version(19, 0);
        public static event SystemVariableChangedEventHandler SystemVariableChanged;

        public static object GetSystemVariable(string name) { return s_systemVariables[name.ToUpperInvariant()]; }

        public static void SetSystemVariable(string name, object value)
        {
            s_systemVariables[name.ToUpperInvariant()] = value;
            SystemVariableChanged?.Invoke(null, new SystemVariableChangedEventArgs(name.ToUpperInvariant()));
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get { return Core.Application.DocumentManager; } }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; }
    }

    public class Document : Autodesk.AutoCAD.Runtime.DisposableWrapper
    {
        public Database Database { get; } = new Database();
        public Editor Editor { get; } = new Editor();
        public List<string> SentStrings { get; } = new List<string>();
        /// <summary>
        /// Never raised here; AutoCAD raises it when each command ends.
        /// </summary>
        public event CommandEventHandler CommandEnded;

        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            // Only records the string; AutoCAD queues it to run as command input.
            SentStrings.Add(command);
        }

        /// <summary>
        /// Takes no lock; AutoCAD locks the document until the returned lock is disposed.
        /// </summary>
        public DocumentLock LockDocument() { return new DocumentLock(); }
    }

    public class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string globalCommandName) { GlobalCommandName = globalCommandName; }
        public string GlobalCommandName { get; }
    }

    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);

    public class SystemVariableChangedEventArgs : EventArgs
    {
        public SystemVariableChangedEventArgs(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        public int RegenCount { get; private set; }
        /// <summary>
        /// Only counts; AutoCAD regenerates the drawing.
        /// </summary>
        public void Regen() { RegenCount++; }
        public void UpdateScreen() { }
    }
}
