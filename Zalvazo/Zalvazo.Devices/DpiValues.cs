using System.Collections.Generic;

namespace Zalvazo.Devices
{
    /// <summary>
    /// The DPI steps of a sensor, in the order the DPI button cycles through them.
    /// </summary>
    public class DpiValues : List<DpiValue>
    {
        public DpiValues(ushort step)
        {
            Step = step;
        }

        /// <summary>
        /// The smallest DPI change the sensor supports.
        /// </summary>
        public ushort Step { get; private set; }
    }

    public class DpiValue
    {
        public DpiValue(ushort x, ushort y, bool enabled)
        {
            X = x;
            Y = y;
            Enabled = enabled;
        }

        public ushort X { get; set; }

        public ushort Y { get; set; }

        public bool Enabled { get; set; }

        public DpiValue Clone()
        {
            return new DpiValue(X, Y, Enabled);
        }
    }
}
