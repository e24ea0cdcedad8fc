using System.Windows;
using System.Windows.Controls;

namespace Zalvazo.Branding.Mainstream.Components.SettingsTabControl
{
    /// <summary>
    /// A tab control that shows its Tag below the selected tab; the pages put their buttons there.
    /// </summary>
    public class SettingsTabControl : TabControl
    {
        static SettingsTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SettingsTabControl), new FrameworkPropertyMetadata(typeof(SettingsTabControl)));
        }
    }
}
