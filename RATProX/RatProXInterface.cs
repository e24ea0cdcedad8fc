using System;
using System.Collections.Generic;
using Zalvazo.Devices;
using Zalvazo.RATPro;

namespace RATProX
{
    /// <summary>
    /// The connected mouse, the settings of each of its sensors, and their pages.
    /// </summary>
    public class RatProXInterface : RatProInterface
    {
        private const byte STRAFE_REPORT_ID = 0xE0;
        private const byte STRAFE_CALIBRATION_REPORT_ID = 0xE1;

        private List<IProfileSettingsPage> m_profileSettingsPages;
        private List<ICommonSettingsPage> m_commonSettingsPages;

        private RatProXInterface()
        {
            AddSensorSettings(new ADNS9800.SensorSettings());
            AddSensorSettings(new PMW3310.SensorSettings());
            AddSensorSettings(new PMW3360.SensorSettings());
            AddSensorSettings(new PLN2037.SensorSettings());
            AddSensorSettings(new PLN2038.SensorSettings());
        }

        public static RatProXInterface Instance { get; } = new RatProXInterface();

        /// <summary>
        /// Raised with each new value of one of the mouse's controls, such as the strafe axis.
        /// </summary>
        public event EventHandler<HidControlEventArgs> JoystickValueChanged;

        public override ProfileDevice ProfileDevice
        {
            set
            {
                if (base.ProfileDevice != null)
                {
                    base.ProfileDevice.ControlChanged -= Event_ControlChanged;
                }
                if (value != null)
                {
                    value.ControlChanged += Event_ControlChanged;
                }
                base.ProfileDevice = value;
            }
        }

        /// <summary>
        /// A profile settings page for each sensor, made on first use; the settings then start
        /// from the defaults of the pages' components.
        /// </summary>
        public IEnumerable<IProfileSettingsPage> ProfileSettingsPages
        {
            get
            {
                if (m_profileSettingsPages == null)
                {
                    m_profileSettingsPages = new List<IProfileSettingsPage>
                    {
                        new ADNS9800.ProfileSettings(),
                        new PMW3310.ProfileSettings(),
                        new PMW3360.ProfileSettings(),
                        new PLN2037.ProfileSettings(),
                        new PLN2038.ProfileSettings()
                    };
                    foreach (IProfileSettingsPage page in m_profileSettingsPages)
                    {
                        GetSensorSettings(page.SensorId).ResetToDefaults();
                    }
                }
                return m_profileSettingsPages;
            }
        }

        /// <summary>
        /// A common settings page for each sensor, made on first use.
        /// </summary>
        public IEnumerable<ICommonSettingsPage> CommonSettingsPages
        {
            get
            {
                if (m_commonSettingsPages == null)
                {
                    m_commonSettingsPages = new List<ICommonSettingsPage>
                    {
                        new ADNS9800.CommonSettings(),
                        new PMW3310.CommonSettings(),
                        new PMW3360.CommonSettings(),
                        new PLN2037.CommonSettings(),
                        new PLN2038.CommonSettings()
                    };
                }
                return m_commonSettingsPages;
            }
        }

        /// <summary>
        /// Whether the mouse reports its strafe axis.
        /// </summary>
        public bool IsStrafeEnabled
        {
            get
            {
                byte[] report = ProfileDevice.GetFeature(STRAFE_REPORT_ID);
                return report != null && report[1] != 0;
            }

            set
            {
                ProfileDevice.SetFeature(new byte[] { STRAFE_REPORT_ID, (byte)(value ? 1 : 0) });
            }
        }

        /// <summary>
        /// Has the mouse take the strafe axis's present position as its centre.
        /// </summary>
        public void CalibrateStrafe()
        {
            ProfileDevice.SetFeature(new byte[] { STRAFE_CALIBRATION_REPORT_ID, 1 });
        }

        /// <summary>
        /// Puts the connected sensor's settings back to their defaults and writes them to the
        /// mouse, and resets the settings kept on the mouse.
        /// </summary>
        public void ResetToFactoryDefaults()
        {
            ISensorSettings settings = GetSensorSettings(Sensor);
            settings.ResetToDefaults();
            foreach (byte[] block in settings.ToFeatureBlock())
            {
                ProfileDevice.SetFeature(block);
            }
            settings.ResetGlobalSettings(ProfileDevice);
        }

        private void Event_ControlChanged(object sender, HidControlEventArgs e)
        {
            JoystickValueChanged?.Invoke(this, e);
        }
    }
}
