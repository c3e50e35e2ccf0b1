/*
 * Exercises the platform through its automation interface. It covers the identity values, the
 * connect, measure, calibrate and disconnect sequence with the events it raises, and the public
 * On… methods behind each event. It also covers running calls from a foreign thread on the
 * platform's creating thread, and the app-domain veto on configuration changes. Record subscribes
 * one handler per name by reflection, so all events land in one list in the order raised.
 * QueueContext lets a worker thread own the platform, and calls sent to that thread run one after
 * another.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using Xunit;

namespace XcpOnFlexRay.Tests
{
    public class PlatformAutomationTests
    {
        /// <summary>
        /// Each name must be a public event of the platform, and with "On" prefixed a public
        /// method. GetEvent or GetMethod return null otherwise and the test fails with
        /// NullReferenceException. The array order is also the expected order in
        /// EachOnMethodRaisesItsEventAndNoneSubscribedIsNoError.
        /// </summary>
        private static readonly string[] EventNames =
        {
            "PlatformConnected", "PlatformDisconnected", "PlatformPlugged", "PlatformUnplugged",
            "PlatformOnlineCalibrationStarted", "PlatformOnlineCalibrationStarting", "PlatformOnlineCalibrationStartingFailed", "PlatformOnlineCalibrationStopped",
            "PlatformMeasurementDataLost", "PlatformMeasurementStarted", "PlatformMeasurementStarting", "PlatformMeasurementStartingFailed", "PlatformMeasurementStopped"
        };

        private static List<string> Record(XcpOnFlexRayPlatform platform)
        {
            List<string> raised = new List<string>();
            foreach (string name in EventNames)
            {
                // A local copy per iteration gives each handler its own name to record.
                string eventName = name;
                EventHandler<EventArgs> handler = (sender, e) => raised.Add(eventName);
                // AddEventHandler needs the handler's delegate type to match the event's, so each
                // listed event must be EventHandler<EventArgs>.
                typeof(XcpOnFlexRayPlatform).GetEvent(name).AddEventHandler(platform, handler);
            }
            return raised;
        }

        [Fact]
        public void AutomationReadsTheIdentityAndRunsTheConnectionMeasurementCalibrationAndPageOperations()
        {
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();
            IPmXCPonFlexRayPlatform automation = platform;
            List<string> raised = Record(platform);

            Assert.Equal(new object[] { "XCPonFlexRayPlatform", "XCPonFlexRayPlatform_280", PlatformType.XCPonFlexRayPlatform, "ecu/Gateway.a2l", "GW_2.1.0", "1.1", "1.3" },
                new object[] { automation.Name, automation.UniqueName, automation.Type, automation.ECUImageFullPath, automation.EPK_ECU, automation.TransportLayerVersion, automation.ProtocolLayerVersion });
            // The refused calibration start still raises Starting and then StartingFailed, and
            // these are the first two recorded events.
            Assert.False(automation.CanStartMeasurement());
            Assert.Throws<InvalidOperationException>(() => automation.StartOnlineCalibration());

            automation.Connect();
            Assert.Equal(ConnectionState.Connected, automation.ConnectionState);
            Assert.Equal(PlugState.Plugged, automation.PlugState);
            automation.StartMeasurement();
            Assert.Equal(MeasurementState.Running, automation.MeasurementState);
            // With measurement running but online calibration not started, copying the working
            // page to the reference page throws.
            Assert.Throws<InvalidOperationException>(() => automation.CopyWorkingPageToReferencePage());
            automation.StartOnlineCalibration();
            Assert.True(automation.CanStopOnlineCalibration());
            automation.CopyReferencePageToWorkingPage();
            // The proposed calibration state follows the last page operation: copying gives
            // PagesEqual, and freezing then gives DataPageFrozen.
            Assert.Equal(PlatformProposedCalibrationState.PagesEqual, automation.ProposedCalibrationState);
            automation.ActivateDataPageFreezing();
            Assert.Equal(PlatformProposedCalibrationState.DataPageFrozen, automation.ProposedCalibrationState);
            automation.PrepareECUForQuickStart();
            Assert.True(platform.QuickStartPrepared);
            automation.ClearQuickStartConfiguration();
            Assert.False(platform.QuickStartPrepared);
            automation.StopOnlineCalibration();
            automation.StopMeasurement();
            automation.Disconnect();

            Assert.Equal(ConnectionState.Disconnected, automation.ConnectionState);
            // The page, freezing and quick-start operations add no events to this list. The stop,
            // unplug and disconnect events come in the reverse order of their start events.
            Assert.Equal(new[]
            {
                "PlatformOnlineCalibrationStarting", "PlatformOnlineCalibrationStartingFailed", "PlatformConnected", "PlatformPlugged",
                "PlatformMeasurementStarting", "PlatformMeasurementStarted", "PlatformOnlineCalibrationStarting", "PlatformOnlineCalibrationStarted",
                "PlatformOnlineCalibrationStopped", "PlatformMeasurementStopped", "PlatformUnplugged", "PlatformDisconnected"
            }, raised);
        }

        /// <summary>
        /// Every On method must return 0 whether or not anyone is subscribed. With subscribers, it
        /// raises its own event once.
        /// </summary>
        [Fact]
        public void EachOnMethodRaisesItsEventAndNoneSubscribedIsNoError()
        {
            XcpOnFlexRayPlatform unsubscribed = new XcpOnFlexRayPlatform();
            XcpOnFlexRayPlatform platform = new XcpOnFlexRayPlatform();
            List<string> raised = Record(platform);

            foreach (string name in EventNames)
            {
                MethodInfo on = typeof(XcpOnFlexRayPlatform).GetMethod("On" + name);
                // Invoke boxes the result, and Assert.Equal(0, …) passes only for a boxed int of
                // value 0.
                Assert.Equal(0, on.Invoke(unsubscribed, null));
                on.Invoke(platform, null);
            }

            Assert.Equal(EventNames, raised);
        }

        [Fact]
        public void CallsFromAnotherThreadRunOnThePlatformThreadUnderTheAutomationFlag()
        {
            XcpOnFlexRayPlatform platform = null;
            QueueContext context = new QueueContext();
            ManualResetEvent created = new ManualResetEvent(false);
            // The context is installed before the platform is created, so the platform is made on
            // this thread under QueueContext. Run then blocks, doing sent work, until Complete.
            Thread platformThread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(context);
                platform = new XcpOnFlexRayPlatform();
                created.Set();
                context.Run();
            });
            platformThread.Start();
            // Waits until the platform field is assigned, before the test thread uses it.
            created.WaitOne();
            try
            {
                IPmXCPonFlexRayPlatform automation = platform;
                Thread connectedOn = null;
                bool automated = false;
                // Records, during the event, which thread raised it and whether the automation
                // flag was set at that moment.
                platform.PlatformConnected += delegate { connectedOn = Thread.CurrentThread; automated = platform.IsAutomated; };

                // Called from the test thread. Send blocks until the platform thread has run the
                // call, so the assertions below already see its results.
                automation.Connect();
                automation.Disconnect();
                automation.XCPonFlexRaySettings.NAX = 100;

                Assert.Same(platformThread, connectedOn);
                Assert.True(automated);
                Assert.Equal(100, automation.XCPonFlexRaySettings.NAX);
                // The range check throws only under the automation flag, and the error reaches the caller.
                Assert.Throws<ArgumentException>(() => automation.XCPonFlexRaySettings.NAX = 300);
                // An out-of-range controller index must throw ArgumentException to the calling
                // thread.
                Assert.Throws<ArgumentException>(() => automation.InterfaceSelection.AvailableControllers.ItemByControllerIndex(100));
            }
            finally
            {
                // CompleteAdding ends Run's enumeration so Join can return. This is in finally so
                // a failed assertion cannot leave the worker thread waiting forever.
                context.Complete();
                platformThread.Join();
            }
        }

        /// <summary>Runs what is sent to it, one after the other, on the thread that calls Run.</summary>
        private class QueueContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> m_Queue = new BlockingCollection<Action>();

            /// <summary>
            /// The wrapper sets done after the callback, and the caller waits on it, so Send
            /// returns only after the work ran on the Run thread. Post is not overridden and keeps
            /// the base behaviour.
            /// </summary>
            public override void Send(SendOrPostCallback callback, object state)
            {
                using (ManualResetEventSlim done = new ManualResetEventSlim())
                {
                    m_Queue.Add(() => { callback(state); done.Set(); });
                    done.Wait();
                }
            }

            /// <summary>
            /// Blocks until work arrives and returns once adding is complete and the queue is
            /// empty.
            /// </summary>
            public void Run()
            {
                foreach (Action action in m_Queue.GetConsumingEnumerable())
                {
                    action();
                }
            }

            public void Complete()
            {
                m_Queue.CompleteAdding();
            }
        }

        [Fact]
        public void OnlyATwoElementArrayOfFalseAndAMessageVetoesConfiguration()
        {
            const string key = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";
            IPmXCPonFlexRayPlatform automation = new XcpOnFlexRayPlatform();
            try
            {
                int nax = 10;
                // Neither shape vetoes: one element only, a non-string message, a string instead
                // of a bool, true, and three elements. NAX therefore takes 11, 12, 13, 14 and 15
                // in turn.
                foreach (object data in new object[] { new object[] { false }, new object[] { false, 5 }, new object[] { "false", "locked" }, new object[] { true, "locked" }, new object[] { false, "locked", "x" } })
                {
                    AppDomain.CurrentDomain.SetData(key, data);
                    automation.XCPonFlexRaySettings.NAX = ++nax;
                    automation.GeneralSettings.CrossRead = true;
                }
                Assert.Equal(15, automation.XCPonFlexRaySettings.NAX);

                // This data has the vetoing shape, so each write below must throw
                // InvalidOperationException and leave NAX at 15 and CrossRead true.
                AppDomain.CurrentDomain.SetData(key, new object[] { false, "locked" });
                Assert.Throws<InvalidOperationException>(() => automation.XCPonFlexRaySettings.NAX = 20);
                Assert.Throws<InvalidOperationException>(() => automation.GeneralSettings.CrossRead = false);
                Assert.Throws<InvalidOperationException>(() => automation.XCPonFlexRayTransportLayerSettings.CounterSettings.PacketCounterValidation = false);
                Assert.Equal(15, automation.XCPonFlexRaySettings.NAX);
                Assert.True(automation.GeneralSettings.CrossRead);
            }
            finally
            {
                // App-domain data outlives the test, so it is cleared in finally. Tests run one at
                // a time, as the assembly attribute in WizardTests.cs sets, so no other test sees
                // the veto meanwhile.
                AppDomain.CurrentDomain.SetData(key, null);
            }
        }
    }
}
