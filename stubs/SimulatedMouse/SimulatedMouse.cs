// Stand-in for the mouse on the HID bus, which HidDevice talks to in place of the operating
// system. It keeps each feature report written to it and answers a read with the last report
// written under that report id; it says which sensor it has (Sensor, a setting of the stand-in,
// taken from the SIMULATED_MOUSE_SENSOR environment variable, else the ADNS9800); and it sends
// strafe axis values as HID input when its wheel is tilted (TiltStrafeAxis).
using System;
using System.Collections.Generic;

namespace Stubs
{
    public class SimulatedMouse
    {
        /// <summary>
        /// HID usage of the strafe axis: generic desktop page (1), Rz (0x35).
        /// </summary>
        private const uint STRAFE_AXIS_USAGE = 0x10035;

        private readonly Dictionary<byte, byte[]> m_featureReports = new Dictionary<byte, byte[]>();

        /// <summary>
        /// The one mouse plugged in.
        /// </summary>
        public static SimulatedMouse Plugged { get; } = new SimulatedMouse();

        /// <summary>
        /// The sensor the mouse has, as a RatProInterface.SupportedSensors value.
        /// </summary>
        public byte Sensor { get; set; } =
            byte.TryParse(Environment.GetEnvironmentVariable("SIMULATED_MOUSE_SENSOR"), out byte sensor) ? sensor : (byte)1;

        /// <summary>
        /// Input from the mouse: the HID usage of the control and its value.
        /// </summary>
        public event Action<uint, int> Input;

        /// <summary>
        /// The first byte of the report is its report id.
        /// </summary>
        public void SetFeature(byte[] report)
        {
            m_featureReports[report[0]] = (byte[])report.Clone();
        }

        /// <summary>
        /// Null when nothing was written under this report id.
        /// </summary>
        public byte[] GetFeature(byte reportId)
        {
            byte[] report;
            return m_featureReports.TryGetValue(reportId, out report) ? (byte[])report.Clone() : null;
        }

        /// <summary>
        /// 0 is full tilt one way, 255 the other.
        /// </summary>
        public void TiltStrafeAxis(byte value)
        {
            Input?.Invoke(STRAFE_AXIS_USAGE, value);
        }
    }
}
