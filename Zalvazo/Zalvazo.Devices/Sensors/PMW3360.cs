/*
 * Groups the settings kept for a PMW3360 sensor, whose lift off height is a choice between two
 * distances rather than a number.
 */
namespace Zalvazo.Devices.Sensors.PMW3360
{
    public class Sensor
    {
        public DpiValues DpiValues { get; } = new DpiValues(100);

        public PollRate PollRate { get; } = new PollRate();

        public AngleSnap AngleSnap { get; } = new AngleSnap();

        public Rotax Rotax { get; } = new Rotax();

        public LiftHeight LiftHeight { get; } = new LiftHeight();
    }

    public class LiftHeight : Setting<LiftHeight.Distance>
    {
        /// <summary>
        /// The enum's order fixes the number sent to the mouse: CommonComponent stores enums
        /// unscaled, so _2mm goes as 0 and _3mm as 1.
        /// </summary>
        public enum Distance
        {
            _2mm,
            _3mm
        }
    }
}
