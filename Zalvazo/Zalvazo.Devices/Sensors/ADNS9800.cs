/*
 * Groups the settings kept for an ADNS9800 sensor; each is created once with its Sensor object and
 * replaced only through its Value.
 */
namespace Zalvazo.Devices.Sensors.ADNS9800
{
    public class Sensor
    {
        public DpiValues DpiValues { get; } = new DpiValues(50);

        public PollRate PollRate { get; } = new PollRate();

        public AngleSnap AngleSnap { get; } = new AngleSnap();

        public LiftHeight LiftHeight { get; } = new LiftHeight();
    }

    /// <summary>
    /// Lift off height in mm.
    /// </summary>
    public class LiftHeight : Setting<double>
    {
    }
}
