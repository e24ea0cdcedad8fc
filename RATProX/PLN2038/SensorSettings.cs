using Zalvazo.Devices.Sensors;
using Zalvazo.RATPro;

namespace RATProX.PLN2038
{
    /// <summary>
    /// Specific settings class for the PLN2038 sensor, which has the settings and defaults of the
    /// PLN2037.
    /// </summary>
    public class SensorSettings : PLN2037.SensorSettings, ISensorSettings
    {
        public new const RatProInterface.SupportedSensors SENSOR = RatProInterface.SupportedSensors.PLN2038;
        public new const string FRIENDLY_NAME = "Philips PLN2038";

        internal const byte DefaultPowerConsumption = (byte)PowerConsumption.PowerLevel.MEDIUM;
        internal const int DefaultPollRate = 1000;

        public new RatProInterface.SupportedSensors SensorId
        {
            get { return SENSOR; }
        }

        public new string FriendlyName
        {
            get { return FRIENDLY_NAME; }
        }
    }

    public static class EndPoints
    {
        /// <summary>
        /// The mouse control end point of the PLN2038 mouse.
        /// </summary>
        public static class MouseControl
        {
            /// <summary>
            /// The report ids of its settings.
            /// </summary>
            public enum Feature : byte
            {
                LiftHeight = 0xD0,
                Rotax = 0xD1,
                SurfaceDetection = 0xD2,
                SensorDampingLevel = 0xD4
            }
        }
    }
}
