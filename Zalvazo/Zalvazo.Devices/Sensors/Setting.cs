namespace Zalvazo.Devices.Sensors
{
    /// <summary>
    /// One setting of a sensor.
    /// </summary>
    public class Setting<T>
    {
        public T Value { get; set; }
    }

    public class AngleSnap : Setting<bool>
    {
    }

    /// <summary>
    /// The DPI the precision aim button switches to while it is held.
    /// </summary>
    public class PrecisionAim : Setting<DpiValue>
    {
    }

    /// <summary>
    /// Rotation of the sensor's axes, in degrees.
    /// </summary>
    public class Rotax : Setting<double>
    {
    }

    public class PollRate : Setting<PollRate.Hz>
    {
        public enum Hz
        {
            _125 = 125,
            _250 = 250,
            _500 = 500,
            _1000 = 1000
        }
    }

    public class PowerConsumption : Setting<PowerConsumption.PowerLevel>
    {
        public enum PowerLevel
        {
            LOW,
            MEDIUM,
            HIGH
        }
    }

    public class SensorDamping : Setting<SensorDamping.DampingLevel>
    {
        public enum DampingLevel
        {
            Off,
            Low,
            Medium,
            High
        }
    }
}
