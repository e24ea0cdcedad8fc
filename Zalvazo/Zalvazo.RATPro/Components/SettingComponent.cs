using System;
using System.Windows;
using System.Windows.Controls;
using Zalvazo.Devices;
using Zalvazo.Devices.Sensors;

namespace Zalvazo.RATPro.Components
{
    /// <summary>
    /// A description above an editor of one setting.
    /// </summary>
    public abstract class SettingComponent<T> : UserControl
    {
        private readonly TextBlock m_description = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly IValueEditor<T> m_editor;
        private Setting<T> m_setting;

        protected SettingComponent(IValueEditor<T> editor)
        {
            m_editor = editor;
            StackPanel panel = new StackPanel();
            panel.Children.Add(m_description);
            panel.Children.Add((UIElement)editor);
            Content = panel;
        }

        /// <summary>
        /// What Reset puts back in the editor.
        /// </summary>
        public T Default { get; set; }

        /// <summary>
        /// The setting this component edits; setting it fills the editor.
        /// </summary>
        public Setting<T> SettingReference
        {
            get
            {
                return m_setting;
            }

            set
            {
                m_setting = value;
                Value = value.Value;
            }
        }

        /// <summary>
        /// The value in the editor.
        /// </summary>
        protected T Value
        {
            get { return m_editor.Value; }
            set { m_editor.Value = value; }
        }

        protected abstract string Description { get; }

        public virtual void Reset()
        {
            Value = Default;
        }

        public virtual void ApplyLocalizationStrings()
        {
            m_description.Text = Description;
        }
    }

    /// <summary>
    /// Edits a setting of the profile.
    /// </summary>
    public abstract class ProfileComponent<T> : SettingComponent<T>, IProfileSetting
    {
        protected ProfileComponent(IValueEditor<T> editor)
            : base(editor)
        {
        }

        public void SaveToSettings()
        {
            SettingReference.Value = Value;
        }
    }

    /// <summary>
    /// Edits a setting kept on the mouse. Its feature report holds the value, in hundredths or
    /// as the enum's number, as a 16-bit little-endian integer after the report id.
    /// </summary>
    public abstract class CommonComponent<T> : SettingComponent<T>, ICommonSetting
    {
        private static readonly double s_scale = typeof(T).IsEnum ? 1 : 100;
        private ProfileDevice m_device;

        protected CommonComponent(IValueEditor<T> editor)
            : base(editor)
        {
        }

        /// <summary>
        /// The report id of the setting on the mouse.
        /// </summary>
        public byte FeatureId { get; set; }

        /// <summary>
        /// Setting it loads the editor from the device, when the device holds the setting.
        /// </summary>
        public virtual ProfileDevice Device
        {
            set
            {
                m_device = value;
                byte[] report = value.GetFeature(FeatureId);
                if (report != null)
                {
                    double number = (short)(report[1] | report[2] << 8) / s_scale;
                    Value = typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), (int)number) : (T)(object)number;
                }
            }
        }

        public void Apply()
        {
            SettingReference.Value = Value;
            short number = (short)Math.Round(Convert.ToDouble(Value) * s_scale);
            m_device.SetFeature(new byte[] { FeatureId, (byte)number, (byte)(number >> 8) });
        }
    }
}
