/*
 * Adds the identifier of the sensor model a profile setting edits.
 */
using Zalvazo.RATPro;

namespace RATProX
{
    public interface ISensorProfile : IProfileSetting
    {
        RatProInterface.SupportedSensors SensorId { get; }
    }
}
