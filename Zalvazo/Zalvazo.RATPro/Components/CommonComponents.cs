/*
 * Builds the editors for settings kept on the mouse itself, one namespace per sensor. Each picks a
 * slider range or a choice list for CommonComponent and a localized description. CommonComponent
 * reads and writes the device's feature report, in hundredths for doubles and as the enum's number
 * otherwise. SurfaceDetection also reads a second report when its device is set and adds the
 * measured quality to its description.
 */
using Pr0fileEditorForms;
using Zalvazo.Devices;

namespace Zalvazo.RATPro.Components.ADNS9800
{
    public class LiftHeight : CommonComponent<double>
    {
        /// <summary>
        /// Snaps from 0.3 to 3.0 mm in steps of 0.3; at hundredths, 0.9 mm reaches the mouse as 90,
        /// bytes 90 and 0 after the report id.
        /// </summary>
        public LiftHeight()
            : base(new SliderEditor(0.3, 3.0, 0.3, "{0:N1} mm"))
        {
        }

        protected override string Description
        {
            get { return string.Format(Localize.LiftOffHeightDescription, 0.3, 3.0, Default); }
        }
    }
}

namespace Zalvazo.RATPro.Components.PMW3310
{
    public class Rotax : CommonComponent<double>
    {
        /// <summary>
        /// A value of -5° is stored as -500, bytes 0x0C and 0xFE after the report id, and the
        /// signed cast reads it back as -5.
        /// </summary>
        public Rotax()
            : base(new SliderEditor(-30, 30, 1, "{0}°"))
        {
        }

        protected override string Description
        {
            get { return Localize.Rotax_Description; }
        }
    }

    public class LiftHeight : CommonComponent<double>
    {
        public LiftHeight()
            : base(new SliderEditor(0, 1.0, 0.1, "{0:N1} mm"))
        {
        }

        /// <summary>
        /// Its value is what Reset puts back in the editor.
        /// </summary>
        public new Zalvazo.Devices.Sensors.PMW3310.LiftDetection Default { get; set; }

        protected override string Description
        {
            get { return Localize.LiftHeight_PMW3310_Description; }
        }

        /// <summary>
        /// Reads the value out of the LiftDetection setting, so Default must be assigned before
        /// Reset is called.
        /// </summary>
        public override void Reset()
        {
            Value = Default.Value;
        }
    }
}

namespace Zalvazo.RATPro.Components.PMW3360
{
    using Distance = Zalvazo.Devices.Sensors.PMW3360.LiftHeight.Distance;

    public class LiftHeight : CommonComponent<Distance>
    {
        /// <summary>
        /// The label drops the enum's leading underscore, so _2mm is shown as 2mm.
        /// </summary>
        public LiftHeight()
            : base(new ChoiceEditor<Distance>(distance => distance.ToString().TrimStart('_')))
        {
        }

        protected override string Description
        {
            get { return string.Format(Localize.LiftOffHeightDescription, "2mm", "3mm", Default.ToString().TrimStart('_')); }
        }
    }
}

namespace Zalvazo.RATPro.Components.PLN2037
{
    using Modes = Zalvazo.Devices.Sensors.PLN2037.SurfaceDistance.Modes;

    public class Rotax : CommonComponent<double>
    {
        public Rotax()
            : base(new SliderEditor(-90, 90, 1, "{0}°"))
        {
        }

        protected override string Description
        {
            get { return Localize.Rotax_Description; }
        }
    }

    public class LiftHeight : CommonComponent<double>
    {
        /// <summary>
        /// Steps of 0.01 match the hundredths stored on the mouse, so 0.55 mm goes as 55 without
        /// rounding away a step.
        /// </summary>
        public LiftHeight()
            : base(new SliderEditor(0.2, 1.0, 0.01, "{0:N2} mm"))
        {
        }

        protected override string Description
        {
            get { return string.Format(Localize.LiftOffHeightDescription, 0.2, 1.0, Default); }
        }
    }

    /// <summary>
    /// The surface detection mode, and the surface quality the mouse measured.
    /// </summary>
    public class SurfaceDetection : CommonComponent<Modes>
    {
        private string m_quality = string.Empty;

        public SurfaceDetection()
            : base(new ChoiceEditor<Modes>(mode => mode == Modes.Off ? Localize.Off : Localize.On))
        {
        }

        /// <summary>
        /// The report id of the surface quality on the mouse.
        /// </summary>
        public byte FeatureIdSurfaceQuality { get; set; }

        public override ProfileDevice Device
        {
            set
            {
                // The base setter loads the mode from FeatureId first; the quality report is read
                // afterwards from the same device.
                base.Device = value;
                byte[] quality = value.GetFeature(FeatureIdSurfaceQuality);
                // Uses the byte after the report id: a report of {id, 42} gives a space, the
                // localized word, a colon and 42; with no report the description has no quality at
                // all.
                m_quality = quality == null ? string.Empty : " " + Localize.Value + ": " + quality[1];
                // Refreshes the description text now, because it includes the quality just read.
                ApplyLocalizationStrings();
            }
        }

        protected override string Description
        {
            get { return Localize.SurfaceCalibration_Description + m_quality; }
        }
    }
}
