namespace RATProX.PLN2038
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using RATProX.Pages.Settings.Components;
    using Zalvazo.Branding.Mainstream.Components.SettingsTabControl;
    using Zalvazo.CustomArgs;
    using Zalvazo.Devices.Sensors.PLN2037;

    using Zalvazo.Helpers;

    using Zalvazo.RATPro;
    using ProfileEvents = Zalvazo.ProfileEvents;
    using Interfaces = Zalvazo.Interfaces;
    using SurfaceDistance = Zalvazo.Devices.Sensors.PLN2037.SurfaceDistance;

    /// <summary>
    /// Interaction logic for CommonSettings.xaml
    /// </summary>
    public partial class CommonSettings : UserControl, ICommonSettingsPage
    {
        /// <summary>
        /// The rat interface.
        /// </summary>
        private RatProInterface m_ratInterface;

        /// <summary>
        /// List of Profile Settings
        /// </summary>
        private List<ICommonSetting> m_settings = new List<ICommonSetting>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonSettings"/> class.
        /// </summary>
        public CommonSettings()
        {
            this.InitializeComponent();

            // Controls are only collected here. They are registered with the sensor settings in
            // Initialize, because the interface is not known until then.
            foreach (TabItem tab in this.w_settingsTab.Items)
            {
                UIElement element = GeneralHelpers.FindInterface<ICommonSetting>(tab.Content as UIElement);
                if (element != null)
                {
                    this.m_settings.Add(element as ICommonSetting);
                }
            }
        }

        #region ICommonSettingsPage Members

        /// <summary>
        /// Gets the sensor id.
        /// </summary>
        public RatProInterface.SupportedSensors SensorId
        {
            get
            {
                return RatProInterface.SupportedSensors.PLN2038;
            }
        }
        #endregion

        #region Overrides of Control

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Labels are set once the template is applied and again on every language change, so
            // they are never left empty before the first change.
            this.ApplyLocalizationStrings();
        }

        #endregion

        /// <summary>
        /// Initializes the specified rat interface.
        /// </summary>
        /// <param name="ratInterface">The rat interface.</param>
        public void Initialize(RatProInterface ratInterface)
        {
            // Initialize must run before Uninitialize. Uninitialize reads m_ratInterface and
            // throws NullReferenceException if it is still null.
            this.m_ratInterface = ratInterface;

            // start localization
            ProfileEvents.EventsInstance.Events.LanguageChanged.Register(this.Event_LanguageChanged);

            this.m_ratInterface.ProfileDeviceUpdated += this.Event_ProfileDeviceUpdated;

            // Populate settings
            SensorSettings setting = (SensorSettings)this.m_ratInterface.GetSensorSettings(this.SensorId);

            // Defaults: rotation 0.0, lift height 0.35 and surface detection off. Each control is
            // tied to its own feature id on the mouse-control endpoint.
            this.w_rotax.FeatureId = (byte)PLN2038.EndPoints.MouseControl.Feature.Rotax;
            this.w_rotax.SettingReference = setting.SensorData.Rotax;
            this.w_rotax.Default = 0.0;

            this.w_liftHeight.FeatureId = (byte)PLN2038.EndPoints.MouseControl.Feature.LiftHeight;
            this.w_liftHeight.SettingReference = setting.SensorData.LiftHeight;
            this.w_liftHeight.Default = 0.35;

            this.w_surfaceDetection.FeatureId = (byte)PLN2038.EndPoints.MouseControl.Feature.SurfaceDetection;
            this.w_surfaceDetection.SettingReference = setting.SensorData.SurfaceDistance;
            this.w_surfaceDetection.Default = SurfaceDistance.Modes.Off;

            // Strafe axis is given the shared interface instance rather than the ratInterface
            // argument. It gets no feature id, setting reference or default here.
            this.w_strafeAxis.RatInterface = RatProXInterface.Instance;

            // Populate List
            foreach (var set in this.m_settings)
            {
                // Registers every control the constructor found, so only tabs whose content holds
                // an ICommonSetting take part.
                setting.AddCommonSetting(set);
            }
        }

        /// <summary>
        /// Clean up.
        /// </summary>
        public void Uninitialize()
        {
            // The same handler that Initialize registered and subscribed is removed here.
            ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(this.Event_LanguageChanged);

            this.m_ratInterface.ProfileDeviceUpdated -= this.Event_ProfileDeviceUpdated;
        }

        /// <summary>
        /// Applies the localization strings.
        /// </summary>
        public void ApplyLocalizationStrings()
        {
            this.w_rotaxTab.Header = Pr0fileEditorForms.Localize.Rotax.ToUpper();
            this.w_liftOffHeightTab.Header = Pr0fileEditorForms.Localize.LiftOffHeight.ToUpper();
            this.w_surfaceDistanceTab.Header = Pr0fileEditorForms.Localize.SurfaceCalibration.ToUpper();
            this.w_strafeAxisTab.Header = Pr0fileEditorForms.Localize.StrafeAxis.ToUpper();

            foreach (var setting in this.m_settings)
            {
                setting.ApplyLocalizationStrings();
            }

            this.w_applyAll.Content = Pr0fileEditorForms.Localize.ApplyAll.ToUpper();
            this.w_resetMouse.Content = Pr0fileEditorForms.Localize.Reset.ToUpper();
            this.w_windowsSettings.Content = Pr0fileEditorForms.Localize.WindowsMouseSettings.ToUpper(); 
        }

        /// <summary>
        /// Updates the DeviceDependant components when an RatProIntergerface's HIDDevice is set
        /// </summary>
        /// <param name="sender">Sent from RatProInterface.ProfileDeviceUpdated</param>
        /// <param name="e">No args needed - check for null HIDDevice just in case</param>
        private void Event_ProfileDeviceUpdated(object sender, System.EventArgs e)
        {
            // The page and all buttons are disabled first, so either early return leaves them
            // disabled: when there is no device, or when the device has a different sensor.
            this.IsEnabled = false;
            this.w_applyAll.IsEnabled = false;
            this.w_resetMouse.IsEnabled = false;
            this.w_windowsSettings.IsEnabled = false;

            if (this.m_ratInterface.ProfileDevice == null)
            {
                return;
            }

            if (this.m_ratInterface.Sensor != this.SensorId)
            {
                return;
            }

            // A device is handed to the settings only after both checks pass, so they never
            // receive a device with another sensor.
            foreach (ICommonSetting set in this.m_settings)
            {
                set.Device = this.m_ratInterface.ProfileDevice;
            }

            this.IsEnabled = true;
            this.w_applyAll.IsEnabled = true;
            this.w_resetMouse.IsEnabled = true;
            this.w_windowsSettings.IsEnabled = true;
        }

        /// <summary>
        /// Updates the localization strings
        /// </summary>
        /// <param name="args">No event args associated with event</param>
        private void Event_LanguageChanged(NoArgs args)
        {
            // Relabels the page whenever the language changes, for as long as the handler is
            // registered.
            this.ApplyLocalizationStrings();
        }

        /// <summary>
        /// Writes all settings on this page to the device
        /// </summary>
        /// <param name="sender">Writes this page's settings to the device</param>
        /// <param name="e">No routed event args needed</param>
        private void Event_ApplyAllClicked(object sender, RoutedEventArgs e)
        {
            // Applies each setting in a fixed order. The tab order differs, with surface detection
            // shown before lift height.
            this.w_rotax.Apply();
            this.w_liftHeight.Apply();
            this.w_surfaceDetection.Apply();
            this.w_strafeAxis.Apply();
        }

        /// <summary>
        /// Resets all settings on this page
        /// </summary>
        /// <param name="sender">Restores current settings back to that of the device's settings</param>
        /// <param name="e">No routed event args needed</param>
        private void Event_ResetMouseClicked(object sender, RoutedEventArgs e)
        {
            this.w_rotax.Reset();
            this.w_liftHeight.Reset();
            this.w_surfaceDetection.Reset();
            this.w_strafeAxis.Reset();
        }

        /// <summary>
        /// Invokes the windows mouse dialog window
        /// </summary>
        /// <param name="sender">Click Event from Windows Mouse Settings button on Common Settings page</param>
        /// <param name="e">not used</param>
        private void Event_WindowsSettingsClicked(object sender, RoutedEventArgs e)
        {
            // Starting a .cpl file opens the Windows mouse control panel through the shell. If it
            // cannot start, Process.Start throws and nothing here catches it.
            System.Diagnostics.Process.Start("main.cpl");
        }
    }
}
