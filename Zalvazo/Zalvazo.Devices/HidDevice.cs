using System;
using Stubs;

namespace Zalvazo.Devices
{
    /// <summary>
    /// A device on the HID bus: its feature reports and its input.
    /// </summary>
    public class HidDevice
    {
        protected readonly SimulatedMouse m_device = SimulatedMouse.Plugged;

        public HidDevice()
        {
            m_device.Input += (id, value) => ControlChanged?.Invoke(this, new HidControlEventArgs(id, value));
        }

        /// <summary>
        /// Raised when one of the device's controls sends a new value.
        /// </summary>
        public event EventHandler<HidControlEventArgs> ControlChanged;

        /// <summary>
        /// Writes a feature report; its first byte is the report id.
        /// </summary>
        public void SetFeature(byte[] report)
        {
            m_device.SetFeature(report);
        }

        /// <summary>
        /// Reads the feature report with this id, report id first; null when the device has none.
        /// </summary>
        public byte[] GetFeature(byte reportId)
        {
            return m_device.GetFeature(reportId);
        }
    }
}
