// Stand-in for the host's automation type library (torneTec.PlatformManagement.Automation): the
// IPm... interfaces that automation scripts use and the enumerations they carry. Each interface
// holds the members the device extension implements or calls.
using System.Collections;

namespace torneTec.PlatformManagement.Automation
{
    public enum ConnectionState
    {
        // The other name of Disconnected comes first, so that Disconnected is the one shown.
        ConnectionStateDisconnected = 0,
        Disconnected = ConnectionStateDisconnected,
        Connected = 1
    }

    public enum FlexRayChannel
    {
        FlexRayChannelA = 0,
        FlexRayChannelB = 1
    }

    public enum FlexRayLPDUItemType
    {
        STATIC = 0,
        FlexRayStaticLPDUItem = STATIC,
        Fixed = 1,
        Frame = 2
    }

    /// <summary>Each value equals the repetition count it names.</summary>
    public enum FlexRayCycleRepetitionCount
    {
        FlexRayCycleRepetitionCount1 = 1,
        FlexRayCycleRepetitionCount2 = 2,
        FlexRayCycleRepetitionCount4 = 4,
        FlexRayCycleRepetitionCount8 = 8,
        FlexRayCycleRepetitionCount16 = 16,
        FlexRayCycleRepetitionCount32 = 32,
        FlexRayCycleRepetitionCount64 = 64
    }

    public enum FlexRayPacketAssignmentType
    {
        Static_Packet = 0,
        Daq_Packet = 1,
        STIM = 2
    }

    public enum FlexRayControllerConfiguration
    {
        FlexRayControllerConfigurationA2L = 0,
        FlexRayControllerConfigurationFibexFile = 1,
        FlexRayControllerConfigurationChiFile = 2,
        FlexRayControllerConfigurationExternaldSPACEFile = 3
    }

    public enum FlexRayKeySlotUsageType
    {
        FlexRayKSU_None = 0,
        FlexRayKSU_Sync = 1,
        FlexRayKSU_StartupSync = 2
    }

    public enum FlexRayHeaderType
    {
        FlexRayHeaderTypeStandard = 0,
        FlexRayHeaderTypeExtended = 1
    }

    public enum FlexRayPacketAlignment
    {
        FlexRayPacketAlignment8Bit = 0,
        FlexRayPacketAlignment16Bit = 1,
        FlexRayPacketAlignment32Bit = 2
    }

    public enum XCPThreadPriority
    {
        ThreadPriorityNormal = 0,
        ThreadPriorityHigher = 1,
        ThreadPriorityHighest = 2
    }

    public enum InitialPageType
    {
        WorkingPage = 0,
        ReferencePage = 1
    }

    public enum OnlineCalibrationBehavior
    {
        Ask = 0,
        UploadFromECU = 1,
        DownloadToECU = 2
    }

    public enum AutomaticReconnectBehavior
    {
        Off = 0,
        Reconnect = 1
    }

    public enum PlatformType
    {
        XCPonFlexRayPlatform
    }

    [System.Flags]
    public enum Capabilities
    {
        None = 0,
        Measurement = 1,
        Calibration = 2
    }

    public enum PlatformCalibrationState
    {
        Offline = 0,
        Online = 1
    }

    public enum PlatformProposedCalibrationState
    {
        None = 0,
        PagesEqual = 1,
        DataPageFrozen = 2
    }

    public enum PlugState
    {
        Unplugged = 0,
        Plugged = 1
    }

    public enum MeasurementState
    {
        Stopped = 0,
        Running = 1
    }

    public enum PageConcept
    {
        WorkingAndReferencePage = 0
    }

    public interface IPmXCPSettings { }
    public interface IPmMemorySegments { }
    public interface IPmXCPSlaveIdentifications { }
    public interface IPmXCPSessionStates { }
    public interface IPmXCPResourceProtectionStates { }
    public interface IPmXCPResources { }
    public interface IPmCalibrationPlatformTransportLayerLogging { }
    public interface IPmFlexRayInterfaceVendors { }
    public interface IPmFlexRaySelectedController { }
    public interface IPmFlexRayCommunicationControllerSettings { }

