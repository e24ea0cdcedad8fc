/*
 * Holds the settings for the ADNS9800 sensor: its fixed identity, its default values, and a Sensor
 * and a PrecisionAim object that the constructor creates and then resets. Serialize and
 * Deserialize hand the XML work to the base class and turn any exception into a message box and a
 * false result. The ISensorSettings members forward straight to the base class.
 */
using System;
// Hardware
using Zalvazo.RATPro;
using static Zalvazo.RATPro.RatProInterface;
using Zalvazo.Devices;
using Zalvazo.Devices.Sensors;
using static Zalvazo.Devices.Sensors.PollRate;
using Zalvazo.Devices.Sensors.ADNS9800;
// Serializing
using System.Xml;

namespace RATProX.ADNS9800
{
    public class SensorSettings : SensorSettingsBase, ISensorSettings
    {
        // Constants
        public const SupportedSensors SENSOR = SupportedSensors.ADNS9800;
        public const string FRIENDLY_NAME = "Pixart ADNS9800";
        internal const byte FEATURE_ID_LIFT_HEIGHT = 0xEF;
        internal const double LIFT_HEIGHT_DEFAULT_VALUE = 1.2;
        internal const Hz POLL_RATE_DEFAULT = Hz._1000;
        internal const bool ANGLE_SNAP_DEFAULT = false;

        // Data Storage
        public Sensor SensorData { get; private set; }
        public PrecisionAim PrecisionAim { get; private set; }
        public SupportedSensors SensorId { get { return SENSOR; } }
        public string FriendlyName { get { return FRIENDLY_NAME; } }

        /// <summary>
        /// SensorData and PrecisionAim are assigned before ResetToDefaults is called, so both
        /// objects already exist when it runs.
        /// </summary>
        public SensorSettings()
            : base(Controller.ButtonId.UnSelected)
        {
            SensorData = new Sensor();
            PrecisionAim = new PrecisionAim();
            ResetToDefaults();
        }
        // Serialize
        internal static readonly DpiValues DefaultDpiValues = new DpiValues(50)
        {
            new DpiValue(800,800,true),
            new DpiValue(1600,1600,true),
            new DpiValue(8200,8200,true),
        };

        internal static readonly DpiValue DefaultPrecisionAim = new DpiValue(400, 400, true);

        public override bool Serialize(XmlDocument xmlDoc, XmlNode parent)
        {
            // Stays false if the base call throws, so a failed save reports false to the caller.
            bool returnValue = false;
            try
            {
                returnValue = base.Serialize(xmlDoc, parent);
            }
            catch (Exception e)
            {
                // The exception is not rethrown: the user sees the message with the sensor name,
                // and the caller gets only the false result.
                Controller.MessageBox(FriendlyName + " Save profile settings: ", e.Message);
            }
            return returnValue;
        }
        // Deserialize
        public override bool Deserialize(XmlNode parent)
        {
            // As in Serialize, a load that throws leaves this false and shows its message instead
            // of passing the exception on.
            bool returnValue = false;
            try
            {
                returnValue = base.Deserialize(parent);
            }
            catch (Exception e)
            {
                Controller.MessageBox(FriendlyName + " Load profile settings: ", e.Message);
            }
            return returnValue;
        }
        // Sensor Specific Settings
        void ISensorSettings.ResetGlobalSettings(HidDevice device)
        {
            // These explicit implementations can be reached only through an ISensorSettings
            // reference, and each one only forwards to the base method of the same name.
            base.ResetGlobalSettings(device);
        }
        void ISensorSettings.SaveProfileSettings()
        {
            base.SaveProfileSettings();
        }
        void ISensorSettings.AddProfileSetting(IProfileSetting setting)
        {
            base.AddProfileSetting(setting);
        }
        void ISensorSettings.AddCommonSetting(ICommonSetting setting)
        {
            base.AddCommonSetting(setting);
        }
    }
}
