namespace Zalvazo.Devices.Sensors.PLN2037
{
    /// <summary>
    /// The PLN2037 sensor; the PLN2038 has the same settings.
    /// </summary>
    public class Sensor
    {
        public DpiValues DpiValues { get; } = new DpiValues(1);

        public PowerConsumption Power { get; } = new PowerConsumption();

        public SensorDamping SensorDamping { get; } = new SensorDamping();

        public PollRate PollRate { get; } = new PollRate();

        public Rotax Rotax { get; } = new Rotax();

        public LiftHeight LiftHeight { get; } = new LiftHeight();

        public SurfaceDistance SurfaceDistance { get; } = new SurfaceDistance();
    }

    /// <summary>
    /// Lift off height in mm.
    /// </summary>
    public class LiftHeight : Setting<double>
    {
    }

    /// <summary>
    /// Whether the sensor detects the surface, and how.
    /// </summary>
    public class SurfaceDistance : Setting<SurfaceDistance.Modes>
    {
        public enum Modes
        {
            Off,
            SELECTABLE
        }
    }
}
