using System;
using System.Collections.Generic;
using Zalvazo.Devices;

namespace Zalvazo.RATPro
{
    /// <summary>
    /// The connected mouse, its sensor, and the settings kept for each sensor.
    /// </summary>
    public class RatProInterface
    {
        /// <summary>
        /// The sensors a mouse can have.
        /// </summary>
        public enum SupportedSensors : byte
        {
            ADNS9800 = 1,
            PMW3310 = 2,
            PMW3360 = 3,
            PLN2037 = 4,
            PLN2038 = 5
        }

        private readonly Dictionary<SupportedSensors, ISensorSettings> m_sensorSettings =
            new Dictionary<SupportedSensors, ISensorSettings>();

        private ProfileDevice m_profileDevice;

        /// <summary>
        /// Raised when a mouse is connected or disconnected.
        /// </summary>
        public event EventHandler ProfileDeviceUpdated;

        /// <summary>
        /// The connected mouse; null when there is none.
        /// </summary>
        public virtual ProfileDevice ProfileDevice
        {
            get
            {
                return m_profileDevice;
            }

            set
            {
                m_profileDevice = value;
                ProfileDeviceUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The sensor of the connected mouse.
        /// </summary>
        public SupportedSensors Sensor
        {
            get
            {
                return m_profileDevice == null ? default(SupportedSensors) : (SupportedSensors)m_profileDevice.Sensor;
            }
        }

        public ISensorSettings GetSensorSettings(SupportedSensors sensor)
        {
            return m_sensorSettings[sensor];
        }

        protected void AddSensorSettings(ISensorSettings settings)
        {
            m_sensorSettings[settings.SensorId] = settings;
        }
    }
}
