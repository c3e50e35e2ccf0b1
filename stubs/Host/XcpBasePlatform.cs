// Stand-in for the host's XCP platform base (torneTec.PlatformObjects.XCP): the platform states that
// automation reads, the connection, measurement, online calibration, page and quick start
// operations with the platform's events, the host's base wizard pages, the XCP counter settings and
// the transport layer logging settings.
using System;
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

        public IPmXCPSettings XCPSettings { get { return null; } }
        public IPmMemorySegments MemorySegments { get { return null; } }
        public IPmXCPSlaveIdentifications SlaveIdentification { get { return null; } }
        public IPmXCPSessionStates SessionStates { get { return null; } }
        public IPmXCPResourceProtectionStates ResourceProtectionStates { get { return null; } }
        public IPmXCPResources Resources { get { return null; } }
        public object VariableDescriptions { get { return null; } }
        public object ActiveVariableDescription { get { return null; } }

        public string Name { get { return ProvidedPlatformType.ToString(); } }
        public string DisplayName { get { return Name; } }
        public string UniqueName { get { return Name + "_" + SubModuleNumber; } }
        public bool IsAssignable { get { return ConnectionState == ConnectionState.Disconnected; } }
        public Capabilities Capabilities { get { return Capabilities.Measurement | Capabilities.Calibration; } }
        public PlatformType Type { get { return ProvidedPlatformType; } }
        public PageConcept PageConcept { get { return PageConcept.WorkingAndReferencePage; } }

        public PlatformCalibrationState CalibrationState { get; private set; }
        public PlatformProposedCalibrationState ProposedCalibrationState { get; private set; }
        public PlugState PlugState { get; private set; }
        public MeasurementState MeasurementState { get; private set; }
        public bool QuickStartPrepared { get; private set; }

        /// <summary>The following values come from the device (ECU image and XCP slave).</summary>
        public string ECUImageFullPath { get { return DeviceString("ECUImageFullPath"); } }
        public string EPK_ECU { get { return DeviceString("EPK_ECU"); } }
        public string EPK_Image { get { return DeviceString("EPK_Image"); } }
        public string EPK_A2L { get { return DeviceString("EPK_A2L"); } }
        public string TransportLayerVersion { get { return DeviceString("TransportLayerVersion"); } }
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
