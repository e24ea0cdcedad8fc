/*
 * Shows and edits the ADNS9800 lift height on a slider that runs from 0.3 to 3.0 mm. Values move
 * both ways through the shared sensor settings object. GetLiftHeight copies the stored value into
 * the slider, the Apply button writes the slider back with SetLiftHeight, and a LiftHeightUpdated
 * subscription pulls in changes made elsewhere. Initialize attaches the language, device and
 * settings handlers, and Uninitialize detaches the same three. Each profile-device update disables
 * the control unless a device is present and the active sensor is ADNS9800.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zalvazo.Interfaces;
using Zalvazo.CustomArgs;
using Zalvazo.Branding.Mainstream;
using Zalvazo.Devices.Sensors.ADNS9800;
using Zalvazo.RATPro;
using Zalvazo.Devices;
using Zalvazo.WPF_ControlLib;
using LiftHeightFunctions = Zalvazo.Devices.Sensors.ADNS9800.LiftHeight;

namespace RATProX.ADNS9800
{
    /// <summary>
    /// Interaction logic for LiftHeight.xaml
    /// </summary>
    public partial class LiftHeight : UserControl, IProfileSetting
    {
        /// <summary>
        /// One decimal suits the 0.3 mm step, so 0.3 prints as "0.3 mm" and 3.0 as "3.0 mm". The
        /// same format serves the end labels and the title.
        /// </summary>
        private const string TEXT_FORMAT = "{0:N1} mm";

        private SensorSettings m_sensorSettings;

        public LiftHeight()
        {
            InitializeComponent();
            ApplyLocalizationStrings();

            // With these limits and a tick frequency of 0.3, the track has (3.0 - 0.3) / 0.3 = 9
            // steps, which is 10 positions. Both change sizes equal the tick, so keyboard and
            // paging each move one tick.
            w_liftHeight.Slider.MinimumText = string.Format(TEXT_FORMAT, 0.3);
            w_liftHeight.Slider.MaximumText = string.Format(TEXT_FORMAT, 3.0);
            w_liftHeight.Slider.Minimum = 0.3;
            w_liftHeight.Slider.Maximum = 3.0;
            w_liftHeight.Slider.SmallChange = 0.3;
            w_liftHeight.Slider.LargeChange = 0.3;
            w_liftHeight.Slider.TickFrequency = 0.3;

            // Every slider move refreshes the title, whether or not the value has been applied.
            w_liftHeight.Slider.ValueChanged += new RoutedEventHandler(Event_Slider_ValueChanged);

            // This control uses the sensor-specific settings object. The subscription in Initialize
            // keeps the slider in step when the lift height changes outside this page.
            m_sensorSettings = RatProXInterface.Instance.GetSensorSettings(RatProInterface.SupportedSensors.ADNS9800) as SensorSettings;
        }

        ProfileDevice Device
        {
            get {
                return RatProXInterface.Instance.ProfileDevice;
            }
        }

        /// <summary>
        /// The title is first drawn here, once the template exists, so the initial slider value
        /// shows before any ValueChanged fires.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            UpdateUi();
        }

        public void ApplyLocalizationStrings()
        {
            // The three strings fill the localized description's placeholders. The text is rebuilt
            // on each language change.
            w_description.Text = string.Format(Pr0fileEditorForms.Localize.LiftOffHeightDescription, "0.3", "0.6", "0.6");
            w_reset.Content = Pr0fileEditorForms.Localize.Reset.ToUpper();
            w_apply.Content = Pr0fileEditorForms.Localize.Apply.ToUpper();
        }

        /// <summary>
        /// Each += adds another handler, so calling this twice without Uninitialize in between
        /// would deliver device and lift-height events twice.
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
            // The raw slider value goes through GetValidLiftHeightValue before formatting, so the
            // title shows that result and not the raw position.
            w_liftHeight.Slider.Title = string.Format(TEXT_FORMAT, LiftHeightFunctions.GetValidLiftHeightValue(w_liftHeight.Slider.Value));
        }

        private void LoadUiValues()
        {
            GetLiftHeight();
        }

        private void GetLiftHeight()
        {
            // Reads for whichever device RatProXInterface reports at call time, because Device is
            // not cached.
            w_liftHeight.Value = m_sensorSettings.GetLiftHeight(Device);
        }

        private void SetLiftHeight()
        {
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
                // The slider value goes through the same validation the title uses, so the
                // comparison is against what the title shows. The slider is rewritten only when
                // the stored value differs, so an update that echoes the current value leaves it
                // alone.
                double value = (double)LiftHeightFunctions.GetValidLiftHeightValue((double)w_liftHeight.Slider.Value);
                if (s.SensorData.LiftHeight.Value != value) {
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
            // Disabling first means either early return leaves the page inactive: there is no
            // device, or the device's sensor is not the ADNS9800.
            IsEnabled = false;

            if (RatProXInterface.Instance.ProfileDevice == null) {
                return;
            }

            if (RatProXInterface.Instance.Sensor != RatProInterface.SupportedSensors.ADNS9800) {
                return;
            }

            IsEnabled = true;

            // Reloading shows the new device's stored lift height in place of whatever the slider
            // held.
            GetLiftHeight();
        }


        private void Event_LanguageChanged(NoArgs args)
        {
            ApplyLocalizationStrings();
        }
    }
}
