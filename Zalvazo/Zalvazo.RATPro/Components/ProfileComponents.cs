/*
 * Builds the editors for settings kept in a profile. Each picks a choice list and its labels for
 * ProfileComponent and a localized description; saving copies the chosen value into the profile's
 * Setting object and writes nothing to the mouse.
 */
using Pr0fileEditorForms;
using Zalvazo.Devices.Sensors;

namespace Zalvazo.RATPro.Components
{
    public class PollRate : ProfileComponent<Zalvazo.Devices.Sensors.PollRate.Hz>
    {
        /// <summary>
        /// Labels come from the enum's number, so _500 is shown as 500 Hz.
        /// </summary>
        public PollRate()
            : base(new ChoiceEditor<Zalvazo.Devices.Sensors.PollRate.Hz>(hz => (int)hz + " Hz"))
        {
        }

        protected override string Description
        {
            get { return Localize.PollRateDescription; }
        }
    }

    public class AngleSnap : ProfileComponent<bool>
    {
        /// <summary>
        /// bool is not an enum, so the two choices are listed here rather than read by the enum
        /// constructor.
        /// </summary>
        public AngleSnap()
            : base(new ChoiceEditor<bool>(new[] { false, true }, on => on ? Localize.On : Localize.Off))
        {
        }

        protected override string Description
        {
            get { return Localize.AngleSnapDescription; }
        }
    }

    public class Power : ProfileComponent<PowerConsumption.PowerLevel>
    {
        /// <summary>
        /// Shows the enum names as they are, LOW, MEDIUM and HIGH, without localization.
        /// </summary>
        public Power()
            : base(new ChoiceEditor<PowerConsumption.PowerLevel>(level => level.ToString()))
        {
        }

        protected override string Description
        {
            get { return Localize.PowerConsumptionDescription; }
        }
    }

    public class SensorDamping : ProfileComponent<Zalvazo.Devices.Sensors.SensorDamping.DampingLevel>
    {
        public SensorDamping()
            : base(new ChoiceEditor<Zalvazo.Devices.Sensors.SensorDamping.DampingLevel>(level => level.ToString()))
        {
        }

        /// <summary>
        /// The report id of the damping level on the mouse.
        /// </summary>
        public byte FeatureId { get; set; }

        protected override string Description
        {
            get { return Localize.SensorDampingDescription; }
        }
    }
}
