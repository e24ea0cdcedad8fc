using Zalvazo.CustomArgs;
using Zalvazo.Interfaces;
using System;
using System.Windows.Controls;

namespace RATProX.PMW3310
{
    public partial class PMW3310_Common : UserControl
    {
        /// <summary>
        /// Headers are set here so they show the current language before any change event arrives.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Build the localised strings
            ApplyLocalizationStrings();
        }

        public void Initialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(new Handler<NoArgs>(Event_LanguageChanged));
            // The page's enabled state is recalculated on every device update.
            RatProXInterface.Instance.ProfileDeviceUpdated += new EventHandler(Event_ProfileDeviceUpdated);

            w_rotax.Initialize();
            w_liftHeight.Initialize();
        }

        public void Uninitialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(new Handler<NoArgs>(Event_LanguageChanged));
            RatProXInterface.Instance.ProfileDeviceUpdated -= new EventHandler(Event_ProfileDeviceUpdated);

            w_rotax.Uninitialize();
            w_liftHeight.Uninitialize();
        }

        public void ApplyLocalizationStrings()
        {
            w_rotaxTab.Header = Pr0fileEditorForms.Localize.Rotax.ToUpper();
            w_liftDetectionTab.Header = Pr0fileEditorForms.Localize.LiftOffHeight.ToUpper();
            w_strafeAxisTab.Header = Pr0fileEditorForms.Localize.StrafeAxis.ToUpper();
        }

        /// <summary>
        /// The page starts each update disabled and is re-enabled only when a device is present and
        /// its sensor is PMW3310; every early return leaves it disabled.
        /// </summary>
        void Event_ProfileDeviceUpdated(object sender, EventArgs e)
        {
            //Disable the panel, but renable it when the following cases are met.
            IsEnabled = false;

            //If no devices are connected.
            if (RatProXInterface.Instance.ProfileDevice == null)
                return;

            //If ratpro isn't built to handle the hardware revision
            if (RatProXInterface.Instance.Sensor != Zalvazo.RATPro.RatProInterface.SupportedSensors.PMW3310)
                return;

            IsEnabled = true;
        }

        void Event_LanguageChanged(NoArgs args)
        {
            ApplyLocalizationStrings();
        }

        public PMW3310_Common()
        {
            InitializeComponent();
        }
    }
}
