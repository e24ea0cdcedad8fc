/*
 * Shows and applies the PMW3310 lift height and runs the sensor's lift-detection calibration. The
 * control stays disabled until the profile device changes to one using the PMW3310. It then reads
 * the height and the calibrated flag through the shared SensorSettings, and Apply writes them
 * back. Initialize and Uninitialize attach and detach the language, device, mode and settings
 * events and must be called in pairs. Calibration shows a modal dialog on the UI thread while a
 * background thread polls the lift-detection feature report once a second until it reports done or
 * failure, or until the user cancels; that thread changes the dialog through the Dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;

using Zalvazo.Branding.Mainstream;
using Zalvazo.CustomArgs;
using Zalvazo.Devices;
using Zalvazo.Devices.Sensors.PMW3310;
using Zalvazo.Extensions;
using Zalvazo.ProfileEvents;
using Zalvazo.Interfaces;
using Zalvazo.RATPro;

using Pr0fileEditorForms;

namespace RATProX.PMW3310
{
	/// <summary>
	/// Interaction logic for LiftHeight.xaml
	/// </summary>
	public partial class LiftHeight : UserControl
	{
		#region Data Members
		/// <summary>
		/// Scratch object that only receives the value part of the lift-detection report read in
		/// GetStatus.
		/// </summary>
		private Sensor m_settings = new Sensor();
		/// <summary>
		/// Signalled by the dialog's Cancel handler; the polling thread waits on it for up to one
		/// second per pass, so a cancel is noticed within about a second.
		/// </summary>
		private AutoResetEvent m_cancelCalibration = new AutoResetEvent( false );
		private SensorSettings m_sensorSettings;
		/// <summary>
		/// Created anew for each calibration; the polling thread closes or edits it through the
		/// Dispatcher.
		/// </summary>
		private Zalvazo.Branding.Mainstream.MessageBox m_calibrationDialog;
		#endregion

		#region Constructor
		public LiftHeight()
		{
			InitializeComponent();
			// Disabled until Event_ProfileDeviceUpdated sees a PMW3310 profile device.
			IsEnabled = false;

			m_sensorSettings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(RatProInterface.SupportedSensors.PMW3310);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Read again on every use, so calls always go to the device that is current at that
		/// moment.
		/// </summary>
		private ProfileDevice Device 
		{
			get
			{
				return RatProXInterface.Instance.ProfileDevice;
			}
		}
		#endregion

		#region Methods
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			ApplyLocalizationStrings();

			// The slider runs from 0 to 1.0 mm with a tick every 0.1 mm, giving 11 tick positions.
			w_liftHeight.Slider.Minimum = 0;
			w_liftHeight.Slider.Maximum = 1.0;
			w_liftHeight.Slider.MinimumText = 0.0.ToString() + " mm";
			w_liftHeight.Slider.MaximumText = 1.0.ToString() + " mm";
			w_liftHeight.Slider.TickFrequency = 0.1;
			w_liftHeight.DistanceMultiplier = 10;
		}

		/// <summary>
		/// Must be paired with Uninitialize; calling it twice attaches every handler twice.
		/// </summary>
		public void Initialize()
		{
			EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
			RatProXInterface.Instance.ProfileDeviceUpdated += Event_ProfileDeviceUpdated;
			w_liftHeight.ModeChange += Event_LiftHeight_ModeChange;
			m_sensorSettings.LiftHeightUpdated += Event_SensorSettings_LiftHeightUpdated;
		}

		public void Uninitialize()
		{
			EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
			RatProXInterface.Instance.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
			w_liftHeight.ModeChange -= Event_LiftHeight_ModeChange;
			m_sensorSettings.LiftHeightUpdated -= Event_SensorSettings_LiftHeightUpdated;
		}

		/// <summary>
		/// Apply is enabled only while the control is not in dynamic mode.
		/// </summary>
		private void UpdateUi()
		{
			if( w_liftHeight.IsDynamic )
			{
				w_apply.IsEnabled = false;
			}
			else
			{
				w_apply.IsEnabled = true;
			}
		}

		/// <summary>
		/// Must run right after StartCalibration creates the dialog. The dialog starts hidden,
		/// shows only Cancel, and is centred on the application's first window.
		/// </summary>
		private void InitializeCalibrationDialog()
		{
			m_calibrationDialog.Title = "Calibrating sensor";
			m_calibrationDialog.Text = "The calibration process takes about 1 second.";
			m_calibrationDialog.CancelVisibility = Visibility.Visible;
			m_calibrationDialog.OkVisibility = Visibility.Collapsed;
			m_calibrationDialog.Visibility = Visibility.Collapsed;
			m_calibrationDialog.Owner = Application.Current.Windows[0];
			m_calibrationDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
		}

		private void ApplyLocalizationStrings()
		{
			w_apply.Content = Localize.Apply.ToUpper();

			w_description.Text = Localize.LiftHeight_PMW3310_Description;
		}

		private void LoadUiValues()
		{
			GetLiftHeight();
			UpdateUi();
		}

		/// <summary>
		/// One call returns both the height and the calibrated flag, and both are pushed into the
		/// control.
		/// </summary>
		private void GetLiftHeight()
		{
			double value;
			bool isCalibrated;

			m_sensorSettings.GetLiftHeight( Device, out value, out isCalibrated );
			w_liftHeight.Value = value;
			w_liftHeight.IsCalibrated = isCalibrated;
		}

		private void SetLiftHeight()
		{
			m_sensorSettings.SetLiftHeight( Device, w_liftHeight.Value, w_liftHeight.IsCalibrated );
		}

		private LiftDetection.Status GetStatus()
		{
			// Offset 1 of the report is read as the value and offset 2 as the status, which is
			// what this method returns.
			byte[] feature = Device.GetFeature(SensorSettings.FEATURE_ID_LIFT_DETECTION);

			// Ignore changes to the value.
			m_settings.LiftDetection.Value = LiftDetection.Deserialize(feature, 1);
			return LiftDetection.DeserializeStatus(feature, 2);
		}

		private void SendCommand(LiftDetection.Commands command)
		{
			// Two-byte report: the feature id in byte 0 and the command serialized at offset 1.
			byte[] data = new byte[2];

			data[0] = SensorSettings.FEATURE_ID_LIFT_DETECTION;
			LiftDetection.SerializeCommand(ref data, 1, command);

			Device.SetFeature( data );
		}

		private void StartCalibration()
		{
			m_calibrationDialog = new Zalvazo.Branding.Mainstream.MessageBox();
			m_calibrationDialog.CancelClick += Event_CalibrationDialog_CancelClick;
			InitializeCalibrationDialog();

			// The thread is started before ShowDialog, because ShowDialog blocks until the thread
			// or the user closes the dialog.
			Thread thread = new Thread( Thread_DetectCalibration );
			thread.Start();
			m_calibrationDialog.ShowDialog();

			// Detached after each run because every calibration creates a new dialog that gets its
			// own subscription.
			m_calibrationDialog.CancelClick -= Event_CalibrationDialog_CancelClick;
		}

		// Light vibe in calibration mode does not blink. During calibration, the light flashes
		// then remains solid indefinitely. So we check for calibration to complete here.
		private void Thread_DetectCalibration()
		{
			bool complete = false;

			System.Threading.Thread.CurrentThread.Name = "Thread_DetectCalibration";
			// As a background thread, it does not keep the process alive if the app exits during
			// polling.
			System.Threading.Thread.CurrentThread.IsBackground = true;

			// I'm not sure this is needed, but there could be some mechanical oddities that
			// would taint the status value. So send the command again.
			SendCommand(LiftDetection.Commands.Calibrate);

			while( !complete )
			{
				// Each pass waits one second first, so the first status check comes about one
				// second after the calibrate command.
				if( m_cancelCalibration.WaitOne(1000) )
				{
					// The Cancel handler has already switched the sensor to auto mode and saved,
					// so the thread just exits.
					return;
				}

				LiftDetection.Status status = GetStatus();

				switch( status )
				{
					// On means calibration finished; closing the dialog lets ShowDialog return in
					// StartCalibration.
					case LiftDetection.Status.On:
						Dispatcher.Invoke( () =>
							{
								m_calibrationDialog.Close();
							});

						complete = true;
						break;

					// The dialog stays open with only OK shown, and the UI is reloaded from the
					// device.
					case LiftDetection.Status.CalibrationFailed:
						Dispatcher.Invoke( () =>
							{
								m_calibrationDialog.Text = "Sensor calibration failed.";
								m_calibrationDialog.OkVisibility = Visibility.Visible;
								m_calibrationDialog.CancelVisibility = Visibility.Collapsed;
								LoadUiValues();
							});

						complete = true;
						break;

					// Still calibrating, so the loop polls again.
					case LiftDetection.Status.Calibrating:
						break;

					// Any other status counts as failure; the status name appears in the dialog
					// text, and the sensor is put back in auto mode and saved.
					default:
						// The device commands in this branch run inside the Invoke, on the UI
						// thread.
						Dispatcher.Invoke( () =>
							{
								m_calibrationDialog.Text = String.Format( "Sensor calibration failed. {0}", status );
								m_calibrationDialog.OkVisibility = Visibility.Visible;
								m_calibrationDialog.CancelVisibility = Visibility.Collapsed;
								SendCommand(LiftDetection.Commands.Auto);
								RatProInterface.SendSaveToDevice(Device);
								LoadUiValues();
							});

						complete = true;
						break;
				}
			}
		}
		#endregion

		#region Event Handlers
		private void Event_LiftHeight_ModeChange( object sender, RoutedEventArgs e )
		{
			UpdateUi();
		}

		private void Event_CalibrationDialog_CancelClick(object sender, RoutedEventArgs e)
		{
			// Signalled before the commands are sent, so the polling loop stops at its next wait
			// instead of reading a status after the mode change.
			m_cancelCalibration.Set();

			SendCommand(LiftDetection.Commands.Auto);
			RatProInterface.SendSaveToDevice(Device);
		}

		private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
		{
			// Disabled first, so both early returns leave the control disabled.
			IsEnabled = false;

			// The selected profile is ... new.
			if( RatProXInterface.Instance.ProfileDevice == null )
			{
				return;
			}

			// Not the loaded profile and/or sensor.
			if( RatProXInterface.Instance.Sensor != RatProInterface.SupportedSensors.PMW3310 )
			{
				return;
			}

			IsEnabled = true;

			LoadUiValues();
		}

		private void Event_LanguageChanged(NoArgs args)
		{
			ApplyLocalizationStrings();
		}

		private void Event_Apply_Click(object sender, RoutedEventArgs e)
		{
			SetLiftHeight();
		}

		private void Event_SensorSettings_LiftHeightUpdated(object sender, EventArgs e)
		{
			GetLiftHeight();
		}

		/// <summary>
		/// In calibrated mode the modal calibration starts at once; in the other mode auto
		/// detection is sent and saved to the device without waiting for Apply.
		/// </summary>
		private void Event_ModeChanged(object sender, RoutedEventArgs e)
		{
			if( w_liftHeight.IsCalibrated )
			{
				// Seems like we need the sensor at the dynamic height before we can calibrate the sensor.
				// So I've moved the call here until Pixart fixes their driver or fixes their firmware.
				StartCalibration();
			}
			else
			{
				SendCommand(LiftDetection.Commands.Auto);
				RatProInterface.SendSaveToDevice(Device);
			}
		}
		#endregion
	}
}
