using System;
using System.Collections.Generic;
using System.Xml;

namespace Zalvazo.Devices
{
    /// <summary>
    /// Which feature each mouse button holds, keyed by button id.
    /// </summary>
    public class FeatureMapping : Dictionary<byte, FeatureMapping.Id>
    {
        private const string XML_TAG = "FeatureMapping";
        private const string XML_BUTTON = "Button";

        public enum Id : byte
        {
            UnSelected,
            PrecisionAim,
            DPICycle,
            DPIUp,
            DPIDown
        }

        public string XmlTag()
        {
            return XML_TAG;
        }

        /// <summary>
        /// False when no button holds the feature.
        /// </summary>
        public bool GetFeatureAssignment(Id featureId, out byte buttonId)
        {
            foreach (KeyValuePair<byte, Id> assignment in this)
            {
                if (assignment.Value == featureId)
                {
                    buttonId = assignment.Key;
                    return true;
                }
            }
            buttonId = 0;
            return false;
        }

        /// <summary>
        /// Adds the map's element to the parent; true once it is there.
        /// </summary>
        public bool Serialize(XmlDocument xmlDoc, XmlNode parent)
        {
            XmlElement map = xmlDoc.CreateElement(XML_TAG);
            foreach (KeyValuePair<byte, Id> assignment in this)
            {
                XmlElement button = xmlDoc.CreateElement(XML_BUTTON);
                button.SetAttribute("Id", assignment.Key.ToString());
                button.SetAttribute("Feature", assignment.Value.ToString());
                map.AppendChild(button);
            }
            parent.AppendChild(map);
            return true;
        }

        /// <summary>
        /// Replaces the map with the one stored in the element; false, and the map unchanged,
        /// when there is no element.
        /// </summary>
        public bool Deserialize(XmlNode map)
        {
            if (map == null)
            {
                return false;
            }

            Clear();
            foreach (XmlElement button in map.SelectNodes(XML_BUTTON))
            {
                this[byte.Parse(button.GetAttribute("Id"))] =
                    (Id)Enum.Parse(typeof(Id), button.GetAttribute("Feature"));
            }
            return true;
        }

        /// <summary>
        /// The map as one block of button id and feature id pairs.
        /// </summary>
        public List<byte[]> Serialize()
        {
            List<byte> block = new List<byte>();
            foreach (KeyValuePair<byte, Id> assignment in this)
            {
                block.Add(assignment.Key);
                block.Add((byte)assignment.Value);
            }
            return new List<byte[]> { block.ToArray() };
        }
    }
}
