using System;
using System.Xml;
using Zalvazo.RATPro;
using Zalvazo.Devices;
using Zalvazo.Devices.Sensors;
using Zalvazo.Devices.Sensors.PMW3310;
using Pr0fileEditorForms;


namespace RATProX.PMW3310
{
    /// <summary>
    /// Specific settings class for the PMW3310 sensor
    /// </summary>
    /// <remarks>
    /// The following are a list of settings expected from, or defined by, the sensor support library:
    /// 1) All items in the ISensorSettings interface (most from the SensorSettingsBase class).
    /// 2) A static Sensor object. This is the Sensor class from the sensor support library
    /// 3) A PrecisionAim object used for encoding/decoding PrecisionAim data within HID reports
    /// 4) The following constants:
    ///         SENSOR - Value from table enSupportedSensors
    ///         FRIENDLY_NAME - string value for use when writing error message box.
    ///         ROTAX_DEFAULT_VALUE - default value for Rotax setting
    ///         LIFT_DETECTION_DEFAULT_VALUE - default value for lift detection threshold
    ///         LIFT_DETECTION_DEFAULT_STATE_MANUAL - default 'state' for lift detection start state
    ///         POLL_RATE_DEFAULT - default poll rate for sensor for a new controller
    ///         ANGLE_SNAP_DEFAULT - default setting for angle snap.
    /// </remarks>
    public class SensorSettings : SensorSettingsBase, ISensorSettings
    {
        #region Constants

        /// <summary>
        /// Public constants are copied into calling assemblies, so changing one needs those
        /// rebuilt.
        /// </summary>
        public const RatProInterface.SupportedSensors SENSOR = RatProInterface.SupportedSensors.PMW3310;
        public const string FRIENDLY_NAME = "Pixart PMW3310";


        // default feature values...
        //
        internal const double ROTAX_DEFAULT_VALUE = 0d;
        internal const double LIFT_DETECTION_DEFAULT_VALUE = 0.5;
        internal const bool LIFT_DETECTION_DEFAULT_STATE_MANUAL = false;
        internal const PollRate.Hz POLL_RATE_DEFAULT = PollRate.Hz._1000;
        internal const bool ANGLE_SNAP_DEFAULT = false;


        // HID structure constants
        //
        internal const byte FEATURE_ID_ROTAX = 205;
        internal const byte FEATURE_ID_LIFT_DETECTION = 207;


        /// <summary>
        /// One list shared by every instance: the field cannot be reassigned, but editing its
        /// entries changes the defaults for all of them. Three steps: 800, 1600 and 5000, each the
        /// same on both axes.
        /// </summary>
        internal static readonly DpiValues DefaultDpiValues = new DpiValues(50)
        {
            new DpiValue(800, 800, true),
            new DpiValue(1600, 1600, true),
            new DpiValue(5000, 5000, true)
        };

        /// <summary>
        /// Precision aim defaults to 400 on both axes.
        /// </summary>
        internal static readonly DpiValue DefaultPrecisionAim = new DpiValue(400, 400, true);

        #endregion

        #region ctor

        public SensorSettings()
            : base(Controller.ButtonId.UnSelected)
        {
            SensorData = new Sensor();
            PrecisionAim = new PrecisionAim();
            // Called last, after SensorData and PrecisionAim exist, so a new instance starts from
            // the default values.
            ResetToDefaults();
        }

        #endregion


        #region ISensorSettings

        /// <summary>
        /// Assigned only in the constructor in this class.
        /// </summary>
        public Sensor SensorData { get; private set; }
        public Zalvazo.Devices.Sensors.PrecisionAim PrecisionAim { get; set; }

        /// <summary>
        /// Explicit interface members are reachable only through an ISensorSettings reference; each
        /// forwards unchanged to the base class.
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

        public RatProInterface.SupportedSensors SensorId
        {
            get { return SENSOR; }
        }

        public string FriendlyName
        {
            get { return FRIENDLY_NAME; }
        }

        #endregion


        public override bool Serialize(XmlDocument xmlDoc, XmlNode parent)
        {
            // Stays false when the base call throws, so a failed save reports false after the
            // message box instead of propagating the exception.
            bool result = false;
            try
            {
                result = base.Serialize(xmlDoc, parent);
            }
            catch (System.Exception ex)
            {
                Controller.MessageBox("PMW3310 Save profile settings: ", ex.Message);
            }

            return result;
        }

        public override bool Deserialize(XmlNode parent)
        {
            // Stays false when the base call throws, so a failed load reports false after the
            // message box instead of propagating the exception.
            bool result = false;
            try
            {
                result = base.Deserialize(parent);
            }
            catch (System.Exception ex)
            {
                Controller.MessageBox(FriendlyName + " Load profile settings: ", ex.Message);
            }
            return result;
        }
    }
}
