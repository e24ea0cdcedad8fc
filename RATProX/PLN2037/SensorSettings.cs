/*
 * Holds the PLN2037 sensor's settings: its default DPI steps and precision aim DPI, a sensor data
 * object, a precision aim setting, and the report ids of its settings on the mouse. The
 * constructor creates SensorData and PrecisionAim before calling ResetToDefaults, so both objects
 * exist when that reset runs. PLN2038.SensorSettings derives from this class and hides the sensor
 * id and name with its own values.
 */
using Zalvazo.Devices;
using Zalvazo.Devices.Sensors;
using Zalvazo.Devices.Sensors.PLN2037;
using Zalvazo.RATPro;

namespace RATProX.PLN2037
{
    /// <summary>
    /// Specific settings class for the PLN2037 sensor
    /// </summary>
    public class SensorSettings : SensorSettingsBase, ISensorSettings
    {
        public const RatProInterface.SupportedSensors SENSOR = RatProInterface.SupportedSensors.PLN2037;
        public const string FRIENDLY_NAME = "Philips PLN2037";

        /// <summary>
        /// The sensor supports steps of 1 DPI.
        /// </summary>
        internal static readonly DpiValues DefaultDpiValues = new DpiValues(1)
        {
            new DpiValue(800, 800, true),
            new DpiValue(1600, 1600, true),
            new DpiValue(3200, 3200, true)
        };

        /// <summary>
        /// Sets 400 DPI on both axes, half of the lowest default step of 800.
        /// </summary>
        internal static readonly DpiValue DefaultPrecisionAim = new DpiValue(400, 400, true);

        public SensorSettings()
            : base(Controller.ButtonId.UnSelected)
        {
            SensorData = new Sensor();
            PrecisionAim = new PrecisionAim();
            ResetToDefaults();
        }

        /// <summary>
        /// Only the constructor replaces this object.
        /// </summary>
        public Sensor SensorData { get; private set; }

        public PrecisionAim PrecisionAim { get; set; }

        /// <summary>
        /// PLN2038 hides this member with new, so it returns PLN2037 when read through a
        /// PLN2037.SensorSettings reference.
        /// </summary>
        public RatProInterface.SupportedSensors SensorId
        {
            get { return SENSOR; }
        }

        public string FriendlyName
        {
            get { return FRIENDLY_NAME; }
        }
    }

    /// <summary>
    /// The report ids of the PLN2037's settings on the mouse.
    /// </summary>
    public enum FeaturesId : byte
    {
        /// <summary>
        /// The PLN2038's MouseControl.Feature list uses these same ids but has no 0xD3.
        /// </summary>
        LIFT_HEIGHT = 0xD0,
        ROTAX = 0xD1,
        SURFACE_DISTANCE = 0xD2,
        SURFACE_QUALITY = 0xD3,
        SENSOR_DAMPING = 0xD4
    }
}
