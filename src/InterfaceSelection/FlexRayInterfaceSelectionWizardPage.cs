using torneTec.Common.HelpAccess;
using torneTec.Common.Wizard;
using torneTec.PlatformObjects.InterfaceSelection;
using System;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.PlatformObjects.InterfaceSelection
{
    /// <summary>
    /// Can be used to create a PlatformWizard page for the interface selection.
    /// </summary>
    internal class FlexRayInterfaceSelectionWizardPage : torneTec.PlatformObjects.InterfaceSelection.FlexRayInterfaceSelectionControl, IWizardInhibitNextPage, IWizardPane, IHelpIDSupporter
    {
        private PmFlexRayInterfaceSelection m_FlexRayInterfaceSelection;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlexRayInterfaceSelectionWizardPage"/> class.
        /// </summary>
        /// <param name="FlexRayInterfaceSelection">The FlexRay interface selection.</param>
        public FlexRayInterfaceSelectionWizardPage(PmFlexRayInterfaceSelection FlexRayInterfaceSelection)
        {
            m_FlexRayInterfaceSelection = FlexRayInterfaceSelection;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return torneTec.PlatformObjects.Properties.Resources.IDS_DISPLAY_NAME_FLEXRAY_INTERFACE_SELECTION;
        }

        /// <summary>
        /// Inhibits next navigation if reset value returns true.
        /// </summary>
        /// <value>
        ///     <c>true</c> if [' next page allowed' is to be inhibited]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSwitchToNextPageAllowed
        {
            // Leaving the page writes the current selection; navigation is blocked when
            // WriteSelection returns false, so the getter has side effects and runs on each query.
            get { return WriteSelection(); }
        }

        /// <summary>
        /// The method is called if the navigation to this page is being entered.
        /// </summary>
        public void PaneEntered()
        {
            // The tree is rebuilt on every entry, so it reflects changes made since the page was
            // last shown.
            BuildTree(m_FlexRayInterfaceSelection);
        }

        /// <summary>
        /// The method is called if this page is being left.
        /// </summary>
        public void PaneLeft()
        {
        }

        /// <summary>
        /// The method is called if the wizard is canceled.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method is a callback of an interface.")]
        public void WizardCanceled()
        {
        }

        /// <summary>
        /// The method is called if the wizard is finished.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method is a callback of an interface.")]
        public void WizardFinished()
        {
        }

        /// <summary>
        /// Gets the help ID of the current panel.
        /// </summary>
        /// <value>The help ID.</value>
        public int HelpID
        {
            // Fixed help topic id for this page, used through IHelpIDSupporter.
            get { return 11177; }
        }
    }
}
