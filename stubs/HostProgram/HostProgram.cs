// Stand-in for the host program: creates the XCP on FlexRay platform as the host's platform
// management does, shows it in a property grid and runs the Discovery pages of the Project Setup
// Wizard. Nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common.Wizard;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.XCP;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.HostProgram
{
    public static class Program
    {
        public const string PlatformTypeName = "torneTec.PlatformObjects.XcpOnFlexRayPlatform, torneTec.Platform.XcpOnFlexRayDeviceExtension";

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            TypeDescriptor.AddProvider(new GridListProvider(TypeDescriptor.GetProvider(typeof(object))), typeof(object));
            DeviceExtensionBase.HelpRequested += (platform, helpId) => MessageBox.Show("Help topic " + helpId, "Help");
            if (Type.GetType("Mono.Runtime") != null)
            {
                Application.AddMessageFilter(new HelpToParentFilter());
            }
            Application.Run(new HostForm());
        }

        /// <summary>Creates the platform from its registered type name, as the host loads a plug-in.</summary>
        public static XcpBasePlatform CreatePlatform()
        {
            return (XcpBasePlatform)Activator.CreateInstance(Type.GetType(PlatformTypeName, true));
        }
    }

    /// <summary>
    /// Windows hands a help request (F1) that the focused control leaves unhandled on to its
    /// parents; Mono's WinForms gives it to the focused control only. This hands it on the same way.
    /// </summary>
    public class HelpToParentFilter : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private static readonly MethodInfo s_OnHelpRequested = typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance);

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_KEYDOWN || (Keys)m.WParam.ToInt32() != Keys.F1)
            {
                return false;
            }
            Control focused = Control.FromHandle(m.HWnd);
            if (focused == null)
            {
                return false;
            }
            // Mono has already given the request to the focused control itself.
            HelpEventArgs e = new HelpEventArgs(Control.MousePosition);
            for (Control parent = focused.Parent; parent != null && !e.Handled; parent = parent.Parent)
            {
                s_OnHelpRequested.Invoke(parent, new object[] { e });
            }
            return true;
        }
    }

    /// <summary>The main window: the platform's property grid and the wizard button.</summary>
    public class HostForm : Form
    {
        private readonly XcpBasePlatform m_Platform;

        public HostForm()
        {
            Text = "Platform Management";
            ClientSize = new Size(640, 720);
            // Created after the first control, so its automation calls are marshalled to this thread.
            m_Platform = Program.CreatePlatform();
            PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = m_Platform };
            Button wizardButton = new Button { Text = "Project Setup Wizard...", Dock = DockStyle.Bottom, Height = 32 };
            wizardButton.Click += delegate
            {
                object[] pages = m_Platform.ProvideWizardPages(WizardPurpose.Discovery, 0);
                using (WizardForm wizard = new WizardForm(pages))
                {
                    wizard.ShowDialog(this);
                }
                grid.Refresh();
            };
            Controls.Add(grid);
            Controls.Add(wizardButton);
            Shown += delegate { grid.ExpandAllGridItems(); };
        }
    }

    /// <summary>Shows the wizard pages in turn.</summary>
    public class WizardForm : Form
    {
        private readonly object[] m_Pages;
        private readonly Panel m_PagePanel = new Panel { Dock = DockStyle.Fill };
        private readonly Button m_NextButton = new Button { Text = "Next >", Dock = DockStyle.Right };
        private int m_PageIndex = -1;

        public WizardForm(object[] pages)
        {
            m_Pages = pages;
            Text = "Project Setup Wizard";
            ClientSize = new Size(480, 420);
            Button cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Right };
            cancelButton.Click += delegate { Finish(false); };
            m_NextButton.Click += delegate { Next(); };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(m_NextButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(m_PagePanel);
            Controls.Add(buttons);
            ShowPage(0);
        }

        /// <summary>The page shown now.</summary>
        public object CurrentPage
        {
            get { return m_Pages[m_PageIndex]; }
        }

        /// <summary>Moves on when the page allows it; finishes after the last page.</summary>
        public void Next()
        {
            IWizardInhibitNextPage inhibit = CurrentPage as IWizardInhibitNextPage;
            if (inhibit != null && !inhibit.IsSwitchToNextPageAllowed)
            {
                return;
            }
            IWizardPane pane = CurrentPage as IWizardPane;
            if (pane != null)
            {
                pane.PaneLeft();
            }
            if (m_PageIndex + 1 < m_Pages.Length)
            {
                ShowPage(m_PageIndex + 1);
            }
            else
            {
                Finish(true);
            }
        }

        private void ShowPage(int index)
        {
            m_PageIndex = index;
            m_PagePanel.Controls.Clear();
            Control control = CurrentPage as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                m_PagePanel.Controls.Add(control);
            }
            Text = "Project Setup Wizard - " + CurrentPage;
            m_NextButton.Text = index + 1 < m_Pages.Length ? "Next >" : "Finish";
            IWizardPane pane = CurrentPage as IWizardPane;
            if (pane != null)
            {
                pane.PaneEntered();
            }
        }

        private void Finish(bool finished)
        {
            foreach (object page in m_Pages)
            {
                IWizardPane pane = page as IWizardPane;
                if (pane != null && finished)
                {
                    pane.WizardFinished();
                }
                else if (pane != null)
                {
                    pane.WizardCanceled();
                }
            }
            DialogResult = finished ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }
    }

    /// <summary>
    /// Lets the grid show the items of a list that implements the host's IPropertyGridBaseList, each
    /// as an expandable row, as the host's own grid does.
    /// </summary>
    public class GridListProvider : TypeDescriptionProvider
    {
        public GridListProvider(TypeDescriptionProvider parent)
            : base(parent)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor descriptor = base.GetTypeDescriptor(objectType, instance);
            IEnumerable list = instance as IEnumerable;
            return list != null && instance is IPropertyGridBaseList ? new ListDescriptor(descriptor, list) : descriptor;
        }

        private class ListDescriptor : CustomTypeDescriptor
        {
            private readonly IEnumerable m_List;

            public ListDescriptor(ICustomTypeDescriptor parent, IEnumerable list)
                : base(parent)
            {
                m_List = list;
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
                int index = 0;
                foreach (object item in m_List)
                {
                    properties.Add(new ItemDescriptor(index++, item));
                }
                return new PropertyDescriptorCollection(properties.ToArray());
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }
        }

        private class ItemDescriptor : PropertyDescriptor
        {
            private readonly object m_Item;

            public ItemDescriptor(int index, object item)
                : base(ItemName(index, item), new Attribute[] { new TypeConverterAttribute(typeof(ExpandableObjectConverter)) })
            {
                m_Item = item;
            }

            private static string ItemName(int index, object item)
            {
                string text = item.ToString().Trim();
                return text.Length > 0 ? text : "[" + index + "]";
            }

            public override Type ComponentType { get { return typeof(IEnumerable); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return m_Item.GetType(); } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return m_Item; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
