using System.Collections.Generic;
using System.Linq;
using Pr0fileEditorForms;
using Zalvazo.Devices;
using Zalvazo.RATPro.Components;

namespace RATProX
{
    /// <summary>
    /// Picks the mouse button that holds a feature.
    /// </summary>
    public class ButtonComboBox : ChoiceEditor<Controller.ButtonId>
    {
        public ButtonComboBox()
            : base(Label)
        {
        }

        public Controller.ButtonId ButtonId
        {
            get { return Value; }
            set { Value = value; }
        }

        /// <summary>
        /// Shows the button that holds the feature in the map.
        /// </summary>
        internal void Show(FeatureMapping map, FeatureMapping.Id feature)
        {
            byte buttonId;
            ButtonId = map.GetFeatureAssignment(feature, out buttonId) ? (Controller.ButtonId)buttonId : Controller.ButtonId.UnSelected;
        }

        /// <summary>
        /// Gives the feature to the chosen button only: a button that held it before is cleared.
        /// </summary>
        internal void Save(FeatureMapping map, FeatureMapping.Id feature)
        {
            foreach (byte buttonId in map.Where(assignment => assignment.Value == feature).Select(assignment => assignment.Key).ToList())
            {
                map[buttonId] = FeatureMapping.Id.UnSelected;
            }

            if (ButtonId != Controller.ButtonId.UnSelected)
            {
                map[(byte)ButtonId] = feature;
            }
        }

        private static string Label(Controller.ButtonId buttonId)
        {
            switch (buttonId)
            {
                case Controller.ButtonId.DpiCycleButton:
                    return Localize.DpiButton;
                case Controller.ButtonId.PrecisionAimButton:
                    return Localize.PrecisionAimButton;
                default:
                    return Localize.NotAssigned;
            }
        }
    }
}
