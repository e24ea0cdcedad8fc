/*
 * Tests sensor settings. Each sensor id maps to its own settings type. Giving a feature to another
 * button moves it off its old button and sets the encoded block. XML serialization round-trips the
 * feature map and tolerates missing entries.
 */
using System;
using System.Xml;
using RATProX;
using Xunit;
using Zalvazo.RATPro;

namespace Tests
{
    public class SensorSettingsTests
    {
        [Theory]
        [InlineData("ADNS9800", typeof(RATProX.ADNS9800.SensorSettings))]
        [InlineData("PMW3310", typeof(RATProX.PMW3310.SensorSettings))]
        [InlineData("PMW3360", typeof(RATProX.PMW3360.SensorSettings))]
        [InlineData("PLN2037", typeof(RATProX.PLN2037.SensorSettings))]
        [InlineData("PLN2038", typeof(RATProX.PLN2038.SensorSettings))]
        public void EachSensorIdGivesThatSensorsSettings(string id, Type settings)
        {
            // Enum.Parse needs each InlineData id to match a SupportedSensors member name exactly,
            // or the test throws.
            RatProInterface.SupportedSensors sensor = (RatProInterface.SupportedSensors)Enum.Parse(typeof(RatProInterface.SupportedSensors), id);

            ISensorSettings found = RatProXInterface.Instance.GetSensorSettings(sensor);

            Assert.IsType(settings, found);
            Assert.Equal(sensor, found.SensorId);
        }

        [Fact]
        public void AButtonGivenAFeatureLeavesTheFeatureItHeldAndBlocksGetTheirHeader()
        {
            RATProX.ADNS9800.SensorSettings settings = new RATProX.ADNS9800.SensorSettings();

            settings.PrecisionAimButtonId = Controller.ButtonId.DpiCycleButton;

            Assert.Equal(Controller.ButtonId.UnSelected, settings.DpiCycleButtonId);
            Assert.Equal(Controller.ButtonId.DpiCycleButton, settings.PrecisionAimButtonId);
            // Assert.Single requires exactly one block, and the whole byte array is compared, so
            // any change to the header or payload layout fails here.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x01, 1, 1, 2, 0 }, Assert.Single(settings.ToFeatureBlock()));
        }

        [Fact]
        public void DeserializeRestoresTheButtonsAndGivesMissingButtonsBackUnselected()
        {
            RATProX.PMW3360.SensorSettings saved = new RATProX.PMW3360.SensorSettings();
            saved.DpiUpButtonId = Controller.ButtonId.DpiCycleButton;
            XmlDocument doc = new XmlDocument();
            XmlElement profile = doc.CreateElement("Profile");
            Assert.True(saved.Serialize(doc, profile));
            RATProX.PMW3360.SensorSettings loaded = new RATProX.PMW3360.SensorSettings();

            Assert.True(loaded.Deserialize(profile));
            Assert.Equal(saved.FeatureMap, loaded.FeatureMap);

            // Drops the first entry written under the settings element, which the assertions show
            // is the DPI-up button. A reload then gives that button back as UnSelected while
            // precision aim keeps its value.
            profile.FirstChild.RemoveChild(profile.FirstChild.FirstChild);
            Assert.True(loaded.Deserialize(profile));
            Assert.Equal(Controller.ButtonId.UnSelected, loaded.DpiUpButtonId);
            Assert.Equal(Controller.ButtonId.PrecisionAimButton, loaded.PrecisionAimButtonId);

            // A profile with no settings element makes Deserialize return false and leaves the
            // buttons already loaded unchanged.
            Assert.False(loaded.Deserialize(doc.CreateElement("Profile")));
            Assert.Equal(Controller.ButtonId.PrecisionAimButton, loaded.PrecisionAimButtonId);
        }
    }
}
