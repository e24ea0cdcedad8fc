/*
 * Hosts the profile settings page and the common settings page, and shows one or the other as
 * their radio buttons are checked and unchecked. Initialize, Uninitialize and ApplyLocalization
 * forward to both pages, always handling the profile page first.
 */
namespace RATProX.Pages.Settings
{
    using System.Windows;
    using System.Windows.Controls;
    using Zalvazo.RATPro;

    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : UserControl
    {
        public Settings()
        {
            InitializeComponent();
        }

        public void Initialize()
        {
            w_profileSettingsPage.Initialize();
            w_commonSettingsPage.Initialize();
        }

        public void Uninitialize()
        {
            w_profileSettingsPage.Uninitialize();
            w_commonSettingsPage.Uninitialize();
        }

        public void OnProfileDeviceUpdated(Zalvazo.RATPro.RatProInterface.SupportedSensors sensor)
        {
        }

        public void ApplyLocalization()
        {
            w_profileSettingsPage.ApplyLocalizationStrings();
            w_commonSettingsPage.ApplyLocalizationStrings();
        }

        #region Event Handlers

        /// <summary>
        /// Checked and Unchecked events can fire while InitializeComponent is still loading the
        /// XAML, before the named page fields are assigned. The null checks skip those early calls,
        /// and the same guard appears in each of the four handlers.
        /// </summary>
        private void Event_ProfileSettingsRadioChecked(object sender, RoutedEventArgs e)
        {
            if (null == w_profileSettingsPage)
            {
                return;
            }
            w_profileSettingsPage.Visibility = Visibility.Visible;
        }

        private void Event_ProfileSettingsRadioUnchecked(object sender, RoutedEventArgs e)
        {
            if (null == w_profileSettingsPage)
            {
                return;
            }
            w_profileSettingsPage.Visibility = Visibility.Collapsed;
        }

        private void Event_CommonSettingsRadioButtonUnchecked(object sender, RoutedEventArgs e)
        {
            if (null == w_commonSettingsPage)
            {
                return;
            }
            w_commonSettingsPage.Visibility = Visibility.Collapsed;
        }

        private void Event_CommonSettingsRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            if (null == w_commonSettingsPage)
            {
                return;
            }
            w_commonSettingsPage.Visibility = Visibility.Visible;
        }

        #endregion
    }
}
