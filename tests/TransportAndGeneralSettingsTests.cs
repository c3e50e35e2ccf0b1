/*
 * Checks that transport-layer and general settings, reached through the automation interfaces or
 * the platform's own objects, store values in named device properties and read them back. They
 * must also refuse bad values, refuse changes while connected, and follow changes made in the
 * device. Tests read device properties with DeviceValue and change them behind the settings with
 * SetDevicePropertyValue. Each test starts from the platform's defaults.
 */
using System;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.XCP;
using Xunit;

namespace XcpOnFlexRay.Tests
{
    public class TransportAndGeneralSettingsTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own platform
        /// with default device values.
        /// </summary>
        private readonly XcpOnFlexRayPlatform m_Platform = new XcpOnFlexRayPlatform();

        [Fact]
        public void TransportLayerSettingsReachTheDevice()
        {
            IPmXCPonFlexRayTransportLayerSettings automation = ((IPmXCPonFlexRayPlatform)m_Platform).XCPonFlexRayTransportLayerSettings;

            automation.MessageBufferSize = 8192;
            Assert.Equal(8192, m_Platform.DeviceValue("MessageBufferSize"));
            automation.InterpolateTimeStampValues = false;
            // The device keeps this flag as the string "0" or "1", not as a bool. Its default "1"
            // is checked while connected.
            Assert.Equal("0", m_Platform.DeviceValue("TimeStampsInterpolation"));
            Assert.False(automation.InterpolateTimeStampValues);
            // Each enum value pairs with the device string it must produce. ThreadPriorityHigher
            // maps to THREAD_PRIORITY_ABOVE_NORMAL, not to a "higher" string.
            foreach (var priority in new[] { Tuple.Create(XCPThreadPriority.ThreadPriorityHighest, "THREAD_PRIORITY_HIGHEST"),
                                             Tuple.Create(XCPThreadPriority.ThreadPriorityHigher, "THREAD_PRIORITY_ABOVE_NORMAL"),
                                             Tuple.Create(XCPThreadPriority.ThreadPriorityNormal, "THREAD_PRIORITY_NORMAL") })
            {
                automation.CommunicationThreadPriority = priority.Item1;
                Assert.Equal(priority.Item2, m_Platform.DeviceValue("MeaurementThreadPriority"));
                Assert.Equal(priority.Item1, automation.CommunicationThreadPriority);
            }
            automation.CounterSettings.PacketCounterValidation = false;
            Assert.False(automation.CounterSettings.PacketCounterValidation);

            // A device string with no matching enum value makes the getter throw
            // ArgumentException.
            m_Platform.SetDevicePropertyValue("MeaurementThreadPriority", "THREAD_PRIORITY_IDLE");
            Assert.Throws<ArgumentException>(() => automation.CommunicationThreadPriority);
        }

        [Fact]
        public void TheDeviceCorrectsOrRefusesAMessageBufferSize()
        {
            IPmXCPonFlexRayTransportLayerSettings automation = ((IPmXCPonFlexRayPlatform)m_Platform).XCPonFlexRayTransportLayerSettings;

            Assert.Throws<ArgumentException>(() => automation.MessageBufferSize = 70000);
            Assert.Throws<ArgumentException>(() => automation.MessageBufferSize = 0);
            Assert.Equal(4096, m_Platform.DeviceValue("MessageBufferSize"));

            m_Platform.XCPonFlexRayTransportLayerSettings.MessageBufferSize = 0;
            Assert.Equal(4096, m_Platform.DeviceValue("MessageBufferSize"));
            m_Platform.XCPonFlexRayTransportLayerSettings.MessageBufferSize = 70000;
            Assert.Equal(65536, m_Platform.DeviceValue("MessageBufferSize"));
        }

        [Fact]
        public void LoggingSettingsChangedInTheDeviceAreForwardedToTheTransportLayerLogging()
        {
            TransportLayerLogging logging = m_Platform.XCPonFlexRayTransportLayerSettings.TransportLayerLogging;
            Assert.Equal("logs", logging.LogFileDir);

            logging.LogFileDir = "traces";
            m_Platform.SetDevicePropertyValue("MaxFileSize", 4096);
            m_Platform.SetDevicePropertyValue("NAX", 7);

            Assert.Equal("traces", m_Platform.DeviceValue("LogFileDir"));
            Assert.Equal("traces", logging.LogFileDir);
            Assert.Equal(4096, logging.MaxFileSize);
        }

