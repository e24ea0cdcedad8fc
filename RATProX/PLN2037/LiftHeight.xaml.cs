/*
 * Shows and edits the PLN2037 lift height on a slider from 0.2 to 1.0 mm with fine steps. The
 * control reads and writes through the PLN2037 sensor settings object. GetLiftHeight loads the
 * stored value, Apply writes the slider value with SetLiftHeight, and a LiftHeightUpdated
 * subscription copies in outside changes. Initialize must run before those updates arrive, and
 * Uninitialize removes the same handlers. Each profile-device update disables the page unless a
 * device is present and its sensor is PLN2037.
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
using LiftHeightFunctions = Zalvazo.Devices.Sensors.PLN2037.LiftHeight;

namespace RATProX.PLN2037
{
    /// <summary>
    /// Interaction logic for LiftHeight.xaml
    /// </summary>
    public partial class LiftHeight : UserControl, IProfileSetting
    {
        /// <summary>
        /// Three decimals show the 0.001 mm small step. The footer has one decimal, so the end
        /// labels read "0.2 mm" and "1.0 mm".
        /// </summary>
        private const string TITLE_FORMAT = "{0:N3} mm";
        /// <summary>
        /// Used only for the minimum and maximum labels under the slider.
        /// </summary>
        private const string FOOTER_FORMAT = "{0:N1} mm";

        private SensorSettings m_sensorSettings;

        public LiftHeight()
        {
            InitializeComponent();
            ApplyLocalizationStrings();

            w_liftHeight.Slider.MinimumText = string.Format(FOOTER_FORMAT, 0.2);
            w_liftHeight.Slider.MaximumText = string.Format(FOOTER_FORMAT, 1.0);
            w_liftHeight.Slider.Minimum = 0.2;
            w_liftHeight.Slider.Maximum = 1.0;
            // A SmallChange of 0.001 gives fine keyboard steps. Ticks follow LargeChange, so the
            // range from 0.2 to 1.0 holds (1.0 - 0.2) / 0.01 = 80 tick intervals.
            w_liftHeight.Slider.SmallChange = 0.001;
            w_liftHeight.Slider.LargeChange = 0.01;
            w_liftHeight.Slider.TickFrequency = w_liftHeight.Slider.LargeChange;

            // Redraws the three-decimal title on every move, before anything is applied.
            w_liftHeight.Slider.ValueChanged += new RoutedEventHandler(Event_Slider_ValueChanged);

            // This control uses the PLN2037 settings object. The subscription in Initialize keeps
            // the slider in step when the lift height changes outside this page.
            m_sensorSettings = RatProXInterface.Instance.GetSensorSettings(RatProInterface.SupportedSensors.PLN2037) as SensorSettings;
        }

        ProfileDevice Device
        {
            get {
                return RatProXInterface.Instance.ProfileDevice;
            }
        }

        /// <summary>
        /// Drawing the title here makes it reflect the starting slider value once the template is
        /// in place.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            UpdateUi();
        }

        public void ApplyLocalizationStrings()
        {
            // These three values fill the placeholders of the localized description. They are
            // reapplied whenever the language changes.
            w_description.Text = string.Format(Pr0fileEditorForms.Localize.LiftOffHeightDescription, "0.2", "0.35", "0.5");
            w_reset.Content = Pr0fileEditorForms.Localize.Reset.ToUpper();
            w_apply.Content = Pr0fileEditorForms.Localize.Apply.ToUpper();
        }

        /// <summary>
        /// Handlers added here stay until Uninitialize removes them. A second call in between adds
        /// duplicates, because += does not check for an existing handler.
        /// </summary>
        public void Initialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
            RatProXInterface.Instance.ProfileDeviceUpdated += new EventHandler(Event_ProfileDeviceUpdated);
            m_sensorSettings.LiftHeightUpdated += new EventHandler(Event_SensorSettings_LiftHeightUpdated);
        }

        public void Uninitialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
            RatProXInterface.Instance.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
            m_sensorSettings.LiftHeightUpdated -= Event_SensorSettings_LiftHeightUpdated;
        }

        private void UpdateUi()
        {
            // The value is validated before formatting. For example, a slider value of 0.35 that
            // validation returns unchanged shows as "0.350 mm".
            w_liftHeight.Slider.Title = string.Format(TITLE_FORMAT, LiftHeightFunctions.GetValidLiftHeightValue(w_liftHeight.Slider.Value));
        }

        private void LoadUiValues()
        {
            GetLiftHeight();
        }

        private void GetLiftHeight()
        {
            w_liftHeight.Value = m_sensorSettings.GetLiftHeight(Device);
        }

        private void SetLiftHeight()
        {
            // Passes the wrapper's value as is, with no validation in this method before the
            // write.
            m_sensorSettings.SetLiftHeight(Device, (double)w_liftHeight.Value);
        }

        private void Event_Slider_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateUi();
        }

        private void Event_SensorSettings_LiftHeightUpdated(object sender, EventArgs e)
        {
            SensorSettings s = sender as SensorSettings;
            if (s != null) {
                // Here the wrapper's Value is validated, not the inner slider's. The wrapper is
                // overwritten only when that result disagrees with the stored lift height, so an
                // update that echoes the current value leaves the slider where it is.
                double value = LiftHeightFunctions.GetValidLiftHeightValue(w_liftHeight.Value);
                if (value != s.SensorData.LiftHeight.Value) {
                    w_liftHeight.Value = s.SensorData.LiftHeight.Value;
                }
            }
        }

        private void Event_Apply_Click(object sender, RoutedEventArgs e)
        {
            SetLiftHeight();
        }

        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            // Disabling first leaves the page inactive when there is no device or the device's
            // sensor is not the PLN2037.
            IsEnabled = false;

            if (RatProXInterface.Instance.ProfileDevice == null) {
                return;
            }

            if (RatProXInterface.Instance.Sensor != RatProInterface.SupportedSensors.PLN2037) {
                return;
            }

            IsEnabled = true;

            // The slider is refreshed from the newly selected device's stored value.
            GetLiftHeight();
        }


        private void Event_LanguageChanged(NoArgs args)
        {
            ApplyLocalizationStrings();
        }
    }
}
