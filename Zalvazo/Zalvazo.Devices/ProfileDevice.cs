namespace Zalvazo.Devices
{
    /// <summary>
    /// The mouse whose profile and settings are edited.
    /// </summary>
    public class ProfileDevice : HidDevice
    {
        /// <summary>
        /// The sensor the mouse reports, as a RatProInterface.SupportedSensors value.
        /// </summary>
        public byte Sensor
        {
            get { return m_device.Sensor; }
        }
    }
}
