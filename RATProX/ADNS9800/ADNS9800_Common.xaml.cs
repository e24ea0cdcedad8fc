/*
 * WPF control whose two tabs get upper-cased localized headers, both when its template is applied
 * and on each language change. Initialize registers the language handler and sets up the two child
 * controls; Uninitialize undoes both.
 */
using System.Windows.Controls;

namespace RATProX.ADNS9800
{
    public partial class ADNS9800_Common : System.Windows.Controls.UserControl
    {
        public ADNS9800_Common()
        {
            InitializeComponent();
        }

        public void Initialize()
        {
            // Uninitialize removes this same handler.
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Register(Event_LanguageChanged);
            w_liftHeight.Initialize();
            w_strafeAxis.Initialize();
        }

        public void Uninitialize()
        {
            Zalvazo.ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(Event_LanguageChanged);
            w_liftHeight.Uninitialize();
            w_strafeAxis.Uninitialize();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Sets the headers once the template is applied, before any language change.
            ApplyLocalizationStrings();
        }

        public void ApplyLocalizationStrings()
        {
            w_liftOffHeightTab.Header = Pr0fileEditorForms.Localize.LiftOffHeight.ToUpper();
            w_strafeAxisTab.Header = Pr0fileEditorForms.Localize.StrafeAxis.ToUpper();
        }

        /// <summary>
        /// Redraws both headers in the newly chosen language.
        /// </summary>
        private void Event_LanguageChanged(Zalvazo.CustomArgs.NoArgs args)
        {
            ApplyLocalizationStrings();
        }
    }
}
