/*
 * Base class for per-sensor profile settings, holding the map from button ids to features. Four
 * button properties read and write that map through private helpers; assigning a feature first
 * clears it from every button that holds it. The constructor and Deserialize both fill in an
 * UnSelected entry for each button id missing from the map, so every real button has a key.
 * ToFeatureBlock turns the map's serialized blocks into feature reports by putting three fixed
 * header bytes in front. Derived classes can override the reset, XML and feature-block methods.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Zalvazo.Devices;
using Zalvazo.Devices.Sensors;

namespace RATProX
{
	/// <summary>
	/// Contains settings used by all sensors that are layout independent.
	/// </summary>
	public abstract class SensorProfileSettings
	{
		///<summary>
		///The number of hardware dpi modes.
		///</summary>
		public const int DPI_MODES = 3;

		/// <summary>
		/// Each of these four properties reads through GetFeatureAssignment, which yields
		/// UnSelected when no button holds the feature.
		/// </summary>
		public Controller.ButtonId PrecisionAimButtonId
		{
			get { return GetFeatureAssignment(FeatureMapping.Id.PrecisionAim); }
			set { SetFeatureAssignment(value, FeatureMapping.Id.PrecisionAim); }
		}

		public Controller.ButtonId DpiCycleButtonId
		{
			get { return GetFeatureAssignment(FeatureMapping.Id.DPICycle); }
			set { SetFeatureAssignment(value, FeatureMapping.Id.DPICycle); }
		}

		public Controller.ButtonId DpiUpButtonId
		{
			get { return GetFeatureAssignment(FeatureMapping.Id.DPIUp); }
			set { SetFeatureAssignment(value, FeatureMapping.Id.DPIUp); }
		}

		public Controller.ButtonId DpiDownButtonId
		{
			get { return GetFeatureAssignment(FeatureMapping.Id.DPIDown); }
			set { SetFeatureAssignment(value, FeatureMapping.Id.DPIDown); }
		}

		public FeatureMapping FeatureMap { get; private set; }

		public SensorProfileSettings()
		{
			FeatureMap = new FeatureMapping();
			AddMissingFeatureMapData();
		}

		/// <summary>
		/// The target is emptied first, so it ends up holding exactly the source's entries, each
		/// added as its Clone().
		/// </summary>
		public void CopyDpiValues(DpiValues from, DpiValues to)
		{
			to.Clear();

			foreach( DpiValue dpiValue in from )
			{
				to.Add( dpiValue.Clone() );
			}
		}

		/// <summary>
		/// DPI cycle and precision aim go back to their own buttons and DPI up and down become
		/// unassigned; each setter also clears its feature from any other button.
		/// </summary>
		public virtual void ResetToDefaults()
		{
			DpiCycleButtonId = Controller.ButtonId.DpiCycleButton;
			DpiUpButtonId = Controller.ButtonId.UnSelected;
			DpiDownButtonId = Controller.ButtonId.UnSelected;
			PrecisionAimButtonId = Controller.ButtonId.PrecisionAimButton;
		}

		public virtual bool Serialize( XmlDocument xmlDoc, XmlNode parent )
		{
			return FeatureMap.Serialize(xmlDoc, parent);
		}

		public virtual bool Deserialize( XmlNode parent )
		{
			// The indexer picks the first child element named by XmlTag(), or null if there is
			// none.
			bool retVal = FeatureMap.Deserialize( parent[FeatureMap.XmlTag()] );

			// Runs after loading, so buttons missing from the XML still get UnSelected entries.
			AddMissingFeatureMapData();

			return retVal;
		}

		///<summary>
		///Converts the sensor settings to feature blocks.
		///</summary>
		///<returns>The list of feature blocks that represent the sensor settings.</returns>
		public virtual List<byte[]> ToFeatureBlock()
		{
			List<byte[]> retVal = new List<byte[]>();

			List<byte[]> blocks = FeatureMap.Serialize();

			foreach( byte[] block in blocks )
			{
				// Three header bytes, then the block; a 5-byte block becomes an 8-byte report that
				// starts 01 06 01.
				byte[] featureBlock = new byte[block.Length + 3];

				featureBlock[0] = 0x01;
				featureBlock[1] = 0x06;
				featureBlock[2] = 0x01;

				for( int i = 0; i < block.Length; ++i )
				{
					featureBlock[3 + i] = block[i];
				}

				retVal.Add( featureBlock );
			}

			return retVal;
		}

		private Controller.ButtonId GetFeatureAssignment(FeatureMapping.Id featureId)
		{
			Controller.ButtonId retVal = Controller.ButtonId.UnSelected;

			byte buttonId;

			// If the map holds no button for the feature, the UnSelected default is kept.
			if( FeatureMap.GetFeatureAssignment(featureId, out buttonId) )
			{
				retVal = (Controller.ButtonId)buttonId;
			}

			return retVal;
		}

		private void SetFeatureAssignment(Controller.ButtonId buttonId, FeatureMapping.Id featureId)
		{
			// New list to prevent collection was modified exception.
			List<byte> ids = new List<byte>();

			foreach( KeyValuePair<byte, FeatureMapping.Id> featureAssignment in FeatureMap )
			{
				if( featureAssignment.Value == featureId )
				{
					ids.Add( featureAssignment.Key );
				}
			}

			// Every button that held the feature is cleared; for example, if DPIUp sits on key 4
			// and is set to key 5, key 4 becomes UnSelected and key 5 becomes DPIUp.
			foreach( byte id in ids )
			{
				FeatureMap[id] = FeatureMapping.Id.UnSelected;
			}

			if( buttonId != Controller.ButtonId.UnSelected )
			{
				// This overwrites whatever feature that button held, so that feature is left with
				// no button.
				FeatureMap[(byte)buttonId] = featureId;
			}
		}

		private void AddMissingFeatureMapData()
		{
			// Each ButtonId except UnSelected that has no key yet is added as UnSelected; existing
			// entries are kept.
			foreach( Controller.ButtonId id in Enum.GetValues(typeof(Controller.ButtonId)) )
			{
				if( id != Controller.ButtonId.UnSelected &&
					!FeatureMap.ContainsKey((byte)id) )
				{
					FeatureMap.Add( (byte)id, FeatureMapping.Id.UnSelected );
				}
			}
		}
	}
}
