/*
 * Hosts the PMW3360 common settings page with rotax, lift height and strafe axis tabs. The
 * constructor only gathers the tab controls that implement ICommonSetting. Initialize must then be
 * called with a RatProInterface: it stores it, subscribes to language and profile-device events,
 * binds rotax and lift height to the sensor's SensorSettings and registers every gathered control
 * with those settings. Uninitialize removes both subscriptions using the interface stored by
 * Initialize. On each profile-device update the page is disabled, and it is re-enabled only when a
 * device is present and its sensor is the PMW3360.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RATProX.Pages.Settings.Components;
using Zalvazo.Branding.Mainstream.Components.SettingsTabControl;
using Zalvazo.CustomArgs;
using Zalvazo.Helpers;
using Zalvazo.Interfaces;
using Zalvazo.ProfileEvents;
using Zalvazo.RATPro;
using Zalvazo.RATPro.Components.PMW3310;
using Zalvazo.RATPro.Components.PMW3360;
using Process = System.Diagnostics.Process;

namespace RATProX.PMW3360
{
	/// <summary>
	///     Interaction logic for CommonSettings.xaml
	/// </summary>
	public partial class CommonSettings : UserControl, ICommonSettingsPage
	{
		/// <summary>
		/// Filled once in the constructor; Initialize, ApplyLocalizationStrings and
		/// Event_ProfileDeviceUpdated all iterate it.
		/// </summary>
		private readonly System.Collections.Generic.List<ICommonSetting> m_settings =
			new System.Collections.Generic.List<ICommonSetting>();

		/// <summary>
		/// Null until Initialize runs; Uninitialize and Event_ProfileDeviceUpdated dereference it
		/// without a check, so Initialize must come first.
		/// </summary>
		private RatProInterface m_ratInterface;

		public CommonSettings()
		{
			InitializeComponent();
			foreach (object tabItem in w_settingsTab.Items)
			{
#pragma warning disable 618
				// Items must be TabItems or the cast throws; a tab with no ICommonSetting control
				// yields null and is left out.
				UIElement ctl = GeneralHelpers.FindInterface<ICommonSetting>(((TabItem) tabItem).Content as UIElement);
#pragma warning restore 618
				if (ctl != null)
				{
					m_settings.Add(ctl as ICommonSetting);
				}
			}
		}

		public RatProInterface.SupportedSensors SensorId
		{
			get { return RatProInterface.SupportedSensors.PMW3360; }
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Text is set once the template exists. Later language changes reapply it through
			// Event_LanguageChanged.
			ApplyLocalizationStrings();
		}

		public void Initialize(RatProInterface ratInterface)
		{
			m_ratInterface = ratInterface;

			EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
			// The += adds one more handler on each call, so calling Initialize twice without
			// Uninitialize in between makes the handler run twice per update.
			m_ratInterface.ProfileDeviceUpdated += Event_ProfileDeviceUpdated;

			SensorSettings settings = (SensorSettings)m_ratInterface.GetSensorSettings(SensorId);

			// Each control gets its feature id, the setting object inside settings that it works
			// on, and its default value.
			w_rotax.FeatureId = SensorSettings.FEATURE_ID_ROTAX;
			w_rotax.SettingReference = settings.SensorData.Rotax;
			w_rotax.Default = SensorSettings.ROTAX_DEFAULT_VALUE;

			w_liftHeight.FeatureId = SensorSettings.FEATURE_ID_LIFT_HEIGHT;
			w_liftHeight.SettingReference = settings.SensorData.LiftHeight;
			w_liftHeight.Default = Zalvazo.Devices.Sensors.PMW3360.LiftHeight.Distance._2mm;

			// The strafe axis control takes the RatProXInterface singleton, not the ratInterface
			// argument passed to Initialize.
			w_strafeAxis.RatInterface = RatProXInterface.Instance;

			foreach (ICommonSetting setting in m_settings)
			{
				// Every gathered control is added to the settings object once per Initialize call.
				settings.AddCommonSetting(setting);
			}
		}

		public void Uninitialize()
		{
			EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
			m_ratInterface.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
		}

		public void ApplyLocalizationStrings()
		{
			// Update Tabs.
			w_rotaxTab.Header = Pr0fileEditorForms.Localize.Rotax.ToUpper();
			w_liftHeightTab.Header = Pr0fileEditorForms.Localize.LiftOffHeight.ToUpper();
			w_strafeAxisTab.Header = Pr0fileEditorForms.Localize.StrafeAxis.ToUpper();

			// Tab headers are set first, then each control localizes its own text.
			foreach (ICommonSetting commonSetting in m_settings)
			{
				commonSetting.ApplyLocalizationStrings();
			}

			// Update buttons.
			w_applyAll.Content = Pr0fileEditorForms.Localize.ApplyAll.ToUpper();
			w_resetMouse.Content = Pr0fileEditorForms.Localize.Reset.ToUpper();
			w_windowsSettings.Content = Pr0fileEditorForms.Localize.WindowsMouseSettings.ToUpper();
		}

		private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
		{
			// Unload all states.
			IsEnabled = false;
			// Everything starts disabled, so each early return below leaves the page and its three
			// buttons unusable until a later update.
			w_applyAll.IsEnabled = false;
			w_resetMouse.IsEnabled = false;
			w_windowsSettings.IsEnabled = false;

			if (m_ratInterface.ProfileDevice == null)
			{
				return;
			}

			// Example: a profile device whose Sensor is PMW3310 returns here, and the page stays
			// disabled.
			if (m_ratInterface.Sensor != SensorId)
			{
				return;
			}

			foreach (ICommonSetting setting in m_settings)
			{
				// Each control receives the current device before the page and buttons are enabled
				// again.
				setting.Device = m_ratInterface.ProfileDevice;
			}

			IsEnabled = true;
			w_applyAll.IsEnabled = true;
			w_resetMouse.IsEnabled = true;
			w_windowsSettings.IsEnabled = true;
		}

		private void Event_LanguageChanged(NoArgs args)
		{
			ApplyLocalizationStrings();
		}

		private void Event_ApplyAllClicked(object sender, RoutedEventArgs e)
		{
			// Applied in the order strafe axis, lift height, rotax; Event_ResetMouseClicked resets
			// in the same order.
			w_strafeAxis.Apply();
			w_liftHeight.Apply();
			w_rotax.Apply();
		}

		private void Event_ResetMouseClicked(object sender, RoutedEventArgs e)
		{
			w_strafeAxis.Reset();
			w_liftHeight.Reset();
			w_rotax.Reset();
		}

		private void Event_WindowsSettingsClicked(object sender, RoutedEventArgs e)
		{
			// Process.Start hands main.cpl to the shell, which opens the Windows mouse control
			// panel applet outside this application.
			Process.Start("main.cpl");
		}
	}
}
