/*
 * A WPF control that edits one sensor's profile settings across DPI, DPI switch, precision aim,
 * poll rate and angle snap tabs. The constructor takes the SensorSettings for SensorId from
 * RatProXInterface.Instance and subscribes to its SavingValues and UpdatedValues events. Those
 * events copy the controls into the settings object or refresh the controls from it. Each tab's
 * Reset restores that tab alone from the stored settings. Four button-selection boxes are checked
 * together so their assignments can be compared on every change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Pr0fileEditorForms;

using Zalvazo.RATPro;
using Zalvazo.Serialization;
using Zalvazo.WPF_ControlLib;
using RATProX.Components;

namespace RATProX.PMW3310
{
    /// <summary>
    /// Interaction logic for PMW3310.xaml
    /// </summary>
    public partial class Settings : UserControl, ISensorProfile
    {
        /// <summary>
        /// Button-assignment boxes from the precision aim and DPI switch tabs; a change to any one
        /// sends all four to the duplicate check.
        /// </summary>
        private List<ButtonComboBox> m_featureButtons = new List<ButtonComboBox>();
        /// <summary>
        /// Tab contents resolved to IProfileSetting, kept so localization can be forwarded to each.
        /// </summary>
        private List<IProfileSetting> m_settingList = new List<IProfileSetting>();

        public Settings()
        {            
            InitializeComponent();

            // The cast result is not null-checked, so this SensorId must map to a SensorSettings
            // instance.
            SensorSettings profileSettings = RatProXInterface.Instance.GetSensorSettings(SensorId) as SensorSettings;

            profileSettings.SavingValues += Event_Settings_SavingValues;
            profileSettings.UpdatedValues += Event_Settings_UpdatedValues;

            // Loading happens before the SelectionChanged handlers are attached, so the initial
            // button ids do not trigger the duplicate check.
            LoadUiValues(profileSettings);

            foreach (TabItem tabItem in w_settingsTab.Items)
            {
                // Only tabs whose content maps to a setting are kept; the rest are skipped.
                IProfileSetting setting = Controller.FindSetting(tabItem.Content as UIElement);
                if (setting != null)
                {
                    m_settingList.Add(setting);
                }
            }

            m_featureButtons.Add(w_precisionAim.w_butttonSelection);

            m_featureButtons.Add(w_dpiButtons.w_dpiCycleSelection);
            m_featureButtons.Add(w_dpiButtons.w_dpiUpSelection);
            m_featureButtons.Add(w_dpiButtons.w_dpiDownSelection);

            foreach (ButtonComboBox featureButton in m_featureButtons)
            {
                featureButton.SelectionChanged += Event_FeatureAssignment_SelectionChanged;
            }

            // Each Reset rereads stored settings for its own tab only, leaving edits on other tabs
            // untouched.
            w_dpi.Reset += Event_Dpi_Reset;
            w_dpiButtons.Reset += Event_DpiButtons_Reset;
            w_precisionAim.Reset += Event_PrecisionAim_Reset;
            w_pollRate.Reset += Event_PollRate_Reset;
            w_angleSnap.Reset += Event_AngleSnap_Reset;
        }

        #region ISensorProfile Members

        public RatProInterface.SupportedSensors SensorId { get { return RatProInterface.SupportedSensors.PMW3310; } }

        #endregion
        
        #region ToString Override
        public override string ToString()
        {
            return "Pixart PMW3310";
        }
        #endregion

        #region Localization Implementation
        /// <summary>
        /// Forwards to each collected tab setting, then writes the upper-case tab headers.
        /// </summary>
        public void ApplyLocalizationStrings()
        {
            foreach (IProfileSetting profileSetting in m_settingList)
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

        /// <summary>
        /// Mirrors LoadUiValues field for field; a field missing from either method will not
        /// round-trip.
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
            // IsAngleSnapOn is read through Value, so the control must hold a value when saving or
            // this line throws.
            settings.SensorData.AngleSnap.Value = w_angleSnap.Control.IsAngleSnapOn.Value;
        }

        /// <summary>
        /// Runs at construction and on each UpdatedValues event. The range of 50 to 5000 DPI with
        /// step 50 is set before values for both the DPI and precision aim controls, so they share
        /// this sensor's limits.
        /// </summary>
        private void LoadUiValues(SensorSettings settings)
        {
            w_dpi.Control.DpiMinimum = 50;
            w_dpi.Control.DpiMaximum = 5000;
            w_dpi.Control.DpiStep = 50;
            w_dpi.Control.SetValues(settings.SensorData.DpiValues.Values);
            w_dpi.Control.DpiMode = 1;

            w_dpiButtons.DpiCycleButtonId = settings.DpiCycleButtonId;
            w_dpiButtons.DpiUpButtonId = settings.DpiUpButtonId;
            w_dpiButtons.DpiDownButtonId = settings.DpiDownButtonId;

            w_precisionAim.DpiMinimum = 50;
            w_precisionAim.DpiMaximum = 5000;
            w_precisionAim.DpiStep = 50;
            w_precisionAim.Value = settings.PrecisionAim.Value;
            w_precisionAim.ButtonId = settings.PrecisionAimButtonId;

            w_pollRate.Control.Value = settings.SensorData.PollRate.Value;
            w_angleSnap.Control.IsAngleSnapOn = settings.SensorData.AngleSnap.Value;
        }

        /// <summary>
        /// Sends the full group and the box that changed to
        /// ProfileSettings.UnassignDuplicateFeatureAssignments.
        /// </summary>
        private void Event_FeatureAssignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProfileSettings.UnassignDuplicateFeatureAssignments(m_featureButtons, sender as ButtonComboBox);
        }

        private void Event_Settings_UpdatedValues(object sender, EventArgs e)
        {
            // The sender is the raising settings object, cast back to SensorSettings.
            LoadUiValues(sender as SensorSettings);
        }

        private void Event_Settings_SavingValues(object sender, EventArgs e)
        {
            SaveUiValues(sender as SensorSettings);
        }

        /// <summary>
        /// Fetches the settings at reset time, so the control shows the last stored angle snap
        /// state.
        /// </summary>
        private void Event_AngleSnap_Reset(object sender, RoutedEventArgs e)
        {
            SensorSettings settings = RatProXInterface.Instance.GetSensorSettings(SensorId) as SensorSettings;
            w_angleSnap.Control.IsAngleSnapOn = settings.SensorData.AngleSnap.Value;
        }

        private void Event_PollRate_Reset(object sender, RoutedEventArgs e)
        {
            SensorSettings settings = RatProXInterface.Instance.GetSensorSettings(SensorId) as SensorSettings;
            w_pollRate.Control.Value = settings.SensorData.PollRate.Value;
        }

        /// <summary>
        /// Restores both the precision aim value and the button it is assigned to.
        /// </summary>
        private void Event_PrecisionAim_Reset(object sender, RoutedEventArgs e)
        {
            SensorSettings settings = RatProXInterface.Instance.GetSensorSettings(SensorId) as SensorSettings;
            w_precisionAim.Value = settings.PrecisionAim.Value;
            w_precisionAim.ButtonId = settings.PrecisionAimButtonId;
        }

        private void Event_DpiButtons_Reset(object sender, RoutedEventArgs e)
        {
            SensorSettings settings = RatProXInterface.Instance.GetSensorSettings(SensorId) as SensorSettings;

            w_dpiButtons.DpiCycleButtonId = settings.DpiCycleButtonId;
            w_dpiButtons.DpiUpButtonId = settings.DpiUpButtonId;
            w_dpiButtons.DpiDownButtonId = settings.DpiDownButtonId;
        }

        private void Event_Dpi_Reset(object sender, RoutedEventArgs e)
        {
            // Reapplies only the DPI values; the range, step and mode from LoadUiValues are left
            // as they are.
            SensorSettings settings = RatProXInterface.Instance.GetSensorSettings(SensorId) as SensorSettings;
            w_dpi.Control.SetValues(settings.SensorData.DpiValues.Values);
        }
    }
}
