using System.Collections.Generic;
using Zalvazo.Devices;
using Zalvazo.RATPro;

namespace RATProX
{
    /// <summary>
    /// The settings of one sensor, and the components that edit them.
    /// </summary>
    public abstract class SensorSettingsBase : SensorProfileSettings
    {
        private readonly List<IProfileSetting> m_profileSettings = new List<IProfileSetting>();
        private readonly List<ICommonSetting> m_commonSettings = new List<ICommonSetting>();

        protected SensorSettingsBase(Controller.ButtonId buttonId)
        {
        }

        /// <summary>
        /// Resets the buttons, and each profile component's default into its setting.
        /// </summary>
        public override void ResetToDefaults()
        {
            base.ResetToDefaults();
            foreach (IProfileSetting setting in m_profileSettings)
            {
                setting.Reset();
                setting.SaveToSettings();
            }
        }

        /// <summary>
        /// Writes each common component's default to the device.
        /// </summary>
        public void ResetGlobalSettings(HidDevice device)
        {
            foreach (ICommonSetting setting in m_commonSettings)
            {
                setting.Device = (ProfileDevice)device;
                setting.Reset();
                setting.Apply();
            }
        }

        public void SaveProfileSettings()
        {
            foreach (IProfileSetting setting in m_profileSettings)
            {
                setting.SaveToSettings();
            }
        }

        public void AddProfileSetting(IProfileSetting setting)
        {
            m_profileSettings.Add(setting);
        }

        public void AddCommonSetting(ICommonSetting setting)
        {
            m_commonSettings.Add(setting);
        }
    }
}
