/*
 * Edits which mouse buttons hold the DPI cycle, DPI up and DPI down features in one shared feature
 * map, using three ButtonComboBox editors. Setting SettingReference loads each box from the map
 * through ButtonComboBox.Show, and SaveToSettings writes each box back through
 * ButtonComboBox.Save. Reset changes only the boxes; the map changes on the next SaveToSettings. A
 * change in any box passes the list of all three, and the box that changed, to
 * ProfileSettings.UnassignDuplicateFeatureAssignments. SettingReference must be set before
 * SaveToSettings, because Save writes into m_setting.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using Zalvazo.Devices;
using Zalvazo.RATPro;

namespace RATProX.Components
{
    /// <summary>
    /// Picks the buttons that cycle the DPI steps, and step up and down; no button takes two.
    /// </summary>
    public class DpiButtons : UserControl, IProfileSetting
    {
        private readonly TextBlock m_description = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly Label m_cycleLabel = new Label();
        private readonly Label m_upLabel = new Label();
        private readonly Label m_downLabel = new Label();
        private readonly ButtonComboBox m_cycle = new ButtonComboBox();
        private readonly ButtonComboBox m_up = new ButtonComboBox();
        private readonly ButtonComboBox m_down = new ButtonComboBox();
        private FeatureMapping m_setting;

        public DpiButtons()
        {
            // Each handler captures this one list, so every selection change sees all three boxes.
            List<ButtonComboBox> buttons = new List<ButtonComboBox> { m_cycle, m_up, m_down };
            foreach (ButtonComboBox button in buttons)
            {
                button.SelectionChanged += (sender, e) => ProfileSettings.UnassignDuplicateFeatureAssignments(buttons, (ButtonComboBox)sender);
            }

            StackPanel panel = new StackPanel();
            // The array order is the on-screen order from top to bottom, with each label placed
            // above its box.
            foreach (UIElement element in new UIElement[] { m_description, m_cycleLabel, m_cycle, m_upLabel, m_up, m_downLabel, m_down })
            {
                panel.Children.Add(element);
            }
            Content = panel;
        }

        public Controller.ButtonId DpiCycleDefault { get; set; }

        public Controller.ButtonId DpiUpDefault { get; set; }

        public Controller.ButtonId DpiDownDefault { get; set; }

        /// <summary>
        /// The feature map these buttons are written into; setting it fills the editor.
        /// </summary>
        public FeatureMapping SettingReference
        {
            get
            {
                return m_setting;
            }

            set
            {
                m_setting = value;
                // Show picks UnSelected for any feature that no button in the map holds.
                m_cycle.Show(value, FeatureMapping.Id.DPICycle);
                m_up.Show(value, FeatureMapping.Id.DPIUp);
                m_down.Show(value, FeatureMapping.Id.DPIDown);
            }
        }

        public void Reset()
        {
            // These defaults must be set before Reset is called.
            m_cycle.ButtonId = DpiCycleDefault;
            m_up.ButtonId = DpiUpDefault;
            m_down.ButtonId = DpiDownDefault;
        }

        public void SaveToSettings()
        {
            // Each Save first clears its feature from every button and then assigns it, so when
            // two boxes name the same button, the later Save wins: if m_cycle and m_up both show
            // DpiCycleButton (1), map[1] ends as DPIUp.
            m_cycle.Save(m_setting, FeatureMapping.Id.DPICycle);
            m_up.Save(m_setting, FeatureMapping.Id.DPIUp);
            m_down.Save(m_setting, FeatureMapping.Id.DPIDown);
        }

        public void ApplyLocalizationStrings()
        {
            m_description.Text = Localize.DpiButtonsDescription;
            m_cycleLabel.Content = Localize.DpiCycle;
            // The up and down labels share one localized string and differ only in the sign
            // appended.
            m_upLabel.Content = Localize.DpiLevel + " +";
            m_downLabel.Content = Localize.DpiLevel + " -";
        }
    }
}
