/*
 * Checks the FlexRay settings of an XcpOnFlexRayPlatform through two views. One is the automation
 * object reached through IPmXCPonFlexRayPlatform, whose setters validate and throw. The other is
 * the platform's own FlexRaySettings object, which the tests treat as the property grid's view and
 * which is more lenient. Each test writes through one view and then either reads the raw device
 * value with DeviceValue or plants a raw device string with SetDevicePropertyValue, so enum
 * values, device strings and displayed text are checked in both directions. xUnit creates a new
 * class instance for each test, so every test starts from a fresh platform.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.FlexRaySettings;
using Xunit;

namespace XcpOnFlexRay.Tests
{
    public class FlexRaySettingsTests
    {
        /// <summary>
        /// This is an AppDomain data key that the veto test sets to an object array of a flag and a
        /// message; the test expects automation writes to consult it before they write anything.
        /// </summary>
        private const string ConfigurationAllowed = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";

        /// <summary>
        /// The field initializer runs before the constructor body, so the constructor can take the
        /// automation view from this platform.
        /// </summary>
        private readonly XcpOnFlexRayPlatform m_Platform = new XcpOnFlexRayPlatform();
        private readonly IPmFlexRaySettings m_Automation;

        public FlexRaySettingsTests()
        {
            // The automation object is read through the interface, not through the platform's own
            // FlexRaySettings property, which the tests use as the grid view; the two views behave
            // differently on bad input.
            m_Automation = ((IPmXCPonFlexRayPlatform)m_Platform).FlexRaySettings;
        }

        [Fact]
        public void ControllerConfigurationMapsEachMethodToItsDeviceString()
        {
            // Each pair is an enum value and the exact string the device must hold after setting
            // it. The loop also reads the enum back, so each mapping is checked in both
            // directions.
            var methods = new[]
            {
                Tuple.Create(FlexRayControllerConfiguration.FlexRayControllerConfigurationFibexFile, "External Fibex File"),
                Tuple.Create(FlexRayControllerConfiguration.FlexRayControllerConfigurationChiFile, "External CHI File"),
                Tuple.Create((FlexRayControllerConfiguration)3, "External torneTec Configuration File"),
                Tuple.Create(FlexRayControllerConfiguration.FlexRayControllerConfigurationA2L, "Fibex File referenced by A2L")
            };
            foreach (var method in methods)
            {
                m_Automation.ControllerConfiguration = method.Item1;
                Assert.Equal(method.Item2, m_Platform.DeviceValue("ConfigurationMethod"));
                Assert.Equal(method.Item1, m_Automation.ControllerConfiguration);
            }
            // A value outside the four mapped ones, here 9, must be refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => m_Automation.ControllerConfiguration = (FlexRayControllerConfiguration)9);

            // A device string outside the table has no enum to map back to, so reading the
            // property must throw rather than fall back to a default.
            m_Platform.SetDevicePropertyValue("ConfigurationMethod", "Fibex");
            Assert.Throws<ArgumentException>(() => m_Automation.ControllerConfiguration);
        }

        [Fact]
        public void ConfigurationFilePathsShowNotSetValuesAndAreWrittenOnlyForAFileMethodWhileDisconnected()
        {
            // With the starting device data, automation reads this path as empty text while the
            // grid shows ---. Once the device holds an empty string, the grid shows (not set)
            // instead, so the two placeholders come from different device states.
            Assert.Equal("", m_Automation.FibexFileReferencedByA2LFullPath);
            Assert.Equal("---", m_Platform.FlexRaySettings.FibexFileReferencedByA2LFullPath);
            m_Platform.SetDevicePropertyValue("FbxFilenameA2L", "");
            Assert.Equal("(not set)", m_Platform.FlexRaySettings.FibexFileReferencedByA2LFullPath);
            Assert.Equal("(not set)", m_Platform.FlexRaySettings.ExternalConfigurationFileFullPath);

            // The device holds the A2L method.
            m_Automation.ControllerConfiguration = FlexRayControllerConfiguration.FlexRayControllerConfigurationA2L;
            // While the A2L method is set, an external file path does not apply, so the write is
            // refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => m_Automation.ExternalConfigurationFileFullPath = "cluster.chi");

            m_Automation.ControllerConfiguration = FlexRayControllerConfiguration.FlexRayControllerConfigurationChiFile;
            // Under the CHI method the external path is stored in the device's ChiFilename value.
            m_Automation.ExternalConfigurationFileFullPath = "cluster.chi";
            Assert.Equal("cluster.chi", m_Platform.DeviceValue("ChiFilename"));
            Assert.Equal("cluster.chi", m_Automation.ExternalConfigurationFileFullPath);

            // The grid's file dialog closed with Cancel leaves the path as it was.
            UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(m_Platform.FlexRaySettings)["ExternalConfigurationFileFullPath"].GetEditor(typeof(UITypeEditor));
            InterfaceSelectionUiTests.WhenDialogShows<Form>(dialog => dialog.DialogResult = DialogResult.Cancel);
            // EditValue gets a null context and provider here; the expected result is the value
            // passed in, unchanged.
            Assert.Equal("cluster.chi", editor.EditValue(null, null, "cluster.chi"));

            ((IPmXCPonFlexRayPlatform)m_Platform).Connect();
            // Once connected, a path write is refused with InvalidOperationException, a different
            // exception from the ArgumentException for a wrong method. The next assertion shows
            // that the device value is untouched.
            Assert.Throws<InvalidOperationException>(() => m_Automation.ExternalConfigurationFileFullPath = "other.chi");
            Assert.Equal("cluster.chi", m_Platform.DeviceValue("ChiFilename"));
        }

        [Fact]
        public void ExternalPathIsRefusedUntilTheMethodHasBeenRead()
        {
            m_Platform.SetDevicePropertyValue("ConfigurationMethod", "External CHI File");
            // The device already holds the CHI method, yet a write made before
            // ControllerConfiguration has been read through automation must still fail. Only after
            // the read does the same write go through.
            Assert.Throws<ArgumentException>(() => m_Automation.ExternalConfigurationFileFullPath = "cluster.chi");

            Assert.Equal(FlexRayControllerConfiguration.FlexRayControllerConfigurationChiFile, m_Automation.ControllerConfiguration);
            m_Automation.ExternalConfigurationFileFullPath = "cluster.chi";
            Assert.Equal("cluster.chi", m_Platform.DeviceValue("ChiFilename"));
        }

        [Fact]
        public void KeySlotMapsTheDeviceStringsAndClampsTheSlotOnlyForTheGrid()
        {
            IPmXCPonFlexRayKeySlotUsage keySlot = m_Automation.KeySlot;
            keySlot.Type = FlexRayKeySlotUsageType.FlexRayKSU_Sync;
            Assert.Equal("SYNC", m_Platform.DeviceValue("KeySlotUsageType"));
            keySlot.Type = FlexRayKeySlotUsageType.FlexRayKSU_StartupSync;
            Assert.Equal("STARTUP-SYNC", m_Platform.DeviceValue("KeySlotUsageType"));
            Assert.Equal(FlexRayKeySlotUsageType.FlexRayKSU_StartupSync, keySlot.Type);
            keySlot.Type = FlexRayKeySlotUsageType.FlexRayKSU_None;
            Assert.Equal("NONE", m_Platform.DeviceValue("KeySlotUsageType"));
            // An empty device string reads back as None instead of being refused, unlike an
            // unknown string such as ASYNC, which makes the getter throw.
            m_Platform.SetDevicePropertyValue("KeySlotUsageType", "");
            Assert.Equal(FlexRayKeySlotUsageType.FlexRayKSU_None, keySlot.Type);
            m_Platform.SetDevicePropertyValue("KeySlotUsageType", "ASYNC");
            Assert.Throws<ArgumentException>(() => keySlot.Type);

            keySlot.SlotIdentifier = 2047;
            // Automation accepts 2047 but refuses 2048 with ArgumentException, and the device
            // keeps 2047.
            Assert.Throws<ArgumentException>(() => keySlot.SlotIdentifier = 2048);
            Assert.Equal(2047, m_Platform.DeviceValue("KeySlotUsageSlotId"));
            // The grid object takes -5 without throwing, and the value then reads back as 0
            // through automation, so the two views handle out-of-range slots differently.
            m_Platform.FlexRaySettings.KeySlot.SlotIdentifier = -5;
            Assert.Equal(0, keySlot.SlotIdentifier);
        }

        [Fact]
        public void ControllerSettingsAreListedFromTheDeviceAndAValueGoesToItUnderItsFullName()
        {
            IEnumerable settings = (IEnumerable)m_Automation.CommunicationControllerSettings;
            IPmFlexRayCommunicationControllerProperty[] properties = settings.Cast<IPmFlexRayCommunicationControllerProperty>().ToArray();
            // The list keeps the device's parameter order, and each entry's Name is the short
            // form, without the prefix that the device rows carry.
            Assert.Equal(new[] { "gdCycle", "gdStaticSlot", "gNumberOfStaticSlots", "gPayloadLengthStatic", "pKeySlotId" }, properties.Select(p => p.Name));
            Assert.Equal("5000", properties[0].Value);

            properties[0].Value = "4000";

            object[] rows;
            ((IFlexRayPlatformBase)m_Platform.Device).GetCCParameterList(out rows);
            // Each row from GetCCParameterList is an object array of full parameter name and value
            // text. Writing 4000 to gdCycle must reach the row named
            // FlexRay.CommunicationController.P.gdCycle.
            Assert.Equal(new object[] { "FlexRay.CommunicationController.P.gdCycle", "4000" }, (object[])rows[0]);
            // A fresh read of the list must show the new value as well.
            Assert.Equal("4000", ((IPmFlexRayCommunicationControllerProperty)((IList)m_Automation.CommunicationControllerSettings)[0]).Value);
        }

        [Fact]
        public void AControllerSettingNoLongerListedIsIgnoredFromTheGridAndRefusedFromAutomation()
        {
            // This holds the property object from before the method changes, so it outlives its
            // place in the list.
            IPmFlexRayCommunicationControllerProperty property = (IPmFlexRayCommunicationControllerProperty)((IList)m_Automation.CommunicationControllerSettings)[0];
            // A file method lists no settings from the device.
            m_Automation.ControllerConfiguration = FlexRayControllerConfiguration.FlexRayControllerConfigurationChiFile;
            Assert.Empty((IList)m_Automation.CommunicationControllerSettings);

            ((PmFlexRayCommunicationControllerProperty)property).Value = "1";
            // Through the automation interface, the same write must throw ArgumentException.
            Assert.Throws<ArgumentException>(() => property.Value = "2");

            object[] rows;
            ((IFlexRayPlatformBase)m_Platform.Device).GetCCParameterList(out rows);
            // Neither write reached the device: the first row keeps its value of 5000.
            Assert.Equal("5000", ((object[])rows[0])[1]);
        }

        [Fact]
        public void OnlyAFalseFlagWithAMessageVetoesAnAutomationWriteBeforeItIsMade()
        {
            try
            {
                // The data is an object array holding the flag and a message; a false flag with a
                // message must veto and surface that message as the exception text.
                AppDomain.CurrentDomain.SetData(ConfigurationAllowed, new object[] { false, "configuration is locked" });
                InvalidOperationException veto = Assert.Throws<InvalidOperationException>(() =>
                    m_Automation.ControllerConfiguration = FlexRayControllerConfiguration.FlexRayControllerConfigurationChiFile);
                Assert.Equal("configuration is locked", veto.Message);
                Assert.Throws<InvalidOperationException>(() => m_Automation.KeySlot.SlotIdentifier = 5);
                // Both vetoed writes left the device at its starting values, which shows that the
                // check comes before anything is written.
                Assert.Equal("Fibex File referenced by A2L", m_Platform.DeviceValue("ConfigurationMethod"));
                Assert.Equal(1, m_Platform.DeviceValue("KeySlotUsageSlotId"));

                // A false flag without a message does not veto, so this write must go through.
                AppDomain.CurrentDomain.SetData(ConfigurationAllowed, new object[] { false, null });
                m_Automation.KeySlot.SlotIdentifier = 5;
                // A true flag lets the write through even with a message, and the device then
                // holds 6.
                AppDomain.CurrentDomain.SetData(ConfigurationAllowed, new object[] { true, "allowed" });
                m_Automation.KeySlot.SlotIdentifier = 6;
                Assert.Equal(6, m_Platform.DeviceValue("KeySlotUsageSlotId"));
            }
            finally
            {
                // Clearing the key in finally keeps a failed assertion from leaving the veto in
                // place for other tests running in the same AppDomain.
                AppDomain.CurrentDomain.SetData(ConfigurationAllowed, null);
            }
        }
    }
}
