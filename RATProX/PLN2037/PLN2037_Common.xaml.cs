/*
 * Runs a tabbed settings page, with four tabs and three child controls. Initialize subscribes to
 * language changes and initializes the three child controls. Uninitialize undoes both steps. The
 * tab headers are set from localized strings when the template is applied, and set again after
 * every language change.
 */
using Zalvazo.Interfaces;
using Zalvazo.CustomArgs;
using System;
using System.Windows.Controls;

namespace RATProX.PLN2037
{
    public partial class PLN2037_Common : UserControl
    {
        public void Initialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(new Handler<NoArgs>(Event_LanguageChanged));

            w_rotax.Initialize();
            w_surfaceDetection.Initialize();
            w_liftHeight.Initialize();
        }

        public void Uninitialize()
        {
            // Unregisters the same handler method that Initialize registered, then uninitializes
            // the same three children.
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(new Handler<NoArgs>(Event_LanguageChanged));

            w_rotax.Uninitialize();
            w_surfaceDetection.Uninitialize();
            w_liftHeight.Uninitialize();
        }
        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Build the localised strings
            ApplyLocalizationStrings();
        }

        public void ApplyLocalizationStrings()
        {
            // Each header is the localized text converted to upper case.
            w_rotaxTab.Header = Pr0fileEditorForms.Localize.Rotax.ToUpper();
            w_liftOffHeightTab.Header = Pr0fileEditorForms.Localize.LiftOffHeight.ToUpper();
            w_surfaceDistanceTab.Header = Pr0fileEditorForms.Localize.SurfaceCalibration.ToUpper();
            w_strafeAxisTab.Header = Pr0fileEditorForms.Localize.StrafeAxis.ToUpper();
        }

        void Event_LanguageChanged(NoArgs args)
        {
            // Rewrites all four headers from the strings of the newly chosen language.
            ApplyLocalizationStrings();
        }

        public PLN2037_Common()
        {
            InitializeComponent();
        }
    }
}