        [Fact]
        public void GeneralSettingsKeepTheirValuesAndStartUnpluggedIsKeptInTheDevice()
        {
            IPmXCPonFlexRayGeneralSettings automation = ((IPmXCPonFlexRayPlatform)m_Platform).GeneralSettings;

            ((XCPonFlexRayGeneralSettings)automation).StartUnplugged = true;
            Assert.Equal(1, m_Platform.DeviceValue("StartUnplugged"));
            Assert.True(m_Platform.GeneralSettings.StartUnplugged);
            // A stored 2 reads as false, so the getter does not treat every non-zero number as
            // true.
            m_Platform.SetDevicePropertyValue("StartUnplugged", 2);
            Assert.False(m_Platform.GeneralSettings.StartUnplugged);

            automation.ConfirmAutomaticPageSwitch = false;
            automation.VerifyPageConsistency = false;
            automation.CrossRead = true;
            automation.DisplayStatusInformation = false;
            automation.InitialPage = InitialPageType.ReferencePage;
            automation.AutomaticReconnectBehavior = AutomaticReconnectBehavior.Reconnect;
            automation.StartOnlineCalibrationBehavior = OnlineCalibrationBehavior.DownloadToECU;
            automation.ResumeOnlineCalibrationBehavior = OnlineCalibrationBehavior.UploadFromECU;
            Assert.Equal(new object[] { false, false, true, false, InitialPageType.ReferencePage, AutomaticReconnectBehavior.Reconnect, OnlineCalibrationBehavior.DownloadToECU, OnlineCalibrationBehavior.UploadFromECU },
                new object[] { automation.ConfirmAutomaticPageSwitch, automation.VerifyPageConsistency, automation.CrossRead, automation.DisplayStatusInformation,
                               automation.InitialPage, automation.AutomaticReconnectBehavior, automation.StartOnlineCalibrationBehavior, automation.ResumeOnlineCalibrationBehavior });

            // DownloadToECU is supported when starting online calibration but not when resuming
            // it. Assigning an unsupported behaviour throws ArgumentException.
            Assert.True(automation.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior.DownloadToECU));
            Assert.False(automation.SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior.DownloadToECU));
            Assert.Throws<ArgumentException>(() => automation.ResumeOnlineCalibrationBehavior = OnlineCalibrationBehavior.DownloadToECU);
        }

        [Fact]
        public void DeviceSettingsAreRefusedWhileConnected()
        {
            IPmXCPonFlexRayPlatform automation = m_Platform;
            automation.Connect();

            Assert.Throws<InvalidOperationException>(() => automation.XCPonFlexRayTransportLayerSettings.InterpolateTimeStampValues = false);
            Assert.Throws<InvalidOperationException>(() => automation.XCPonFlexRayTransportLayerSettings.MessageBufferSize = 2048);
            Assert.Throws<InvalidOperationException>(() => automation.XCPonFlexRayTransportLayerSettings.CounterSettings.PacketCounterValidation = false);
            Assert.Throws<InvalidOperationException>(() => m_Platform.GeneralSettings.StartUnplugged = true);
            Assert.Throws<InvalidOperationException>(() => automation.FlexRaySettings.KeySlot.Type = FlexRayKeySlotUsageType.FlexRayKSU_Sync);
            Assert.Throws<InvalidOperationException>(() => automation.XCPonFlexRaySettings.PoolBuffers.Item(0).DAQ = FlexRayPacketAssignmentType.STIM);

            Assert.Equal("1", m_Platform.DeviceValue("TimeStampsInterpolation"));
            Assert.Equal(4096, m_Platform.DeviceValue("MessageBufferSize"));
            Assert.Equal(0, m_Platform.DeviceValue("StartUnplugged"));
        }
    }
}
