// Stand-in for the host's XCP platform base (torneTec.PlatformObjects.XCP): the platform states that
// automation reads, the connection, measurement, online calibration, page and quick start
// operations with the platform's events, the host's base wizard pages, the XCP counter settings and
// the transport layer logging settings.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Private;
using torneTec.Common.Wizard;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformObjects.XCP
{
    public abstract class XcpBasePlatform : COMUsingPlatform
    {
        protected XcpBasePlatform()
        {
        }

        [Browsable(false)]
        public IPmXCPSettings XCPSettings { get { return null; } }
        [Browsable(false)]
        public IPmMemorySegments MemorySegments { get { return null; } }
        [Browsable(false)]
        public IPmXCPSlaveIdentifications SlaveIdentification { get { return null; } }
        [Browsable(false)]
        public IPmXCPSessionStates SessionStates { get { return null; } }
        [Browsable(false)]
        public IPmXCPResourceProtectionStates ResourceProtectionStates { get { return null; } }
        [Browsable(false)]
        public IPmXCPResources Resources { get { return null; } }
        [Browsable(false)]
        public object VariableDescriptions { get { return null; } }
        [Browsable(false)]
        public object ActiveVariableDescription { get { return null; } }

        [Browsable(false)]
        public string Name { get { return ProvidedPlatformType.ToString(); } }
        [Browsable(false)]
        public string DisplayName { get { return Name; } }
        [Browsable(false)]
        public string UniqueName { get { return Name + "_" + SubModuleNumber; } }
        [Browsable(false)]
        public bool IsAssignable { get { return ConnectionState == ConnectionState.Disconnected; } }
        [Browsable(false)]
        public Capabilities Capabilities { get { return Capabilities.Measurement | Capabilities.Calibration; } }
        [Browsable(false)]
        public PlatformType Type { get { return ProvidedPlatformType; } }
        [Browsable(false)]
        public PageConcept PageConcept { get { return PageConcept.WorkingAndReferencePage; } }

        [Browsable(false)]
        public PlatformCalibrationState CalibrationState { get; private set; }
        [Browsable(false)]
        public PlatformProposedCalibrationState ProposedCalibrationState { get; private set; }
        [Browsable(false)]
        public PlugState PlugState { get; private set; }
        [Browsable(false)]
        public MeasurementState MeasurementState { get; private set; }
        [Browsable(false)]
        public bool QuickStartPrepared { get; private set; }

        /// <summary>The following values come from the device (ECU image and XCP slave).</summary>
        [Browsable(false)]
        public string ECUImageFullPath { get { return DeviceString("ECUImageFullPath"); } }
        [Browsable(false)]
        public string EPK_ECU { get { return DeviceString("EPK_ECU"); } }
        [Browsable(false)]
        public string EPK_Image { get { return DeviceString("EPK_Image"); } }
        [Browsable(false)]
        public string EPK_A2L { get { return DeviceString("EPK_A2L"); } }
        [Browsable(false)]
        public string TransportLayerVersion { get { return DeviceString("TransportLayerVersion"); } }
        [Browsable(false)]
        public string ProtocolLayerVersion { get { return DeviceString("ProtocolLayerVersion"); } }

        /// <summary>The host's own pages for the purpose, in their order.</summary>
        public virtual object[] ProvideWizardPages(WizardPurpose purpose, int commandID)
        {
            return new object[] { new HostWizardPage("ECU Description"), new HostWizardPage("Summary") };
        }

        public void Connect()
        {
            CheckDeviceStateDisconnected();
            ConnectionState = ConnectionState.Connected;
            Connection.OnPlatformConnected();
            PlugState = PlugState.Plugged;
            Connection.OnPlatformPlugged();
        }

        public void Disconnect()
        {
            if (ConnectionState != ConnectionState.Connected)
            {
                throw new InvalidOperationException("The platform is not connected.");
            }
            if (CanStopMeasurement())
            {
                StopMeasurement();
            }
            if (CanStopOnlineCalibration())
            {
                StopOnlineCalibration();
            }
            PlugState = PlugState.Unplugged;
            Connection.OnPlatformUnplugged();
            ConnectionState = ConnectionState.Disconnected;
            Connection.OnPlatformDisconnected();
        }

        public bool CanStartMeasurement()
        {
            return ConnectionState == ConnectionState.Connected && MeasurementState == MeasurementState.Stopped;
        }

        public bool CanStopMeasurement()
        {
            return MeasurementState == MeasurementState.Running;
        }

        public void StartMeasurement()
        {
            Measurement.OnPlatformMeasurementStarting();
            if (!CanStartMeasurement())
            {
                Measurement.OnPlatformMeasurementStartingFailed();
                throw new InvalidOperationException("The measurement cannot be started.");
            }
            MeasurementState = MeasurementState.Running;
            Measurement.OnPlatformMeasurementStarted();
        }

        public void StopMeasurement()
        {
            if (!CanStopMeasurement())
            {
                throw new InvalidOperationException("No measurement is running.");
            }
            MeasurementState = MeasurementState.Stopped;
            Measurement.OnPlatformMeasurementStopped();
        }

        public bool CanStartOnlineCalibration()
        {
            return ConnectionState == ConnectionState.Connected && CalibrationState == PlatformCalibrationState.Offline;
        }

        public bool CanStopOnlineCalibration()
        {
            return CalibrationState == PlatformCalibrationState.Online;
        }

        public void StartOnlineCalibration()
        {
            Calibration.OnPlatformOnlineCalibrationStarting();
            if (!CanStartOnlineCalibration())
            {
                Calibration.OnPlatformOnlineCalibrationStartingFailed();
                throw new InvalidOperationException("The online calibration cannot be started.");
            }
            CalibrationState = PlatformCalibrationState.Online;
            Calibration.OnPlatformOnlineCalibrationStarted();
        }

        public void StopOnlineCalibration()
        {
            if (!CanStopOnlineCalibration())
            {
                throw new InvalidOperationException("No online calibration session exists.");
            }
            CalibrationState = PlatformCalibrationState.Offline;
            Calibration.OnPlatformOnlineCalibrationStopped();
        }

        public void CopyWorkingPageToReferencePage()
        {
            CheckOnlineCalibration();
            ProposedCalibrationState = PlatformProposedCalibrationState.PagesEqual;
        }

        public void CopyReferencePageToWorkingPage()
        {
            CheckOnlineCalibration();
            ProposedCalibrationState = PlatformProposedCalibrationState.PagesEqual;
        }

        public void ActivateDataPageFreezing()
        {
            CheckOnlineCalibration();
            ProposedCalibrationState = PlatformProposedCalibrationState.DataPageFrozen;
        }

        public void PrepareECUForQuickStart()
        {
            if (ConnectionState != ConnectionState.Connected)
            {
                throw new InvalidOperationException("The platform is not connected.");
            }
            QuickStartPrepared = true;
        }

        public void ClearQuickStartConfiguration()
        {
            QuickStartPrepared = false;
        }

        /// <summary>Raises the handler when there is one.</summary>
        protected int FireEvent(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            return 0;
        }

        private IConnectionDeviceEvents Connection { get { return (IConnectionDeviceEvents)this; } }
        private ICalibrationDeviceEvents Calibration { get { return (ICalibrationDeviceEvents)this; } }
        private IMeasurementDeviceEvents Measurement { get { return (IMeasurementDeviceEvents)this; } }

        private void CheckOnlineCalibration()
        {
            if (CalibrationState != PlatformCalibrationState.Online)
            {
                throw new InvalidOperationException("No online calibration session exists.");
            }
        }

        private string DeviceString(string name)
        {
            object value;
            return GetDevicePropertyValue(name, out value) ? value as string : "";
        }
    }

    /// <summary>The XCP counter settings that the host keeps for a platform.</summary>
    public class XCPCounterSettingsInternal
    {
        private readonly DeviceExtensionBase m_Platform;
        private bool m_PacketCounterValidation = true;

        public XCPCounterSettingsInternal(DeviceExtensionBase platform)
        {
            m_Platform = platform;
        }

        public bool PacketCounterValidation
        {
            get { return m_PacketCounterValidation; }
            set
            {
                m_Platform.CheckDeviceStateDisconnected();
                m_PacketCounterValidation = value;
            }
        }
    }

    /// <summary>
    /// The transport layer logging settings, kept in the device as LogFileDir and MaxFileSize and
    /// read again when the platform forwards a change of either.
    /// </summary>
    public class TransportLayerLogging : IPmCalibrationPlatformTransportLayerLogging
    {
        private const string LOG_FILE_DIR = "LogFileDir";
        private const string MAX_FILE_SIZE = "MaxFileSize";

        private readonly DeviceExtensionBase m_Platform;
        private string m_LogFileDir;
        private int m_MaxFileSize;

        public TransportLayerLogging(DeviceExtensionBase platform)
        {
            m_Platform = platform;
            OnSingleDevicePropertyChanged(LOG_FILE_DIR);
            OnSingleDevicePropertyChanged(MAX_FILE_SIZE);
        }

        public string LogFileDir
        {
            get { return m_LogFileDir; }
            set { Write(LOG_FILE_DIR, value); }
        }

        public int MaxFileSize
        {
            get { return m_MaxFileSize; }
            set { Write(MAX_FILE_SIZE, value); }
        }

        public void OnSingleDevicePropertyChanged(string propertyName)
        {
            object value;
            if (m_Platform.GetDevicePropertyValue(propertyName, out value))
            {
                if (propertyName == LOG_FILE_DIR)
                {
                    m_LogFileDir = (string)value;
                }
                else if (propertyName == MAX_FILE_SIZE)
                {
                    m_MaxFileSize = (int)value;
                }
            }
        }

        private void Write(string name, object value)
        {
            m_Platform.CheckDeviceStateDisconnected();
            if (!m_Platform.SetDevicePropertyValue(name, value))
            {
                throw new COMException(Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
        }
    }
}
