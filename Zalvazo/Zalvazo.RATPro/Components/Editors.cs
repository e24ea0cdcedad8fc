using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Zalvazo.RATPro.Components
{
    /// <summary>
    /// An editor of one value.
    /// </summary>
    public interface IValueEditor<T>
    {
        T Value { get; set; }
    }

    /// <summary>
    /// Picks one of a list of values.
    /// </summary>
    public class ChoiceEditor<T> : ComboBox, IValueEditor<T>
    {
        public ChoiceEditor(IEnumerable<T> choices, Func<T, string> label)
        {
            SelectedValuePath = "Tag";
            foreach (T choice in choices)
            {
                Items.Add(new ComboBoxItem { Content = label(choice), Tag = choice });
            }
        }

        /// <summary>
        /// Picks one of the values an enum names.
        /// </summary>
        public ChoiceEditor(Func<T, string> label)
            : this(Enum.GetValues(typeof(T)).Cast<T>().Distinct(), label)
        {
        }

        public T Value
        {
            get { return (T)(SelectedValue ?? default(T)); }
            set { SelectedValue = value; }
        }
    }

    /// <summary>
    /// A slider that snaps to its steps, with its value written beside it.
    /// </summary>
    public class SliderEditor : DockPanel, IValueEditor<double>
    {
        private readonly Slider m_slider = new Slider { IsSnapToTickEnabled = true };
        private readonly TextBlock m_text = new TextBlock();

        public SliderEditor(double minimum, double maximum, double step, string format)
        {
            m_slider.Minimum = minimum;
            m_slider.Maximum = maximum;
            m_slider.TickFrequency = step;
            m_slider.SmallChange = step;
            m_slider.LargeChange = step;
            m_slider.ValueChanged += (sender, e) => m_text.Text = string.Format(format, m_slider.Value);
            m_text.Text = string.Format(format, m_slider.Value);

            SetDock(m_text, Dock.Right);
            Children.Add(m_text);
            Children.Add(m_slider);
        }

        public double Value
        {
            get { return m_slider.Value; }
            set { m_slider.Value = value; }
        }
    }
}
