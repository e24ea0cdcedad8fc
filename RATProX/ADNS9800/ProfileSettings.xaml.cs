/*
 * Builds the per-profile settings page for the ADNS9800 sensor. The constructor fetches the
 * sensor's settings from the shared RatProXInterface singleton. Initialize gives five components
 * their ranges, defaults and setting references and subscribes to device updates. Afterwards, each
 * tab's IProfileSetting component is listed and registered with those settings. Apply saves the
 * five components and then shows the explorer, Reset restores them, and factory defaults go
 * through the interface, whose button is enabled only while a profile device exists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pr0fileEditorForms;
using Zalvazo.Branding.Mainstream;
using Zalvazo.Devices.Sensors;
using Zalvazo.Helpers;
using Zalvazo.RATPro;
using Zalvazo.RATPro.Components;
using RATProX.Components;

namespace RATProX.ADNS9800
{
	/// <summary>
	/// Interaction logic for ProfileSettings.xaml
	/// </summary>
	public partial class ProfileSettings : UserControl, IProfileSettingsPage
	{
        private List<IProfileSetting> m_settingList = new List<IProfileSetting>();
		public ProfileSettings()
		{
			InitializeComponent();

            // The settings are looked up here rather than passed in, and the cast assumes the
            // ADNS9800 settings type.
            SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(SensorId);
            this.Initialize(settings);
			
            // Tabs run after Initialize, so each component is already configured when it is
            // registered with the settings.
            foreach (TabItem tabItem in w_settingsTab.Items)
            {
                UIElement settingComponent = GeneralHelpers.FindInterface<IProfileSetting>(tabItem.Content as UIElement);
                if (null != settingComponent)
                {
                    m_settingList.Add(settingComponent as IProfileSetting);
                    settings.AddProfileSetting(settingComponent as IProfileSetting);
                }
            }
		}

        public RatProInterface.SupportedSensors SensorId
        {
            get
            {
                return RatProInterface.SupportedSensors.ADNS9800;
            }
        }

        /// <summary>
        /// Returns a fixed sensor display name in place of the type name.
        /// </summary>
        public override string ToString()
        {
            return "Pixart ADNS9800";
        }

        public void ApplyLocalizationStrings()
        {
            // Child components relabel themselves before this page's own headers and buttons.
            foreach (IProfileSetting setting in m_settingList)
            {
                setting.ApplyLocalizationStrings();
            }

            this.w_dpiTab.Header = Localize.MouseResponseDpi.ToUpper();
            this.w_dpiSwitchTab.Header = Localize.DpiSwitch.ToUpper();
            this.w_precisionAimTab.Header = Localize.PrecisionAim.ToUpper();
            this.w_pollRateTab.Header = Localize.PollRate.ToUpper();
            this.w_angleSnapTab.Header = Localize.AngleSnap.ToUpper();

            w_resetProfile.Content = Localize.ResetProfile.ToUpper();
            w_apply.Content = Localize.Apply.ToUpper();
            w_factoryDefaults.Content = Localize.ResetToFactoryDefaults.ToUpper();

        }

        private void Initialize(SensorSettings settings)
        {
            #region dpi
            // With a minimum of 50, a maximum of 8200 and a step of 50, there are (8200 - 50) / 50
            // + 1 = 164 values if both ends count; precision aim uses the same range below.
            this.w_dpi.Control.DpiMinimum = 50;
            this.w_dpi.Control.DpiMaximum = 8200;
            this.w_dpi.Control.DpiStep = 50;
            this.w_dpi.Default = SensorSettings.DefaultDpiValues;
            this.w_dpi.SettingReference = settings.SensorData.DpiValues;
            #endregion 

            #region dpiButtons
            // By default the cycle button is mapped and the up and down buttons are unselected;
            // the mapping is stored in FeatureMap, which precision aim also references, so both
            // components edit one button map.
            this.w_dpiButtons.DpiCycleDefault = Controller.ButtonId.DpiCycleButton;
            this.w_dpiButtons.DpiDownDefault = Controller.ButtonId.UnSelected;
            this.w_dpiButtons.DpiUpDefault = Controller.ButtonId.UnSelected;
            this.w_dpiButtons.SettingReference = settings.FeatureMap;
            #endregion

            #region PrecisionAim
            this.w_precisionAim.DpiMinimum = 50;
            this.w_precisionAim.DpiMaximum = 8200;
            this.w_precisionAim.DpiStep = 50;

            this.w_precisionAim.DefaultButtonId = Controller.ButtonId.PrecisionAimButton;
            this.w_precisionAim.SettingReference = settings.PrecisionAim;
            this.w_precisionAim.FeatureMapReference = settings.FeatureMap;
            this.w_precisionAim.Default = SensorSettings.DefaultPrecisionAim;
            #endregion
            
            #region pollRate
            this.w_pollRate.Default = SensorSettings.POLL_RATE_DEFAULT;
            this.w_pollRate.SettingReference = settings.SensorData.PollRate;
            #endregion

            #region angleSnap
            // Angle snap defaults to off.
            this.w_angleSnap.Default = false;
            this.w_angleSnap.SettingReference = settings.SensorData.AngleSnap;
            #endregion
            
            // Until the first update arrives, the factory-defaults button keeps whatever state the
            // XAML gives it.
            RatProXInterface.Instance.ProfileDeviceUpdated += this.Event_ProfileDeviceUpdated;
        }

        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            // The factory-defaults button is enabled exactly when a profile device exists.
            if (null != RatProXInterface.Instance.ProfileDevice)
            {
                w_factoryDefaults.IsEnabled = true;
            }
            else
            {
                w_factoryDefaults.IsEnabled = false;
            }
        }

        private void Event_ApplyProfileClicked(object sender, RoutedEventArgs e)
        {
            w_dpi.SaveToSettings();
            w_dpiButtons.SaveToSettings();
            w_precisionAim.SaveToSettings();
            w_pollRate.SaveToSettings();
            w_angleSnap.SaveToSettings();

            // The explorer is shown only after all five components have saved.
            Mainstream.Instance.IsExplorerVisible = true;
        }

        private void Event_ResetProfileClicked(object sender, RoutedEventArgs e)
        {
            w_dpi.Reset();
            w_dpiButtons.Reset();
            w_precisionAim.Reset();
            w_pollRate.Reset();
            w_angleSnap.Reset();
        }

        private void Event_FactoryDefaultsClicked(object sender, RoutedEventArgs e)
        {
            // This resets the device through the interface and does not touch the page's
            // components.
            RatProXInterface.Instance.ResetToFactoryDefaults();
        }

	}
}
