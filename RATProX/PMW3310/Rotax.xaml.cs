/*
 * Shows and applies the PMW3310 Rotax value on a slider. The control stays disabled until the
 * profile device changes to one using the PMW3310. It then reads the value through
 * SensorSettings.GetRotaxValue, and both the Apply button and Apply() write it back with
 * SetRotaxValue. Initialize and Uninitialize attach and detach the language, device and settings
 * events and must be called in pairs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Zalvazo.Branding.Mainstream;
using Zalvazo.CustomArgs;
using Zalvazo.Devices;
using Zalvazo.Extensions;
using Zalvazo.ProfileEvents;
using Zalvazo.RATPro;
using Zalvazo.Interfaces;

using Pr0fileEditorForms;

namespace RATProX.PMW3310
{
	/// <summary>
	/// Interaction logic for Rotax.xaml
	/// </summary>
	public partial class Rotax : UserControl
	{
		#region Data Members
		private SensorSettings m_sensorSettings;
		#endregion

		#region Constructor
		public Rotax()
		{
			InitializeComponent();
			IsEnabled = false;

			// The settings object is fetched once, and its RotaxUpdated event is attached in
			// Initialize.
			m_sensorSettings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(RatProInterface.SupportedSensors.PMW3310);
		}
		#endregion

		#region Properties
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

			// The slider runs from -30 to 30; the end labels come from double.ToString, so they
			// follow the current culture.
			w_rotax.Minimum = -30.0;
			w_rotax.Maximum = 30.0;
			w_rotax.MinimumText = (-30.0).ToString();
			w_rotax.MaximumText = 30.0.ToString();
		}

		public void Initialize()
		{
			EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
			RatProXInterface.Instance.ProfileDeviceUpdated += Event_ProfileDeviceUpdated;
			m_sensorSettings.RotaxUpdated += Event_SensorSettings_RotaxUpdated;
		}

		public void Uninitialize()
		{
			EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
			RatProXInterface.Instance.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
			m_sensorSettings.RotaxUpdated -= Event_SensorSettings_RotaxUpdated;
		}

		/// <summary>
		/// Changes only the slider; nothing reaches the device until Apply.
		/// </summary>
		public void ResetToDefaults()
		{
			w_rotax.Value = SensorSettings.ROTAX_DEFAULT_VALUE;
		}

		public void Apply()
		{
			SetRotax();
		}

		private void ApplyLocalizationStrings()
		{
			w_apply.Content = Localize.Apply.ToUpper();

			w_description.Text = Localize.Rotax_Description;
		}

		private void LoadUiValues()
		{
			GetRotax();
		}

		private void GetRotax()
		{
			w_rotax.Value = m_sensorSettings.GetRotaxValue( Device );
		}

		private void SetRotax()
		{
			m_sensorSettings.SetRotaxValue( Device, w_rotax.Value );
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Reads from the event sender and ignores events whose sender is not a SensorSettings.
		/// </summary>
		private void Event_SensorSettings_RotaxUpdated(object sender, EventArgs e)
		{
			SensorSettings settings = sender as SensorSettings;

			if (settings != null)
			{
				w_rotax.Value = settings.GetRotaxValue(Device);
			}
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
			SetRotax();
		}
		#endregion
	}
}
