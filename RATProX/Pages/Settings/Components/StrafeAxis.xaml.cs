/*
 * Shows the strafe axis of a connected mouse as a tilt angle, a bar and a percentage, and lets the
 * user switch strafe on or off and calibrate it. Joystick reports arrive through the event
 * subscribed in the RatInterface setter; only the strafe axis id is kept, and each value is sent
 * to the UI thread and mapped by UpdateAngle. The control stays disabled until a non-null Device
 * is assigned. Setting Device reads the strafe state from RatInterface, so RatInterface must be
 * set first.
 */
namespace RATProX.Pages.Settings.Components
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Pr0fileEditorForms;
    using Zalvazo.Branding.Mainstream;
    using Zalvazo.Devices;
    using Zalvazo.RATPro;

    /// <summary>
    /// Interaction logic for StrafeAxis.xaml
    /// </summary>
    public partial class StrafeAxis : UserControl, ICommonSetting
    {
        private const double TOTAL_DEFLECTION = 8.0; // covers from -4 to 4

        /// <summary>
        /// Joystick events whose Id differs from this value are ignored by
        /// Event_JoystickValueChanged.
        /// </summary>
        private const uint STRAFE_AXIS_HID_ID = 0x10035;

        private RatProXInterface m_ratInterface;

        private ProfileDevice m_profileDevice = null;

        public StrafeAxis()
        {
            InitializeComponent();
        }

        public RatProXInterface RatInterface
        {
            private get
            {
                return this.m_ratInterface;
            }

            // Detaches the handler from the old interface before attaching it to the new one.
            // Without this, a replaced interface would keep driving this control, and setting the
            // same interface twice would add a second handler. Assigning null just detaches.
            set
            {
                if (null != m_ratInterface)
                {
                    m_ratInterface.JoystickValueChanged -= this.Event_JoystickValueChanged;
                }
                m_ratInterface = value;
                if (null != m_ratInterface)
                {
                    m_ratInterface.JoystickValueChanged += this.Event_JoystickValueChanged;
                }
            }
        }

        public Zalvazo.Devices.ProfileDevice Device
        {
            private get
            {
                return this.m_profileDevice;
            }

            set
            {
                this.m_profileDevice = value;
                this.ProfileDeviceUpdated();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Draws the midpoint position before any joystick report arrives: 127 gives a label of
            // "50%", a bar of 128 and an angle of about -0.02 degrees.
            this.UpdateAngle(127);
            this.ApplyLocalizationStrings();
            this.UpdateUi();
        }

        public void Apply()
        {
        }

        public void Reset()
        {
        }

        public void ApplyLocalizationStrings()
        {
            this.w_description.Text = Localize.StrafeAxis_Description;
            this.w_calibrate.Content = Localize.CalibrateStrafeAxis.ToUpper();
            this.w_onOff.Content = Localize.StrafeAxisOnOff;
            this.w_onOffDescription.Text = Localize.StrafeAxisOnOffMessage;
            this.UpdateCheckboxText();
        }

        /// <summary>
        /// A null device leaves the control disabled. Otherwise the checkbox is synced from
        /// m_ratInterface, which must already be set or this throws.
        /// </summary>
        private void ProfileDeviceUpdated()
        {
            this.IsEnabled = false;
            if (null == this.Device)
            {
                return;
            }
            this.IsEnabled = true;
            this.UpdateStrafeStatus();
        }

        /// <summary>
        /// Maps a raw axis value from 0 to 255. The bar is inverted, and the tilt goes linearly
        /// from -4 degrees at 0 to +4 at 255. For example, 64 gives a fraction of 0.251, a label of
        /// "25%", a bar of 191 and an angle of about -1.99. The two ends are labelled Min and Max
        /// instead of a percentage.
        /// </summary>
        private void UpdateAngle(int value)
        {
            double degrees = value / 255.0;
            string label = degrees.ToString("P0");
            if (0 == value)
            {
                label = Localize.Min;
            }
            if (255 == value)
            {
                label = Localize.Max;
            }
            this.w_axisLabel.Content = label;
            this.w_axisBar.Value = 255.0 - value;
            this.w_strafeRotate.Angle = (degrees * TOTAL_DEFLECTION) - (TOTAL_DEFLECTION / 2.0);
            this.w_lineRotate.Angle = this.w_strafeRotate.Angle;
        }

        private void UpdateCheckboxText()
        {
            if (true == this.w_enableStrafeCheckBox.IsChecked)
            {
                this.w_enableStrafeCheckBox.Content = Localize.On.ToUpper();
                // Calibration is offered only while strafe is checked on.
                this.w_calibrate.IsEnabled = true;
            }
            else
            {
                this.w_enableStrafeCheckBox.Content = Localize.Off.ToUpper();
                this.w_calibrate.IsEnabled = false;
            }
        }

        private void UpdateStrafeStatus()
        {
            if (this.m_ratInterface.IsStrafeEnabled)
            {
                this.w_enableStrafeCheckBox.IsChecked = true;
            }
            else
            {
                this.w_enableStrafeCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Does the same as ProfileDeviceUpdated, but enables the control only after the checkbox
        /// has been synced.
        /// </summary>
        private void UpdateUi()
        {
            this.IsEnabled = false;
            if (null == this.Device)
            {
                return;
            }

            this.UpdateStrafeStatus();
            this.IsEnabled = true;
        }

        private void Event_JoystickValueChanged(object sender, HidControlEventArgs e)
        {
            if (STRAFE_AXIS_HID_ID != e.Id)
            {
                return;
            }
            // Invoke blocks the raising thread until the UI update finishes. This is needed
            // because UpdateAngle writes to WPF controls, which only the UI thread may touch.
            this.Dispatcher.Invoke(
                (Action)(() =>
                {
                    this.UpdateAngle(e.Value);
                }));
        }

        private void Event_Calibrate_Click(object sender, RoutedEventArgs e)
        {
            Thread calibrate = new Thread(this.Thread_CalibrateStrafeAxis);
            calibrate.Start();
        }

        /// <summary>
        /// The new thread only dispatches back to the UI thread, so CalibrateStrafe still runs
        /// there while the worker waits. A failure is shown to the user instead of escaping the
        /// thread.
        /// </summary>
        private void Thread_CalibrateStrafeAxis()
        {
            this.Dispatcher.Invoke(
                (Action)(() =>
                {
                    try
                    {
                        this.m_ratInterface.CalibrateStrafe();
                    }
                    catch (Exception exc)
                    {
                        Controller.MessageBox(Localize.Apply, exc.Message);
                    }
                }));

            return;
        }

        /// <summary>
        /// When this runs, the click has already toggled the checkbox. OK writes the new checked
        /// state to the interface. Cancel flips the checkbox back, so the interface never changes
        /// and the box again matches it.
        /// </summary>
        private void Event_EnableStrafe_Clicked(object sender, RoutedEventArgs e)
        {
            Zalvazo.Branding.Mainstream.MessageBox message = new Zalvazo.Branding.Mainstream.MessageBox();
            message.OkClick +=
                (o, args) =>
                {
                    this.m_ratInterface.IsStrafeEnabled =
                        (bool)this.w_enableStrafeCheckBox.IsChecked;
                };
            message.CancelClick +=
                (o, args) =>
                {
                    this.w_enableStrafeCheckBox.IsChecked =
                        !this.w_enableStrafeCheckBox.IsChecked;
                };
            message.Title = Localize.StrafeAxis;
            message.Text = Localize.MouseReboot;
            message.CancelVisibility = Visibility.Visible;
            message.Show();
        }

        /// <summary>
        /// Keeps the ON/OFF caption and the calibrate button in step with every check change,
        /// including ones made by UpdateStrafeStatus and by a cancel.
        /// </summary>
        private void Event_EnableStrafe_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.UpdateCheckboxText();
        }
    }
}
