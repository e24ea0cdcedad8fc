/*
 * Groups the settings kept for a PMW3310 sensor, which has lift detection as a double threshold
 * where other sensors have a lift off height.
 */
namespace Zalvazo.Devices.Sensors.PMW3310
{
    public class Sensor
    {
        public DpiValues DpiValues { get; } = new DpiValues(50);

        public PollRate PollRate { get; } = new PollRate();

        public AngleSnap AngleSnap { get; } = new AngleSnap();

        public Rotax Rotax { get; } = new Rotax();

        /// <summary>
        /// The PMW3310 LiftHeight component in Components takes one of these as its Default.
        /// </summary>
        public LiftDetection LiftDetection { get; } = new LiftDetection();
    }

    /// <summary>
    /// Lift detection threshold.
    /// </summary>
    public class LiftDetection : Setting<double>
    {
    }
}
