// Stand-in for the Composite UI Application Block's workspaces and Windows Forms shell application
// (no registry serves them): a deck workspace and the start sequence that loads the modules named in
// ProfileCatalog.xml.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    public interface ISmartPartInfo
    {
        string Title { get; set; }
    }

    public interface IWorkspace
    {
        void Show(object smartPart);

        void Show(object smartPart, ISmartPartInfo smartPartInfo);
    }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
    using Microsoft.Practices.CompositeUI.SmartParts;

    /// <summary>Shows the last smart part given to it, docked to fill.</summary>
    public class DeckWorkspace : Control, IWorkspace
    {
        public void Show(object smartPart)
        {
            Control control = (Control)smartPart;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            control.BringToFront();
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Show(smartPart);
        }
    }

    public abstract class FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        public TWorkItem RootWorkItem { get; private set; }

        public TShell Shell { get; private set; }

        public void Run()
        {
            RootWorkItem = new TWorkItem();
            Shell = RootWorkItem.Items.AddNew<TShell>();
            AfterShellCreated();
            LoadModules();
            Start();
        }

        protected virtual void AfterShellCreated()
        {
        }

        protected virtual void Start()
        {
            Application.Run(Shell);
        }

        private void LoadModules()
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            XDocument catalog = XDocument.Load(Path.Combine(directory, "ProfileCatalog.xml"));
            // Modules load in catalog order and only Load is called; the dependencies and roles
            // that the Composite UI Application Block's catalog honours are ignored here.
            foreach (XElement module in catalog.Descendants("ModuleInfo"))
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(directory, (string)module.Attribute("AssemblyFile")));
                foreach (Type type in assembly.GetTypes())
                {
                    if (typeof(ModuleInit).IsAssignableFrom(type) && !type.IsAbstract)
                        ((ModuleInit)RootWorkItem.Items.AddNew(type)).Load();
                }
            }
        }
    }
}
