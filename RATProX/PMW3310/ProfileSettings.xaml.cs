/*
 * Builds the PMW3310 profile page. It fetches this sensor's SensorSettings from the
 * RatProXInterface singleton. Initialize gives each tab control its range, its default and an
 * object held inside those settings. The constructor then registers every tab control that
 * implements IProfileSetting, both in a local list and with the settings object. Apply asks the
 * five controls to save and shows the explorer, while reset only calls Reset on them; the
 * factory-defaults button follows ProfileDeviceUpdated.
 */
using System.Windows;
using System.Windows.Controls;
using RATProX.Components;
using Zalvazo.Branding.Mainstream;
using Zalvazo.Branding.Mainstream.Components.SettingsTabControl;
using Zalvazo.Devices.Sensors;
using Zalvazo.Helpers;
using Zalvazo.RATPro;
using Zalvazo.RATPro.Components;

namespace RATProX.PMW3310
{
	/// <summary>
	///     Interaction logic for ProfileSettings.xaml
	/// </summary>
	public partial class ProfileSettings : UserControl, IProfileSettingsPage
	{
		/// <summary>
		/// Tab controls that implement IProfileSetting, in tab order; a tab whose content has no
		/// such control never enters this list, so ApplyLocalizationStrings does not reach it.
		/// </summary>
		private readonly System.Collections.Generic.List<IProfileSetting> m_settingList =
			new System.Collections.Generic.List<IProfileSetting>();

		public ProfileSettings()
		{
			InitializeComponent();

			// The cast expects GetSensorSettings to return a SensorSettings for this sensor; any
			// other runtime type throws InvalidCastException here.
			SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(SensorId);

			// Controls get their ranges, defaults and setting objects before the loop below
			// registers them with settings.
			Initialize(settings);

			foreach (object tabItem in w_settingsTab.Items)
			{
#pragma warning disable 618
				// Each item must be a TabItem or the cast throws; FindInterface searches that
				// tab's content for a UIElement implementing IProfileSetting and gives null when
				// none is found.
				UIElement ctl = GeneralHelpers.FindInterface<IProfileSetting>(((TabItem) tabItem).Content as UIElement);
#pragma warning restore 618
				if (ctl != null)
				{
					m_settingList.Add(ctl as IProfileSetting);
					// The same control instance goes both into the local list and into the
					// settings object fetched above.
					settings.AddProfileSetting(ctl as IProfileSetting);
				}
			}
		}

		#region IProfileSettingsPage Members

		public RatProInterface.SupportedSensors SensorId
		{
			get { return RatProInterface.SupportedSensors.PMW3310; }
		}

		public override string ToString()
		{
			return "Pixart PMW3310";
		}

		#endregion

		public void ApplyLocalizationStrings()
		{
			foreach (IProfileSetting setting in m_settingList)
			{
				setting.ApplyLocalizationStrings();
			}

			w_dpiTab.Header = Pr0fileEditorForms.Localize.MouseResponseDpi.ToUpper();
			w_dpiSwitchTab.Header = Pr0fileEditorForms.Localize.DpiSwitch.ToUpper();
			w_precisionAimTab.Header = Pr0fileEditorForms.Localize.PrecisionAim.ToUpper();
			w_pollRateTab.Header = Pr0fileEditorForms.Localize.PollRate.ToUpper();
			w_angleSnapTab.Header = Pr0fileEditorForms.Localize.AngleSnap.ToUpper();

			w_apply.Content = Pr0fileEditorForms.Localize.Apply.ToUpper();
			w_resetProfile.Content = Pr0fileEditorForms.Localize.ResetProfile.ToUpper();
			w_factoryDefaults.Content = Pr0fileEditorForms.Localize.ResetToFactoryDefaults.ToUpper();
		}

		private void Initialize(SensorSettings settings)
		{
			// Extra config this device.
			w_dpi.Control.DpiMinimum = 50u;
			// The range 50 to 5000 in steps of 50 spans (5000 - 50) / 50 + 1 = 100 values.
			w_dpi.Control.DpiMaximum = 5000u;
			w_dpi.Control.DpiStep = 50u;
			w_dpi.Default = SensorSettings.DefaultDpiValues;
			// SettingReference is given an object held by settings, the same object that the
			// constructor registers the controls with.
			w_dpi.SettingReference = settings.SensorData.DpiValues;

			w_dpiButtons.DpiCycleDefault = Controller.ButtonId.DpiCycleButton;
			w_dpiButtons.DpiDownDefault = Controller.ButtonId.UnSelected;
			w_dpiButtons.DpiUpDefault = Controller.ButtonId.UnSelected;
			w_dpiButtons.SettingReference = settings.FeatureMap;

			// Precision aim uses the same 50 to 5000 range and 50 step as the main DPI control.
			w_precisionAim.DpiMinimum = 50u;
			w_precisionAim.DpiMaximum = 5000u;
			w_precisionAim.DpiStep = 50u;
			w_precisionAim.DefaultButtonId = Controller.ButtonId.PrecisionAimButton;
			w_precisionAim.SettingReference = settings.PrecisionAim;
			// The feature map given here is the same object given to w_dpiButtons above.
			w_precisionAim.FeatureMapReference = settings.FeatureMap;
			w_precisionAim.Default = SensorSettings.DefaultPrecisionAim;

			w_pollRate.Default = Zalvazo.Devices.Sensors.PollRate.Hz._1000;
			w_pollRate.SettingReference = settings.SensorData.PollRate;

			w_angleSnap.Default = false;
			w_angleSnap.SettingReference = settings.SensorData.AngleSnap;

			// After this, every profile-device change updates the factory-defaults button through
			// the handler below.
			RatProXInterface.Instance.ProfileDeviceUpdated += Event_ProfileDeviceUpdated;
		}

		private void Event_ProfileDeviceUpdated(object sender, System.EventArgs e)
		{
			// The factory-defaults button is usable only while a profile device exists.
			w_factoryDefaults.IsEnabled = RatProXInterface.Instance.ProfileDevice != null;
		}

		private void Event_ApplyProfileClicked(object sender, RoutedEventArgs e)
		{
			// Each control saves to the setting object it was given in Initialize; only after all
			// five is the explorer shown.
			w_dpi.SaveToSettings();
			w_dpiButtons.SaveToSettings();
			w_precisionAim.SaveToSettings();
			w_pollRate.SaveToSettings();
			w_angleSnap.SaveToSettings();
			Mainstream.Instance.IsExplorerVisible = true;
		}

		private void Event_ResetProfileClicked(object sender, RoutedEventArgs e)
		{
			// Only Reset is called here: unlike Apply, nothing calls SaveToSettings and explorer
			// visibility is left alone.
			w_dpi.Reset();
			w_dpiButtons.Reset();
			w_precisionAim.Reset();
			w_pollRate.Reset();
			w_angleSnap.Reset();
		}

		private void Event_FactoryDefaultsClicked(object sender, RoutedEventArgs e)
		{
			// The page itself holds no state to reset; the work is left to the singleton
			// interface.
			RatProXInterface.Instance.ResetToFactoryDefaults();
		}
	}
}
