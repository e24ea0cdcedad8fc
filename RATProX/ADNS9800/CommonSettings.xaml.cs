/*
 * Builds the device-wide settings page for the ADNS9800 sensor. The constructor collects the
 * ICommonSetting component found in each tab. Initialize binds the lift-height and strafe-axis
 * components, registers every collected component with the sensor's settings, and subscribes to
 * language and profile-device events, which Uninitialize removes. The page stays disabled until a
 * profile-device update reports a device whose sensor matches this page, and that device is then
 * handed to every collected component. Language changes relabel the tabs and buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using Zalvazo.Branding.Mainstream;
using Zalvazo.Helpers;
using Zalvazo.ProfileEvents;
using Zalvazo.RATPro;
using Zalvazo.RATPro.Components.ADNS9800;
using RATProX.Pages.Settings.Components;
namespace RATProX.ADNS9800
{
	/// <summary>
	/// Interaction logic for CommonSettings.xaml
	/// </summary>
	public partial class CommonSettings : UserControl, ICommonSettingsPage
	{
        private RatProInterface m_ratInterface = null;
        private List<ICommonSetting> m_settings = new List<ICommonSetting>();
		public CommonSettings()
		{
			InitializeComponent();

            foreach (TabItem tabItem in w_settingsTab.Items)
            {
                // Tabs whose content yields no ICommonSetting are skipped, so m_settings holds
                // only the components found, in tab order.
                UIElement settingComponent = GeneralHelpers.FindInterface<ICommonSetting>(tabItem.Content as UIElement);
                if (null != settingComponent)
                {
                    m_settings.Add(settingComponent as ICommonSetting);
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

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Labels are first set once the template is applied; after that, Event_LanguageChanged
            // refreshes them.
            this.ApplyLocalizationStrings();
        }

        public void Initialize(RatProInterface ratInterface)
        {
            m_ratInterface = ratInterface;
            EventsInstance.Events.LanguageChanged.Register(new Zalvazo.Interfaces.Handler<Zalvazo.CustomArgs.NoArgs>(Event_LanguageChanged));
            m_ratInterface.ProfileDeviceUpdated += new EventHandler(this.Event_ProfileDeviceUpdated);

            // get the settings for this sensor
            SensorSettings settings = (SensorSettings)m_ratInterface.GetSensorSettings(SensorId);

            #region liftHeight
            // if you are adding a component for each sensor you must set this to a unique id
            w_liftHeight.FeatureId = SensorSettings.FEATURE_ID_LIFT_HEIGHT;
            w_liftHeight.SettingReference = settings.SensorData.LiftHeight;
            w_liftHeight.Default = SensorSettings.LIFT_HEIGHT_DEFAULT_VALUE;
            #endregion

            #region strafeAxis
            // The strafe-axis component is given the shared RatProXInterface singleton, not the
            // ratInterface passed to this method.
            w_strafeAxis.RatInterface = RatProXInterface.Instance;
            #endregion

            // This runs after the lift-height component is bound, so any registered component
            // already carries its feature id, setting reference and default.
            foreach (ICommonSetting setting in m_settings)
            {
                settings.AddCommonSetting(setting);
            }
        }

        public void Uninitialize()
        {
            EventsInstance.Events.LanguageChanged.Unregister(new Zalvazo.Interfaces.Handler<Zalvazo.CustomArgs.NoArgs>(Event_LanguageChanged));
            m_ratInterface.ProfileDeviceUpdated -= new EventHandler(this.Event_ProfileDeviceUpdated);
        }

        public void ApplyLocalizationStrings()
        {
            w_liftOffHeightTab.Header = Localize.LiftOffHeight.ToUpper();
            w_strafeAxisTab.Header = Localize.StrafeAxis.ToUpper();
            w_resetMouse.Content = Localize.Reset.ToUpper();
            w_applyAll.Content = Localize.ApplyAll.ToUpper();
            w_windowsSettings.Content = Localize.WindowsMouseSettings.ToUpper();

            w_liftHeight.ApplyLocalizationStrings();
            w_strafeAxis.ApplyLocalizationStrings();

        }

        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            // Everything is disabled first so that both early returns leave the page disabled; it
            // is re-enabled only when a device exists and its sensor is the ADNS9800.
            this.IsEnabled = false;
            w_applyAll.IsEnabled = false;
            w_resetMouse.IsEnabled = false;
            w_windowsSettings.IsEnabled = false;

            if (null == m_ratInterface.ProfileDevice)
            {
                return;
            }
                
            if (m_ratInterface.Sensor != this.SensorId)
            {
                return;
            }

            foreach (ICommonSetting setting in m_settings)
            {
                // Each component receives the device before the page becomes usable again, so no
                // control is active without a device.
                setting.Device = m_ratInterface.ProfileDevice;
            }

            this.IsEnabled = true;
            w_applyAll.IsEnabled = true;
            w_resetMouse.IsEnabled = true;
            w_windowsSettings.IsEnabled = true;
        }

        private void Event_LanguageChanged(Zalvazo.CustomArgs.NoArgs args)
        {
            this.ApplyLocalizationStrings();
        }



        private void Event_ApplyAllClicked(object sender, RoutedEventArgs e)
        {
            // Only these two components are applied, not every entry in m_settings.
            w_liftHeight.Apply();
            w_strafeAxis.Apply();

        }

        private void Event_ResetToDefaultsClicked(object sender, RoutedEventArgs e)
        {
            w_liftHeight.Reset();
            w_strafeAxis.Reset();
        }

        private void Event_WindowsSettingsClicked(object sender, RoutedEventArgs e)
        {
            // Hands main.cpl, the Windows mouse control panel applet, to Process.Start, which
            // opens it outside this application.
            System.Diagnostics.Process.Start("main.cpl");
        }

	}
}
