using System.Windows.Controls;

namespace Zalvazo.WPF_ControlLib
{
    /// <summary>
    /// A vertical bar showing an axis position from 0 to 255.
    /// </summary>
    public class AxisBar : ProgressBar
    {
        public AxisBar()
        {
            Maximum = 255;
            Orientation = Orientation.Vertical;
        }
    }
}
