using System;
using System.Collections.Generic;
using System.ComponentModel;

using torneTec.Common.Public;
using torneTec.Common.Private;
using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Visualization.PropertyGrid;

using torneTec.PlatformObjects.XCP;
using torneTec.PlatformObjects.FlexRay;
using torneTec.PlatformObjects.FlexRaySettings;
using torneTec.PlatformObjects.InterfaceSelection;
using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Provides XCP on FlexRay platform specific information that is needed by ControlDesk automation during a measurement or the calibration lifecycle. 
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmXCPonFlexRayPlatform))]
    public class XcpOnFlexRayPlatform 
        : XCP.XcpBasePlatform
        , IPmXCPonFlexRayPlatform, IConnectionEvents, ICalibrationEvents, IMeasurementEvents, IConnectionDeviceEvents, ICalibrationDeviceEvents, IMeasurementDeviceEvents
    {
        #region Members
        /// <summary>
        /// Specifies the namespace where the XCP on FlexRay platform resources are located.
        /// </summary>
        public const string RESOURCES_NAMESPACE = "torneTec.PlatformObjects.Properties.Resources";

        /// <summary>
        /// Specifies the name of the XCP on FlexRay Device Extension assembly.
        /// </summary>
        public const string RESOURCES_ASSEMBLY = "torneTec.Platform.XcpOnFlexRayDeviceExtension";

        /// <summary>
        /// Member that holds the XCP specific transport layer settings.
        /// </summary>
        private PmXCPonFlexRayTransportLayerSettings m_TransportLayerSettings;
        
        /// <summary>
        /// Member that holds the FlexRay interface settings.
        /// </summary>
        private PmFlexRayInterfaceSelection m_FlexRayInterfaceSelection;

        /// <summary>
        /// Member that holds the FlexRay settings.
        /// </summary>
        private PmFlexRaySettings m_FlexRaySettings;

        /// <summary>
        /// Member that holds the general XCP on FlexRay settings.
        /// </summary>
        private XCPonFlexRayGeneralSettings m_GeneralSettings;

        /// <summary>
        /// Member that holds the XCP on FlexRay related settings.
        /// </summary>
        private PmXCPonFlexRaySettings m_XCPonFlexRaySettings;

        /// <summary>
        /// One invoker per platform; every automation member checks it to decide whether to marshal
        /// the call.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region Construction

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public XcpOnFlexRayPlatform()
        {
            // All settings objects receive this platform as owner, and each is created once here
            // and kept for the platform's lifetime; the properties below always return these same
            // instances.
            this.m_TransportLayerSettings = new PmXCPonFlexRayTransportLayerSettings(this);
            this.m_FlexRayInterfaceSelection = new PmFlexRayInterfaceSelection(this);
            this.m_FlexRaySettings = new PmFlexRaySettings(this);
            this.m_GeneralSettings = new XCPonFlexRayGeneralSettings(this);
            this.m_XCPonFlexRaySettings = new PmXCPonFlexRaySettings(this);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns the guid of the device extension.
        /// </summary>
        /// <returns>The guid of the device extension.</returns>
        protected override Guid GetDeviceGuid()
        {
            // This GUID names the device extension that the base class looks up; changing it
            // points the platform at a different extension.
            return new Guid("98D32F22-1803-464e-A40B-6AB9DD82867B");
        }

        /// <summary>
        /// Gets the platform type that is provided by the this instance of the XcpOnFlexRayPlatform class.
        /// </summary>
        /// <value>Always returns the PlatformType "XCP on FlexRay Platform".</value>
        public override PlatformType ProvidedPlatformType
        {
            get
            {
                return PlatformType.XCPonFlexRayPlatform;
            }
        }

        /// <summary>
        /// Gets the submodule number.
        /// </summary>
        /// <returns>The corresponding submodule number.</returns>
        protected override int GetSubModuleNumber()
        {
            // ATTENTION: The submodul number range 7680-8191 is reserved for internal use.
            return 280;
        }

        /// <summary>
        /// Adds special wizard steps for the corresponding platform type the discovery part of the project setup wizard.
        /// </summary>
        /// <param name="purpose">Specifies the page context <see cref="WizardPurpose"/>.</param>
        /// <param name="commandID">Specifies the command for which the wizard pages are requested.</param>
        /// <returns>Returns the a list of wizard steps that are displayed in the Project Setup Wizard.</returns>
        public override object[] ProvideWizardPages(WizardPurpose purpose, int commandID)
        {
            // Stays null only if neither branch assigns it, which the if/else rules out; the
            // returned value is whatever the chosen branch produced.
            object[] retVal = null;
            if (purpose == WizardPurpose.Discovery)
            {
                // order is important!
                object[] WizardPages = base.ProvideWizardPages(purpose, commandID);
                // The Discovery page list is the base pages shifted up by one so the FlexRay
                // interface selection page comes first. With three base pages the result holds
                // four: index 0 is the interface page, indexes 1 to 3 are base pages 0 to 2. This
                // step reads WizardPages.Length, so the base call must return a non-null array.
                retVal = new object[WizardPages.Length + 1];

                // FlexRay interface selection page
                FlexRayInterfaceSelectionWizardPage FlexRayInterfaceSelectionPage = new FlexRayInterfaceSelectionWizardPage(m_FlexRayInterfaceSelection);
                retVal[0] = FlexRayInterfaceSelectionPage;

                ///XCP page
                for (int i = 1; i < retVal.Length; i++)
                {
                    // Each base page moves one slot up, which keeps the base order intact behind
                    // the new first page; the loop starts at 1 so slot 0 is never overwritten.
                    retVal[i] = WizardPages[i - 1];
                }
            }
            else
            {
                // Every purpose other than Discovery gets the base pages unchanged, with no
                // FlexRay page added.
                retVal = base.ProvideWizardPages(purpose, commandID);
            }

            return retVal;
        }
        #endregion

        #region View

        /// <summary>
        /// Gets the FlexRay interface selection settings of the XCP on FlexRay platform.
        /// </summary>
        /// <value>
        /// The FlexRay interface selection of the XCP on FlexRay platform.
        /// </value>
        [System.ComponentModel.Browsable(false)]
        public PmFlexRayInterfaceSelection InterfaceSelection
        {
            get
            {
                // Refreshes the interface collections before handing out the selection, so every
                // caller sees lists rebuilt at read time rather than those from construction.
                m_FlexRayInterfaceSelection.UpdateCollections();
                return this.m_FlexRayInterfaceSelection;
            }
        }

        /// <summary>
        /// Gets the FlexRay interface selection of the XCP on FlexRay platform for the property grid.
        /// </summary>
        /// <value>
        /// The FlexRay interface selection of the XCP on FlexRay platform.
        /// </value>
        [System.ComponentModel.Editor(typeof(FlexRayInterfaceSelectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizableCategory("IDS_CATEGORY_FLEXRAY_INTERFACE_SELECTION", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 28000)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_FLEXRAY_INTERFACE_SELECTION", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public PmFlexRayInterfaceSelection InterfaceSelectionForPropertyGrid
        {
            get
            {
                // Same refresh as InterfaceSelection; the property grid and the wizard read the
                // one shared selection object, so a change in either shows in the other.
                m_FlexRayInterfaceSelection.UpdateCollections();
                return this.m_FlexRayInterfaceSelection;
            }
        }

        /// <summary>
        /// Gets the FlexRay settings of the XCP on FlexRay platform.
        /// </summary>
        /// <value>
        /// The FlexRay settings of the XCP on FlexRay platform.
        /// </value>
        [LocalizableCategory("IDS_CATEGORY_FLEXRAY_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 27000)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PmFlexRaySettings FlexRaySettings
        {
            get
            {
                return m_FlexRaySettings;
            }
        }

        /// <summary>
        /// Gets the XCP on FlexRay settings of the XCP on FlexRay platform.
        /// </summary>
        /// <value>
        /// The XCP on FlexRay settings of the XCP on FlexRay platform.
        /// </value>
        [LocalizableCategory("IDS_CATEGORY_XCPONFLEXRAY_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 26500)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PmXCPonFlexRaySettings XCPonFlexRaySettings
        {
            get
            {
                return m_XCPonFlexRaySettings;
            }
        }

        /// <summary>
        /// Gets the transport layer settings of the XCP on FlexRay platform.
        /// </summary>
        /// <value>
        /// The transport layer settings of the XCP on FlexRay platform.
        /// </value>
        [LocalizableCategory("IDS_CATEGORY_TRANSPORT_LAYER_SETTINGS", RESOURCES_NAMESPACE, RESOURCES_ASSEMBLY, 25000)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PmXCPonFlexRayTransportLayerSettings XCPonFlexRayTransportLayerSettings
        {
            get
            {
                return m_TransportLayerSettings;
            }
        }

        /// <summary>
        /// Gets the general XCP on FlexRay settings.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_GENERAL_SETTINGS", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", -10000)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public XCPonFlexRayGeneralSettings GeneralSettings
        {
            get
            {
                return this.m_GeneralSettings;
            }
        }
        #endregion

        /// <inheritdoc />
        public override int OnSingleDevicePropertyChanged(string propertyName)
        {
            // Only the two logging properties are forwarded to the transport layer logging; every
            // property name, including these two, still reaches the base handler afterwards.
            // propertyName must not be null, since Equals is called on it.
            if (propertyName.Equals("LogFileDir") || propertyName.Equals("MaxFileSize"))
            {
                this.m_TransportLayerSettings.TransportLayerLogging.OnSingleDevicePropertyChanged(propertyName);
            }
            return base.OnSingleDevicePropertyChanged(propertyName);
        }

        #region IConnectionEvents

        /// <summary>
        /// Description as defined in IConnectionEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformConnected;

        /// <summary>
        /// Description as defined in IConnectionEvents
        /// </summary>
        public int OnPlatformConnected()
        {
            // Every On... method returns FireEvent's result for its event; an event with no
            // subscribers is passed in as null, so FireEvent is what has to handle the empty case.
            return FireEvent(PlatformConnected);
        }

        /// <summary>
        /// Description as defined in IConnectionEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformDisconnected;

        /// <summary>
        /// Description as defined in IConnectionEvents
        /// </summary>
        public int OnPlatformDisconnected()
        {
            return FireEvent(PlatformDisconnected);
        }

        /// <summary>
        /// Description as defined in IConnectionEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformPlugged;

        /// <summary>
        /// Description as defined in IConnectionEvents
        /// </summary>
        public int OnPlatformPlugged()
        {
            return FireEvent(PlatformPlugged);
        }

        /// <summary>
        /// Description as defined in IConnectionEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformUnplugged;

        /// <summary>
        /// Description as defined in IConnectionEvents
        /// </summary>
        public int OnPlatformUnplugged()
        {
            return FireEvent(PlatformUnplugged);
        }
        #endregion IConnectionEvents

        #region ICalibrationEvents

        /// <summary>
        /// Description as defined in ICalibrationEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStarted;

        /// <summary>
        /// Description as defined in ICalibrationEvents
        /// </summary>
        public int OnPlatformOnlineCalibrationStarted()
        {
            return FireEvent(PlatformOnlineCalibrationStarted);
        }

        /// <summary>
        /// Description as defined in ICalibrationEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStarting;

        /// <summary>
        /// Description as defined in ICalibrationEvents
        /// </summary>
        public int OnPlatformOnlineCalibrationStarting()
        {
            return FireEvent(PlatformOnlineCalibrationStarting);
        }

        /// <summary>
        /// Description as defined in ICalibrationEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStartingFailed;

        /// <summary>
        /// Description as defined in ICalibrationEvents
        /// </summary>
        public int OnPlatformOnlineCalibrationStartingFailed()
        {
            return FireEvent(PlatformOnlineCalibrationStartingFailed);
        }

        /// <summary>
        /// Description as defined in ICalibrationEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStopped;

        /// <summary>
        /// Description as defined in ICalibrationEvents
        /// </summary>
        public int OnPlatformOnlineCalibrationStopped()
        {
            return FireEvent(PlatformOnlineCalibrationStopped);
        }
        #endregion ICalibrationEvents

        #region IMeasurementEvents

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementDataLost;

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public int OnPlatformMeasurementDataLost()
        {
            return FireEvent(PlatformMeasurementDataLost);
        }

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementStarted;

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public int OnPlatformMeasurementStarted()
        {
            return FireEvent(PlatformMeasurementStarted);
        }

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementStarting;

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public int OnPlatformMeasurementStarting()
        {
            return FireEvent(PlatformMeasurementStarting);
        }

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementStartingFailed;

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public int OnPlatformMeasurementStartingFailed()
        {
            return FireEvent(PlatformMeasurementStartingFailed);
        }

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementStopped;

        /// <summary>
        /// Description as defined in IMeasurementEvents
        /// </summary>
        public int OnPlatformMeasurementStopped()
        {
            return FireEvent(PlatformMeasurementStopped);
        }
        #endregion IMeasurementEvents

        #region IPmXCPonFlexRayPlatform Members

        /// <summary>
        /// Gets the interface selection settings of the XCP on FlexRay platform.
        /// </summary>
        /// <value>FlexRay interface selection of the XCP on FlexRay platform.</value>
        IPmFlexRayInterfaceSelection IPmXCPonFlexRayPlatform.InterfaceSelection
        {
            get
            {
                // Every automation member below follows one pattern: a call from a thread other
                // than the one the invoker serves is re-issued through the invoker, which runs the
                // same interface member again on that thread, where InvokeRequired is false and
                // the else branch does the work.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda calls the explicit interface member, not the class property, so
                    // the marshalled call re-enters this getter and still passes through the
                    // AutomationFlag scope on the target thread.
                    STAInvoker.STACallWrapper<IPmFlexRayInterfaceSelection> wrapper = new STAInvoker.STACallWrapper<IPmFlexRayInterfaceSelection>(() => ((IPmXCPonFlexRayPlatform)this).InterfaceSelection);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmFlexRayInterfaceSelection subItem;
                    // The AutomationFlag scope marks the read as coming from automation for as
                    // long as the using block lasts; the flag is disposed before the value is
                    // returned, so only the read itself runs under it.
                    using (new AutomationFlag(true))
                    {
                        subItem = this.InterfaceSelection;
                    }
                    return subItem;
                }
            }
        }


        /// <summary>
        /// Gets the FlexRay settings of the XCP on FlexRay platform.
        /// </summary>
        /// <value>FlexRaySettings of the XCP on FlexRay platform.</value>
        IPmFlexRaySettings IPmXCPonFlexRayPlatform.FlexRaySettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmFlexRaySettings> wrapper = new STAInvoker.STACallWrapper<IPmFlexRaySettings>(() => ((IPmXCPonFlexRayPlatform)this).FlexRaySettings);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmFlexRaySettings subItem;
                    using (new AutomationFlag(true))
                    {
                        subItem = this.FlexRaySettings;
                    }
                    return subItem;
                }
            }
        }


        /// <summary>
        /// Gets the XCP on FlexRay related settings of the XCP on FlexRay platform.
        /// </summary>
        /// <value>XCPonFlexRay settings of the XCP on FlexRay platform.</value>
        IPmXCPonFlexRaySettings IPmXCPonFlexRayPlatform.XCPonFlexRaySettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRaySettings> wrapper = new STAInvoker.STACallWrapper<IPmXCPonFlexRaySettings>(() => ((IPmXCPonFlexRayPlatform)this).XCPonFlexRaySettings);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmXCPonFlexRaySettings subItem;
                    using (new AutomationFlag(true))
                    {
                        subItem =  this.XCPonFlexRaySettings;
                    }
                    return subItem;
                }
            }
        }

        /// <summary>
        /// Gets the XCP specific proposal settings of the XCP platform.
        /// </summary>
        /// <value>XCP proposal of the XCP platform.</value>
        IPmXCPSettings IPmXCPonFlexRayPlatform.XCPSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPSettings> wrapper = new STAInvoker.STACallWrapper<IPmXCPSettings>(() => ((IPmXCPonFlexRayPlatform)this).XCPSettings);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmXCPSettings pmXCPSettings;
                    using (new AutomationFlag(true))
                    {
                        // Reads base.XCPSettings because this class declares no XCPSettings of its
                        // own outside the interface; calling the interface member here would
                        // recurse.
                        pmXCPSettings = base.XCPSettings;
                    }
                    return pmXCPSettings;
                }
            }
        }


        /// <summary>
        /// Gets the transport layer settings of the XCP on FlexRay platform.
        /// </summary>
        /// <value>XCP on FlexRay-specific transport layer settings of the XCP on FlexRay platform.</value>
        IPmXCPonFlexRayTransportLayerSettings IPmXCPonFlexRayPlatform.XCPonFlexRayTransportLayerSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayTransportLayerSettings> wrapper = new STAInvoker.STACallWrapper<IPmXCPonFlexRayTransportLayerSettings>(() => ((IPmXCPonFlexRayPlatform)this).XCPonFlexRayTransportLayerSettings);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmXCPonFlexRayTransportLayerSettings subItem;
                    using (new AutomationFlag(true))
                    {
                        subItem =  this.XCPonFlexRayTransportLayerSettings;
                    }
                    return subItem;
                }
            }
        }


        /// <summary>
        /// Gets the general XCP on FlexRay settings.
        /// </summary>
        /// <value>IPmXCPonFlexRayGeneralSettings object for accessing the settings.</value>
        IPmXCPonFlexRayGeneralSettings IPmXCPonFlexRayPlatform.GeneralSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayGeneralSettings> wrapper = new STAInvoker.STACallWrapper<IPmXCPonFlexRayGeneralSettings>(() => ((IPmXCPonFlexRayPlatform)this).GeneralSettings);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmXCPonFlexRayGeneralSettings subItem;
                    using (new AutomationFlag(true))
                    {
                        subItem = this.GeneralSettings;
                    }
                    return subItem;
                }
            }
        }

        /// <summary>
        /// Gets the file system path of the ECU image .a2l file of the XCP on FlexRay platform.
        /// </summary>
        /// <value>ECU image .a2l file path of the XCP on FlexRay platform.</value>
        string IPmXCPonFlexRayPlatform.ECUImageFullPath
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).ECUImageFullPath);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        // this.ECUImageFullPath resolves to the inherited class member, not this
                        // explicit interface property, so it does not loop back here.
                        retVal = this.ECUImageFullPath;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string IPmXCPonFlexRayPlatform.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).Name);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        // Reads the base member directly; reading through the interface again
                        // would recurse into this getter.
                        retVal = base.Name;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        string IPmXCPonFlexRayPlatform.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).DisplayName);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = this.DisplayName;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets a unique name.
        /// </summary>
        /// <value>The unique name.</value>
        string IPmXCPonFlexRayPlatform.UniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).UniqueName);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = this.UniqueName;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is platform assignable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is platform assignable; otherwise, <c>false</c>.
        /// </value>
        bool IPmXCPonFlexRayPlatform.IsAssignable
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.Boolean> wrapper = new STAInvoker.STACallWrapper<System.Boolean>(() => ((IPmXCPonFlexRayPlatform)this).IsAssignable);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.Boolean retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.IsAssignable;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the connection state.
        /// </summary>
        /// <value>The current connection state.</value>
        ConnectionState IPmXCPonFlexRayPlatform.ConnectionState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ConnectionState> wrapper = new STAInvoker.STACallWrapper<ConnectionState>(() => ((IPmXCPonFlexRayPlatform)this).ConnectionState);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    ConnectionState retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.ConnectionState;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the platform capabilities.
        /// </summary>
        /// <value>The platform capabilities.</value>
        Capabilities IPmXCPonFlexRayPlatform.Capabilities
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Capabilities> wrapper = new STAInvoker.STACallWrapper<Capabilities>(() => ((IPmXCPonFlexRayPlatform)this).Capabilities);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    Capabilities retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.Capabilities;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the platform type.
        /// </summary>
        /// <value>The platform type.</value>
        PlatformType IPmXCPonFlexRayPlatform.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformType> wrapper = new STAInvoker.STACallWrapper<PlatformType>(() => ((IPmXCPonFlexRayPlatform)this).Type);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    PlatformType retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.Type;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the calibration state.
        /// </summary>
        /// <value>The calibration state.</value>
        PlatformCalibrationState IPmXCPonFlexRayPlatform.CalibrationState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformCalibrationState> wrapper = new STAInvoker.STACallWrapper<PlatformCalibrationState>(() => ((IPmXCPonFlexRayPlatform)this).CalibrationState);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    PlatformCalibrationState retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = this.CalibrationState;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the proposed platform calibration state.
        /// </summary>
        /// <value>The proposed platform calibration state.</value>
        PlatformProposedCalibrationState IPmXCPonFlexRayPlatform.ProposedCalibrationState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformProposedCalibrationState> wrapper = new STAInvoker.STACallWrapper<PlatformProposedCalibrationState>(() => ((IPmXCPonFlexRayPlatform)this).ProposedCalibrationState);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    PlatformProposedCalibrationState retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.ProposedCalibrationState;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the platform plug state.
        /// </summary>
        /// <value>The platform plug state.</value>
        PlugState IPmXCPonFlexRayPlatform.PlugState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlugState> wrapper = new STAInvoker.STACallWrapper<PlugState>(() => ((IPmXCPonFlexRayPlatform)this).PlugState);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    PlugState retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.PlugState;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the measurement state of the XCP on FlexRay platform.
        /// </summary>
        /// <value>Current measurement state.</value>
        MeasurementState IPmXCPonFlexRayPlatform.MeasurementState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<MeasurementState> wrapper = new STAInvoker.STACallWrapper<MeasurementState>(() => ((IPmXCPonFlexRayPlatform)this).MeasurementState);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    MeasurementState retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.MeasurementState;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the calibration data reference page handling.
        /// </summary>
        /// <value>The IPmMemorySegments object for accessing the data reference page handling.</value>
        IPmMemorySegments IPmXCPonFlexRayPlatform.MemorySegments
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmMemorySegments> wrapper = new STAInvoker.STACallWrapper<IPmMemorySegments>(() => ((IPmXCPonFlexRayPlatform)this).MemorySegments);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmMemorySegments retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.MemorySegments;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the variable description objects.
        /// </summary>
        /// <value>
        /// List of available variable description objects of type PmVariableDescription.
        /// </value>
        object IPmXCPonFlexRayPlatform.VariableDescriptions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> wrapper = new STAInvoker.STACallWrapper<object>(() => ((IPmXCPonFlexRayPlatform)this).VariableDescriptions);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    object variablesDescriptions;
                    using (new AutomationFlag(true))
                    {
                        variablesDescriptions = this.VariableDescriptions;
                    }
                    return variablesDescriptions;
                }
            }
        }

        /// <summary>
        /// Gets the active automation variable description object.
        /// </summary>
        /// <value>
        /// The active variable description object of type PmVariableDescription. The value might be null if no variable description is available or specified.
        /// </value>
        object IPmXCPonFlexRayPlatform.ActiveVariableDescription
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> wrapper = new STAInvoker.STACallWrapper<object>(() => ((IPmXCPonFlexRayPlatform)this).ActiveVariableDescription);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    object variableDescription;
                    using (new AutomationFlag(true))
                    {
                        variableDescription = this.ActiveVariableDescription;
                    }
                    return variableDescription;
                }
            }
        }

        /// <summary>
        /// Gets the ECU_EPK string.
        /// </summary>
        /// <value>The ECU_EPK.</value>
        string IPmXCPonFlexRayPlatform.EPK_ECU
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).EPK_ECU);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = this.EPK_ECU;
                    }
                    return retVal;
                }
            }
        }


        /// <summary>
        /// Gets the page concept
        /// </summary>
        /// <value>The page concept specified.</value>
        PageConcept IPmXCPonFlexRayPlatform.PageConcept
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PageConcept> wrapper = new STAInvoker.STACallWrapper<PageConcept>(() => ((IPmXCPonFlexRayPlatform)this).PageConcept);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    PageConcept pageConcept;
                    using (new AutomationFlag(true))
                    {
                        pageConcept = this.PageConcept;
                    }
                    return pageConcept;
                }
            }
        }


        /// <summary>
        /// Gets the XCP slave identification information.
        /// </summary>
        /// <remarks>
        /// After a connection is established, the identification information is retrieved. 
        /// If the retrieval fails, the returned IPmXCPSlaveIdentification object denotes empty strings.
        /// </remarks>
        /// <value>An IPmXCPSlaveIdentification instance that provides XCP slave identification information.</value>
        IPmXCPSlaveIdentifications IPmXCPonFlexRayPlatform.SlaveIdentification
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPSlaveIdentifications> wrapper = new STAInvoker.STACallWrapper<IPmXCPSlaveIdentifications>(() => ((IPmXCPonFlexRayPlatform)this).SlaveIdentification);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmXCPSlaveIdentifications subItem;
                    using (new AutomationFlag(true))
                    {
                        subItem = base.SlaveIdentification;
                    }
                    return subItem;
                }
            }
        }


        /// <summary>
        /// Gets the XCP on FlexRay slave's transport layer version.
        /// </summary>
        /// <remarks>
        /// The version is not available (i.e., null) if the slave cannot be connected.
        /// </remarks>
        /// <value>Version string of the slave or null.</value>
        string IPmXCPonFlexRayPlatform.TransportLayerVersion
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).TransportLayerVersion);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.TransportLayerVersion;
                    }
                    return retVal;
                }
            }
        }


        /// <summary>
        /// Gets the XCP on FlexRay slave's protocol and transport layer version.
        /// </summary>
        /// <remarks>
        /// The version is not available (i.e., null) if the slave cannot be connected.
        /// </remarks>
        /// <value>Version string of the slave or null.</value>
        string IPmXCPonFlexRayPlatform.ProtocolLayerVersion
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).ProtocolLayerVersion);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = base.ProtocolLayerVersion;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gets the session status flags of the XCP slave that is connected with the specified XCP on FlexRay.
        /// </summary>
        /// <remarks>
        /// The session status flags are not available (i.e., null) if the slave cannot be connected.
        /// </remarks>
        /// <value>Session status flags of the XCP slave. It is null if the slave cannot be connected.</value>
        IPmXCPSessionStates IPmXCPonFlexRayPlatform.SessionStates
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPSessionStates> wrapper = new STAInvoker.STACallWrapper<IPmXCPSessionStates>(() => ((IPmXCPonFlexRayPlatform)this).SessionStates);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmXCPSessionStates subItem;
                    using (new AutomationFlag(true))
                    {
                        subItem = base.SessionStates;
                    }
                    return subItem;
                }
            }
        }

        /// <summary>
        /// Gets the currently active resource protection status of the XCP slave that is connected with the specified XCP on FlexRay platform.
        /// </summary>
        /// <remarks>
        /// The resource protection status flags are not available (i.e., null) if the slave cannot be connected.
        /// </remarks>
        /// <value>Session status flags of the XCP slave. It is null if the slave cannot be connected.</value>
        IPmXCPResourceProtectionStates IPmXCPonFlexRayPlatform.ResourceProtectionStates
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPResourceProtectionStates> wrapper = new STAInvoker.STACallWrapper<IPmXCPResourceProtectionStates>(() => ((IPmXCPonFlexRayPlatform)this).ResourceProtectionStates);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmXCPResourceProtectionStates subItem;
                    using (new AutomationFlag(true))
                    {
                        subItem = base.ResourceProtectionStates;
                    }
                    return subItem;
                }
            }
        }

		
        /// <summary>
        /// Gets the currently available XCP resources of the XCP slave that is connected with the specified XCP on FlexRay platform.
        /// </summary>
        /// <remarks>
        /// The resource protection status flags are not available (i.e., null) if the slave cannot be connected.
        /// </remarks>
        /// <value>Resource provided by the XCP slave. It is null if the slave cannot be connected.</value>
        IPmXCPResources IPmXCPonFlexRayPlatform.Resources
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPResources> wrapper = new STAInvoker.STACallWrapper<IPmXCPResources>(() => ((IPmXCPonFlexRayPlatform)this).Resources);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    IPmXCPResources subItem;
                    using (new AutomationFlag(true))
                    {
                        subItem = base.Resources;
                    }
                    return subItem;
                }
            }
        }
        		
        /// <summary>
        /// Gets the EPK_Image string.
        /// </summary>
        /// <value>The EPK_Image.</value>
        string IPmXCPonFlexRayPlatform.EPK_Image
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).EPK_Image);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = this.EPK_Image;
                    }
                    return retVal;
                }
            }
        }
		
        /// <summary>
        /// Gets the EPK_A2L string.
        /// </summary>
        /// <value>The EPK_A2L.</value>
        string IPmXCPonFlexRayPlatform.EPK_A2L
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<System.String> wrapper = new STAInvoker.STACallWrapper<System.String>(() => ((IPmXCPonFlexRayPlatform)this).EPK_A2L);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    System.String retVal;
                    using (new AutomationFlag(true))
                    {
                        retVal = this.EPK_A2L;
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Stops an already started online calibration session.
        /// </summary>
        /// <remarks>
        /// If no online calibration session currently exists, an exception of type System.InvalidOperationException
        /// is thrown.
        /// <seealso cref="AutomationInterface.MethodCanStopOnlineCalibration()"/>.
        /// </remarks>
        void IPmXCPonFlexRayPlatform.StopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Void members use the STACallWrapperVoid form and return right after the
                // marshalled call so the else branch never runs a second time on the calling
                // thread.
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).StopOnlineCalibration);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Thrown exceptions, such as when no online calibration session exists, leave
                    // the using block, which still disposes the AutomationFlag.
                    base.StopOnlineCalibration();
                }
            }
        }

        /// <summary>
        /// Triggers the activation of a data page freezing (in case of supporting the data page concept,
        /// preferred over GHV, TSM or DSM independent models).
        /// </summary>
        /// <remarks>
        /// To get information about the current value of ActiveVariableDescription property and
        /// counterpart associated with the active variable description object use the
        /// corresponding method of the interface for discovered platform.
        /// <seealso cref="IPmXCPonFlexRayPlatform.MemorySegments"/>
        /// <seealso cref="IPmMemorySegments"/>.
        /// </remarks>
        void IPmXCPonFlexRayPlatform.ActivateDataPageFreezing()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).ActivateDataPageFreezing);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    base.ActivateDataPageFreezing();
                }
            }
        }

        /// <summary>
        /// Prepare ECU for quick start. 
        /// </summary>
        /// <remarks>
        /// ControlDesk creates an .epk file, and programs the flash of the ECU.
        /// This function must be called if <see cref="QuickStartConfiguration"/> is <b>not</b> None.
        /// </remarks>
        void IPmXCPonFlexRayPlatform.PrepareECUForQuickStart()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).PrepareECUForQuickStart);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Per the summary, this must be called when the quick start configuration is
                    // not None.
                    base.PrepareECUForQuickStart();
                }
            }
        }

        /// <summary>
        /// Prepares the Quick Start configuration to none.
        /// </summary>
        /// <remarks>
        /// ControlDesk erases the ECU flash.
        /// </remarks>
        void IPmXCPonFlexRayPlatform.ClearQuickStartConfiguration()
        {          
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).ClearQuickStartConfiguration);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    base.ClearQuickStartConfiguration();
                }
            }
        }


        /// <summary>
        /// Copies the working page to reference page for all applied parameters of the active memory segment in the ECU.
        /// </summary>
        void IPmXCPonFlexRayPlatform.CopyWorkingPageToReferencePage()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).CopyWorkingPageToReferencePage);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    base.CopyWorkingPageToReferencePage();
                }
            }
        }

        /// <summary>
        /// Copies the reference page to working page for all applied parameters of the active memory segment in the ECU.
        /// </summary>
        void IPmXCPonFlexRayPlatform.CopyReferencePageToWorkingPage()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).CopyReferencePageToWorkingPage);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    base.CopyReferencePageToWorkingPage();
                }
            }
        }

        /// <summary>
        /// Determines whether device is in state where measurement can be started by using StartMeasurement method including start of the measurement mechanism where applicable.
        /// </summary>
        /// <returns>
        /// True if StartMeasurement can be called, false otherwise.
        /// </returns>
        bool IPmXCPonFlexRayPlatform.CanStartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The method group of the interface member is wrapped directly; as with
                // properties, the call re-enters this method on the invoker's thread.
                STAInvoker.STACallWrapper<System.Boolean> wrapper = new STAInvoker.STACallWrapper<System.Boolean>(((IPmXCPonFlexRayPlatform)this).CanStartMeasurement);
                return m_STAInvoker.Call(wrapper);
            }
            else
            {
                System.Boolean retVal;
                using (new AutomationFlag(true))
                {
                    retVal = base.CanStartMeasurement();
                }
                return retVal;
            }
        }

        /// <summary>
        /// Determines whether the measurement can be stopped by using the StopMeasurement method respecting all the various measurement ports.
        /// </summary>
        /// <returns>
        /// True if StopMeasurement can be called, false otherwise.
        /// </returns>
        bool IPmXCPonFlexRayPlatform.CanStopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Boolean> wrapper = new STAInvoker.STACallWrapper<System.Boolean>(((IPmXCPonFlexRayPlatform)this).CanStopMeasurement);
                return m_STAInvoker.Call(wrapper);
            }
            else
            {
                System.Boolean retVal;
                using (new AutomationFlag(true))
                {
                    retVal = base.CanStopMeasurement();
                }
                return retVal;
            }
        }

        /// <summary>
        /// Starts a measurement for all defined measurement ports of the platform.
        /// </summary>
        /// <remarks>
        /// The difference to <see cref="AutomationInterface.StartMeasurement()"/> is that StartMeasurement applies
        /// only to the measurements in the module hierarchy that the platform is plugged onto.
        /// </remarks>
        void IPmXCPonFlexRayPlatform.StartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).StartMeasurement);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    base.StartMeasurement();
                }
            }
        }

        /// <summary>
        /// Stops a measurement for all defined measurement ports.
        /// </summary>
        void IPmXCPonFlexRayPlatform.StopMeasurement()
        {			
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).StopMeasurement);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    base.StopMeasurement();
                }
            }
        }

        /// <summary>
        /// Connects the platform in the downstream.
        /// </summary>
        /// <remarks>
        /// Exception <see cref="System.InvalidOperationException"/> is thrown if the platform connection has not been checked. 
        /// </remarks>
        void IPmXCPonFlexRayPlatform.Connect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).Connect);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Connect runs under the AutomationFlag like all other members; the summary
                    // states it throws when the connection has not been checked first.
                    base.Connect();
                }
            }
        }

        /// <summary>
        /// Disconnects the platform from the downstream.
        /// </summary>
        void IPmXCPonFlexRayPlatform.Disconnect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).Disconnect);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    base.Disconnect();
                }
            }
        }

        /// <summary>
        /// Determines if an online calibration session can be started.
        /// </summary>
        /// <remarks>
        /// For details <see cref="AutomationInterface.MethodCanStartOnlineCalibration()"/> .
        /// </remarks>
        /// <returns><c>true</c> if an online calibration session can be started; otherwise, <c>false</c></returns>
        bool IPmXCPonFlexRayPlatform.CanStartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Boolean> wrapper = new STAInvoker.STACallWrapper<System.Boolean>(((IPmXCPonFlexRayPlatform)this).CanStartOnlineCalibration);
                return m_STAInvoker.Call(wrapper);
            }
            else
            {
                System.Boolean retVal;
                using (new AutomationFlag(true))
                {
                    retVal = base.CanStartOnlineCalibration();
                }
                return retVal;
            }
        }

        /// <summary>
        /// Determines if an online calibration session can be stopped.
        /// </summary>
        /// <remarks>
        /// For details <see cref="AutomationInterface.MethodCanStopOnlineCalibration()"/> .
        /// </remarks>
        /// <returns><c>true</c> if an online calibration session can be stopped; otherwise, <c>false</c>.</returns>
        bool IPmXCPonFlexRayPlatform.CanStopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Boolean> wrapper = new STAInvoker.STACallWrapper<System.Boolean>(((IPmXCPonFlexRayPlatform)this).CanStopOnlineCalibration);
                return m_STAInvoker.Call(wrapper);
            }
            else
            {
                System.Boolean retVal;
                using (new AutomationFlag(true))
                {
                    retVal = base.CanStopOnlineCalibration();
                }
                return retVal;
            }
        }

        /// <summary>
        /// Starts an online calibration session.
        /// </summary>
        /// <remarks>
        /// An online calibration session is started for all defined calibration ports. For details <see cref="IPmXCPonFlexRayPlatform.StartOnlineCalibration()"/>
        /// </remarks>
        void IPmXCPonFlexRayPlatform.StartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid wrapper = new STAInvoker.STACallWrapperVoid(((IPmXCPonFlexRayPlatform)this).StartOnlineCalibration);
                m_STAInvoker.Call(wrapper);
                return;
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    base.StartOnlineCalibration();
                }
            }
        }


        #endregion
    }
}