    public interface IPmFlexRayInterfaceVendor
    {
        string Name { get; }
        object OfflineConfiguration { get; }
    }

    public interface IPmFlexRayController
    {
        IPmFlexRayInterface Interface { get; }
        int ControllerIndex { get; }
        void Select();
    }

    public interface IPmFlexRayControllers
    {
        IPmFlexRayController Item(object Index);
        IPmFlexRayController ItemByControllerIndex(int ControllerIndex);
        int Count { get; }
        IEnumerator GetEnumerator();
    }

    public interface IPmFlexRayInterface
    {
        string Name { get; }
        string SerialNumber { get; }
        IPmFlexRayInterfaceVendor Vendor { get; }
        IPmFlexRayControllers Controllers { get; }
    }

    public interface IPmFlexRayInterfaceSelection
    {
        bool AutomaticAssignment { get; set; }
        IPmFlexRaySelectedController SelectedController { get; }
        IPmFlexRayInterfaceVendors Vendors { get; }
        IPmFlexRayControllers AvailableControllers { get; }
    }

    public interface IPmFlexRaySettings
    {
        FlexRayControllerConfiguration ControllerConfiguration { get; set; }
        string FibexFileReferencedByA2LFullPath { get; }
        string ExternalConfigurationFileFullPath { get; set; }
        IPmFlexRayCommunicationControllerSettings CommunicationControllerSettings { get; }
        IPmXCPonFlexRayKeySlotUsage KeySlot { get; }
    }

    public interface IPmFlexRayCommunicationControllerProperty
    {
        string Name { get; }
        string Value { get; set; }
    }

    public interface IPmXCPonFlexRayCounterSettings
    {
        bool PacketCounterValidation { get; set; }
    }

    public interface IPmXCPonFlexRayTransportLayerSettings
    {
        int MessageBufferSize { get; set; }
        XCPThreadPriority CommunicationThreadPriority { get; set; }
        IPmXCPonFlexRayCounterSettings CounterSettings { get; }
        bool InterpolateTimeStampValues { get; set; }
        IPmCalibrationPlatformTransportLayerLogging TransportLayerLogging { get; }
    }

