/*
 * Edits the ADNS9800 sensor's settings across several tabs. The constructor fetches the shared
 * SensorSettings for this sensor, copies its values into the controls, and subscribes to its
 * SavingValues and UpdatedValues events. Whenever either fires, values are copied between the UI
 * and that settings object in the matching direction. The content of each tab is resolved to an
 * IProfileSetting where possible, so that localization can be passed down to it. The four button
 * combo boxes share one handler that keeps their button assignments distinct. Each tab's Reset
 * reloads only that tab from the stored settings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RATProX.Components;
using Zalvazo.ProfileEvents;
using Zalvazo.RATPro;
using Pr0fileEditorForms;

namespace RATProX.ADNS9800
{
	/// <summary>
	/// Interaction logic for Settings.xaml
	/// </summary>
	public partial class Settings : UserControl, ISensorProfile, IProfileSetting
	{
		#region Data Members
		/// <summary>
		/// Combo boxes whose chosen buttons must not collide; the whole list goes to the duplicate
		/// check each time one of them changes.
		/// </summary>
		private List<ButtonComboBox> m_featureButtons = new List<ButtonComboBox>();
		/// <summary>
		/// Filled from the tab contents that Controller.FindSetting resolves; tabs that resolve to
		/// null are left out.
		/// </summary>
		private List<IProfileSetting> m_settingList = new List<IProfileSetting>();
		#endregion

		#region Constructor
		public Settings()
		{
			InitializeComponent();

			// get setting and update profile device
			SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(SensorId);
			// Both handlers take the settings object from the event sender rather than from a
			// field, so they act on whichever SensorSettings raised the event.
			settings.SavingValues += Event_Settings_SavingValues;
			settings.UpdatedValues += Event_Settings_UpdatedValues;

			// Values are loaded before the combo boxes get their SelectionChanged handler, so
			// selection changes caused by the initial button ids do not reach the
			// duplicate-clearing logic.
			LoadUiValues(settings);

			foreach( TabItem item in w_settingsTab.Items )
			{
				IProfileSetting profileSetting = Controller.FindSetting(item.Content as UIElement);

				if( profileSetting != null )
				{
					m_settingList.Add(profileSetting);
				}
			}

			m_featureButtons.Add( w_precisionAim.w_butttonSelection );
			m_featureButtons.Add( w_dpiButtons.w_dpiCycleSelection );
			m_featureButtons.Add( w_dpiButtons.w_dpiUpSelection );
			m_featureButtons.Add( w_dpiButtons.w_dpiDownSelection );

			foreach( ButtonComboBox buttonComboBox in m_featureButtons )
			{
				// One shared handler; the sender tells it which box the user just changed.
				buttonComboBox.SelectionChanged += Event_FeatureAssignment_SelectionChanged;
			}

			// Reset handlers re-read the stored settings, not factory defaults, so a reset drops
			// unsaved edits in that one tab only.
			w_dpi.Reset += Event_Dpi_Reset;
			w_dpiButtons.Reset += Event_DpiButtons_Reset;
			w_precisionAim.Reset += Event_PrecisionAim_Reset;
			w_pollRate.Reset += Event_PollRate_Reset;
			w_angleSnap.Reset += Event_AngleSnap_Reset;
		}
		#endregion

		#region ISensorProfile Members
		/// <summary>
		/// Used by the constructor and by every reset handler to fetch this sensor's settings.
		/// </summary>
		public RatProInterface.SupportedSensors SensorId
		{
			get
			{
				return RatProInterface.SupportedSensors.ADNS9800;
			}
		}
		#endregion

		#region Methods
		public override string ToString()
		{
			return "Pixart ADNS9800";
		}

		/// <summary>
		/// Child settings are localized first, then this control sets its own tab headers in upper
		/// case.
		/// </summary>
		public void ApplyLocalizationStrings()
		{
			foreach( IProfileSetting profileSetting in m_settingList )
			{
				profileSetting.ApplyLocalizationStrings();
			}

			w_dpiTab.Header = Localize.MouseResponseDpi.ToUpper();
			w_dpiSwitchTab.Header = Localize.DpiSwitch.ToUpper();
			w_precisionAimTab.Header = Localize.PrecisionAim.ToUpper();
			w_pollRateTab.Header = Localize.PollRate.ToUpper();
			w_angleSnapTab.Header = Localize.AngleSnap.ToUpper();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Only called from the SavingValues event, so the settings object decides when UI values
		/// are written into it.
		/// </summary>
		private void SaveUiValues(SensorSettings settings)
		{
			settings.SensorData.DpiValues.Values = w_dpi.Control.DpiValues;
			settings.DpiCycleButtonId = w_dpiButtons.DpiCycleButtonId;
			settings.DpiUpButtonId = w_dpiButtons.DpiUpButtonId;
			settings.DpiDownButtonId = w_dpiButtons.DpiDownButtonId;
			settings.PrecisionAim.Value = w_precisionAim.Value;
			settings.PrecisionAimButtonId = w_precisionAim.ButtonId;
			settings.SensorData.PollRate.Value = w_pollRate.Control.Value;
			settings.SensorData.AngleSnap.Value = w_angleSnap.Control.IsAngleSnapOn.Value;
		}

		/// <summary>
		/// Limits and step are set before SetValues, so the control already has its range of 50 to
		/// 8200 in steps of 50 (164 possible values) when the stored values arrive.
		/// </summary>
		private void LoadUiValues(SensorSettings settings)
		{
			w_dpi.Control.DpiMinimum = 50;
			w_dpi.Control.DpiMaximum = 8200;
			w_dpi.Control.DpiStep = 50;
			w_dpi.Control.SetValues( settings.SensorData.DpiValues.Values );
			w_dpi.Control.DpiMode = 1;

			w_dpiButtons.DpiCycleButtonId = settings.DpiCycleButtonId;
			w_dpiButtons.DpiUpButtonId = settings.DpiUpButtonId;
			w_dpiButtons.DpiDownButtonId = settings.DpiDownButtonId;

			// Precision aim uses the same range and step as the main DPI control.
			w_precisionAim.DpiMinimum = 50;
			w_precisionAim.DpiMaximum = 8200;
			w_precisionAim.DpiStep = 50;
			w_precisionAim.Value = settings.PrecisionAim.Value;
			w_precisionAim.ButtonId = settings.PrecisionAimButtonId;

			w_pollRate.Control.Value = settings.SensorData.PollRate.Value;
			w_angleSnap.Control.IsAngleSnapOn = settings.SensorData.AngleSnap.Value;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The box that just changed is passed in, so the shared helper can treat its choice as the
		/// one to keep among the four boxes.
		/// </summary>
		private void Event_FeatureAssignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ProfileSettings.UnassignDuplicateFeatureAssignments(m_featureButtons, sender as ButtonComboBox);
		}

		private void Event_Settings_UpdatedValues(object sender, EventArgs e)
		{
			LoadUiValues( sender as SensorSettings );
		}

		private void Event_Settings_SavingValues(object sender, EventArgs e)
		{
			SaveUiValues( sender as SensorSettings );
		}

		/// <summary>
		/// Restores only angle snap, from the current stored settings.
		/// </summary>
		private void Event_AngleSnap_Reset(object sender, RoutedEventArgs e)
		{
			SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(SensorId);
			w_angleSnap.Control.IsAngleSnapOn = settings.SensorData.AngleSnap.Value;
		}

		private void Event_PollRate_Reset(object sender, RoutedEventArgs e)
		{
			SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(SensorId);
			w_pollRate.Control.Value = settings.SensorData.PollRate.Value;
		}

		/// <summary>
		/// Restores both the precision aim value and its button, leaving the other tabs alone.
		/// </summary>
		private void Event_PrecisionAim_Reset(object sender, RoutedEventArgs e)
		{
			SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(SensorId);
			w_precisionAim.Value = settings.PrecisionAim.Value;
			w_precisionAim.ButtonId = settings.PrecisionAimButtonId;
		}

		private void Event_DpiButtons_Reset(object sender, RoutedEventArgs e)
		{
			SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(SensorId);
			w_dpiButtons.DpiCycleButtonId = settings.DpiCycleButtonId;
			w_dpiButtons.DpiUpButtonId = settings.DpiUpButtonId;
			w_dpiButtons.DpiDownButtonId = settings.DpiDownButtonId;
		}

		private void Event_Dpi_Reset(object sender, RoutedEventArgs e)
		{
			SensorSettings settings = (SensorSettings)RatProXInterface.Instance.GetSensorSettings(SensorId);
			w_dpi.Control.SetValues( settings.SensorData.DpiValues.Values );
		}
		#endregion
	}
}
