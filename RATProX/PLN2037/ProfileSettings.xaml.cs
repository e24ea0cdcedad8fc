/*
 * Hosts the PLN2037 profile settings tabs: DPI, DPI switch buttons, precision aim, power
 * consumption, sensor damping and poll rate. The constructor fetches the sensor's SensorSettings
 * from the RatProXInterface singleton and configures each component against it. It then collects
 * every tab content that implements IProfileSetting, keeping it for localization and registering
 * it with the settings object. Apply saves each component and shows the explorer, Reset puts the
 * components back to their defaults, and the factory defaults button is enabled or disabled on
 * each profile device update, depending on whether a device is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using Zalvazo.Branding.Mainstream;
using Zalvazo.Helpers;
using Zalvazo.Interfaces;
using Zalvazo.RATPro;
using Zalvazo.Branding.Mainstream.Components.SettingsTabControl;
using RATProX.Components;
using System.Collections.Generic;
using Zalvazo.Devices.Sensors.PLN2037;

namespace RATProX.PLN2037
{
    /// <summary>
    /// Interaction logic for ProfileSettings.xaml
    /// </summary>
    public partial class ProfileSettings : UserControl, IProfileSettingsPage
    {
        private List<IProfileSetting> m_settingList = new List<IProfileSetting>();
        /// <summary>
        /// Shared by the DPI control and precision aim; the 100 to 8200 range spans 8100, exactly
        /// 324 steps of 25.
        /// </summary>
        private const int DPI_STEP = 25;

        public ProfileSettings()
        {
            InitializeComponent();

            SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(this.SensorId);

            // Components are configured before the tab scan below, so each is fully set up by the
            // time it is registered with the settings object.
            this.Initialize(settings);

            // Fill the settings list for later use this includes sensor settings and features.
            foreach (var t in this.w_settingsTab.Items)
            {
                // Tabs whose content gives no IProfileSetting are left out of both the local list
                // and the settings object.
                UIElement ele = GeneralHelpers.FindInterface<IProfileSetting>((t as TabItem).Content as UIElement);
                if (ele != null)
                {
                    m_settingList.Add(ele as IProfileSetting);
                    settings.AddProfileSetting(ele as IProfileSetting);
                }
            }
        }

        public Zalvazo.RATPro.RatProInterface.SupportedSensors SensorId
        {
            get { return RatProInterface.SupportedSensors.PLN2037; }
        }

        public override string ToString()
        {
            // Fixed display name for this page, returned instead of the type name.
            return "Philips PLN2037";
        }

        public void ApplyLocalizationStrings()
        {
            // Components localize themselves first; the headers and button labels follow.
            foreach (IProfileSetting setting in m_settingList)
            {
                setting.ApplyLocalizationStrings();
            }

            this.w_dpiTab.Header = Localize.MouseResponseDpi.ToUpper();
            this.w_dpiSwitchTab.Header = Localize.DpiSwitch.ToUpper();
            this.w_precisionAimTab.Header = Localize.PrecisionAim.ToUpper();
            this.w_powerConsumptionTab.Header = Localize.PowerConsumption.ToUpper();
            this.w_sensorDampingTab.Header = Localize.SensorDamping.ToUpper();
            this.w_pollRateTab.Header = Localize.PollRate.ToUpper();

            this.w_apply.Content = Localize.Apply.ToUpper();
            this.w_resetProfile.Content = Localize.ResetProfile.ToUpper();
            this.w_factoryDefaults.Content = Localize.ResetToFactoryDefaults.ToUpper();
        }

        private void Initialize(SensorSettings settings)
        {
            // DPI.
            w_dpi.Control.DpiMinimum = 100;
            w_dpi.Control.DpiMaximum = 8200;
            w_dpi.Control.DpiStep = DPI_STEP;
            w_dpi.Default = SensorSettings.DefaultDpiValues;
            w_dpi.SettingReference = settings.SensorData.DpiValues;

            // By default the cycle action sits on the DPI cycle button, and DPI down and DPI up
            // are unassigned.
            w_dpiButtons.DpiCycleDefault = Controller.ButtonId.DpiCycleButton;
            w_dpiButtons.DpiDownDefault = Controller.ButtonId.UnSelected;
            w_dpiButtons.DpiUpDefault = Controller.ButtonId.UnSelected;
            // The DPI buttons and precision aim (below) share the same FeatureMap reference.
            w_dpiButtons.SettingReference = settings.FeatureMap;

            // Precision Aim.
            w_precisionAim.DpiMinimum = 100;
            w_precisionAim.DpiMaximum = 8200;
            // Precision aim has both a sensor step of 1 and a selection step of DPI_STEP.
            w_precisionAim.SensorDpiStep = 1;
            w_precisionAim.DpiStep = DPI_STEP;
            w_precisionAim.DefaultButtonId = Controller.ButtonId.PrecisionAimButton;
            w_precisionAim.SettingReference = settings.PrecisionAim;
            w_precisionAim.FeatureMapReference = settings.FeatureMap;
            w_precisionAim.Default = SensorSettings.DefaultPrecisionAim;

            w_power.Default = Zalvazo.Devices.Sensors.PowerConsumption.PowerLevel.MEDIUM;
            w_power.SettingReference = settings.SensorData.Power;

            w_sensorDamping.Default = Zalvazo.Devices.Sensors.SensorDamping.DampingLevel.Off;
            w_sensorDamping.SettingReference = settings.SensorData.SensorDamping;
            w_sensorDamping.FeatureId = (byte)FeaturesId.SENSOR_DAMPING;

            w_pollRate.Default = Zalvazo.Devices.Sensors.PollRate.Hz._1000;
            w_pollRate.SettingReference = settings.SensorData.PollRate;

            // Subscribed from the constructor, so every instance listens to the singleton's device
            // updates.
            RatProXInterface.Instance.ProfileDeviceUpdated += Event_ProfileDeviceUpdated;
        }

        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            // Factory reset is offered only while a device is loaded; until the first update, the
            // button keeps its state from the XAML.
            this.w_factoryDefaults.IsEnabled = (RatProXInterface.Instance.ProfileDevice != null);
        }

        private void Event_ApplyProfileClicked(object sender, RoutedEventArgs e)
        {
            w_dpi.SaveToSettings();
            w_dpiButtons.SaveToSettings();
            w_precisionAim.SaveToSettings();
            w_power.SaveToSettings();
            w_sensorDamping.SaveToSettings();
            w_pollRate.SaveToSettings();
            // After all six components save, the explorer is made visible.
            Zalvazo.Branding.Mainstream.Mainstream.Instance.IsExplorerVisible = true;
        }

        private void Event_ResetProfileClicked(object sender, RoutedEventArgs e)
        {
            // We do not need to make a call to the device as all the reset methods give back default values
            // in the controls which will make a call to the device through the control changed handler.
            w_dpi.Reset();
            w_dpiButtons.Reset();
            w_precisionAim.Reset();
            w_power.Reset();
            w_sensorDamping.Reset();
            w_pollRate.Reset();
        }

        private void Event_FactoryDefaultsClicked(object sender, RoutedEventArgs e)
        {
            // Goes straight to the singleton interface and bypasses the components.
            RatProXInterface.Instance.ResetToFactoryDefaults();
        }
    }
}
