using System;
using System.Windows;
using RATProX;
using Zalvazo.Devices;

namespace RATProX_Profiler
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The pages subscribe to device updates in Initialize, so the mouse is connected after it.
        /// </summary>
        private void Event_Loaded(object sender, RoutedEventArgs e)
        {
            w_settings.Initialize();
            w_settings.ApplyLocalization();
            RatProXInterface.Instance.ProfileDevice = new ProfileDevice();
        }

        private void Event_Closed(object sender, EventArgs e)
        {
            w_settings.Uninitialize();
        }
    }
}
