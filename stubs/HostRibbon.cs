// Stand-in for the CAD host's ribbon (Autodesk.Windows and Autodesk.AutoCAD.Ribbon) and its
// selection type (Autodesk.AutoCAD.Windows.Data): plain tabs, panels and items. A tab raises
// Activated/Deactivated when it becomes (in)active, and an item's OnInitialized is called when it
// joins a panel. WPF-typed members keep their values in object or int fields, so that these
// classes load where WPF is absent.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Windows
{
    public enum RibbonItemSize { Standard, Large }

    public class RibbonControl
    {
        private object m_resources;

        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public System.Windows.ResourceDictionary Resources
        {
            get { return (System.Windows.ResourceDictionary)(m_resources ?? (m_resources = new System.Windows.ResourceDictionary())); }
        }

        public RibbonTab FindTab(string id) { return Tabs.FirstOrDefault(t => t.Id == id); }
    }

    public class RibbonTab
    {
        private bool m_isActive;

        public string Id { get; set; }
        public bool IsPanelEnabled { get; set; } = true;
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
        public event EventHandler Activated;
        public event EventHandler Deactivated;

        public bool IsActive
        {
            get { return m_isActive; }
            set
            {
                if (m_isActive == value) return;
                m_isActive = value;
                (value ? Activated : Deactivated)?.Invoke(this, EventArgs.Empty);
            }
        }

        public RibbonPanel FindPanel(string id) { return Panels.FirstOrDefault(p => p.Id == id); }

        public RibbonItem FindItem(string id)
        {
            return Panels.SelectMany(p => p.Items).FirstOrDefault(i => i.Id == id);
        }
    }

    public class RibbonPanel
    {
        public string Id { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    /// <summary>Calls OnInitialized on each item that joins the panel, as the ribbon does.</summary>
    public class RibbonItemCollection : Collection<RibbonItem>
    {
        protected override void InsertItem(int index, RibbonItem item)
        {
            base.InsertItem(index, item);
            item.Initialize();
        }
    }

    public class RibbonItem
    {
        private object m_image;
        private object m_largeImage;

        public string Id { get; set; }
        public string Text { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public bool IsEnabled { get; set; } = true;
        public RibbonItemSize Size { get; set; }
        public Uri HelpSource { get; set; }
        public object HelpTopic { get; set; }

        public System.Windows.Media.ImageSource Image
        {
            get { return (System.Windows.Media.ImageSource)m_image; }
            set { m_image = value; }
        }

        public System.Windows.Media.ImageSource LargeImage
        {
            get { return (System.Windows.Media.ImageSource)m_largeImage; }
            set { m_largeImage = value; }
        }

        internal void Initialize() { OnInitialized(this, EventArgs.Empty); }
        protected virtual void OnInitialized(object sender, EventArgs e) { }
        protected virtual void OnUninitialized(object sender, EventArgs e) { }
    }

    public class RibbonCommandItem : RibbonItem
    {
        private bool m_isChecked;

        public bool IsActive { get; set; }
        public bool IsCheckable { get; set; }
        public ICommand CommandHandler { get; set; }

        public bool IsChecked
        {
            get { return m_isChecked; }
            set
            {
                if (m_isChecked == value) return;
                m_isChecked = value;
                OnCheckStateChanged();
            }
        }

        protected virtual void OnCheckStateChanged() { }
    }
}

namespace Autodesk.AutoCAD.Ribbon
{
    using Autodesk.Windows;

    public class RibbonCommandButton : RibbonCommandItem
    {
        private int m_orientation;

        public System.Windows.Controls.Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)m_orientation; }
            set { m_orientation = (int)value; }
        }
    }

    public class RibbonPaletteSet
    {
        public RibbonControl RibbonControl { get; } = new RibbonControl();
    }

    public static class RibbonServices
    {
        public static RibbonPaletteSet RibbonPaletteSet { get; } = new RibbonPaletteSet();
    }
}

namespace Autodesk.AutoCAD.Windows.Data
{
    public class SelectedObject
    {
        public SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class Selection
    {
        private readonly List<SelectedObject> m_objects;
        public Selection(params ObjectId[] ids) { m_objects = ids.Select(id => new SelectedObject(id)).ToList(); }
        public int Count { get { return m_objects.Count; } }
        public SelectedObject this[int index] { get { return m_objects[index]; } }
    }
}
