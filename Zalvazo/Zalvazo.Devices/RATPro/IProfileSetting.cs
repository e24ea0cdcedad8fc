namespace Zalvazo.RATPro
{
    /// <summary>
    /// A component that edits one setting of a profile.
    /// </summary>
    public interface IProfileSetting
    {
        /// <summary>
        /// Writes the editor into the setting.
        /// </summary>
        void SaveToSettings();

        /// <summary>
        /// Puts the default back in the editor.
        /// </summary>
        void Reset();

        void ApplyLocalizationStrings();
    }
}
