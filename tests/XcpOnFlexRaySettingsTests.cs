/*
 * Covers the XCP-on-FlexRay settings. It tests scalar values, the initial command and response
 * buffers, the range helpers the property grid uses, and the pool buffer collection kept in step
 * with the device's pool buffer list. Each test gets a new platform whose device starts with pool
 * buffers 0 and 1, NAX 42 and slot 20 on the first pool buffer. Writes through the automation
 * interface are range-checked and throw ArgumentException, while the grid-facing properties clamp
 * or round instead. DevicePoolBufferIds reads the device's list directly, so tests can compare it
 * with the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.FlexRaySettings;
using Xunit;

namespace XcpOnFlexRay.Tests
{
    public class XcpOnFlexRaySettingsTests
    {
        private readonly XcpOnFlexRayPlatform m_Platform = new XcpOnFlexRayPlatform();
        private readonly IPmXCPonFlexRaySettings m_Automation;

        public XcpOnFlexRaySettingsTests()
        {
            // Both fields reach the settings of the same platform, one through the automation
            // interface.
            m_Automation = ((IPmXCPonFlexRayPlatform)m_Platform).XCPonFlexRaySettings;
        }

        private int[] DevicePoolBufferIds()
        {
            object[] rows;
            ((IFlexRayPlatformBase)m_Platform.Device).GetPoolBufferInfoList(out rows);
            // Each row is an object[] whose first element is the buffer id, listed in the device's
            // order.
            return rows.Select(row => (int)((object[])row)[0]).ToArray();
        }

        [Fact]
        public void XcpSettingsAreReadFromAndWrittenToTheDevice()
        {
            Assert.Equal("Powertrain_FlexRay", m_Automation.SelectedClusterIdentifier);
            Assert.Equal("ECU_Gateway", m_Automation.SelectedMasterControllerNode);

            // These are the largest accepted values. NAX 256 and T1_FLX 0 are refused further
            // down.
            m_Automation.NAX = 255;
            m_Automation.T1_FLX = 65535;
            m_Automation.HeaderType = FlexRayHeaderType.FlexRayHeaderTypeExtended;
            m_Automation.PacketAlignment = FlexRayPacketAlignment.FlexRayPacketAlignment16Bit;
            // Written through the platform's own settings object and read back through automation.
            m_Platform.XCPonFlexRaySettings.SelectedClusterIdentifier = "Chassis_FlexRay";

            Assert.Equal(255, m_Platform.DeviceValue("NAX"));
            Assert.Equal(65535, m_Platform.DeviceValue("T1_FLX"));
            Assert.Equal(FlexRayHeaderType.FlexRayHeaderTypeExtended, m_Automation.HeaderType);
            Assert.Equal(FlexRayPacketAlignment.FlexRayPacketAlignment16Bit, m_Automation.PacketAlignment);
            Assert.Equal("Chassis_FlexRay", m_Automation.SelectedClusterIdentifier);

            Assert.Throws<ArgumentException>(() => m_Automation.NAX = 256);
            Assert.Throws<ArgumentException>(() => m_Automation.T1_FLX = 0);
            // 7 is not a defined header type and is refused.
            Assert.Throws<ArgumentException>(() => m_Automation.HeaderType = (FlexRayHeaderType)7);
            // The platform's own property raises a T1_FLX of 0 to 1 instead of throwing.
            m_Platform.XCPonFlexRaySettings.T1_FLX = 0;
            Assert.Equal(1, m_Automation.T1_FLX);
        }

        [Fact]
        public void InitialBuffersWriteEachValueToItsDeviceProperty()
        {
            IPmXCPonFlexRayInitialCMDBuffer command = m_Automation.InitialCMDBuffer;
            command.SlotIdentifier.Value = 2047;
            command.Offset.Value = 63;
            command.CycleRepetition.Value = FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount64;
            command.Channel.Value = FlexRayChannel.FlexRayChannelB;
            command.Length.Value = 254;
            // Offset is stored under the CycleCounter suffix. The device holds the enum values
            // themselves here, since a boxed int would not equal a boxed enum.
            Assert.Equal(new object[] { 2047, 63, FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount64, FlexRayChannel.FlexRayChannelB, 254 },
                new[] { "SlotId", "CycleCounter", "CycleRepetition", "Channel", "Length" }.Select(key => m_Platform.DeviceValue("InitialCmdBuffer" + key)));

            IPmXCPonFlexRayInitialRES_ERRBuffer response = m_Automation.InitialRES_ERRBuffer;
            response.SlotIdentifier.Value = 12;
            response.Offset.Value = 2;
            response.CycleRepetition.Value = FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount8;
            response.Channel.Value = FlexRayChannel.FlexRayChannelA;
            response.Length.Value = 8;
            response.DAQ = FlexRayPacketAssignmentType.Daq_Packet;
            Assert.Equal(new object[] { 12, 2, FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount8, FlexRayChannel.FlexRayChannelA, 8 },
                new[] { "SlotId", "CycleCounter", "CycleRepetition", "Channel", "Length" }.Select(key => m_Platform.DeviceValue("InitialResErrBuffer" + key)));
            Assert.Equal(FlexRayPacketAssignmentType.Daq_Packet, response.DAQ);
            // The response buffer's slot is of type STATIC.
            Assert.Equal(FlexRayLPDUItemType.STATIC, response.SlotIdentifier.Type);

            // 2048 is one past the largest accepted slot, 2047, and 2 is not a defined channel.
            Assert.Throws<ArgumentException>(() => command.SlotIdentifier.Value = 2048);
            Assert.Throws<ArgumentException>(() => response.Channel.Value = (FlexRayChannel)2);
        }

        [Fact]
        public void RangeHelpersClampAndRoundForTheGridAndRefuseForAutomation()
        {
            PmXCPonFlexRayInitialCMDBuffer grid = m_Platform.XCPonFlexRaySettings.InitialCMDBuffer;
            IPmXCPonFlexRayInitialCMDBuffer automation = m_Automation.InitialCMDBuffer;

            // The grid property clamps 64 to the largest offset, 63, where automation throws for
            // -1.
            grid.OffsetForGrid = 64;
            Assert.Equal(63, grid.OffsetForGrid);
            Assert.Throws<ArgumentException>(() => automation.Offset.Value = -1);

            // 5 is not a defined count and becomes Count8. 100 lies above the largest and becomes
            // Count64. Automation refuses 5.
            grid.CycleRepetitionForGrid = (FlexRayCycleRepetitionCount)5;
            Assert.Equal(FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount8, grid.CycleRepetitionForGrid);
            grid.CycleRepetitionForGrid = (FlexRayCycleRepetitionCount)100;
            Assert.Equal(FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount64, grid.CycleRepetitionForGrid);
            Assert.Throws<ArgumentException>(() => automation.CycleRepetition.Value = (FlexRayCycleRepetitionCount)5);

            // 42 is stored; an odd length moves away from the stored one.
            grid.LengthForGrid = 43;
            Assert.Equal(44, grid.LengthForGrid);
            // 44 is now stored, so 41 moves down to 40.
            grid.LengthForGrid = 41;
            Assert.Equal(40, grid.LengthForGrid);
            // 300 clamps to 254, and automation then refuses the odd 41 while keeping 254.
            grid.LengthForGrid = 300;
            Assert.Equal(254, grid.LengthForGrid);
            Assert.Throws<ArgumentException>(() => automation.Length.Value = 41);
            Assert.Equal(254, automation.Length.Value);
        }

        [Fact]
        public void ResponseBufferReadsDaqFromAStringOrTheLowestBitOfANumber()
        {
            IPmXCPonFlexRayInitialRES_ERRBuffer response = m_Automation.InitialRES_ERRBuffer;
            foreach (var stored in new[] { Tuple.Create((object)"1", FlexRayPacketAssignmentType.Daq_Packet), Tuple.Create((object)" 1", FlexRayPacketAssignmentType.Static_Packet),
                                           Tuple.Create((object)3, FlexRayPacketAssignmentType.Daq_Packet), Tuple.Create((object)(short)2, FlexRayPacketAssignmentType.Static_Packet) })
            {
                m_Platform.SetDevicePropertyValue("DAQUsage", stored.Item1);
                Assert.Equal(stored.Item2, response.DAQ);
            }
        }

        [Fact]
        public void PoolBuffersAreListedAddedChangedAndRemovedWithTheDevice()
        {
            IPmXCPonFlexRayPoolBuffers buffers = m_Automation.PoolBuffers;
            Assert.Equal(2, buffers.Count);
            Assert.Equal(21, buffers.ItemByBufferIdentifier(1).SlotIdentifier.Value);

            // Add takes id 2, the next one after 0 and 1, and appends it to the device list.
            // Item(2) then returns the same object.
            IPmXCPonFlexRayPoolBuffer added = buffers.Add();
            Assert.Equal(2, added.BufferIdentifier);
            Assert.Equal(new[] { 0, 1, 2 }, DevicePoolBufferIds());
            Assert.Same(added, buffers.Item(2));

            added.BufferIdentifier = 7;
            added.SlotIdentifier.Value = 30;
            added.Offset.Value = 3;
            added.CycleRepetition.Value = FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount4;
            added.Channel.Value = FlexRayChannel.FlexRayChannelB;
            added.Length.Value = 16;
            added.DAQ = FlexRayPacketAssignmentType.Daq_Packet;
            object[] rows;
            ((IFlexRayPlatformBase)m_Platform.Device).GetPoolBufferInfoList(out rows);
            // The row keeps enums as numbers: Count4 as 4, ChannelB as 1, and Daq_Packet as 1.
            Assert.Equal(new object[] { 7, 7, 30, 3, 4, 1, 16, 1 }, (object[])rows[2]);
            PmXCPonFlexRayPoolBuffer changed = (PmXCPonFlexRayPoolBuffer)added;
            // Two calls give equal values.
            Assert.Equal(changed.GetFlexRayPoolBufferInfo(), changed.GetFlexRayPoolBufferInfo());

            // Through automation, a taken id is not moved to a free one. The device's COMException
            // reaches the caller with its message.
            COMException taken = Assert.Throws<COMException>(() => added.BufferIdentifier = 0);
            Assert.Equal("Buffer ID exists already.", taken.Message);
            // 256 is outside the id range and throws ArgumentException.
            Assert.Throws<ArgumentException>(() => buffers.ItemByBufferIdentifier(256));

            // One buffer is removed by index and one by object, which leaves only id 1 on the
            // device.
            buffers.Remove(0);
            buffers.Remove(added);
            Assert.Equal(new[] { 1 }, DevicePoolBufferIds());
            Assert.Equal(1, buffers.Count);
        }

        [Fact]
        public void AGridIdChangeToATakenIdMovesToTheNextFreeOneAndIsAnnounced()
        {
            PmXCPonFlexRayPoolBuffers buffers = m_Platform.XCPonFlexRaySettings.PoolBuffers;
            PmXCPonFlexRayPoolBuffer third = buffers.Add();
            PmXCPonFlexRayPoolBuffer fourth = buffers.Add();
            List<string> changed = new List<string>();
            fourth.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // Below 1 only 0 is there, and it is taken: the next free id above 1 is taken.
            fourth.BufferIdentifier = 1;
            // Ids 2 and 3 count as taken, fourth's own current id included, so the first free one
            // is 4.
            Assert.Equal(4, fourth.BufferIdentifier);
            // Upwards, past 4.
            third.BufferIdentifier = 4;
            Assert.Equal(5, third.BufferIdentifier);
            // Removing buffer 0 frees id 0 for the next change.
            buffers.Remove(buffers.ItemByBufferIdentifier(0));
            // Downwards from 1, to 0.
            fourth.BufferIdentifier = 1;
            Assert.Equal(0, fourth.BufferIdentifier);

            // The device keeps list order: buffer 1, then third with 5, then fourth with 0.
            Assert.Equal(new[] { 1, 5, 0 }, DevicePoolBufferIds());
            // Fourth changed twice, and each change raised PropertyChanged for BufferIdentifier
            // once.
            Assert.Equal(new[] { "BufferIdentifier", "BufferIdentifier" }, changed);
        }

        [Fact]
        public void ThePoolBufferListIsRefreshedFromTheDeviceByIdAndRemoveIgnoresOtherObjects()
        {
            PmXCPonFlexRayPoolBuffers buffers = m_Platform.XCPonFlexRaySettings.PoolBuffers;
            PmXCPonFlexRayPoolBuffer first = buffers[0];
            IFlexRayPlatformBase device = (IFlexRayPlatformBase)m_Platform.Device;
            // Both calls change the device directly, behind the collection. The changed values and
            // the new id 9 must appear on the next read.
            device.SetPoolBufferParameter(99, 4, 8, 1, 20, 0, 0, 1, 0);
            device.AddPoolBuffer(50, 0, 1, 0, 10, 9, 9, 0);

            // Reading PoolBuffers again keeps the same collection and the same wrapper for an
            // existing buffer, and refreshes the wrapper's values in place.
            Assert.Same(buffers, m_Platform.XCPonFlexRaySettings.PoolBuffers);
            Assert.Same(first, buffers[0]);
            Assert.Equal(new object[] { 99, 4, FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount8, FlexRayChannel.FlexRayChannelB, 20 },
                new object[] { first.SlotIDForGrid, first.OffsetForGrid, first.CycleRepetitionForGrid, first.ChannelForGrid, first.LengthForGrid });
            Assert.Equal(new[] { 0, 1, 9 }, buffers.Select(buffer => buffer.BufferIdentifier));

            int listChanged = 0;
            buffers.ListChanged += delegate { listChanged++; };
            // Removing an object that is not a pool buffer keeps all three buffers, yet
            // ListChanged fires exactly once.
            m_Automation.PoolBuffers.Remove(new object());
            Assert.Equal(3, buffers.Count);
            Assert.Equal(1, listChanged);
        }

        [Fact]
        public void AVetoRefusesPoolBufferChangesBeforeTheDeviceIsTouched()
        {
            const string key = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";
            try
            {
                AppDomain.CurrentDomain.SetData(key, new object[] { false, "locked" });
                Assert.Throws<InvalidOperationException>(() => m_Automation.PoolBuffers.Add());
                Assert.Throws<InvalidOperationException>(() => m_Automation.PoolBuffers.Remove(0));
                Assert.Throws<InvalidOperationException>(() => m_Automation.PoolBuffers.Item(0).SlotIdentifier.Value = 5);
                Assert.Throws<InvalidOperationException>(() => m_Automation.NAX = 10);
            }
            finally
            {
                // Cleared in finally, so a failed assertion cannot leave the veto set for later
                // tests.
                AppDomain.CurrentDomain.SetData(key, null);
            }
            Assert.Equal(new[] { 0, 1 }, DevicePoolBufferIds());
            Assert.Equal(20, m_Automation.PoolBuffers.Item(0).SlotIdentifier.Value);
            Assert.Equal(42, m_Automation.NAX);
        }
    }
}
