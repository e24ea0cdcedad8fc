/*
 * Edits the list of DPI steps of a profile. Dpi puts a description above a DpiControl, which
 * builds a checkbox and an X and a Y slider for each step whenever Values is assigned. Filling the
 * editor and saving go through SettingReference: setting it loads the rows, and SaveToSettings
 * replaces the contents of that same list with what the rows hold.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;
using Zalvazo.Devices;

namespace Zalvazo.RATPro.Components
{
    /// <summary>
    /// Edits the DPI steps of a profile.
    /// </summary>
    public class Dpi : UserControl, IProfileSetting
    {
        private readonly TextBlock m_description = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private DpiValues m_setting;

        public Dpi()
        {
            // Control exists before SettingReference or Reset can assign Values to it.
            Control = new DpiControl();
            StackPanel panel = new StackPanel();
            panel.Children.Add(m_description);
            panel.Children.Add(Control);
            Content = panel;
        }

        public DpiControl Control { get; private set; }

        public DpiValues Default { get; set; }

        /// <summary>
        /// The DPI steps this component edits; setting them fills the editor.
        /// </summary>
        public DpiValues SettingReference
        {
            get
            {
                return m_setting;
            }

            set
            {
                m_setting = value;
                // Builds the rows at once, so DpiMinimum, DpiMaximum and DpiStep must be set on
                // Control before this.
                Control.Values = value;
            }
        }

        public void Reset()
        {
            // Rebuilds every row from Default; Default must be set, and the saved list stays
            // untouched until SaveToSettings.
            Control.Values = Default;
        }

        public void SaveToSettings()
        {
            // Clears and refills the list object the profile holds instead of replacing it; Values
            // builds a fresh list, so clearing first loses nothing.
            m_setting.Clear();
            m_setting.AddRange(Control.Values);
        }

        public void ApplyLocalizationStrings()
        {
            m_description.Text = Localize.DpiControlDescriptionGeneric;
        }
    }

    /// <summary>
    /// A row for each DPI step: whether it is on, and its X and Y DPI within the limits.
    /// </summary>
    public class DpiControl : StackPanel
    {
        private readonly List<Row> m_rows = new List<Row>();

        /// <summary>
        /// Read only while Values is assigned; changing a limit later leaves the existing sliders
        /// as they are.
        /// </summary>
        public uint DpiMinimum { get; set; }

        public uint DpiMaximum { get; set; }

        public uint DpiStep { get; set; }

        internal IEnumerable<DpiValue> Values
        {
            get
            {
                // The slider values are cast to ushort, and a checkbox left unset counts as off.
                return m_rows.Select(row => new DpiValue((ushort)row.X.Value, (ushort)row.Y.Value, row.Enabled.IsChecked == true)).ToList();
            }

            set
            {
                // Drops all old rows first, so assigning Values always replaces the steps, never
                // adds to them.
                m_rows.Clear();
                Children.Clear();
                foreach (DpiValue dpi in value)
                {
                    // The label number is taken before the row is added, so the first step is
                    // shown as 1.
                    Row row = new Row
                    {
                        Enabled = new CheckBox { Content = Localize.DpiLevel + " " + (m_rows.Count + 1), IsChecked = dpi.Enabled },
                        X = new SliderEditor(DpiMinimum, DpiMaximum, DpiStep, "X {0:N0}") { Value = dpi.X },
                        Y = new SliderEditor(DpiMinimum, DpiMaximum, DpiStep, "Y {0:N0}") { Value = dpi.Y }
                    };
                    m_rows.Add(row);
                    // Each step adds three children in order: checkbox, X slider, Y slider.
                    Children.Add(row.Enabled);
                    Children.Add(row.X);
                    Children.Add(row.Y);
                }
            }
        }

        private class Row
        {
            public CheckBox Enabled;
            public SliderEditor X;
            public SliderEditor Y;
        }
    }
}
