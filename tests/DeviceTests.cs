using System.Xml;
using Stubs;
using Xunit;
using Zalvazo.Devices;
using Zalvazo.RATPro;

namespace Tests
{
    public class DeviceTests
    {
        [Fact]
        public void ConnectingTheMouseRaisesProfileDeviceUpdatedWithItsSensor()
        {
            SimulatedMouse.Plugged.Sensor = (byte)RatProInterface.SupportedSensors.PMW3360;
            RatProInterface rat = new RatProInterface();
            RatProInterface.SupportedSensors seen = default(RatProInterface.SupportedSensors);
            rat.ProfileDeviceUpdated += (sender, e) => seen = rat.Sensor;

            rat.ProfileDevice = new ProfileDevice();

            Assert.Equal(RatProInterface.SupportedSensors.PMW3360, seen);
        }

        [Fact]
        public void FeatureMappingRoundTripsThroughXml()
        {
            FeatureMapping map = new FeatureMapping { { 1, FeatureMapping.Id.DPIUp }, { 2, FeatureMapping.Id.PrecisionAim } };
            XmlDocument doc = new XmlDocument();
            XmlElement profile = doc.CreateElement("Profile");
            map.Serialize(doc, profile);

            FeatureMapping read = new FeatureMapping { { 3, FeatureMapping.Id.DPIDown } };
            Assert.True(read.Deserialize(profile[read.XmlTag()]));
            Assert.Equal(map, read);

            Assert.False(read.Deserialize(doc.CreateElement("Profile")[read.XmlTag()]));
            Assert.Equal(map, read);
        }
    }
}