    public interface IPmXCPonFlexRayGeneralSettings
    {
        bool ConfirmAutomaticPageSwitch { get; set; }
        bool VerifyPageConsistency { get; set; }
        InitialPageType InitialPage { get; set; }
        bool CrossRead { get; set; }
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
        AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }
        bool DisplayStatusInformation { get; set; }
    }

    public interface IPmXCPonFlexRaySettings
    {
        string SelectedClusterIdentifier { get; }
        string SelectedMasterControllerNode { get; }
        IPmXCPonFlexRayInitialCMDBuffer InitialCMDBuffer { get; }
        IPmXCPonFlexRayInitialRES_ERRBuffer InitialRES_ERRBuffer { get; }
        int T1_FLX { get; set; }
        int NAX { get; set; }
        FlexRayHeaderType HeaderType { get; set; }
        FlexRayPacketAlignment PacketAlignment { get; set; }
        IPmXCPonFlexRayPoolBuffers PoolBuffers { get; }
    }

    public interface IPmXCPonFlexRayKeySlotUsage
    {
        FlexRayKeySlotUsageType Type { get; set; }
        int SlotIdentifier { get; set; }
    }

    public interface IPmXCPonFlexRayInitialCMDBuffer
    {
        IPmXCPonFlexRaySlotID SlotIdentifier { get; }
        IPmXCPonFlexRayOffset Offset { get; }
        IPmXCPonFlexRayCycleRepetition CycleRepetition { get; }
        IPmXCPonFlexRayChannel Channel { get; }
        IPmXCPonFlexRayLength Length { get; }
    }

    public interface IPmXCPonFlexRayInitialRES_ERRBuffer
    {
        FlexRayPacketAssignmentType DAQ { get; set; }
        IPmXCPonFlexRaySlotID SlotIdentifier { get; }
        IPmXCPonFlexRayOffset Offset { get; }
        IPmXCPonFlexRayCycleRepetition CycleRepetition { get; }
        IPmXCPonFlexRayChannel Channel { get; }
        IPmXCPonFlexRayLength Length { get; }
    }

    public interface IPmXCPonFlexRayPoolBuffer
    {
        int BufferIdentifier { get; set; }
        FlexRayPacketAssignmentType DAQ { get; set; }
        IPmXCPonFlexRaySlotID SlotIdentifier { get; }
        IPmXCPonFlexRayOffset Offset { get; }
        IPmXCPonFlexRayCycleRepetition CycleRepetition { get; }
        IPmXCPonFlexRayChannel Channel { get; }
        IPmXCPonFlexRayLength Length { get; }
    }

    public interface IPmXCPonFlexRayPoolBuffers
    {
        IEnumerator GetEnumerator();
        IPmXCPonFlexRayPoolBuffer Add();
        void Remove(object Index);
        IPmXCPonFlexRayPoolBuffer Item(object Index);
        IPmXCPonFlexRayPoolBuffer ItemByBufferIdentifier(object Index);
        int Count { get; }
    }

    public interface IPmXCPonFlexRaySlotID
    {
        int Value { get; set; }
        FlexRayLPDUItemType Type { get; set; }
    }

    public interface IPmXCPonFlexRayCycleRepetition
    {
        FlexRayCycleRepetitionCount Value { get; set; }
        FlexRayLPDUItemType Type { get; set; }
    }

    public interface IPmXCPonFlexRayChannel
    {
        FlexRayChannel Value { get; set; }
        FlexRayLPDUItemType Type { get; set; }
    }

    public interface IPmXCPonFlexRayLength
    {
        FlexRayLPDUItemType Type { get; set; }
        int Value { get; set; }
    }

    public interface IPmXCPonFlexRayOffset
    {
        int Value { get; set; }
        FlexRayLPDUItemType Type { get; set; }
    }

    public interface IPmXCPonFlexRayPlatform
    {
        IPmFlexRayInterfaceSelection InterfaceSelection { get; }
        IPmFlexRaySettings FlexRaySettings { get; }
        IPmXCPonFlexRaySettings XCPonFlexRaySettings { get; }
        IPmXCPSettings XCPSettings { get; }
        IPmXCPonFlexRayTransportLayerSettings XCPonFlexRayTransportLayerSettings { get; }
        IPmXCPonFlexRayGeneralSettings GeneralSettings { get; }
        string ECUImageFullPath { get; }
        string Name { get; }
        string DisplayName { get; }
        string UniqueName { get; }
        bool IsAssignable { get; }
        ConnectionState ConnectionState { get; }
        Capabilities Capabilities { get; }
        PlatformType Type { get; }
        PlatformCalibrationState CalibrationState { get; }
        PlatformProposedCalibrationState ProposedCalibrationState { get; }
        PlugState PlugState { get; }
        MeasurementState MeasurementState { get; }
        IPmMemorySegments MemorySegments { get; }
        object VariableDescriptions { get; }
        object ActiveVariableDescription { get; }
        string EPK_ECU { get; }
        PageConcept PageConcept { get; }
        IPmXCPSlaveIdentifications SlaveIdentification { get; }
        string TransportLayerVersion { get; }
        string ProtocolLayerVersion { get; }
        IPmXCPSessionStates SessionStates { get; }
        IPmXCPResourceProtectionStates ResourceProtectionStates { get; }
        IPmXCPResources Resources { get; }
        string EPK_Image { get; }
        string EPK_A2L { get; }

        void StopOnlineCalibration();
        void ActivateDataPageFreezing();
        void PrepareECUForQuickStart();
        void ClearQuickStartConfiguration();
        void CopyWorkingPageToReferencePage();
        void CopyReferencePageToWorkingPage();
        bool CanStartMeasurement();
        bool CanStopMeasurement();
        void StartMeasurement();
        void StopMeasurement();
        void Connect();
        void Disconnect();
        bool CanStartOnlineCalibration();
        bool CanStopOnlineCalibration();
        void StartOnlineCalibration();
    }
}
