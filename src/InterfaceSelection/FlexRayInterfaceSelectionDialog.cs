namespace torneTec.PlatformObjects.InterfaceSelection
{
    using System;
    using System.Windows.Forms;
    using Common;

    /// <summary>
    /// Form for selecting a calibration protocol controller
    /// </summary>
    /// <version version="1.0.6" date="08.07.2020">
    /// Adapted to .NET 4.7.2, no CodeMeter for XCP on FlexRay
    /// </version>
    public class FlexRayInterfaceSelectionDialog : Form
    {
        /// <summary>
        /// Container for the components of this form
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The OKButton of this form
        /// </summary>
        private Button m_OKButton;
        /// <summary>
        /// The CancelButton of this form
        /// </summary>
        private Button m_CancelButton;
        /// <summary>
        /// The user control for selecting the FlexRay interface
        /// </summary>
        private FlexRayInterfaceSelectionControl m_InterfaceSelectionControl;

        /// <summary>
        /// Create a new instance of FlexRayInterfaceSelectionDialog
        /// </summary>
        /// <param name="interfaceSelection">Hardware Management object</param>
        public FlexRayInterfaceSelectionDialog(PmFlexRayInterfaceSelection interfaceSelection)
        {
            InitializeComponent();

            // The localized texts must be set after InitializeComponent, which assigns the
            // designer's default texts.
            this.Text = InterfaceSelectionResource.FlexRayInterfaceSelectionDialog_Caption;
            m_OKButton.Text = InterfaceSelectionResource.FlexRayInterfaceSelectionDialog_OKButtonText;
            m_CancelButton.Text = InterfaceSelectionResource.FlexRayInterfaceSelectionDialog_CancelButtonText;

            // The tree is built from the passed selection object. The dialog itself keeps no
            // reference to it.
            m_InterfaceSelectionControl.BuildTree(interfaceSelection);
        }

        /// <summary>
        /// Ok button is clicked
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // If the selection cannot be written, the dialog stays open and DialogResult is left
            // unchanged.
            if (m_InterfaceSelectionControl.WriteSelection() == true)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Cancel button is clicked
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Called when help is requested for this form. Passes the help id
        /// of this dialog to the base class.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            HelpEventArgs newEvent = null;

            // A plain help request is replaced by one carrying this dialog's help id. Requests
            // that already carry an id are passed on unchanged.
            if (hevent is HelpIdEventArgs == false)
            {
                newEvent = new HelpIdEventArgs(hevent.MousePos, 7137);
            }
            else
            {
                newEvent = hevent;
            }
            // The incoming event is marked handled because the base class receives a different
            // event object.
            hevent.Handled = true;

            base.OnHelpRequested(newEvent);
        }

        /// <summary>
        /// Dispose any allocated resources of the dialog
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create the contents of the dialog
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_InterfaceSelectionControl = new FlexRayInterfaceSelectionControl();
            this.SuspendLayout();
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CancelButton.Location = new System.Drawing.Point(278, 312);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 0;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // m_OKButton
            // 
            this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OKButton.Location = new System.Drawing.Point(197, 312);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 1;
            this.m_OKButton.Text = "OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // m_InterfaceSelectionControl
            // 
            this.m_InterfaceSelectionControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_InterfaceSelectionControl.Location = new System.Drawing.Point(12, 12);
            this.m_InterfaceSelectionControl.Name = "m_InterfaceSelectionControl";
            this.m_InterfaceSelectionControl.Size = new System.Drawing.Size(341, 294);
            this.m_InterfaceSelectionControl.TabIndex = 2;
            // 
            // FlexRayInterfaceSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(365, 347);
            this.Controls.Add(this.m_InterfaceSelectionControl);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(373, 373);
            this.Name = "FlexRayInterfaceSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Interface Selection";
            this.ResumeLayout(false);

        }
    }
}
