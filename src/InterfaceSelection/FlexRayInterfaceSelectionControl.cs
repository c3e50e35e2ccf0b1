namespace torneTec.PlatformObjects.InterfaceSelection
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the vendors, interfaces and controllers of a FlexRay interface selection as a tree,
    /// with a check box for automatic assignment, and writes the choice back.
    /// </summary>
    public class FlexRayInterfaceSelectionControl : UserControl
    {
        /// <summary>
        /// The tree of vendors, interfaces and controllers
        /// </summary>
        private TreeView m_Tree;
        /// <summary>
        /// The Automatic Assignment check box
        /// </summary>
        private CheckBox m_AutomaticAssignmentCheckBox;
        /// <summary>
        /// The selection shown by the tree
        /// </summary>
        private PmFlexRayInterfaceSelection m_Selection;

        /// <summary>
        /// Create a new instance of FlexRayInterfaceSelectionControl
        /// </summary>
        public FlexRayInterfaceSelectionControl()
        {
            InitializeComponent();
            m_AutomaticAssignmentCheckBox.Text = InterfaceSelectionResource.FlexRayInterfaceSelectionControl_AutomaticAssignmentCheckBoxText;
        }

        /// <summary>
        /// Fills the tree from the hardware found now and marks the current selection.
        /// </summary>
        internal void BuildTree(PmFlexRayInterfaceSelection selection)
        {
            m_Selection = selection;
            selection.UpdateCollections();
            PmFlexRayController selectedController = ((PmFlexRaySelectedController)selection.SelectedController).Controller;

            m_Tree.BeginUpdate();
            m_Tree.Nodes.Clear();
            foreach (PmFlexRayInterfaceVendor vendor in (PmFlexRayInterfaceVendors)selection.Vendors)
            {
                TreeNode vendorNode = m_Tree.Nodes.Add(vendor.ToString());
                foreach (PmFlexRayInterface flexRayInterface in vendor.AvailableInterfaces)
                {
                    TreeNode interfaceNode = vendorNode.Nodes.Add(flexRayInterface.ToString());
                    foreach (PmFlexRayController controller in (PmFlexRayControllers)flexRayInterface.Controllers)
                    {
                        TreeNode controllerNode = interfaceNode.Nodes.Add(controller.ToString());
                        controllerNode.Tag = controller;
                        if (controller.Equals(selectedController))
                        {
                            m_Tree.SelectedNode = controllerNode;
                        }
                    }
                }
            }
            m_Tree.ExpandAll();
            m_Tree.EndUpdate();

            m_AutomaticAssignmentCheckBox.Checked = selection.AutomaticAssignment;
            m_Tree.Enabled = !m_AutomaticAssignmentCheckBox.Checked;
        }

        /// <summary>
        /// Applies the chosen controller or automatic assignment.
        /// </summary>
        /// <returns>false when nothing can be written</returns>
        internal bool WriteSelection()
        {
            if (m_Selection == null)
            {
                return false;
            }
            try
            {
                if (m_AutomaticAssignmentCheckBox.Checked)
                {
                    m_Selection.AutomaticAssignment = true;
                    return true;
                }
                PmFlexRayController controller = m_Tree.SelectedNode == null ? null : m_Tree.SelectedNode.Tag as PmFlexRayController;
                if (controller == null)
                {
                    return false;
                }
                controller.Select();
                return true;
            }
            catch (InvalidOperationException)
            {
                // The platform is not disconnected.
                return false;
            }
        }

        /// <summary>
        /// The tree is only used while automatic assignment is off.
        /// </summary>
        private void AutomaticAssignmentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_Tree.Enabled = !m_AutomaticAssignmentCheckBox.Checked;
        }

        /// <summary>
        /// Create the contents of the control
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Tree = new System.Windows.Forms.TreeView();
            this.m_AutomaticAssignmentCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_Tree
            // 
            this.m_Tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Tree.HideSelection = false;
            this.m_Tree.Name = "m_Tree";
            this.m_Tree.TabIndex = 1;
            // 
            // m_AutomaticAssignmentCheckBox
            // 
            this.m_AutomaticAssignmentCheckBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_AutomaticAssignmentCheckBox.Name = "m_AutomaticAssignmentCheckBox";
            this.m_AutomaticAssignmentCheckBox.TabIndex = 0;
            this.m_AutomaticAssignmentCheckBox.Text = "Automatic Assignment";
            this.m_AutomaticAssignmentCheckBox.CheckedChanged += new System.EventHandler(this.AutomaticAssignmentCheckBox_CheckedChanged);
            // 
            // FlexRayInterfaceSelectionControl
            // 
            this.Controls.Add(this.m_Tree);
            this.Controls.Add(this.m_AutomaticAssignmentCheckBox);
            this.Name = "FlexRayInterfaceSelectionControl";
            this.Size = new System.Drawing.Size(341, 294);
            this.ResumeLayout(false);
        }
    }
}
