using System;
using System.Windows;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Runtime;

[assembly: ExtensionApplication(typeof(AliasRibbonUI.AliasRibbonUIApplication))]

namespace AliasRibbonUI
{
    /// <summary>
    /// The plug-in's start: installs the events and overrules, gives the ribbon the templates of
    /// the custom ribbon items, and restores each panel's per-user settings, which Terminate saves.
    /// </summary>
    public class AliasRibbonUIApplication : IExtensionApplication
    {
        public void Initialize()
        {
            RibbonUIHelper.RegisterTabEnvent();

            ResourceDictionary templates = new ResourceDictionary();
            templates.Source = new Uri("/AliasRibbonUI;component/AliasRibbonUI/RibbonItemTemplates.xaml", UriKind.Relative);
            RibbonServices.RibbonPaletteSet.RibbonControl.Resources.MergedDictionaries.Add(templates);

            EditCanvasUIControls.m_UIPerData = Restore(EditCanvasUIControls.m_StrRegKey);
            CreateCanvasUIControls.m_UIPerData = Restore(CreateCanvasUIControls.m_StrRegKey);
        }

        public void Terminate()
        {
            Store(EditCanvasUIControls.m_StrRegKey, EditCanvasUIControls.m_UIPerData);
            Store(CreateCanvasUIControls.m_StrRegKey, CreateCanvasUIControls.m_UIPerData);
        }

        private static UIPerData Restore(string key)
        {
            DataPersistence persistence = new DataPersistence();
            persistence.Key = key;
            return persistence.Restore() as UIPerData;
        }

        /// <summary>
        /// A panel that was never shown has no settings, and keeps the ones saved before.
        /// </summary>
        private static void Store(string key, UIPerData data)
        {
            if (null != data)
            {
                DataPersistence persistence = new DataPersistence();
                persistence.Key = key;
                persistence.Store(data);
            }
        }
    }
}
