namespace torneTec.PlatformObjects.InterfaceSelection
{
    using torneTec.Common.Automation;
    using torneTec.PlatformManagement.Automation;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interface object for access of interface selection functionality
    /// </summary>
    /// <version version="1.0.6" date="08.07.2020">
    /// Adapted to .NET 4.7.2, no CodeMeter for XCP on FlexRay
    /// </version>
    [ComDefaultInterface(typeof(IPmFlexRayInterfaceSelection))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class PmFlexRayInterfaceSelection : DeviceCallHelper, IPmFlexRayInterfaceSelection
    {
        /// <summary>
        /// Reference to the device object.
        /// </summary>
        DeviceExtensionBase m_BasePlatform;
        /// <summary>
        /// The collection holding all vendors currently known by torneTec Platform Management
        /// </summary>
        PmFlexRayInterfaceVendors m_Vendors;
        /// <summary>
        /// The collection holding all controllers currently known by torneTec Platform Management
        /// </summary>
        PmFlexRayControllers m_Controllers;
        /// <summary>
        /// The collection holding the interface, that is actually selected
        /// </summary>
        PmFlexRaySelectedController m_SelectedController;
        /// <summary>
        /// Invoker for calls from scripting engines
        /// </summary>
        torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        /// <summary>
        /// Constructor of PmFlexRayInterfaceSelection. 
        /// </summary>
        /// <param name="basePlatform">Reference to the device object.</param>
        public PmFlexRayInterfaceSelection(DeviceExtensionBase basePlatform)
            : base(basePlatform)
        {
            // The vendor and controller collections are created empty here and filled by
            // UpdateCollections below. Every later lookup works on these same instances.
            m_BasePlatform = basePlatform;
            m_Vendors = new PmFlexRayInterfaceVendors(basePlatform);
            m_Controllers = new PmFlexRayControllers(basePlatform, null);
            m_SelectedController = new PmFlexRaySelectedController(basePlatform);

            // Filling the collections during construction means Vendors and AvailableControllers
            // hold the hardware found at creation time without a separate refresh call.
            UpdateCollections();
        }

        /// <summary>
        /// Updates the collection with all vendors, that are known by torneTec Platform Management. Also updates the collection with all controllers.
        /// Done by calling UpdateVendorCollection and UpdateControllerCollection. 
        /// </summary>
        public void UpdateCollections()
        {
            // Vendors must be refreshed first, because UpdateControllerCollection only walks the
            // interfaces and controllers already held by m_Vendors.
            UpdateVendorCollection();
            UpdateControllerCollection();
        }

        /// <summary>
        /// Updates the collection with all controllers, that are currently known by torneTecPlatformManagement
        /// </summary>
        private void UpdateControllerCollection()
        {
            // rebuild the Controller collection from the controllers of the vendor tree
            m_Controllers.Clear();
            foreach (PmFlexRayInterfaceVendor vendor in m_Vendors)
            {
                foreach (PmFlexRayInterface Interface in vendor.AvailableInterfaces)
                {
                    foreach (PmFlexRayController controller in Interface.Controllers)
                    {
                        // This flag is set when an equal controller is already in m_Controllers.
                        // Only controllers with no match are added, so repeated refreshes do not
                        // create duplicates.
                        bool controllerKnown = false;
                        // Equality is PmFlexRayController.Equals, which compares the controller
                        // info built from index, interface and vendor, not object references.
                        foreach (PmFlexRayController col_controller in m_Controllers)
                        {
                            if (col_controller.Equals(controller))
                            {
                                controllerKnown = true;
                            }
                        }
                        if (!controllerKnown)
                        {
                            m_Controllers.Add(controller);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the collection with all vendors, that are known by torneTec Platform Management. 
        /// </summary>
        private void UpdateVendorCollection()
        {
            List<string> hardwareVendorsList = null;
            List<FlexRayCtrInfo> HwControllers = null;

            // Both lists are filled by the base helper. Vendor names come from one list and the
            // per-controller hardware records from the other.
            GetHwInfo(out hardwareVendorsList, out HwControllers);

            // add available vendors to vendors collection
            foreach (string vendorName in hardwareVendorsList)
            {
                // Vendors are matched by name and only added, never removed here, so a vendor
                // stays known after its hardware is gone.
                if (m_Vendors.ItemInternal(vendorName) == null)
                {
                    m_Vendors.Add(new PmFlexRayInterfaceVendor(m_BasePlatform, vendorName));
                }
            }

            // update available controllers in the collections of all vendors
            foreach (FlexRayCtrInfo HwController in HwControllers)
            {
                // A hardware record whose vendor name is not in the collection is skipped.
                PmFlexRayInterfaceVendor HwVendor = m_Vendors.ItemInternal(HwController.VendorName);
                if (HwVendor != null)
                {
                    PmFlexRayInterfaces HwInterfaces = HwVendor.AvailableInterfaces;
                    IPmFlexRayInterface HwCurrentInterface = null;

                    // The serial-number lookup is only done on a non-empty collection. Otherwise
                    // HwCurrentInterface stays null and a new interface is created.
                    if (HwInterfaces.Count > 0)
                    {
                        HwCurrentInterface = HwInterfaces.Item(HwController.InterfaceSerialNumber);
                    }

                    if (HwCurrentInterface == null)
                    {
                        // The interface is created from the controller record itself.
                        // SelectedController relies on an interface built this way exposing that
                        // controller as Item(0).
                        PmFlexRayInterface CIPInterface = new PmFlexRayInterface(m_BasePlatform, HwController, HwVendor);
                        HwInterfaces.Add(CIPInterface);
                    }
                    else
                    {
                        PmFlexRayInterface CIPInterface = (PmFlexRayInterface)HwCurrentInterface;
                        PmFlexRayControllers HwControllers_loc = (PmFlexRayControllers)CIPInterface.Controllers;
                        // Controllers are identified by index within their interface, so a second
                        // record with the same index on the same interface adds nothing.
                        IPmFlexRayController HwCurrentController = HwControllers_loc.ItemByControllerIndex(HwController.CtrIndex);

                        if (HwCurrentController == null)
                        {
                            PmFlexRayController HwCurController = new PmFlexRayController(m_BasePlatform, HwController.CtrIndex, CIPInterface);
                            HwControllers_loc.Add(HwCurController);
                        }
                    }
                }
            }

            // remove interfaces without controllers from the collections of all vendors
            foreach (PmFlexRayInterfaceVendor vendor in m_Vendors)
            {
                // Removals are gathered first and applied after the loops, so no collection is
                // changed while it is being enumerated.
                List<PmFlexRayInterface> removableInterfaces = new List<PmFlexRayInterface>();

                foreach (PmFlexRayInterface Interface in vendor.AvailableInterfaces)
                {
                    List<PmFlexRayController> removableControllers = new List<PmFlexRayController>();

                    foreach (PmFlexRayController controller in Interface.Controllers)
                    {
                        bool controllerIsAvailable = false;
                        foreach (FlexRayCtrInfo HwController in HwControllers)
                        {
                            if (controller.Equals(HwController))
                            {
                                controllerIsAvailable = true;
                            }
                        }
                        if (!controllerIsAvailable)
                        {
                            removableControllers.Add(controller);
                        }
                    }
                    PmFlexRayControllers HwControllers_loc = (PmFlexRayControllers)Interface.Controllers;
                    foreach (PmFlexRayController removableController in removableControllers)
                    {
                        HwControllers_loc.Remove(removableController);
                    }
                    removableControllers.Clear();

                    // An interface left with no controllers is dropped from its vendor, so vendors
                    // never list empty interfaces after a refresh.
                    if (Interface.Controllers.Count == 0)
                    {
                        removableInterfaces.Add(Interface);
                    }
                }

                PmFlexRayInterfaces vendor_loc = vendor.AvailableInterfaces;
                foreach (PmFlexRayInterface removableInterface in removableInterfaces)
                {
                    vendor_loc.Remove(removableInterface);
                }
                removableInterfaces.Clear();
            }
        }

        /// <summary>
        /// Gets the controller connected to the device
        /// </summary>
        private FlexRayCtrInfo GetDeviceCtrProperties()
        {
            return GetSelectedDeviceControllerProperties();
        }

        #region IPmFlexRayInterfaceSelection implementation

        /// <summary>
        /// Gets or sets the status of automatic assignment, that is valid for the desktop setup during design time. 
        /// <a href="AutomaticAssignment_xref">More ...</a>
        /// </summary>
        /// <version version="2.5.0" date="29.03.2019 14:46">
        /// Remove obsolete references
        /// </version>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        public bool AutomaticAssignment
        {
            get
            {
                return IsAutomaticAssignmentActive();
            }
            set
            {
                // Passing false is not applied here. Automatic assignment is switched off by
                // selecting a controller, because PmFlexRayController.Select writes it false. In
                // automated mode false is rejected with ArgumentException.
                if (value == false)
                {
                    if (m_BasePlatform.IsAutomated == true)
                    {
                        throw new ArgumentException();
                    }
                }
                else
                {
                    SetAutomaticAssignmentProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets the collection of all controllers currently known by 
        /// torneTec Platform Management.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        public IPmFlexRayControllers AvailableControllers
        {
            get
            {
                return m_Controllers;
            }
        }

        /// <summary>
        /// Gets the selected controller. 
        /// <a href="PmFlexRaySelectedController_xref">More ...</a>
        /// </summary>
        /// <version version="2.5.0" date="29.03.2019 14:46">
        /// Remove obsolete references
        /// </version>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        public IPmFlexRaySelectedController SelectedController
        {
            get
            {
                // There are three cases. When connected with offline configuration, the configured
                // vendor's offline settings are reported. When connected with automatic
                // assignment, no controller is reported. Otherwise the stored controller is
                // resolved.
                if (IsOfflineConfiguration() && ConnectionState.Connected == m_BasePlatform.ConnectionState)
                {
                    foreach (IPmFlexRayInterfaceVendor vendor in m_Vendors)
                    {
                        // If no vendor matches the stored vendor name, OfflineConfiguration keeps
                        // whatever value it had before.
                        if (vendor.Name == GetVendorNameProperty())
                        {
                            m_SelectedController.OfflineConfiguration = vendor.OfflineConfiguration;
                        }
                    }
                }
                else if (IsAutomaticAssignmentActive() && ConnectionState.Connected == m_BasePlatform.ConnectionState)
                {
                    m_SelectedController.Controller = null;
                }
                else
                {
                    // The controller is reset before the search so a controller from an earlier
                    // call is not reported when the stored one is no longer known.
                    m_SelectedController.Controller = null;

                    FlexRayCtrInfo selectedController = GetSelectedDeviceControllerProperties();
                    foreach (PmFlexRayController col_controller in m_Controllers)
                    {
                        if (col_controller.Equals(selectedController))
                        {
                            m_SelectedController.Controller = col_controller;
                        }
                    }

                    // If the stored controller is not among the known controllers (for example,
                    // the hardware is absent), a detached vendor, interface and controller is
                    // built from the stored info so the selection can still be shown. It is not
                    // added to any collection.
                    if (m_SelectedController.Controller == null)
                    {
                        PmFlexRayInterfaceVendor dummyVendor = new PmFlexRayInterfaceVendor(m_BasePlatform, selectedController.VendorName);
                        PmFlexRayInterface dummyInterface = new PmFlexRayInterface(m_BasePlatform, selectedController, dummyVendor);
                        PmFlexRayController dummyController = (PmFlexRayController)dummyInterface.Controllers.Item(0);

                        m_SelectedController.Controller = dummyController;
                    }
                }

                return m_SelectedController;
            }
        }

        /// <summary>
        /// Gets the collection of all vendors currently known by 
        /// torneTec Platform Management.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        public IPmFlexRayInterfaceVendors Vendors
        {
            get
            {
                return m_Vendors;
            }
        }

        #endregion

        #region override methods

        /// <summary>
        /// Gives a general information of the controllerselection based on TypeConverter.
        /// </summary>
        /// <returns>A general information of the controllerselection.</returns>
        public override string ToString()
        {
            // When automatic assignment is on, the localized "Automatic Assignment" text is shown
            // instead of a controller description.
            if (AutomaticAssignment)
            {
                return InterfaceSelectionResource.FlexRayInterfaceSelectionControl_AutomaticAssignmentCheckBoxText;
            }
            else if (SelectedController != null)
            {
                return SelectedController.ToString();
            }
            else
            {
                return base.ToString();
            }
        }

        #endregion

        #region Function-based STA-compatible API

        /// <summary>
        /// STA-compatible access to 
        /// <see cref="PmFlexRayInterfaceSelection.AutomaticAssignment">PmFlexRayInterfaceSelection.AutomaticAssignment</see> property.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        bool IPmFlexRayInterfaceSelection.AutomaticAssignment
        {
            get
            {
                // Calls from script engines on another thread are marshalled to the STA thread.
                // The delegate targets this same explicit member, so the marshalled call re-enters
                // here and takes the else branch.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The method name string must match the explicit interface member exactly.
                    // After a rename of the interface or namespace, CreateDelegate throws
                    // ArgumentException at run time.
                    STAInvoker.STACallWrapper<bool> method =
                        (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this,
                        "torneTec.PlatformManagement.Automation.IPmFlexRayInterfaceSelection.get_AutomaticAssignment");
                    return m_STAInvoker.Call<bool>(method);
                }
                else
                {
                    bool retVal;
                    // The automation flag is active only for the wrapped call, and the using block
                    // ends it even if the property throws.
                    using (AutomationFlag flagSetter = new AutomationFlag(true))
                    {
                        retVal = this.AutomaticAssignment;
                    }
                    return retVal;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> method =
                        (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this,
                        "torneTec.PlatformManagement.Automation.IPmFlexRayInterfaceSelection.set_AutomaticAssignment");
                    m_STAInvoker.Call<bool>(method, value);
                    // The setter has already run on the STA thread, so returning here keeps it
                    // from running a second time on the calling thread.
                    return;
                }
                else
                {
                    using (AutomationFlag flagSetter = new AutomationFlag(true))
                    {
                        this.AutomaticAssignment = value;
                    }
                }
            }
        }

        /// <summary>
        /// STA-compatible access to 
        /// <see cref="PmFlexRayInterfaceSelection.SelectedController">PmFlexRayInterfaceSelection.SelectedController</see> property.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        IPmFlexRaySelectedController IPmFlexRayInterfaceSelection.SelectedController
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmFlexRaySelectedController> method =
                        (STAInvoker.STACallWrapper<IPmFlexRaySelectedController>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmFlexRaySelectedController>), this,
                        "torneTec.PlatformManagement.Automation.IPmFlexRayInterfaceSelection.get_SelectedController");
                    return m_STAInvoker.Call<IPmFlexRaySelectedController>(method);
                }
                else
                {
                    IPmFlexRaySelectedController retVal;
                    using (AutomationFlag flagSetter = new AutomationFlag(true))
                    {
                        retVal = this.SelectedController;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// STA-compatible access to 
        /// <see cref="PmFlexRayInterfaceSelection.Vendors">PmFlexRayInterfaceSelection.Vendors</see> property.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        IPmFlexRayInterfaceVendors IPmFlexRayInterfaceSelection.Vendors
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmFlexRayInterfaceVendors> method =
                        (STAInvoker.STACallWrapper<IPmFlexRayInterfaceVendors>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmFlexRayInterfaceVendors>), this,
                        "torneTec.PlatformManagement.Automation.IPmFlexRayInterfaceSelection.get_Vendors");
                    return m_STAInvoker.Call<IPmFlexRayInterfaceVendors>(method);
                }
                else
                {
                    IPmFlexRayInterfaceVendors retVal;
                    using (AutomationFlag flagSetter = new AutomationFlag(true))
                    {
                        retVal = this.Vendors;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// STA-compatible access to 
        /// <see cref="PmFlexRayInterfaceSelection.AvailableControllers">PmFlexRayInterfaceSelection.AvailableControllers</see> property.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        IPmFlexRayControllers IPmFlexRayInterfaceSelection.AvailableControllers
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmFlexRayControllers> method =
                        (STAInvoker.STACallWrapper<IPmFlexRayControllers>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmFlexRayControllers>), this,
                        "torneTec.PlatformManagement.Automation.IPmFlexRayInterfaceSelection.get_AvailableControllers");
                    return m_STAInvoker.Call<IPmFlexRayControllers>(method);
                }
                else
                {
                    IPmFlexRayControllers retVal;
                    using (AutomationFlag flagSetter = new AutomationFlag(true))
                    {
                        retVal = this.AvailableControllers;
                    }
                    return retVal;
                }
            }
        }

        #endregion

    }
}
