namespace RATProX.PLN2038
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using PowerConsumption = Zalvazo.Devices.Sensors.PowerConsumption;
    using SensorDamping = Zalvazo.Devices.Sensors.SensorDamping;
    using PollRate = Zalvazo.Devices.Sensors.PollRate;

    using Zalvazo.Branding.Mainstream;
    using Zalvazo.Branding.Mainstream.Components.SettingsTabControl;

    using Zalvazo.Helpers;

    using Zalvazo.RATPro;

    using RATProX.Components;

    /// <summary>
    /// Interaction logic for ProfileSettings.xaml
    /// </summary>
    public partial class ProfileSettings : UserControl, IProfileSettingsPage
    {
        /// <summary>
        /// The DPI step used by the DPI controls
        /// </summary>
        private const int DPI_STEP = 25;

        /// <summary>
        /// List of Profile Settings
        /// </summary>
        private List<IProfileSetting> m_settingList = new List<IProfileSetting>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileSettings"/> class.
        /// </summary>
        public ProfileSettings()
        {
            this.InitializeComponent();

            // The cast assumes GetSensorSettings returns a SensorSettings for this sensor id; any
            // other type throws InvalidCastException here, before any control is set up.
            SensorSettings setting = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(this.SensorId);

            // Every control gets its limits, defaults and setting references before the loop below
            // registers it with the same SensorSettings object.
            this.Initialize(setting);

            // Only tabs whose content holds an IProfileSetting are collected; other tabs are
            // skipped. Each one found is kept for localization and also registered with the sensor
            // settings.
            foreach (TabItem tab in this.w_settingsTab.Items)
            {
                UIElement element = GeneralHelpers.FindInterface<IProfileSetting>(tab.Content as UIElement);
                if (element != null)
                {
                    this.m_settingList.Add(element as IProfileSetting);
                    setting.AddProfileSetting(element as IProfileSetting);
                }
            }
        }

        /// <summary>
        /// Gets the id of the sensor we are configuring.
        /// </summary>
        public RatProInterface.SupportedSensors SensorId
        {
            get
            {
                return RatProInterface.SupportedSensors.PLN2038;
            }
        }

        /// <summary>
        /// For developing profile settings, should not be used when actually profiling.
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return "Philips PLN2038";
        }

        /// <summary>
        /// Apply localization strings
        /// </summary>
        public void ApplyLocalizationStrings()
        {
            // Child controls localize their own labels first; this page then sets its tab headers
            // and button captions. ToUpper uses the current culture.
            foreach (IProfileSetting set in this.m_settingList)
            {
                set.ApplyLocalizationStrings();
            }

            this.w_dpiTab.Header = Pr0fileEditorForms.Localize.MouseResponseDpi.ToUpper();
            this.w_dpiSwitchTab.Header = Pr0fileEditorForms.Localize.DpiSwitch.ToUpper();
            this.w_precisionAimTab.Header = Pr0fileEditorForms.Localize.PrecisionAim.ToUpper();
            this.w_powerConsumptionTab.Header = Pr0fileEditorForms.Localize.PowerConsumption.ToUpper();
            this.w_sensorDampingTab.Header = Pr0fileEditorForms.Localize.SensorDamping.ToUpper();
            this.w_pollRateTab.Header = Pr0fileEditorForms.Localize.PollRate.ToUpper();

            this.w_apply.Content = Pr0fileEditorForms.Localize.Apply.ToUpper();
            this.w_resetProfile.Content = Pr0fileEditorForms.Localize.ResetProfile.ToUpper();
            this.w_factoryDefaults.Content = Pr0fileEditorForms.Localize.ResetToFactoryDefaults.ToUpper();
        }

        /// <summary>
        /// Initializes the profile settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        private void Initialize(SensorSettings settings)
        {
            // The range runs from 100 to 12000 DPI in steps of 25, so 100, 125, ..., 12000 gives
            // (12000 - 100) / 25 + 1 = 477 choices.
            this.w_dpi.Control.DpiMinimum = 100;
            this.w_dpi.Control.DpiMaximum = 12000;
            this.w_dpi.Control.DpiStep = DPI_STEP;

            this.w_dpi.Default = SensorSettings.DefaultDpiValues;
            this.w_dpi.SettingReference = settings.SensorData.DpiValues;

            // By default only the cycle button switches resolution; the up and down buttons start
            // unassigned.
            this.w_dpiButtons.DpiCycleDefault = Controller.ButtonId.DpiCycleButton;
            this.w_dpiButtons.DpiDownDefault = Controller.ButtonId.UnSelected;
            this.w_dpiButtons.DpiUpDefault = Controller.ButtonId.UnSelected;
            this.w_dpiButtons.SettingReference = settings.FeatureMap;

            // Precision aim uses the same 100 to 12000 range and the same 25 DPI control step as
            // the resolution tab.
            this.w_precisionAim.DpiMinimum = 100;
            this.w_precisionAim.DpiMaximum = 12000;
            this.w_precisionAim.SensorDpiStep = 1; // The sensor supports steps of 1 DPI
            this.w_precisionAim.DpiStep = DPI_STEP;
            this.w_precisionAim.DefaultButtonId = Controller.ButtonId.PrecisionAimButton;
            this.w_precisionAim.SettingReference = settings.PrecisionAim;
            this.w_precisionAim.FeatureMapReference = settings.FeatureMap;
            this.w_precisionAim.Default = SensorSettings.DefaultPrecisionAim;

            // The stored default is cast to the PowerLevel enum the power control expects; poll
            // rate below is cast the same way to Hz.
            this.w_power.Default = (PowerConsumption.PowerLevel)SensorSettings.DefaultPowerConsumption;
            this.w_power.SettingReference = settings.SensorData.Power;

            this.w_sensorDamping.Default = SensorDamping.DampingLevel.Off;
            this.w_sensorDamping.SettingReference = settings.SensorData.SensorDamping;
            this.w_sensorDamping.FeatureId = (byte)PLN2038.EndPoints.MouseControl.Feature.SensorDampingLevel;

            this.w_pollRate.Default = (PollRate.Hz)SensorSettings.DefaultPollRate;
            this.w_pollRate.SettingReference = settings.SensorData.PollRate;

            RatProXInterface.Instance.ProfileDeviceUpdated += this.Event_ProfileDeviceUpdated;
        }

        /// <summary>
        /// Updates the reset button to be enabled if profile editing is available
        /// </summary>
        /// <param name="sender">The RatProX interface HIDDeviceUpdated</param>
        /// <param name="e">No args needed</param>
        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            // Factory reset is offered only while a profile device is present. Until the first
            // update the button keeps the enabled state it has in the XAML.
            this.w_factoryDefaults.IsEnabled = RatProXInterface.Instance.ProfileDevice != null;
        }

        /// <summary>
        /// Writes all settings on this page to the device
        /// </summary>
        /// <param name="sender">Writes this page's settings to the device</param>
        /// <param name="e">No routed event args needed</param>
        private void Event_ApplyProfileClicked(object sender, RoutedEventArgs e)
        {
            // Saves every control in tab order, and only then switches back to the explorer view.
            this.w_dpi.SaveToSettings();
            this.w_dpiButtons.SaveToSettings();
            this.w_precisionAim.SaveToSettings();
            this.w_power.SaveToSettings();
            this.w_sensorDamping.SaveToSettings();
            this.w_pollRate.SaveToSettings();

            Mainstream.Instance.IsExplorerVisible = true;
        }

        /// <summary>
        /// Resets the profile back to the way it was before opening the profile editor this session
        /// </summary>
        /// <param name="sender">Restores current settings back to that of the device's settings</param>
        /// <param name="e">No routed event args needed</param>
        private void Event_ResetProfileClicked(object sender, RoutedEventArgs e)
        {
            // Resets only the controls on this page. It does not touch the device or call the
            // interface, unlike factory defaults below.
            this.w_dpi.Reset();
            this.w_dpiButtons.Reset();
            this.w_precisionAim.Reset();
            this.w_power.Reset();
            this.w_sensorDamping.Reset();
            this.w_pollRate.Reset();
        }

        /// <summary>
        /// Resets the profile back to the factory defaults
        /// </summary>
        /// <param name="sender">Restores current settings back to the device's defaults</param>
        /// <param name="e">No routed event args needed</param>
        private void Event_FactoryDefaultsClicked(object sender, RoutedEventArgs e)
        {
            // This goes through the shared interface and does not reset the controls on this page
            // directly.
            RatProXInterface.Instance.ResetToFactoryDefaults();
        }
    }
}
