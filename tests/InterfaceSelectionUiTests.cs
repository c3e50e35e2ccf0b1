/*
 * Drives the platform's FlexRay controller selection through the property-grid type editor, which
 * opens a modal dialog, and through the discovery wizard's first page. EditValue blocks until the
 * dialog closes, so WhenDialogShows must be called first. It hooks Application.Idle, and the
 * dialog's own message loop then runs a script against the visible dialog. Find, Select and All
 * search control and tree-node hierarchies to reach the tree and a node by its exact text. Click
 * presses a button among the form's direct children. GridContext hands the editor only the edited
 * platform as the context instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common.Wizard;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.InterfaceSelection;
using Xunit;

namespace XcpOnFlexRay.Tests
{
    public class InterfaceSelectionUiTests
    {
        /// <summary>
        /// Select matches node text exactly with Single, so each of these strings must appear
        /// exactly once in the tree.
        /// </summary>
        private const string KestrelController2 = "Kestrel Bus Tools, KFR-2 (S/N: K-1001), Controller 2";
        private const string NorraController = "Norra Automotive, FlexLink USB (S/N: N-77), Controller 1";

        /// <summary>
        /// The first editor run ends with OK and must store the chosen controller. The second ends
        /// with Cancel and must keep the choice made by the first run.
        /// </summary>
        [Fact]
        public void GridEditorOpensTheDialogWhereOkWritesCancelLeavesAndHelpCarriesItsId()
        {
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();
            FlexRayInterfaceSelectionTypeEditor editor = new FlexRayInterfaceSelectionTypeEditor();
            // The host program's grid hands the edited platform itself.
            GridContext context = new GridContext(platform);
            List<int> helpIds = new List<int>();
            Action<DeviceExtensionBase, int> onHelp = (sender, helpId) => helpIds.Add(helpId);
            // HelpRequested is static, so the handler is removed in finally to keep it from
            // recording requests in later tests.
            DeviceExtensionBase.HelpRequested += onHelp;
            try
            {
                // Registered before EditValue, because EditValue does not return until the modal
                // dialog is closed by this script.
                WhenDialogShows(dialog =>
                {
                    // OnHelpRequested is protected, so reflection raises the help request as a key
                    // press would, with an empty mouse position.
                    typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(dialog, new object[] { new HelpEventArgs(Point.Empty) });
                    Select(Find<TreeView>(dialog), NorraController);
                    Click(dialog, "OK");
                });
                editor.EditValue(context, null, platform.InterfaceSelectionForPropertyGrid);

                // Exactly one help request must arrive, and it must carry the id 7137.
                Assert.Equal(new[] { 7137 }, helpIds);
                Assert.Equal(NorraController, platform.InterfaceSelectionForPropertyGrid.ToString());

                WhenDialogShows(dialog =>
                {
                    Select(Find<TreeView>(dialog), KestrelController2);
                    Click(dialog, "Cancel");
                });
                editor.EditValue(context, null, platform.InterfaceSelectionForPropertyGrid);

                // Cancel must not write the Controller 2 selection made in the dialog.
                Assert.Equal(NorraController, platform.InterfaceSelectionForPropertyGrid.ToString());
            }
            finally
            {
                DeviceExtensionBase.HelpRequested -= onHelp;
            }
        }

        /// <summary>
        /// Selecting a controller on the page writes it to the platform at once and allows Next.
        /// Selecting a top-level node refuses Next. After Connect, a new selection is refused and
        /// the stored one stays.
        /// </summary>
        [Fact]
        public void WizardPageShowsTheSelectionOnEntryAndNextWritesTheChoiceOrIsRefused()
        {
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();
            // Index 0 is the interface selection page, which discovery puts before the base pages.
            object page = platform.ProvideWizardPages(WizardPurpose.Discovery, 0)[0];
            IWizardInhibitNextPage next = (IWizardInhibitNextPage)page;

            ((IWizardPane)page).PaneEntered();
            TreeView tree = Find<TreeView>((Control)page);
            Assert.Equal("Kestrel Bus Tools, KFR-2 (S/N: K-1001), Controller 1", tree.SelectedNode.Text);

            Select(tree, KestrelController2);
            Assert.True(next.IsSwitchToNextPageAllowed);
            Assert.Equal(KestrelController2, platform.InterfaceSelectionForPropertyGrid.ToString());

            // A top-level node is not a controller, so Next is refused.
            tree.SelectedNode = tree.Nodes[0];
            Assert.False(next.IsSwitchToNextPageAllowed);

            // While connected, the page must neither accept the Norra choice nor change the
            // platform's selection.
            platform.Connect();
            Select(tree, NorraController);
            Assert.False(next.IsSwitchToNextPageAllowed);
            Assert.Equal(KestrelController2, platform.InterfaceSelectionForPropertyGrid.ToString());
        }

        private static void WhenDialogShows(Action<Form> act)
        {
            WhenDialogShows<FlexRayInterfaceSelectionDialog>(act);
        }

        /// <summary>
        /// The handler is declared as null first so the delegate can refer to itself to
        /// unsubscribe. Idle passes that find no visible TDialog are ignored, so the script waits
        /// until the dialog is actually shown.
        /// </summary>
        internal static void WhenDialogShows<TDialog>(Action<Form> act) where TDialog : Form
        {
            EventHandler handler = null;
            handler = delegate
            {
                Form dialog = Application.OpenForms.OfType<TDialog>().FirstOrDefault(form => form.Visible);
                if (dialog != null)
                {
                    // Unsubscribes before the script runs, so idle events pumped while the script
                    // works cannot start it a second time.
                    Application.Idle -= handler;
                    act(dialog);
                }
            };
            Application.Idle += handler;
        }

        /// <summary>
        /// Depth-first and pre-order. Each child is tested before its own children are searched,
        /// and null comes back when no control of type T exists.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                T found = control as T ?? Find<T>(control);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void Select(TreeView tree, string text)
        {
            // Single throws when no node, or more than one node, has the text. Setting
            // SelectedNode raises the tree's selection events, and the page or dialog reacts to
            // those.
            tree.SelectedNode = All(tree.Nodes).Single(node => node.Text == text);
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            // Flattens the tree recursively, with every node followed by all of its descendants.
            return nodes.Cast<TreeNode>().SelectMany(node => new[] { node }.Concat(All(node.Nodes)));
        }

        private static void Click(Form dialog, string buttonText)
        {
            // Only the form's direct child controls are searched, so a button nested in a panel
            // would not be found.
            dialog.Controls.OfType<Button>().Single(button => button.Text == buttonText).PerformClick();
        }

        /// <summary>
        /// Instance is the edited platform. Every other member returns null or does nothing, and
        /// OnComponentChanging returns true so the change is allowed.
        /// </summary>
        private class GridContext : ITypeDescriptorContext
        {
            public GridContext(object instance)
            {
                Instance = instance;
            }

            public object Instance { get; private set; }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public object GetService(Type serviceType) { return null; }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
        }
    }
}
