using Zalvazo.Devices;

namespace Zalvazo.RATPro
{
    /// <summary>
    /// A component that edits one setting kept on the mouse itself.
    /// </summary>
    public interface ICommonSetting
    {
        /// <summary>
        /// Setting it loads the editor from the device.
        /// </summary>
        ProfileDevice Device { set; }

        /// <summary>
        /// Writes the editor into the setting and to the device.
        /// </summary>
        void Apply();

        /// <summary>
        /// Puts the default back in the editor.
        /// </summary>
        void Reset();

        void ApplyLocalizationStrings();
    }
}
