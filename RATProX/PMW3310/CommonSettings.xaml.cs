/*
 * Hosts the PMW3310 common settings tabs (rotax, lift detection and strafe axis) and binds them to
 * that sensor's settings data. It follows the same sequence as the other sensor pages: the
 * constructor gathers ICommonSetting tab contents, and Initialize stores the interface, subscribes
 * to language and device events, sets each component's feature id, setting reference and default,
 * and registers the components. A device update disables the page and re-enables it only for a
 * loaded device with the PMW3310 sensor, handing that device to each component. Uninitialize
 * removes the subscriptions, so it depends on Initialize having stored the interface.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using Zalvazo.CustomArgs;
using Zalvazo.Devices.Sensors.PMW3310;
using Zalvazo.Interfaces;
using Zalvazo.RATPro;
using Zalvazo.RATPro.Components.PMW3310;
using System.Collections.Generic;
using RATProX.Pages.Settings.Components;
using Zalvazo.Helpers;

namespace RATProX.PMW3310
{
    /// <summary>
    /// Interaction logic for CommonSettings.xaml
    /// </summary>
    public partial class CommonSettings : UserControl, ICommonSettingsPage
    {
        /// <summary>
        /// Null until Initialize; the device handler and Uninitialize both dereference it.
        /// </summary>
        private RatProInterface m_ratInterface;
        private List<ICommonSetting> m_settings = new List<ICommonSetting>();

        public CommonSettings()
        {
            InitializeComponent();

            foreach (var t in w_settingsTab.Items)
            {
                // A null result means the tab holds no ICommonSetting and is skipped.
                UIElement ele = GeneralHelpers.FindInterface<ICommonSetting>((t as TabItem).Content as UIElement);
                if (ele != null)
                {
                    m_settings.Add(ele as ICommonSetting);
                }
            }
        }

        public Zalvazo.RATPro.RatProInterface.SupportedSensors SensorId
        {
            get { return RatProInterface.SupportedSensors.PMW3310; }
        }

        /// <summary>
        /// Localized text is applied once the template is in place. Event_LanguageChanged applies
        /// it again on each language change.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.ApplyLocalizationStrings();
        }

        public void Initialize(RatProInterface ratInterface)
        {
            m_ratInterface = ratInterface;

            // Register events.
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
            m_ratInterface.ProfileDeviceUpdated += Event_ProfileDeviceUpdated;

            // Throws InvalidCastException if the settings returned for this sensor id are not this
            // SensorSettings type.
            SensorSettings settings = (SensorSettings)m_ratInterface.GetSensorSettings(this.SensorId);

            // Initialize components.
            w_rotax.FeatureId = (byte)FeaturesId.ROTAX;
            w_rotax.SettingReference = settings.SensorData.Rotax;
            // Defaults come from SensorSettings constants rather than literals.
            w_rotax.Default = SensorSettings.ROTAX_DEFAULT_VALUE;

            // The lift height component is tied to the LIFT_DETECTION feature and to the
            // LiftDetection data entry.
            w_liftHeight.FeatureId = (byte)FeaturesId.LIFT_DETECTION;
            w_liftHeight.SettingReference = settings.SensorData.LiftDetection;
            // The default is a fresh LiftDetection object whose Value is then set from the
            // constant.
            w_liftHeight.Default = new LiftDetection();
            w_liftHeight.Default.Value = SensorSettings.LIFT_DETECTION_DEFAULT_VALUE;

            // Inform the strafe axis component of the currently loaded device.
            w_strafeAxis.RatInterface = RatProXInterface.Instance;

            // Post these common settings object to the common settings object.
            foreach (ICommonSetting setting in m_settings)
            {
                // Each component is registered only after all the references are set.
                settings.AddCommonSetting(setting);
            }

        }

        public void Uninitialize()
        {
            // Unregister events.
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
            m_ratInterface.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
        }

        public void ApplyLocalizationStrings()
        {
            this.w_rotaxTab.Header = Localize.Rotax.ToUpper();
            // The lift detection tab reuses the lift-off height string for its header.
            this.w_liftDetectionTab.Header = Localize.LiftOffHeight.ToUpper();

            foreach (ICommonSetting setting in m_settings)
            {
                setting.ApplyLocalizationStrings();
            }

            this.w_applyAll.Content = Localize.ApplyAll.ToUpper();
            // This page labels its reset button with the plain Reset string.
            this.w_resetMouse.Content = Localize.Reset.ToUpper();
            this.w_windowsSettings.Content = Localize.WindowsMouseSettings.ToUpper();
        }

        private void Event_ProfileDeviceUpdated(object sender, System.EventArgs e)
        {
            // By default all controls should be disabled when the profile device is updated.
            this.IsEnabled = false;
            this.w_applyAll.IsEnabled = false;
            this.w_resetMouse.IsEnabled = false;
            this.w_windowsSettings.IsEnabled = false;

            // No device loaded, so everything stays disabled.
            if (m_ratInterface.ProfileDevice == null)
                return;

            // If the device is not relevant to the components do not initialize with this device, but leave controls disabled.
            if (m_ratInterface.Sensor != this.SensorId)
                return;

            // update the settings.
            foreach (ICommonSetting setting in m_settings)
            {
                // Only reached when the loaded sensor is PMW3310.
                setting.Device = m_ratInterface.ProfileDevice;
            }

            // Enable controls.
            this.IsEnabled = true;
            this.w_applyAll.IsEnabled = true;
            this.w_resetMouse.IsEnabled = true;
            this.w_windowsSettings.IsEnabled = true;
        }

        private void Event_LanguageChanged(NoArgs args)
        {
            this.ApplyLocalizationStrings();
        }

        private void Event_ApplyAllClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Applies the components in the order strafe axis, lift height, rotax.
            this.w_strafeAxis.Apply();
            this.w_liftHeight.Apply();
            this.w_rotax.Apply();
        }

        private void Event_ResetMouseClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Resets the components in the same order as Apply.
            this.w_strafeAxis.Reset();
            this.w_liftHeight.Reset();
            this.w_rotax.Reset();
        }

        private void Event_WindowsSettingsClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Passes the Control Panel applet name to the shell, which opens the Windows mouse
            // settings.
            Process.Start("main.cpl");
        }
    }
}
