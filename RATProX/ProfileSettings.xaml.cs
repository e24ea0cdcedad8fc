/*
 * Hosts one settings page per sensor, taken from RatProXInterface.Instance.ProfileSettingsPages,
 * stacking every page in w_sensors and listing a SensorItem wrapper for each in the
 * w_sensorSelection combo box. Choosing an entry shows its page and collapses all the others. A
 * shared instance is created lazily through Instance. Initialize hooks the profile-device and
 * language-change events and Uninitialize detaches them, so the two calls should be paired. A
 * device update moves the selection to the interface's current sensor, a language change
 * re-localizes each page, and Reset asks the interface's settings for every page's sensor to
 * restore defaults.
 */
namespace RATProX
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using Zalvazo.RATPro;
	using Zalvazo.Branding.Mainstream;
	using Zalvazo.Devices;
	using Zalvazo.CustomArgs;
	using Zalvazo.ProfileEvents;
	using Zalvazo.Interfaces;

	/// <summary>
	/// Interaction logic for ProfileSettings.xaml
	/// </summary>
	public partial class ProfileSettings : UserControl
	{
        #region Private fields

        /// <summary>
        /// Created on the first read of Instance and kept from then on; the constructor is still
        /// public, so other instances can be made alongside it.
        /// </summary>
        private static ProfileSettings s_instance = null;

        #endregion Private fields

		// ********************************************************************
		public ProfileSettings()
		{
			this.InitializeComponent();

            // Drops any entries declared in markup so the list holds only the wrappers added
            // below.
            this.w_sensorSelection.Items.Clear();

            foreach (IProfileSettingsPage sensorPage in RatProXInterface.Instance.ProfileSettingsPages)
            {
                UserControl childPage = sensorPage as UserControl;
                // Each page and its list entry are added in the same order, so the item at index i
                // wraps the child at index i.
                this.w_sensors.Children.Add(childPage);
                w_sensorSelection.Items.Add(new SensorItem(childPage));
            }

            // Setting the index raises SelectionChanged, which makes the first page visible and
            // collapses the rest.
            this.w_sensorSelection.SelectedIndex = 0;
		}	// ProfileSettings

		// ********************************************************************
        internal static ProfileSettings Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ProfileSettings();
                }
                return s_instance;
            }
        }

		// ********************************************************************
		// ********************************************************************
		internal RatProInterface.SupportedSensors SelectedSensor
		{
            get
            {
                SensorItem selected = this.w_sensorSelection.SelectedItem as SensorItem;
                if (selected == null)
                {
                    // With nothing selected the enum's default, the member with value zero, is
                    // returned.
                    return default(RatProInterface.SupportedSensors);
                }
                else
                {
                    return selected.SensorProfile.SensorId;
                }
            }

			// Picks the first item whose page reports the given sensor id; if no page matches, the
			// current selection is left as it is.
			private set
			{
                foreach (SensorItem item in w_sensorSelection.Items)
                {
                    if (item.SensorProfile.SensorId == value)
                    {
                        this.w_sensorSelection.SelectedItem = item;
                        break;
                    }
                }
			}
		}   // SelectedSensor

		// ********************************************************************
		// ********************************************************************
		private Zalvazo.Devices.ProfileDevice ProfileDevice
		{
			get
			{
				return RatProXInterface.Instance.ProfileDevice;
			}
		}

		// ********************************************************************
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Localization runs once the template is applied, then again on each language change.
			ApplyLocalizationStrings();
		}	// OnApplyTemplate

		// ********************************************************************
		public void ApplyLocalizationStrings()
		{
            foreach (SensorItem item in this.w_sensorSelection.Items)
			{
                item.SensorProfile.ApplyLocalizationStrings();
			}
		}	// ApplyLocalizationStrings


        // ********************************************************************
        public void ResetToDefaults()
        {
            foreach (IProfileSettingsPage page in w_sensors.Children)
            {
                // Defaults are restored through the interface's settings object for the page's
                // sensor id, not through the page itself.
                RatProXInterface.Instance.GetSensorSettings(page.SensorId).ResetToDefaults();
            }
        }   // ResetToDefaults

		// ********************************************************************
		// ********************************************************************
		public void Initialize()
		{
			// Initialize and Uninitialize must be paired, or the handlers stay attached and run
			// once for each extra call.
			RatProXInterface.Instance.ProfileDeviceUpdated += new EventHandler(this.Event_ProfileDeviceUpdated);
			EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
		}	// Initialize

		// ********************************************************************
		public void Uninitialize()
		{
			// A new delegate for the same instance method compares equal to the one added, so this
			// removes the earlier subscription.
			RatProXInterface.Instance.ProfileDeviceUpdated -= new EventHandler(this.Event_ProfileDeviceUpdated);
			EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
		}	// Uninitialize

		// ********************************************************************
        /// <summary>
        /// Ensure function is not assigned to more than one control
        /// </summary>
        /// <param name="controlList"></param>
        /// <param name="master"></param>
        internal static void UnassignDuplicateFeatureAssignments(List<ButtonComboBox> controlList, ButtonComboBox master)
		{
			// Keeps a function on at most one control: after the master picks a function, any
			// other control holding the same one is cleared. Example: if the master and a second
			// control both hold function X, the second is set to UnSelected and the master keeps
			// X.
			if(master == null)
			{
				return;
			}

			// An unselected master clears nothing, so any number of controls may stay UnSelected
			// at once.
			if(master.ButtonId == Controller.ButtonId.UnSelected)
			{
				return;
			}

			foreach( ButtonComboBox control in controlList)
			{
				if( control != master)
				{
					if(master.ButtonId == control.ButtonId)
					{
						control.ButtonId = Controller.ButtonId.UnSelected;
					}
				}
			}

		}	// UnassignDuplicateFeatureAssignments

		// ********************************************************************
		// ********************************************************************
		private void UpdateUiStatus()
		{
		}	// UpdateUiStatus

		// ********************************************************************
		private void Apply()
		{
			// Applying only makes the explorer visible.
			Mainstream.Instance.IsExplorerVisible = true;
            
        }	// Apply

		// ********************************************************************
		// ********************************************************************

		private void Event_LanguageChanged(NoArgs args)
		{
			this.ApplyLocalizationStrings();
		}	// Event_LanguageChanged

		private void Event_Reset_Click(object sender, RoutedEventArgs e)
		{
            this.ResetToDefaults();
		}	// Event_Reset_Click

        private void Event_SensorSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SensorItem selected = w_sensorSelection.SelectedItem as SensorItem;
            if (selected == null)
            {
                return;
            }

            // Pages are matched by reference to the element the selected wrapper holds, so exactly
            // one page stays visible.
            foreach (FrameworkElement sensorPage in w_sensors.Children)
            {
                if (sensorPage == selected.Sensor)
                {
                    sensorPage.Visibility = Visibility.Visible;
                }
                else
                {
                    sensorPage.Visibility = Visibility.Collapsed;
                }
            }
        }   // Event_SensorSelection_SelectionChanged

		private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
		{
			this.UpdateUiStatus();
			// Setting the selection raises SelectionChanged, which switches the visible page to
			// the device's sensor.
			this.SelectedSensor = RatProXInterface.Instance.Sensor;
		}	// Event_ProfileDeviceUpdated

		private void Event_Apply_Click(object sender, RoutedEventArgs e)
		{
			Apply();
		}	// Event_Apply_Click

		// ********************************************************************
		// ********************************************************************
		private class SensorItem
		{
			// ****************************************************************
			public SensorItem(FrameworkElement element)
			{
				this.Sensor = element;
				// Every wrapped element must also implement IProfileSettingsPage; otherwise the
				// constructor throws, so each list entry can reach its page's sensor id and
				// localization.
				this.SensorProfile = element as IProfileSettingsPage;
				if (this.SensorProfile == null)
				{
					throw new ArgumentException("element must support ISensorProfile");
				}
			}	// SensorItem

			// ****************************************************************
			public FrameworkElement Sensor
			{
				get;
				private set;
			}

			// ****************************************************************
			public IProfileSettingsPage SensorProfile
			{
				get;
				private set;
			}

			// ****************************************************************
			public override string ToString()
			{
				// The combo box shows each entry through ToString, so the page's own ToString
				// supplies the label.
				return this.SensorProfile.ToString();
			}	// ToString
		}	// SensorItem
	}	// ProfileSettings
}	// RATProX
