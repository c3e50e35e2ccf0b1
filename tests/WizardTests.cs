/*
 * Checks that discovery puts the interface selection page before the two pages every other purpose
 * gets, with the pages identified by ToString. The assembly attribute runs tests one at a time, so
 * tests that change static events or app-domain data cannot overlap.
 */
using System.Linq;
using torneTec.Common.Wizard;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformObjects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XcpOnFlexRay.Tests
{
    public class WizardTests
    {
        [Fact]
        public void DiscoveryGivesTheInterfaceSelectionPageFirstAndOtherPurposesTheBasePagesAlone()
        {
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();

            object[] basePages = platform.ProvideWizardPages(WizardPurpose.Configuration, 0);
            object[] discoveryPages = platform.ProvideWizardPages(WizardPurpose.Discovery, 0);

            Assert.Equal(new[] { "ECU Description", "Summary" }, basePages.Select(page => page.ToString()));
            Assert.Equal(new[] { "FlexRay Controller", "ECU Description", "Summary" }, discoveryPages.Select(page => page.ToString()));
            Assert.IsAssignableFrom<IWizardPane>(discoveryPages[0]);
        }
    }
}
