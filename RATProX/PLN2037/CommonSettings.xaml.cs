/*
 * Hosts the common settings tabs for the PLN2037 sensor (rotax, lift-off height, surface
 * calibration and strafe axis) and ties them to that sensor's settings data. The constructor
 * gathers the tab contents that implement ICommonSetting. Initialize must run before the device
 * and language events can reach this page: it subscribes to them, gives each component its feature
 * id, setting reference and default, and registers every gathered component with the
 * SensorSettings object. On each profile device update the page disables itself, then re-enables
 * and passes the device to each component only when a device with the PLN2037 sensor is loaded.
 * Uninitialize removes both subscriptions and needs Initialize to have stored the interface first.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using Zalvazo.CustomArgs;
using Zalvazo.Interfaces;
using Zalvazo.RATPro;
using Zalvazo.RATPro.Components.PLN2037;
using System.Collections.Generic;
using RATProX.Pages.Settings.Components;
using Zalvazo.Helpers;

namespace RATProX.PLN2037
{
    /// <summary>
    /// Interaction logic for CommonSettings.xaml
    /// </summary>
    public partial class CommonSettings : UserControl, ICommonSettingsPage
    {
        /// <summary>
        /// Set only in Initialize; Uninitialize and the device handler read it, so calling them
        /// earlier throws NullReferenceException.
        /// </summary>
        private RatProInterface m_ratInterface;
        private List<ICommonSetting> m_settings = new List<ICommonSetting>();

        public CommonSettings()
        {
            InitializeComponent();

            foreach (var t in w_settingsTab.Items)
            {
                // A null result means the tab holds no ICommonSetting, so it is skipped and never
                // localized, enabled or registered.
                UIElement ele = GeneralHelpers.FindInterface<ICommonSetting>((t as TabItem).Content as UIElement);
                if (ele != null)
                {
                    m_settings.Add(ele as ICommonSetting);
                }
            }
        }

        public void ApplyLocalizationStrings()
        {
            this.w_rotaxTab.Header = Localize.Rotax.ToUpper();
            this.w_liftOffHeightTab.Header = Localize.LiftOffHeight.ToUpper();
            this.w_surfaceDistanceTab.Header = Localize.SurfaceCalibration.ToUpper();
            this.w_strafeAxisTab.Header = Localize.StrafeAxis.ToUpper();

            // Each component localizes its own content; this method sets only the tab headers and
            // the button labels.
            foreach (ICommonSetting setting in m_settings)
            {
                setting.ApplyLocalizationStrings();
            }

            this.w_applyAll.Content = Localize.ApplyAll.ToUpper();
            this.w_resetMouse.Content = Localize.ResetProfile.ToUpper();
            this.w_windowsSettings.Content = Localize.WindowsMouseSettings.ToUpper();
        }

        public RatProInterface.SupportedSensors SensorId
        {
            get { return RatProInterface.SupportedSensors.PLN2037; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Localized text is first set once the template is applied, and it is set again on
            // each language change.
            this.ApplyLocalizationStrings();
        }

        public void Initialize(RatProInterface ratInterface)
        {
            m_ratInterface = ratInterface;

            // Register events.
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
            m_ratInterface.ProfileDeviceUpdated += Event_ProfileDeviceUpdated;

            // Cast to the PLN2037 SensorSettings; if the object returned for this sensor id is
            // another type, this throws InvalidCastException.
            SensorSettings settings = (SensorSettings)m_ratInterface.GetSensorSettings(this.SensorId);

            // Setup fleature ids.
            w_rotax.FeatureId = (byte)FeaturesId.ROTAX;
            // Each component gets its feature id, a reference to its entry in SensorData, and a
            // default value, all before it is registered below.
            w_rotax.SettingReference = settings.SensorData.Rotax;
            w_rotax.Default = 0;

            w_liftHeight.FeatureId = (byte)FeaturesId.LIFT_HEIGHT;
            w_liftHeight.SettingReference = settings.SensorData.LiftHeight;
            w_liftHeight.Default = 0.35;

            w_surfaceDetection.FeatureId = (byte)FeaturesId.SURFACE_DISTANCE;
            // Surface detection is the one component that carries two feature ids, one for
            // distance and one for quality.
            w_surfaceDetection.FeatureIdSurfaceQuality = (byte)FeaturesId.SURFACE_QUALITY;
            w_surfaceDetection.SettingReference = settings.SensorData.SurfaceDistance;
            w_surfaceDetection.Default = Zalvazo.Devices.Sensors.PLN2037.SurfaceDistance.Modes.SELECTABLE;

            // Inform the strafe axis component of the currently loaded device.
            w_strafeAxis.RatInterface = RatProXInterface.Instance;

            // Add settings to the common settings object.
            foreach (ICommonSetting setting in m_settings)
            {
                // Registration happens after the references are set, so the settings object
                // receives fully configured components.
                settings.AddCommonSetting(setting);
            }
        }

        public void Uninitialize()
        {
            // Unregister events.
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
            // Detaches from the interface stored in Initialize, so this page stops reacting to
            // later device changes.
            m_ratInterface.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
        }

        private void Event_ProfileDeviceUpdated(object sender, System.EventArgs e)
        {
            // By default all controls should be disabled when the profile device is updated.
            this.IsEnabled = false;
            this.w_applyAll.IsEnabled = false;
            this.w_resetMouse.IsEnabled = false;
            this.w_windowsSettings.IsEnabled = false;

            // With no device loaded, the page and its buttons stay disabled.
            if (m_ratInterface.ProfileDevice == null)
                return;

            // If the device is not relevant to the components do not initialize with this device, but leave controls disabled.
            if (m_ratInterface.Sensor != this.SensorId)
                return;

            // update the settings.
            foreach (ICommonSetting setting in m_settings)
            {
                // Only reached when the sensor matches, so components never receive a device with
                // another sensor.
                setting.Device = m_ratInterface.ProfileDevice;
            }

            this.IsEnabled = true;
            this.w_applyAll.IsEnabled = true;
            this.w_resetMouse.IsEnabled = true;
            this.w_windowsSettings.IsEnabled = true;
        }

        private void Event_LanguageChanged(NoArgs args)
        {
            this.ApplyLocalizationStrings();
        }

        private void Event_ApplyAll(object sender, System.Windows.RoutedEventArgs e)
        {
            // Applies the components one at a time: rotax, lift height, strafe axis, then surface
            // detection.
            this.w_rotax.Apply();
            this.w_liftHeight.Apply();
            this.w_strafeAxis.Apply();
            this.w_surfaceDetection.Apply();
        }

        private void Event_ResetMouse(object sender, System.Windows.RoutedEventArgs e)
        {
            this.w_rotax.Reset();
            this.w_liftHeight.Reset();
            this.w_strafeAxis.Reset();
            this.w_surfaceDetection.Reset();
        }

        private void Event_WindowsSettings(object sender, System.Windows.RoutedEventArgs e)
        {
            // Passes the Control Panel applet name to the shell, which opens the Windows mouse
            // settings.
            Process.Start("main.cpl");
        }
    }
}
