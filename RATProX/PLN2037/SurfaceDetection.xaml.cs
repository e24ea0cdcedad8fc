/*
 * Lets the user pick a PLN2037 surface detection mode, Dynamic or Fixed (labelled Calibrated), and
 * can plot live surface data read from the device. The two radio buttons record the choice in
 * m_value. SetSurfaceDetection writes that choice through a SensorSettings instance this control
 * creates itself, then sends a save request to the device. Checking the surface data toggle turns
 * on the quality report and starts a HidDeviceReader whose reports are averaged into points on
 * w_graph; unchecking turns the report off and disposes the reader. Initialize and Uninitialize
 * attach and detach the language and device handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zalvazo.Interfaces;
using Zalvazo.CustomArgs;
using Zalvazo.Devices.Sensors.PLN2037;
using Zalvazo.RATPro;
using Zalvazo.Devices;
using Zalvazo.WPF_ControlLib;

namespace RATProX.PLN2037
{
    /// <summary>
    /// Interaction logic for SurfaceDetection.xaml
    /// </summary>
    public partial class SurfaceDetection : UserControl
    {
        /// <summary>
        /// Holds the mode last checked in the UI, which may differ from the device's. Only
        /// SetSurfaceDetection sends it.
        /// </summary>
        private SurfaceDistance.Modes m_value;
        private SensorSettings m_sensorSettings = new SensorSettings();
        private HidDeviceReader m_hidReader;
        /// <summary>
        /// Running sums and a report count for the averaging in the HID handler. They are cleared
        /// after each plotted point.
        /// </summary>
        private double m_reports;
        private double m_xValue;
        private double m_yValue;

        public SurfaceDetection()
        {
            InitializeComponent();

            // A fresh GUID as group name makes the two buttons exclusive only with each other, so
            // other instances of this control or other radio groups cannot uncheck them.
            w_dynamic.GroupName = System.Guid.NewGuid().ToString();
            w_fixed.GroupName = w_dynamic.GroupName;

            // The tags record each button's mode, but the Checked handler decides by comparing the
            // sender to the buttons.
            w_dynamic.Tag = SurfaceDistance.Modes.Dynamic;
            w_fixed.Tag = SurfaceDistance.Modes.Fixed;
            // The graph scale tops out at 255, with grid lines every 16 units.
            w_graph.Max = 255;
            w_graph.GridValueInterval = 16;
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

            ApplyLocalizationStrings();
        }

        public void Initialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
            RatProXInterface.Instance.ProfileDeviceUpdated += new EventHandler(Event_ProfileDeviceUpdated);
        }

        public void Uninitialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
            RatProXInterface.Instance.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
            // Unchecking the surface data view switches the report off and disposes its reader.
            w_surfaceData.IsChecked = false;
        }

        /// <summary>
        /// Only checks Dynamic in the UI. Nothing reaches the device until SetSurfaceDetection
        /// runs.
        /// </summary>
        public void ResetToDefaults()
        {
            w_dynamic.IsChecked = true;
        }

        public void Apply()
        {
            SetSurfaceDetection();
        }

        private void ApplyLocalizationStrings()
        {
            w_apply.Content = Pr0fileEditorForms.Localize.Apply.ToUpper();
            w_dynamic.Content = Pr0fileEditorForms.Localize.Dynamic.ToUpper();
            w_fixed.Content = Pr0fileEditorForms.Localize.Calibrated.ToUpper();
            w_description.Text = Pr0fileEditorForms.Localize.SurfaceCalibration_Description;
        }

        private void LoadUiValues()
        {
            GetSurfaceDetection();
        }

        private void GetSurfaceDetection()
        {
            SurfaceDistance.Modes s = m_sensorSettings.GetSurfaceDetection(Device);
            // Modes other than Dynamic and Fixed leave both buttons as they were.
            switch (s) {
                case SurfaceDistance.Modes.Dynamic:
                    w_dynamic.IsChecked = true;
                    break;
                case SurfaceDistance.Modes.Fixed:
                    w_fixed.IsChecked = true;
                    break;
            }
        }

        private void SetSurfaceDetection()
        {
            m_sensorSettings.SetSurfaceDetection(Device, m_value);
            // Every apply both writes the mode and sends a save request for the same device, in
            // that order.
            RatProInterface.SendSaveToDevice(Device);
        }

        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            IsEnabled = false;

            if (RatProXInterface.Instance.ProfileDevice == null) {
                return;
            }

            if (RatProXInterface.Instance.Sensor != RatProInterface.SupportedSensors.PLN2037) {
                return;
            }
            // Only a present PLN2037 device re-enables the page and reloads the mode.
            IsEnabled = true;

            LoadUiValues();
        }


        private void Event_LanguageChanged(NoArgs args)
        {
            ApplyLocalizationStrings();
        }

        private void Event_Apply_Click(object sender, RoutedEventArgs e)
        {
            SetSurfaceDetection();
        }

        private void Event_SurfaceDistance_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton s = sender as RadioButton;

            if (s == w_dynamic) {
                m_value = SurfaceDistance.Modes.Dynamic;
            } else if (s == w_fixed) {
                m_value = SurfaceDistance.Modes.Fixed;
            } else {
                // Any other sender records Unset.
                m_value = SurfaceDistance.Modes.Unset;
            }
        }

        private void Event_SurfaceData_Checked(object sender, RoutedEventArgs e)
        {
            // The device report is switched on before the reader starts listening for it.
            m_sensorSettings.SetSurfaceQualityReport(Device, true);

            m_hidReader = new HidDeviceReader(Device.LinkName);
            m_hidReader.HidDataReceived += new EventHandler<HidDataEventArgs>(Event_HidReader_HidDataReceived);
            // The data handler is attached before the read thread starts, so it receives the first
            // reports.
            m_hidReader.StartReadThread();
        }

        void Event_HidReader_HidDataReceived(object sender, HidDataEventArgs e)
        {
            // Only reports whose second byte is 0xdb are used; all others are ignored.
            if (e.Data[1] == 0xdb) {
                // Bits 2 to 6 of the byte give a value from 0 to 31. For example, 0xAC (172) >> 2
                // = 43, and 43 & 0x1f = 11.
                ushort x = (ushort)((e.Data[2] >> 2) & 0x1f);
                ushort y = (ushort)((e.Data[3] >> 2) & 0x01f);

                m_xValue += x;
                m_yValue += y;
                m_reports ++;
                // The test is strict, so a point is produced on the 101st report, as the sum
                // divided by 101.
                if (m_reports > 100) {
                    m_xValue /= m_reports;
                    m_yValue /= m_reports;
                    // Dispatcher.Invoke runs the graph update on the control's UI thread and
                    // blocks this handler until it finishes.
                    Dispatcher.Invoke(new Action(delegate() {
                        w_graph.AddPoint(m_xValue);
                    }));
                    m_reports = 0;
                    m_xValue = 0;
                    m_yValue = 0;
                }
            }
        }

        private void Event_SurfaceData_Unchecked(object sender, RoutedEventArgs e)
        {
            m_sensorSettings.SetSurfaceQualityReport(Device, false);

            // A new delegate for the same method and target compares equal, so this removes the
            // handler added when the toggle was checked.
            m_hidReader.HidDataReceived -= new EventHandler<HidDataEventArgs>(Event_HidReader_HidDataReceived);
            m_hidReader.Dispose();
            m_hidReader = null;
        }
    }
}
