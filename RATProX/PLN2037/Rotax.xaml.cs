/*
 * Edits the PLN2037 rotation angle on a slider from -90° to 90°, using the shared PLN2037 sensor
 * settings object. GetRotax loads the device's stored angle, and the Apply button writes the
 * slider with SetRotax. A RotaxUpdated subscription reloads the angle whenever the settings object
 * raises that event. Initialize and Uninitialize attach and detach the language, device and
 * settings handlers as a pair. Each profile-device update disables the control unless a device is
 * present and its sensor is PLN2037.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zalvazo.Interfaces;
using Zalvazo.CustomArgs;
using Zalvazo.Branding.Mainstream;
using Zalvazo.Devices.Sensors.PLN2037;
using Zalvazo.RATPro;
using Zalvazo.Devices;
using Zalvazo.WPF_ControlLib;

namespace RATProX.PLN2037
{
    /// <summary>
    /// Interaction logic for Rotax.xaml
    /// </summary>
    public partial class Rotax : UserControl
    {
        private SensorSettings m_sensorSettings;

        public Rotax()
        {
            InitializeComponent();

            m_sensorSettings = RatProXInterface.Instance.GetSensorSettings(RatProInterface.SupportedSensors.PLN2037) as SensorSettings;
        }

        ProfileDevice Device
        {
            get {
                return RatProXInterface.Instance.ProfileDevice;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Strings, range and labels are set after base.OnApplyTemplate, once the template's
            // parts are in place.
            ApplyLocalizationStrings();

            w_rotax.Minimum = -90d;
            w_rotax.Maximum = 90d;
            // The end labels are each number's ToString output followed by a degree sign, for
            // example "-90°" and "90°".
            w_rotax.MinimumText = (-90d).ToString() + "°";
            w_rotax.MaximumText = (90d).ToString() + "°";
        }

        public void Initialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
            RatProXInterface.Instance.ProfileDeviceUpdated += new EventHandler(Event_ProfileDeviceUpdated);
            m_sensorSettings.RotaxUpdated += new EventHandler(Event_SensorSettings_RotaxUpdated);
        }

        public void Uninitialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
            RatProXInterface.Instance.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
            m_sensorSettings.RotaxUpdated -= Event_SensorSettings_RotaxUpdated;
        }

        private void ApplyLocalizationStrings()
        {
            w_apply.Content = Pr0fileEditorForms.Localize.Apply.ToUpper();
            w_description.Text = Pr0fileEditorForms.Localize.Rotax_Description;
        }

        private void GetRotax()
        {
            w_rotax.Value = m_sensorSettings.GetRotax(Device);
        }

        private void SetRotax()
        {
            // Sends the slider's value as is, with no rounding or validation in this method.
            m_sensorSettings.SetRotax(Device, w_rotax.Value);
        }

        private void Event_SensorSettings_RotaxUpdated(object sender, EventArgs e)
        {
            SensorSettings s = sender as SensorSettings;
            if (s != null) {
                // Unlike the lift-height pages, nothing is compared. The angle is reread for the
                // current Device on every event, which also replaces any slider move not yet
                // applied.
                w_rotax.Value = s.GetRotax(Device);
            }
        }

        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            // Disabling first makes both early returns leave the page inactive.
            IsEnabled = false;

            if (RatProXInterface.Instance.ProfileDevice == null) {
                return;
            }

            if (RatProXInterface.Instance.Sensor != RatProInterface.SupportedSensors.PLN2037) {
                return;
            }

            IsEnabled = true;

            // Loads the new device's stored angle into the slider.
            GetRotax();
        }


        private void Event_LanguageChanged(NoArgs args)
        {
            ApplyLocalizationStrings();
        }

        private void Event_Apply_Click(object sender, RoutedEventArgs e)
        {
            SetRotax();
        }
    }
}
