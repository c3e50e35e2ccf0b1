/*
 * Checks the interface selection of an XcpOnFlexRayPlatform through its automation interface. The
 * tests cover the vendor list, the flat controller list built from the device data, and selecting
 * a controller. They also cover what selection does when the hardware changes, while the platform
 * is connected, and against automatic assignment. Controllers are compared by their text, which is
 * vendor, interface with serial number, and controller number. Where the grid and automation paths
 * differ, a test casts to the concrete class to show that the grid path returns null or ignores
 * the value instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using Xunit;

namespace XcpOnFlexRay.Tests
{
    public class InterfaceSelectionTests
    {
        /// <summary>
        /// Lists are compared by ToString so that the expected values can be written as plain
        /// strings.
        /// </summary>
        private static List<string> Texts(IEnumerable items)
        {
            return items.Cast<object>().Select(item => item.ToString()).ToList();
        }

        [Fact]
        public void AutomationListsTheHardwareAndSelectsAController()
        {
            IPmXCPonFlexRayPlatform platform = new XcpOnFlexRayPlatform();
            IPmFlexRayInterfaceSelection selection = platform.InterfaceSelection;

            Assert.Equal(new[] { "Kestrel Bus Tools", "Norra Automotive" }, Texts((IEnumerable)selection.Vendors));
            Assert.Equal(new[]
            {
                "Kestrel Bus Tools, KFR-2 (S/N: K-1001), Controller 1",
                "Kestrel Bus Tools, KFR-2 (S/N: K-1001), Controller 2",
                "Kestrel Bus Tools, KFR-1 (S/N: K-0420), Controller 1",
                "Norra Automotive, FlexLink USB (S/N: N-77), Controller 1"
            }, Texts(Enumerate(selection.AvailableControllers)));

            // Item takes a zero-based position, so 3 is the fourth controller listed, the only one
            // belonging to the second vendor.
            IPmFlexRayController controller = selection.AvailableControllers.Item(3);
            Assert.Equal("Norra Automotive", controller.Interface.Vendor.Name);
            controller.Select();

            Assert.Equal("Norra Automotive, FlexLink USB (S/N: N-77), Controller 1", selection.SelectedController.ToString());
            Assert.Equal("Norra Automotive, FlexLink USB (S/N: N-77), Controller 1", selection.ToString());
        }

        /// <summary>
        /// This wraps the non-generic enumerator so the controllers can go through Texts and LINQ.
        /// </summary>
        private static IEnumerable<object> Enumerate(IPmFlexRayControllers controllers)
        {
            IEnumerator enumerator = controllers.GetEnumerator();
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current;
            }
        }

        [Fact]
        public void EachReadRefreshesTheHardwareAndASelectedControllerThatIsGoneStaysShown()
        {
            // The data file must exist before the platform is created so that the platform reads
            // the temporary copy the test edits.
            using (DeviceDataFile data = new DeviceDataFile())
            {
                IPmXCPonFlexRayPlatform platform = new XcpOnFlexRayPlatform();
                // This selects the third controller listed, the one that the data change below
                // removes.
                platform.InterfaceSelection.AvailableControllers.Item(2).Select();

                // After the file change, reading InterfaceSelection again must give the new
                // hardware. The removed controller drops out, and the added one appears last.
                data.Replace("Kestrel Bus Tools | KFR-1 | K-0420 | 1", "Norra Automotive | FlexLink PCI | N-90 | 2");
                IPmFlexRayInterfaceSelection selection = platform.InterfaceSelection;

                Assert.Equal(new[]
                {
                    "Kestrel Bus Tools, KFR-2 (S/N: K-1001), Controller 1",
                    "Kestrel Bus Tools, KFR-2 (S/N: K-1001), Controller 2",
                    "Norra Automotive, FlexLink USB (S/N: N-77), Controller 1",
                    "Norra Automotive, FlexLink PCI (S/N: N-90), Controller 2"
                }, Texts(Enumerate(selection.AvailableControllers)));
                Assert.Equal(new[] { "KFR-2 (S/N: K-1001)" }, Texts(((torneTec.PlatformObjects.InterfaceSelection.PmFlexRayInterfaceVendor)((IList)selection.Vendors)[0]).AvailableInterfaces));
                // The selected controller is no longer in the hardware, but the selection still
                // shows it.
                Assert.Equal("Kestrel Bus Tools, KFR-1 (S/N: K-0420), Controller 1", selection.SelectedController.ToString());
            }
        }

        [Fact]
        public void SelectIsRefusedUnlessDisconnected()
        {
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();
            IPmXCPonFlexRayPlatform automation = platform;
            automation.Connect();

            // Selecting while connected is refused with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => automation.InterfaceSelection.AvailableControllers.Item(1).Select());

            automation.Disconnect();
            // After disconnecting, the selection is still the first controller, not the one whose
            // selection was refused.
            Assert.Equal("Kestrel Bus Tools, KFR-2 (S/N: K-1001), Controller 1", automation.InterfaceSelection.SelectedController.ToString());
        }

        [Fact]
        public void AutomaticAssignmentIsSwitchedOffOnlyBySelectingAController()
        {
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();
            IPmFlexRayInterfaceSelection selection = ((IPmXCPonFlexRayPlatform)platform).InterfaceSelection;

            selection.AutomaticAssignment = true;
            Assert.Equal("Automatic Assignment", selection.ToString());
            // Automation can switch automatic assignment on but not off directly, and the grid
            // object silently ignores the same write.
            Assert.Throws<ArgumentException>(() => selection.AutomaticAssignment = false);
            platform.InterfaceSelectionForPropertyGrid.AutomaticAssignment = false;
            Assert.True(selection.AutomaticAssignment);

            // Selecting a controller is what turns automatic assignment off.
            selection.AvailableControllers.Item(0).Select();
            Assert.False(selection.AutomaticAssignment);
        }

        [Fact]
        public void ItemByControllerIndexRefusesImpossibleIndexesOnlyUnderAutomation()
        {
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();
            IPmFlexRayControllers controllers = ((IPmXCPonFlexRayPlatform)platform).InterfaceSelection.AvailableControllers;

            Assert.Equal(2, controllers.ItemByControllerIndex(2).ControllerIndex);
            // An index of 7 gives null, while 100 is refused outright under automation. The
            // concrete class, used by the grid, returns null for 100 as well.
            Assert.Null(controllers.ItemByControllerIndex(7));
            Assert.Throws<ArgumentException>(() => controllers.ItemByControllerIndex(100));
            Assert.Null(((torneTec.PlatformObjects.InterfaceSelection.PmFlexRayControllers)controllers).ItemByControllerIndex(100));
        }
    }
}
