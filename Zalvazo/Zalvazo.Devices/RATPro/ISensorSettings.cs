using System.Collections.Generic;
using Zalvazo.Devices;

namespace Zalvazo.RATPro
{
    /// <summary>
    /// The settings kept for one sensor, and the components that edit them.
    /// </summary>
    public interface ISensorSettings
    {
        RatProInterface.SupportedSensors SensorId { get; }

        string FriendlyName { get; }

        void ResetToDefaults();

        /// <summary>
        /// Resets the common settings on the device.
        /// </summary>
        void ResetGlobalSettings(HidDevice device);

        /// <summary>
        /// Has each profile component write its editor into the settings.
        /// </summary>
        void SaveProfileSettings();

        void AddProfileSetting(IProfileSetting setting);

        void AddCommonSetting(ICommonSetting setting);

        /// <summary>
        /// The profile settings as feature reports for the device.
        /// </summary>
        List<byte[]> ToFeatureBlock();
    }
}
