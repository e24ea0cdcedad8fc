/*
 * Shows one common settings page per sensor, with all pages stacked in w_sensors and only the page
 * picked in w_sensorSelection visible. The constructor adds each page together with a combo box
 * item that carries the page in its Tag. Initialize subscribes to ProfileDeviceUpdated and
 * initializes every page, and Uninitialize undoes both, so the two calls belong together. When the
 * device updates, the selection moves to the page whose SensorId matches the connected sensor, and
 * the selection handler collapses every other page.
 */
namespace RATProX.Pages.Settings
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CommonSettings.xaml: the common settings page of the sensor picked in
    /// the drop-down, which follows the sensor of the connected mouse.
    /// </summary>
    public partial class CommonSettings : UserControl
    {
        public CommonSettings()
        {
            InitializeComponent();

            // CommonSettingsPages builds its list on first use and returns that same list
            // afterwards, so Initialize and the handlers reach the same pages added here.
            foreach (ICommonSettingsPage page in RatProXInterface.Instance.CommonSettingsPages)
            {
                w_sensors.Children.Add((UIElement)page);
                w_sensorSelection.Items.Add(new ComboBoxItem
                {
                    Content = RatProXInterface.Instance.GetSensorSettings(page.SensorId).FriendlyName,
                    Tag = page
                });
            }

            // The first sensor stays selected until a device update picks another one.
            w_sensorSelection.SelectedIndex = 0;
        }

        public void Initialize()
        {
            RatProXInterface.Instance.ProfileDeviceUpdated += Event_ProfileDeviceUpdated;
            foreach (ICommonSettingsPage page in RatProXInterface.Instance.CommonSettingsPages)
            {
                page.Initialize(RatProXInterface.Instance);
            }
        }

        public void Uninitialize()
        {
            // Removing the handler stops device updates from changing the selection after the page
            // is uninitialized.
            RatProXInterface.Instance.ProfileDeviceUpdated -= Event_ProfileDeviceUpdated;
            foreach (ICommonSettingsPage page in RatProXInterface.Instance.CommonSettingsPages)
            {
                page.Uninitialize();
            }
        }

        public void ApplyLocalizationStrings()
        {
            foreach (ICommonSettingsPage page in RatProXInterface.Instance.CommonSettingsPages)
            {
                page.ApplyLocalizationStrings();
            }
        }

        private void Event_SensorSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (UIElement page in w_sensors.Children)
            {
                // A page is visible only when it equals the selection's value; every other page is
                // collapsed.
                page.Visibility = page == w_sensorSelection.SelectedValue ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            // An id missing from the list leaves the selection unchanged.
            foreach (ICommonSettingsPage page in RatProXInterface.Instance.CommonSettingsPages)
            {
                if (page.SensorId == RatProXInterface.Instance.Sensor)
                {
                    // If two pages had the same id, the later one in the list would end up
                    // selected.
                    w_sensorSelection.SelectedValue = page;
                }
            }
        }
    }
}
