/*
 * Edits the DPI that precision aim switches to, kept in a sensor's PrecisionAim setting, and the
 * button that holds the precision aim feature in a feature map. The DPI limit and step properties
 * must be set before SettingReference, because its setter builds a new SliderEditor from them;
 * changing them later has no effect until SettingReference is set again. FeatureMapReference loads
 * the button box through ButtonComboBox.Show. Reset and SaveToSettings both use the slider, so
 * SettingReference must be set before either is called, and SaveToSettings also needs
 * FeatureMapReference.
 */
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using Zalvazo.Devices;
using Zalvazo.RATPro;
using Zalvazo.RATPro.Components;

namespace RATProX.Components
{
    /// <summary>
    /// The DPI the precision aim button switches to, within the limits given, and that button.
    /// </summary>
    public class PrecisionAim : UserControl, IProfileSetting
    {
        private readonly TextBlock m_description = new TextBlock { TextWrapping = TextWrapping.Wrap };
        /// <summary>
        /// Reserves the slider's place in the panel, because the slider is only created later, when
        /// SettingReference is set.
        /// </summary>
        private readonly ContentControl m_dpiHost = new ContentControl();
        private readonly Label m_buttonLabel = new Label();
        private readonly ButtonComboBox m_button = new ButtonComboBox();
        /// <summary>
        /// Stays null until SettingReference is set.
        /// </summary>
        private SliderEditor m_dpi;
        private Zalvazo.Devices.Sensors.PrecisionAim m_setting;
        private FeatureMapping m_featureMap;

        public PrecisionAim()
        {
            StackPanel panel = new StackPanel();
            foreach (UIElement element in new UIElement[] { m_description, m_dpiHost, m_buttonLabel, m_button })
            {
                panel.Children.Add(element);
            }
            Content = panel;
        }

        public uint DpiMinimum { get; set; }

        public uint DpiMaximum { get; set; }

        public uint DpiStep { get; set; }

        /// <summary>
        /// The smallest DPI change the sensor itself supports.
        /// </summary>
        public uint SensorDpiStep { get; set; }

        public DpiValue Default { get; set; }

        public Controller.ButtonId DefaultButtonId { get; set; }

        /// <summary>
        /// The setting edited; setting it makes the editor within the DPI limits set before.
        /// </summary>
        public Zalvazo.Devices.Sensors.PrecisionAim SettingReference
        {
            get
            {
                return m_setting;
            }

            set
            {
                m_setting = value;
                // Each set replaces the previous slider, and that slider's value, with a new one
                // built from the current limits.
                m_dpi = new SliderEditor(DpiMinimum, DpiMaximum, DpiStep, "{0:N0} DPI");
                m_dpiHost.Content = m_dpi;
                // When the setting has no value, the slider keeps the starting value that
                // SliderEditor gives it.
                if (value.Value != null)
                {
                    // Only X is loaded into the slider; SaveToSettings writes the slider value to
                    // both axes.
                    m_dpi.Value = value.Value.X;
                }
            }
        }

        /// <summary>
        /// The feature map the button is written into.
        /// </summary>
        public FeatureMapping FeatureMapReference
        {
            get
            {
                return m_featureMap;
            }

            set
            {
                m_featureMap = value;
                m_button.Show(value, FeatureMapping.Id.PrecisionAim);
            }
        }

        public void Reset()
        {
            // Default must be set before Reset is called; only its X is used.
            m_dpi.Value = Default.X;
            m_button.ButtonId = DefaultButtonId;
        }

        public void SaveToSettings()
        {
            // The one slider value fills both axes and is always stored as enabled, so a slider at
            // 400 is saved as DpiValue(400, 400, true).
            m_setting.Value = new DpiValue((ushort)m_dpi.Value, (ushort)m_dpi.Value, true);
            // Save removes precision aim from any other button before giving it to the chosen one.
            m_button.Save(m_featureMap, FeatureMapping.Id.PrecisionAim);
        }

        public void ApplyLocalizationStrings()
        {
            m_description.Text = Localize.PrecisionAimDpi_Description;
            m_buttonLabel.Content = Localize.PrecisionAimButton;
        }
    }
}
