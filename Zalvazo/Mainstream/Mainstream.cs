using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace Zalvazo.Branding.Mainstream
{
    /// <summary>
    /// The state of the program's main window that the pages change.
    /// </summary>
    public class Mainstream
    {
        public static Mainstream Instance { get; } = new Mainstream();

        /// <summary>
        /// Whether the profile explorer is shown.
        /// </summary>
        public bool IsExplorerVisible { get; set; }
    }
}
