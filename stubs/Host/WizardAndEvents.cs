// Stand-in for the host's Project Setup Wizard, help and platform event interfaces
// (torneTec.Common.Wizard, torneTec.Common.HelpAccess, torneTec.Common.Public,
// torneTec.Common.Private, torneTec.InterfaceDefinitions.PlatformManagement), and the host's own
// base wizard pages.
using System;
using System.Windows.Forms;

namespace torneTec.Common.Wizard
{
    public interface IWizardInhibitNextPage
    {
        bool IsSwitchToNextPageAllowed { get; }
    }

    public interface IWizardPane
    {
        void PaneEntered();
        void PaneLeft();
        void WizardCanceled();
        void WizardFinished();
    }

    /// <summary>One of the host's own wizard pages: a titled page with nothing to enter.</summary>
    public class HostWizardPage : UserControl
    {
        public HostWizardPage(string title)
        {
            Text = title;
            Controls.Add(new Label { Text = title, Dock = DockStyle.Fill });
        }

        public override string ToString()
        {
            return Text;
        }
    }
}

namespace torneTec.Common.HelpAccess
{
    public interface IHelpIDSupporter
    {
        int HelpID { get; }
    }
}

namespace torneTec.Common.Public
{
    public interface IConnectionEvents
    {
        event EventHandler<EventArgs> PlatformConnected;
        event EventHandler<EventArgs> PlatformDisconnected;
        event EventHandler<EventArgs> PlatformPlugged;
        event EventHandler<EventArgs> PlatformUnplugged;
    }

    public interface ICalibrationEvents
    {
        event EventHandler<EventArgs> PlatformOnlineCalibrationStarted;
        event EventHandler<EventArgs> PlatformOnlineCalibrationStarting;
        event EventHandler<EventArgs> PlatformOnlineCalibrationStartingFailed;
        event EventHandler<EventArgs> PlatformOnlineCalibrationStopped;
    }

    public interface IMeasurementEvents
    {
        event EventHandler<EventArgs> PlatformMeasurementDataLost;
        event EventHandler<EventArgs> PlatformMeasurementStarted;
        event EventHandler<EventArgs> PlatformMeasurementStarting;
        event EventHandler<EventArgs> PlatformMeasurementStartingFailed;
        event EventHandler<EventArgs> PlatformMeasurementStopped;
    }
}

namespace torneTec.Common.Private
{
    public interface IConnectionDeviceEvents
    {
        int OnPlatformConnected();
        int OnPlatformDisconnected();
        int OnPlatformPlugged();
        int OnPlatformUnplugged();
    }

    public interface ICalibrationDeviceEvents
    {
        int OnPlatformOnlineCalibrationStarted();
        int OnPlatformOnlineCalibrationStarting();
        int OnPlatformOnlineCalibrationStartingFailed();
        int OnPlatformOnlineCalibrationStopped();
    }

    public interface IMeasurementDeviceEvents
    {
        int OnPlatformMeasurementDataLost();
        int OnPlatformMeasurementStarted();
        int OnPlatformMeasurementStarting();
        int OnPlatformMeasurementStartingFailed();
        int OnPlatformMeasurementStopped();
    }
}

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public enum WizardPurpose
    {
        Discovery,
        Configuration
    }
}
