namespace torneTec.PlatformObjects.InterfaceSelection
{
    using System;
    using System.Runtime.InteropServices;

    using torneTec.Common.Automation;
    using torneTec.PlatformManagement.Automation;

    /// <summary>
    /// COM interface object for representation of a FlexRay controller
    /// </summary>
    /// <version version="1.0.6" date="08.07.2020">
    /// Adapted to .NET 4.7.2, no CodeMeter for XCP on FlexRay
    /// </version>
    [ComDefaultInterface(typeof(IPmFlexRayController))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PmFlexRayController : DeviceCallHelper, IPmFlexRayController
    {
        /// <summary>
        /// Reference to the device object.
        /// </summary>
        DeviceExtensionBase m_BasePlatform;
        /// <summary>
        /// The index of the controller
        /// </summary>
        private int m_ControllerIndex;
        /// <summary>
        /// The interface, the controller is placed on
        /// </summary>
        private IPmFlexRayInterface m_iFlexRayInterface;
        /// <summary>
        /// Invoker for calls from scripting engines
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Constructor of PmFlexRayController. 
        /// </summary>
        public PmFlexRayController(DeviceExtensionBase basePlatform, int controllerIndex, IPmFlexRayInterface iFlexRayInterface)
            : base(basePlatform)
        {
            // The controller keeps only its index and interface. Vendor, interface name and serial
            // number are read through the interface whenever they are needed.
            m_BasePlatform = basePlatform;
            m_ControllerIndex = controllerIndex;

            m_iFlexRayInterface = iFlexRayInterface;
        }

        #region overridable methods

        /// <summary>
        /// Gives a general information of the controller based on TypeConverter.
        /// </summary>
        /// <returns>A general information of the controller.</returns>
        public override string ToString()
        {
            // For example, index 1 yields "<vendor>, <interface text>, Controller 1".
            return Interface.Vendor.Name + ", " + Interface.ToString() + ", Controller " + ControllerIndex;
        }

        /// <summary>
        /// By calling this method an integer value will be generated from the objects value fields.
        /// </summary>
        /// <returns>A hash code for the current <see cref="PmFlexRayController" />.</returns>
        public override int GetHashCode()
        {
            // Controllers that Equals reports equal always share their index.
            return m_ControllerIndex.GetHashCode();
        }

        /// <summary>
        /// Gives as information if the current object and the passed object are considered equal.
        /// </summary>
        /// <param name="obj">The other object (Int32, FlexRayCtrInfo or PmFlexRayController).</param>
        /// <returns><see langword="true" /> if the object instances are equal; otherwise returns <see langword="false" />.</returns>
        public override bool Equals(object obj)
        {
            // Objects that are not IConvertible, such as FlexRayCtrInfo or a controller, report
            // TypeCode.Object. Numbers, strings and null go to the integer branch.
            if (System.TypeCode.Object == Convert.GetTypeCode(obj))
            {
                // Exact type matches are required, so derived types fall through to false.
                if (typeof(FlexRayCtrInfo) == obj.GetType())
                {
                    // The built info always has an empty user ID and no user-ID support. Any of
                    // those fields that FlexRayCtrInfo.Equals compares must match these defaults.
                    if (BuildCtrInfo().Equals((FlexRayCtrInfo)obj))
                    {
                        return true;
                    }
                }
                if (typeof(PmFlexRayController) == obj.GetType())
                {
                    PmFlexRayController other = (PmFlexRayController)obj;

                    FlexRayCtrInfo obj1 = BuildCtrInfo();
                    FlexRayCtrInfo obj2 = other.BuildCtrInfo();

                    if (obj1.Equals(obj2))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                try
                {
                    // Numeric values are converted before comparing. For example, 2L matches index
                    // 2, and the double 2.6 converts to 3 and matches index 3. Null, a
                    // non-numeric string and a number outside the int range cannot be converted
                    // and return false.
                    int otherConvert = ((int)Convert.ChangeType(obj, typeof(int)));
                    if (this.ControllerIndex == otherConvert)
                    {
                        return true;
                    }
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
                {
                    return false;
                }
            }

            return base.Equals(obj);
        }

        #endregion

        #region IPmFlexRayController implementation

        /// <summary>
        ///  Contains the index of the FlexRay controller
        /// </summary>
        public int ControllerIndex
        {
            get
            {
                return m_ControllerIndex;
            }
        }

        /// <summary>
        /// Gets the IPmFlexRayInterface object
        /// </summary>
        public IPmFlexRayInterface Interface
        {
            get
            {
                return m_iFlexRayInterface;
            }
        }

        /// <summary>
        /// Calling this method selects the controller in the torneTec Platform Management system. 
        /// <a href="Select_xref">More ...</a>
        /// </summary>
        /// <version version="2.5.0" date="29.03.2019 14:46">
        /// Remove obsolete references
        /// </version>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        public void Select()
        {
            // The state check runs before any property is written, so a rejected call leaves the
            // stored selection unchanged.
            m_BasePlatform.CheckDeviceStateDisconnected();
            // Offline configuration and automatic assignment are cleared so that
            // SelectedController resolves the controller stored on the next line.
            SetOfflineConfigurationProperty(false);
            SetAutomaticAssignmentProperty(false);
            SetSelectedDeviceControllerProperties(BuildCtrInfo());
        }

        /// <summary>
        /// Builds FlexRayCtrInfo structure based on PmFlexRayController attributes.
        /// </summary>
        /// <returns>The controller information of this controller.</returns>
        private FlexRayCtrInfo BuildCtrInfo()
        {
            // The interface must not be null, because its name, serial number and vendor name are
            // read here.
            FlexRayCtrInfo retVal = new FlexRayCtrInfo();

            retVal.CtrIndex = m_ControllerIndex;
            retVal.InterfaceName = m_iFlexRayInterface.Name;
            retVal.InterfaceSerialNumber = m_iFlexRayInterface.SerialNumber;
            retVal.VendorName = m_iFlexRayInterface.Vendor.Name;
            retVal.InterfaceUserID = "";
            retVal.InterfaceSupportsUserID = false;

            return retVal;
        }

        #endregion

        #region Function-based STA-compatible API

        /// <summary>
        /// STA-compatible access to 
        /// <see cref="PmFlexRayController.Interface">PmFlexRayController.Interface</see> property.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        IPmFlexRayInterface IPmFlexRayController.Interface
        {
            get
            {
                // Off-thread callers are marshalled to the STA thread and re-enter this member,
                // which then runs under the automation flag.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The name must match the explicit interface member exactly, or CreateDelegate
                    // throws ArgumentException.
                    STAInvoker.STACallWrapper<IPmFlexRayInterface> method =
                        (STAInvoker.STACallWrapper<IPmFlexRayInterface>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmFlexRayInterface>), this,
                        "torneTec.PlatformManagement.Automation.IPmFlexRayController.get_Interface");
                    return m_STAInvoker.Call<IPmFlexRayInterface>(method);
                }
                else
                {
                    IPmFlexRayInterface retVal;
                    using (AutomationFlag flagSetter = new AutomationFlag(true))
                    {
                        retVal = this.Interface;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// STA-compatible access to 
        /// <see cref="PmFlexRayController.ControllerIndex">PmFlexRayController.ControllerIndex</see> property.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        int IPmFlexRayController.ControllerIndex
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> method =
                        (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this,
                        "torneTec.PlatformManagement.Automation.IPmFlexRayController.get_ControllerIndex");
                    return m_STAInvoker.Call<int>(method);
                }
                else
                {
                    int retVal;
                    using (AutomationFlag flagSetter = new AutomationFlag(true))
                    {
                        retVal = this.ControllerIndex;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// STA-compatible access to 
        /// <see cref="PmFlexRayController.Select">PmFlexRayController.Select</see> method.
        /// </summary>
        /// <version version="2.3.0" date="19.03.2019 12:32">
        /// First version
        /// </version>  
        void IPmFlexRayController.Select()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // After marshalling, Select has run on the STA thread, so the early return
                // prevents a second run on the calling thread.
                STAInvoker.STACallWrapperVoid method =
                    (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this,
                    "torneTec.PlatformManagement.Automation.IPmFlexRayController.Select");
                m_STAInvoker.Call(method);
                return;
            }
            else
            {
                using (AutomationFlag flagSetter = new AutomationFlag(true))
                {
                    this.Select();
                }
            }
        }

        #endregion
    }
}
