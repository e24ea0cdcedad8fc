using System;

namespace Zalvazo.Devices
{
    /// <summary>
    /// A new value from one of a device's controls, named by its HID usage.
    /// </summary>
    public class HidControlEventArgs : EventArgs
    {
        public HidControlEventArgs(uint id, int value)
        {
            Id = id;
            Value = value;
        }

        public uint Id { get; private set; }

        public int Value { get; private set; }
    }
}
