/*
 * Exposes the general settings of an XCP-on-FlexRay platform to both a property grid and a COM
 * automation interface. StartUnplugged is read and written directly as an integer device property
 * on the owning platform, and writes are only accepted while the device is disconnected. Every
 * interface member goes through one STAInvoker: when InvokeRequired is true the call is marshalled
 * through Call with a wrapper delegate, otherwise a private helper runs inline. Each helper opens
 * an AutomationFlag scope and forwards to the inherited property or method. Setters first consult
 * an AppDomain-wide entry that can veto the change with an exception.
 */
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects
{
	using System;
    using System.Runtime.InteropServices;
	using DEVICELib;
	using torneTec.Visualization.PropertyGrid;
    using torneTec.Common.Automation;
    using torneTec.Visualization;

	/// <summary>
	/// This class represents the general settings for the devices
	/// of platform XcpOnFlexRayPlatform.
	/// At a WMDMPlatform-object this class-object is to find as an subobject
	/// at the "GeneralSettings"-Property
	/// </summary>
	[
	ClassInterface(ClassInterfaceType.AutoDispatch),
	ComVisible(true),
	ComDefaultInterface(typeof(IPmXCPonFlexRayGeneralSettings))
	]
	public class XCPonFlexRayGeneralSettings : torneTec.PlatformObjects.Common.CalibrationPlatformGeneralSettings, torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings
	{
		/// <summary>
		/// The setters expect the AppDomain data under this key to be an object[] of exactly two
		/// items, a bool "allowed" flag and a string message. A write is refused only when the flag
		/// is false and the message is a non-null string. A missing entry, another length, a
		/// non-bool first item or a null message all let the write through.
		/// </summary>
		private const string ConfigurationAllowedKey = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";

		/// <summary>
		/// Set by an explicit cast in the constructor, so a platform of any other type fails there
		/// with InvalidCastException. All device property reads and writes and the connection-state
		/// check go through this reference.
		/// </summary>
		private XcpOnFlexRayPlatform m_platform = null;
        /// <summary>
        /// One invoker per settings object; its InvokeRequired decides whether each interface call
        /// is marshalled or run on the calling thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

		#region Constructors

		//******************************************************************
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="platform"></param>
		public XCPonFlexRayGeneralSettings(DeviceExtensionBase platform) : base(platform)
		{
			// Save reference to platform
			m_platform = (XcpOnFlexRayPlatform)platform;
		}

		#endregion

		/// <summary>
		/// Gets or sets whether the platform has to be started automatically in unplug 
		/// status. This means, that the start process finishes immediately with "no error".
		/// In the unplugged state the platform doesn't consider the device status.
		/// </summary>
		[Visualization.PropertyGrid.LocalizableDisplayName("XCP_START_UNPLUGGED_NAME", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension"), Visualization.PropertyGrid.LocalizableDescription("XCP_START_UNPLUGGED_DESCRIPTION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension"), DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected), SortOrder(-20), HelpID(50421773)]
		public bool StartUnplugged 
		{
			// Reads the stored value straight from the device property store rather than from a
			// field, so the grid and the device always show the same value.
			get 
			{
				object val;
				bool stat;

				// The device property is addressed by the enum member's name as a string, so
				// renaming the enum member changes which property is read.
				stat = m_platform.GetDevicePropertyValue(DeviceProperty.StartUnplugged.ToString(), out val);
				// The status is passed to EvalBool before val is looked at, so any handling of a
				// failed read happens first.
				m_platform.EvalBool(stat);

				// The boxed value is unboxed as int, so the device must report it as an Int32. A
				// value of 1 gives true; any other number, such as 0 or 2, gives false.
				if ((int)val == 1)
					return true;
				else
					return false;
			}

			// Validation happens before any write: the disconnected check runs first, so nothing
			// is written while the platform is connected.
			set 
			{
                // Stays 0 for false; the getter decodes only 1 as true, so the round trip is
                // symmetric.
                int newValue = 0;
				bool stat;

                // Enforces in code the same rule that the DependencyInvokeBinding attribute
                // expresses for the grid, so automation callers cannot bypass it.
                m_platform.CheckDeviceStateDisconnected();
                
                if (value == true)
                    newValue = 1;

				// Written as the int 1 or 0, the same encoding the getter unboxes.
				stat = m_platform.SetDevicePropertyValue(DeviceProperty.StartUnplugged.ToString(), newValue);
                // The grid refresh below only runs if EvalBool lets execution continue past a
                // failed write.
                m_platform.EvalBool(stat);

				// Update property grid
				base.UpdateGridProperty("StartUnplugged");
			}
		}


		#region IPmXCPonFlexRayGeneralSettings Members

		/// <summary>
		/// Because this is an explicit interface implementation, it is reachable only through the
		/// interface. Inside the helpers the plain name resolves to the inherited public property,
		/// so there is no recursion.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.ConfirmAutomaticPageSwitch
		{
			get 
			{
				// Marshals through the invoker when it reports that a switch is needed; otherwise
				// it calls the helper directly. Both paths return the same value.
				return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool>(PmXCPonFlexRayGeneralSettingsGetConfirmAutomaticPageSwitch)) : PmXCPonFlexRayGeneralSettingsGetConfirmAutomaticPageSwitch();
			}
			set
			{
			    // The setter uses the void wrapper and passes the value as a separate argument to
			    // Call, because it has nothing to return.
			    if (m_STAInvoker.InvokeRequired)
			        m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<bool>(PmXCPonFlexRayGeneralSettingsSetConfirmAutomaticPageSwitch), value);
			    else
			        PmXCPonFlexRayGeneralSettingsSetConfirmAutomaticPageSwitch(value);
			}
		}

	    /// <summary>
	    /// Runs on whichever thread the invoker selected.
	    /// </summary>
	    bool PmXCPonFlexRayGeneralSettingsGetConfirmAutomaticPageSwitch()
		{
			// The AutomationFlag scope is disposed when the using block ends, even if the read
			// throws. The flag is therefore set only for the duration of this single access.
			using(new AutomationFlag(true))
			{
			    // Resolves to the inherited ConfirmAutomaticPageSwitch, not the explicit interface
			    // member above.
			    return ConfirmAutomaticPageSwitch;
			}
		}

		void PmXCPonFlexRayGeneralSettingsSetConfirmAutomaticPageSwitch(bool value)
		{
			// Read fresh on every set, so another component can change the permission at any time
			// between calls.
			object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
			// The conditions are short-circuited in order: the length check guards both index
			// reads, and the is-bool test guards the unboxing cast.
			if (configurationAllowed != null && configurationAllowed.Length == 2
				&& configurationAllowed[0] is bool
				&& !(bool) configurationAllowed[0])
			{
				// A non-string second item is treated like a missing message, and the write
				// proceeds.
				string message = configurationAllowed[1] as string;
				if (message != null)
				{
					// Thrown before the flag scope opens, so a vetoed set leaves the value
					// unchanged.
					throw new System.InvalidOperationException(message);
				}
			}
			
			using(new AutomationFlag(true))
			{
				// The explicit this makes the target the inherited property, which holds the
				// actual storage and validation.
				this.ConfirmAutomaticPageSwitch = value;
			}
		}
		
		/// <summary>
		/// Follows the same marshal-or-call pattern as ConfirmAutomaticPageSwitch.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.VerifyPageConsistency
		{
			get 
			{
				return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool>(PmXCPonFlexRayGeneralSettingsGetVerifyPageCon)) : PmXCPonFlexRayGeneralSettingsGetVerifyPageCon();
			}
			set
			{
			    if (m_STAInvoker.InvokeRequired)
			        m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<bool>(PmXCPonFlexRayGeneralSettingsSetVerifyPageCon), value);
			    else
			        PmXCPonFlexRayGeneralSettingsSetVerifyPageCon(value);
			}
		}
		
	    bool PmXCPonFlexRayGeneralSettingsGetVerifyPageCon()
		{
			using(new AutomationFlag(true))
			{
			    // Reads the inherited VerifyPageConsistency inside the automation scope.
			    return VerifyPageConsistency;
			}
		}

	    void PmXCPonFlexRayGeneralSettingsSetVerifyPageCon(bool value)
		{
			// Same veto check as every other automation setter in this class.
			object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
			if (configurationAllowed != null && configurationAllowed.Length == 2
				&& configurationAllowed[0] is bool
				&& !(bool) configurationAllowed[0])
			{
				string message = configurationAllowed[1] as string;
				if (message != null)
				{
					throw new System.InvalidOperationException(message);
				}
			}
			
			using(new AutomationFlag(true))
			{
				this.VerifyPageConsistency = value;
			}
		}
		
		/// <summary>
		/// Enum-valued setting: both the invoker wrappers and the helpers are typed with
		/// InitialPageType, so no conversion happens here.
		/// </summary>
		torneTec.PlatformManagement.Automation.InitialPageType torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.InitialPage
		{
			get 
			{
				return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<InitialPageType>(PmXCPonFlexRayGeneralSettingsGetInitialPage)) : PmXCPonFlexRayGeneralSettingsGetInitialPage();
			}
			set
			{
			    if (m_STAInvoker.InvokeRequired)
			        m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<InitialPageType>(PmXCPonFlexRayGeneralSettingsSetInitialPage), value);
			    else
			        PmXCPonFlexRayGeneralSettingsSetInitialPage(value);
			}
		}
		
	    InitialPageType PmXCPonFlexRayGeneralSettingsGetInitialPage()
		{
			using(new AutomationFlag(true))
			{
			    return InitialPage;
			}
		}

	    /// <summary>
	    /// Any value of the enum type is forwarded; range checking, if any, is left to the
	    /// inherited property.
	    /// </summary>
	    void PmXCPonFlexRayGeneralSettingsSetInitialPage(InitialPageType value)
		{
			object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
			if (configurationAllowed != null && configurationAllowed.Length == 2
				&& configurationAllowed[0] is bool
				&& !(bool) configurationAllowed[0])
			{
				string message = configurationAllowed[1] as string;
				if (message != null)
				{
					throw new System.InvalidOperationException(message);
				}
			}
			
			using(new AutomationFlag(true))
			{
				this.InitialPage = value;
			}
		}
		
		/// <summary>
		/// Boolean setting wired exactly like the other flags.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.CrossRead
		{
			get 
			{
				return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool>(PmXCPonFlexRayGeneralSettingsGetCrossRead)) : PmXCPonFlexRayGeneralSettingsGetCrossRead();
			}
			set
			{
			    if (m_STAInvoker.InvokeRequired)
			        m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<bool>(PmXCPonFlexRayGeneralSettingsSetCrossRead), value);
			    else
			        PmXCPonFlexRayGeneralSettingsSetCrossRead(value);
			}
		}
		
	    bool PmXCPonFlexRayGeneralSettingsGetCrossRead()
		{
			using(new AutomationFlag(true))
			{
			    return CrossRead;
			}
		}

	    /// <summary>
	    /// Like the others, the veto applies only to automation writes; writes through the grid do
	    /// not pass through this helper.
	    /// </summary>
	    void PmXCPonFlexRayGeneralSettingsSetCrossRead(bool value)
		{
			object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
			if (configurationAllowed != null && configurationAllowed.Length == 2
				&& configurationAllowed[0] is bool
				&& !(bool) configurationAllowed[0])
			{
				string message = configurationAllowed[1] as string;
				if (message != null)
				{
					throw new System.InvalidOperationException(message);
				}
			}
			
			using(new AutomationFlag(true))
			{
				this.CrossRead = value;
			}
		}

	    /// <summary>
	    /// Selects the online-calibration behaviour used when starting; its companion method below
	    /// reports which values are accepted.
	    /// </summary>
	    OnlineCalibrationBehavior torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.StartOnlineCalibrationBehavior
		{
			get 
			{
				return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<OnlineCalibrationBehavior>(PmXCPonFlexRayGeneralSettingsGetStartOnlineCalibrationBehavior)) : PmXCPonFlexRayGeneralSettingsGetStartOnlineCalibrationBehavior();
			}
			set
			{
			    if (m_STAInvoker.InvokeRequired)
			        m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>(PmXCPonFlexRayGeneralSettingsSetStartOnlineCalibrationBehavior), value);
			    else
			        PmXCPonFlexRayGeneralSettingsSetStartOnlineCalibrationBehavior(value);
			}
		}

	    OnlineCalibrationBehavior PmXCPonFlexRayGeneralSettingsGetStartOnlineCalibrationBehavior()
		{
			using(new AutomationFlag(true))
			{
			    return StartOnlineCalibrationBehavior;
			}
		}

	    /// <summary>
	    /// A value that is not supported is not filtered here; the inherited property receives it
	    /// as given.
	    /// </summary>
	    void PmXCPonFlexRayGeneralSettingsSetStartOnlineCalibrationBehavior(OnlineCalibrationBehavior value)
		{
			object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
			if (configurationAllowed != null && configurationAllowed.Length == 2
				&& configurationAllowed[0] is bool
				&& !(bool) configurationAllowed[0])
			{
				string message = configurationAllowed[1] as string;
				if (message != null)
				{
					throw new System.InvalidOperationException(message);
				}
			}
			
			using(new AutomationFlag(true))
			{
				this.StartOnlineCalibrationBehavior = value;
			}
		}
		
		/// <summary>
		/// Uses the two-type wrapper, whose second type parameter is the argument type, and passes
		/// behavior separately to Call. There is no veto check, because the query writes nothing.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.SupportsStartOnlineCalibrationBehavior(torneTec.PlatformManagement.Automation.OnlineCalibrationBehavior behavior)
		{
			return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>(PmXCPonFlexRayGeneralSettingsSupportsSetOnlineCalibrationBehavior), behavior) : PmXCPonFlexRayGeneralSettingsSupportsSetOnlineCalibrationBehavior(behavior);
		}
		
	    bool PmXCPonFlexRayGeneralSettingsSupportsSetOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
		{
			using(new AutomationFlag(true))
			{
				// The explicit base call keeps the query on the inherited implementation.
				return base.SupportsStartOnlineCalibrationBehavior(behavior);
			}
		}
		
		/// <summary>
		/// Resume counterpart of StartOnlineCalibrationBehavior, with the same threading and veto
		/// handling.
		/// </summary>
		torneTec.PlatformManagement.Automation.OnlineCalibrationBehavior torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.ResumeOnlineCalibrationBehavior
		{
			get 
			{
				return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<OnlineCalibrationBehavior>(PmXCPonFlexRayGeneralSettingsGetResumeOnlineCalibrationBehavior)) : PmXCPonFlexRayGeneralSettingsGetResumeOnlineCalibrationBehavior();
			}
			set
			{
			    if (m_STAInvoker.InvokeRequired)
			        m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>(PmXCPonFlexRayGeneralSettingsSetResumeOnlineCalibrationBehavior), value);
			    else
			        PmXCPonFlexRayGeneralSettingsSetResumeOnlineCalibrationBehavior(value);
			}
		}
		
	    OnlineCalibrationBehavior PmXCPonFlexRayGeneralSettingsGetResumeOnlineCalibrationBehavior()
		{
			using(new AutomationFlag(true))
			{
			    return ResumeOnlineCalibrationBehavior;
			}
		}

	    /// <summary>
	    /// Blocked by the same AppDomain entry as the start setting, so a single veto covers all of
	    /// these settings.
	    /// </summary>
	    void PmXCPonFlexRayGeneralSettingsSetResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior value)
		{
			object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
			if (configurationAllowed != null && configurationAllowed.Length == 2
				&& configurationAllowed[0] is bool
				&& !(bool) configurationAllowed[0])
			{
				string message = configurationAllowed[1] as string;
				if (message != null)
				{
					throw new System.InvalidOperationException(message);
				}
			}
			
			using(new AutomationFlag(true))
			{
				this.ResumeOnlineCalibrationBehavior = value;
			}
		}
		
		/// <summary>
		/// Lets a caller test a resume behaviour before assigning it, which avoids setting a value
		/// the base rejects.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.SupportsResumeOnlineCalibrationBehavior(torneTec.PlatformManagement.Automation.OnlineCalibrationBehavior behavior)
		{
			return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>(PmXCPonFlexRayGeneralSettingsSupportsResOnlineCalibrationBehavior), behavior) : PmXCPonFlexRayGeneralSettingsSupportsResOnlineCalibrationBehavior(behavior);
		}
		
	    bool PmXCPonFlexRayGeneralSettingsSupportsResOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
		{
			using(new AutomationFlag(true))
			{
				// Forwards to the base check inside the automation scope.
				return base.SupportsResumeOnlineCalibrationBehavior(behavior);
			}
		}
		
		/// <summary>
		/// The interface member has the same name as its enum type. The helper's plain-name
		/// reference still resolves to the inherited property.
		/// </summary>
		torneTec.PlatformManagement.Automation.AutomaticReconnectBehavior torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.AutomaticReconnectBehavior
		{
			get 
			{
				return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<AutomaticReconnectBehavior>(PmXCPonFlexRayGeneralSettingsGetAutomaticReconnectBehavior)) : PmXCPonFlexRayGeneralSettingsGetAutomaticReconnectBehavior();
			}
			set
			{
			    if (m_STAInvoker.InvokeRequired)
			        m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<AutomaticReconnectBehavior>(PmXCPonFlexRayGeneralSettingsSetAutomaticReconnectBehavior), value);
			    else
			        PmXCPonFlexRayGeneralSettingsSetAutomaticReconnectBehavior(value);
			}
		}

	    AutomaticReconnectBehavior PmXCPonFlexRayGeneralSettingsGetAutomaticReconnectBehavior()
		{
			using(new AutomationFlag(true))
			{
			    return AutomaticReconnectBehavior;
			}
		}

	    /// <summary>
	    /// Writes the reconnect behaviour through the inherited property once the veto check
	    /// passes.
	    /// </summary>
	    void PmXCPonFlexRayGeneralSettingsSetAutomaticReconnectBehavior(AutomaticReconnectBehavior value)
		{
			object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
			if (configurationAllowed != null && configurationAllowed.Length == 2
				&& configurationAllowed[0] is bool
				&& !(bool) configurationAllowed[0])
			{
				string message = configurationAllowed[1] as string;
				if (message != null)
				{
					throw new System.InvalidOperationException(message);
				}
			}
			
			using(new AutomationFlag(true))
			{
				this.AutomaticReconnectBehavior = value;
			}
		}
		
		/// <summary>
		/// The last setting exposed over automation; it follows the same invoker, flag and veto
		/// sequence.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmXCPonFlexRayGeneralSettings.DisplayStatusInformation
		{
			get 
			{
				return m_STAInvoker.InvokeRequired ? m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool>(PmXCPonFlexRayGeneralSettingsGetDisplayStatusInformation)) : PmXCPonFlexRayGeneralSettingsGetDisplayStatusInformation();
			}
			set
			{
			    if (m_STAInvoker.InvokeRequired)
			        m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<bool>(PmXCPonFlexRayGeneralSettingsSetDisplayStatusInformation), value);
			    else
			        PmXCPonFlexRayGeneralSettingsSetDisplayStatusInformation(value);
			}
		}
		
	    bool PmXCPonFlexRayGeneralSettingsGetDisplayStatusInformation()
		{
			using(new AutomationFlag(true))
			{
			    return DisplayStatusInformation;
			}
		}

	    /// <summary>
	    /// If configuration is vetoed, the InvalidOperationException reaches the automation caller,
	    /// marshalled through the invoker on the marshalled path, and the display setting is not
	    /// changed.
	    /// </summary>
	    void PmXCPonFlexRayGeneralSettingsSetDisplayStatusInformation(bool value)
		{
			object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
			if (configurationAllowed != null && configurationAllowed.Length == 2
				&& configurationAllowed[0] is bool
				&& !(bool) configurationAllowed[0])
			{
				string message = configurationAllowed[1] as string;
				if (message != null)
				{
					throw new System.InvalidOperationException(message);
				}
			}
			
			using(new AutomationFlag(true))
			{
				this.DisplayStatusInformation = value;
			}
		}
		#endregion
		
	}
}
