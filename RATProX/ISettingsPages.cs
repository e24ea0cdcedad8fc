using Zalvazo.RATPro;

namespace RATProX
{
    /// <summary>
    /// A page of profile settings for one sensor.
    /// </summary>
    public interface IProfileSettingsPage
    {
        RatProInterface.SupportedSensors SensorId { get; }

        void ApplyLocalizationStrings();
    }

    /// <summary>
    /// A page of the settings kept on a mouse with one sensor.
    /// </summary>
    public interface ICommonSettingsPage
    {
        RatProInterface.SupportedSensors SensorId { get; }

        void Initialize(RatProInterface ratInterface);

        void Uninitialize();

        void ApplyLocalizationStrings();
    }
}
