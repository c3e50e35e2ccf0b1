/*
 * Checks what a host sees after creating the platform with its default constructor. The test
 * covers the device object it finds, its platform type and sub-module number, the property
 * categories and display names the grid shows, and one resource string read directly.
 */
using System.ComponentModel;
using System.Resources;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using Xunit;

namespace XcpOnFlexRay.Tests
{
    public class LoadTests
    {
        /// <summary>
        /// The expected texts are English. ResourceManager resolves by the thread's current UI
        /// culture, so another culture with its own resources could return different strings.
        /// </summary>
        [Fact]
        public void HostCreatesPlatformThatFindsItsDeviceAndShowsLocalizedSettings()
        {
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();

            Assert.IsAssignableFrom<IFlexRayPlatformBase>(platform.Device);
            Assert.Equal(PlatformType.XCPonFlexRayPlatform, platform.ProvidedPlatformType);
            Assert.Equal(280, platform.SubModuleNumber);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(platform);
            Assert.Equal("FlexRay Settings", properties["FlexRaySettings"].Category);
            Assert.Equal("General Settings", properties["GeneralSettings"].Category);
            Assert.Equal("FlexRay Controller", properties["InterfaceSelectionForPropertyGrid"].DisplayName);
            // Display names are also checked on a nested settings object, not only on the
            // platform's own properties.
            Assert.Equal("Payload Length", TypeDescriptor.GetProperties(platform.XCPonFlexRaySettings)["NAX"].DisplayName);
            // A wrong base name makes GetString throw MissingManifestResourceException, while an
            // unknown key returns null and fails the assertion.
            ResourceManager resources = new ResourceManager("torneTec.PlatformObjects.Properties.Resources", typeof(XcpOnFlexRayPlatform).Assembly);
            Assert.Equal("(not set)", resources.GetString("IDS_PROPERTY_VALUE_NOT_SET"));
        }
    }
}
