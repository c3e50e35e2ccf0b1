// Stand-in for the host's common calibration platform parts (torneTec.PlatformObjects.Common and
// torneTec.PlatformObjects.Common.Resources): the general settings every calibration platform
// keeps, and the host's common resource texts.
using System;
using System.ComponentModel;
using System.Resources;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.Common
{
    public class CalibrationPlatformGeneralSettings : INotifyPropertyChanged
    {
        private OnlineCalibrationBehavior m_StartOnlineCalibrationBehavior = OnlineCalibrationBehavior.Ask;
        private OnlineCalibrationBehavior m_ResumeOnlineCalibrationBehavior = OnlineCalibrationBehavior.Ask;
        private InitialPageType m_InitialPage = InitialPageType.WorkingPage;

        public CalibrationPlatformGeneralSettings(DeviceExtensionBase platform)
        {
            ConfirmAutomaticPageSwitch = true;
            VerifyPageConsistency = true;
            DisplayStatusInformation = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ConfirmAutomaticPageSwitch { get; set; }

        public bool VerifyPageConsistency { get; set; }

        public bool CrossRead { get; set; }

        public bool DisplayStatusInformation { get; set; }

        public AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }

        public InitialPageType InitialPage
        {
            get { return m_InitialPage; }
            set
            {
                if (!Enum.IsDefined(typeof(InitialPageType), value))
                {
                    throw new ArgumentException();
                }
                m_InitialPage = value;
            }
        }

        public OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get { return m_StartOnlineCalibrationBehavior; }
            set
            {
                if (!SupportsStartOnlineCalibrationBehavior(value))
                {
                    throw new ArgumentException();
                }
                m_StartOnlineCalibrationBehavior = value;
            }
        }

        public OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
        {
            get { return m_ResumeOnlineCalibrationBehavior; }
            set
            {
                if (!SupportsResumeOnlineCalibrationBehavior(value))
                {
                    throw new ArgumentException();
                }
                m_ResumeOnlineCalibrationBehavior = value;
            }
        }

        /// <summary>The host starts online calibration with any of its behaviours.</summary>
        public bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
        {
            return Enum.IsDefined(typeof(OnlineCalibrationBehavior), behavior);
        }

        /// <summary>On resume the host does not download its data to the ECU unasked.</summary>
        public bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
        {
            return behavior == OnlineCalibrationBehavior.Ask || behavior == OnlineCalibrationBehavior.UploadFromECU;
        }

        /// <summary>Tells the grid that a property changed.</summary>
        public void UpdateGridProperty(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace torneTec.PlatformObjects.Common.Resources
{
    public static class CommonResources
    {
        private static readonly ResourceManager s_Manager =
            new ResourceManager("torneTec.PlatformObjects.Common.Resources.CommonResources", typeof(CommonResources).Assembly);

        public static string IDS_EXCEPT_PROP_READ_ERROR
        {
            get { return s_Manager.GetString("IDS_EXCEPT_PROP_READ_ERROR"); }
        }

        public static string IDS_EXCEPT_PROP_WRITE_ERROR
        {
            get { return s_Manager.GetString("IDS_EXCEPT_PROP_WRITE_ERROR"); }
        }
    }
}
