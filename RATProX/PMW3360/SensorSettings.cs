/*
 * Holds the PMW3360 sensor's profile settings, creating its sensor and precision-aim objects and
 * resetting to defaults when constructed. Saving and loading XML defer to the base class, turning
 * any exception into a message box and a false result. The ISensorSettings members forward
 * unchanged to the base class.
 */
namespace RATProX.PMW3360
{
    using System;
    using System.Security;

    using Zalvazo.Devices;
    using Zalvazo.Devices.Sensors;
    using Zalvazo.Devices.Sensors.PMW3360;
    using Zalvazo.RATPro;
    using static Zalvazo.RATPro.RatProInterface;
    using System.Xml;

    public class SensorSettings : SensorSettingsBase, ISensorSettings
    {
        public const SupportedSensors SENSOR = SupportedSensors.PMW3360;
        public const string FRIENDLY_NAME = "Pixart PMW3360";

        internal const double ROTAX_DEFAULT_VALUE = 0d;
        internal const LiftHeight.Distance LIFT_HEIGHT_DEFAULT_VALUE = LiftHeight.Distance._2mm;
        internal const PollRate.Hz POLL_RATE_DEFAULT = PollRate.Hz._1000;
        internal const bool ANGLE_SNAP_DEFAULT = false;

        internal const byte FEATURE_ID_ROTAX = 0xC1;
        internal const byte FEATURE_ID_LIFT_HEIGHT = 0xC0;

        /// <summary>
        /// The default sensor dpi values
        /// </summary>

        internal static readonly DpiValues DefaultDpiValues = new DpiValues(100)
            {
                new DpiValue(800, 800, true),
                new DpiValue(3200, 3200, true),
                new DpiValue(12000, 12000, true)
            };

        // Precision aim dpi
        internal static readonly DpiValue DefaultPrecisionAim = new DpiValue(
            100,
            100,
            true);
        /// <summary>
        /// The base is given ButtonId.UnSelected. SensorData and PrecisionAim are assigned before
        /// ResetToDefaults so that both objects already exist when it runs.
        /// </summary>
        public SensorSettings() : base(Controller.ButtonId.UnSelected)
        {
            SensorData = new Sensor();
            PrecisionAim = new PrecisionAim();
            this.ResetToDefaults();
        }

        public Sensor SensorData { get; private set; }

        /// <summary>
        /// Gets or sets precision aim
        /// </summary>

        public PrecisionAim PrecisionAim { get; set; }

        #region Overrides of SensorSettingsBase

        public SupportedSensors SensorId
        {
            get
            {
                // Gives the same value as the SENSOR constant but returns the enum member directly
                // rather than the constant.
                return SupportedSensors.PMW3360;
            }
        }

        public string FriendlyName
        {
            get
            {
                return FRIENDLY_NAME;
            }
        }

        public override bool Serialize(XmlDocument xmlDoc, XmlNode parent)
        {
            // Stays false if the base call throws, so a failed save reports false instead of
            // propagating the exception.
            bool result = false;
            try
            {
                result = base.Serialize(xmlDoc, parent);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after showing its message, so callers learn of the
                // failure only through the false return value.
                Controller.MessageBox(this.FriendlyName + " Save profile settings: ", ex.Message);
            }

            return result;
        }

        public override bool Deserialize(System.Xml.XmlNode parent)
        {
            // Starts false, so an exception during loading leaves the result false.
            bool result = false;
            try
            {
                result = base.Deserialize(parent);
            }
            catch (Exception ex)
            {
                // As in Serialize, the error is shown and swallowed rather than rethrown.
                Controller.MessageBox(this.FriendlyName + " Load profile settings: ", ex.Message);
            }

            return result;
        }
        #endregion

        #region Implementation of ISensorSettings

        /// <summary>
        /// Explicit interface implementations are reachable only through an ISensorSettings
        /// reference, and each one forwards straight to the matching base-class method.
        /// </summary>
        void ISensorSettings.ResetGlobalSettings(HidDevice device)
        {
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
        #endregion
    }
}
