/*
 * Tests the shared program interface against the one simulated mouse: connecting a mouse,
 * switching and calibrating strafe with its axis input, and a factory reset of the buttons.
 * Connect sets the sensor on the mouse before creating the ProfileDevice, because the device's
 * Sensor reads it from there. Every test removes the handlers it adds, since the interface
 * outlives each test.
 */
using System.Collections.Generic;
using RATProX;
using Stubs;
using Xunit;
using Zalvazo.Devices;
using Zalvazo.RATPro;

namespace Tests
{
    public class DeviceTests
    {
        private static readonly RatProXInterface s_rat = RatProXInterface.Instance;

        private static void Connect(RatProInterface.SupportedSensors sensor)
        {
            SimulatedMouse.Plugged.Sensor = (byte)sensor;
            // Each new ProfileDevice subscribes to the same mouse's Input in its constructor, so
            // older devices still listen after a reconnect.
            s_rat.ProfileDevice = new ProfileDevice();
        }

        [Fact]
        public void ConnectingTheMouseRaisesProfileDeviceUpdatedWithItsSensor()
        {
            RatProInterface.SupportedSensors seen = default(RatProInterface.SupportedSensors);
            // Reads Sensor inside the event, which checks it is already right when
            // ProfileDeviceUpdated is raised.
            System.EventHandler updated = (sender, e) => seen = s_rat.Sensor;
            s_rat.ProfileDeviceUpdated += updated;

            Connect(RatProInterface.SupportedSensors.PMW3360);
            s_rat.ProfileDeviceUpdated -= updated;

            Assert.Equal(RatProInterface.SupportedSensors.PMW3360, seen);
        }

        [Fact]
        public void StrafeIsSwitchedAndCalibratedOnTheMouseAndItsAxisReachesJoystickValueChanged()
        {
            Connect(RatProInterface.SupportedSensors.ADNS9800);
            // Connecting twice leaves two devices on the mouse's input; the single value asserted
            // below shows the axis still reaches JoystickValueChanged once.
            Connect(RatProInterface.SupportedSensors.ADNS9800);
            List<HidControlEventArgs> values = new List<HidControlEventArgs>();
            System.EventHandler<HidControlEventArgs> changed = (sender, e) => values.Add(e);
            s_rat.JoystickValueChanged += changed;

            s_rat.IsStrafeEnabled = true;
            Assert.True(s_rat.IsStrafeEnabled);
            s_rat.IsStrafeEnabled = false;
            Assert.False(s_rat.IsStrafeEnabled);
            s_rat.CalibrateStrafe();
            SimulatedMouse.Plugged.TiltStrafeAxis(200);
            s_rat.JoystickValueChanged -= changed;

            // At least one of the strafe calls above has written a report under id 0xE1 to the
            // mouse.
            Assert.NotNull(s_rat.ProfileDevice.GetFeature(0xE1));
            HidControlEventArgs value = Assert.Single(values);
            Assert.Equal(0x10035u, value.Id);
            // The value arrives unchanged, 200 as tilted, with the strafe axis usage as its id.
            Assert.Equal(200, value.Value);
        }

        [Fact]
        public void ResetToFactoryDefaultsWritesTheDefaultButtonsToTheMouse()
        {
            Connect(RatProInterface.SupportedSensors.PMW3310);
            SensorProfileSettings settings = (SensorProfileSettings)s_rat.GetSensorSettings(RatProInterface.SupportedSensors.PMW3310);
            // Moves the precision aim function to another button and writes it to the mouse, so
            // the reset has something to undo.
            settings.PrecisionAimButtonId = Controller.ButtonId.DpiCycleButton;
            foreach (byte[] block in settings.ToFeatureBlock())
            {
                s_rat.ProfileDevice.SetFeature(block);
            }

            s_rat.ResetToFactoryDefaults();

            Assert.Equal(Controller.ButtonId.PrecisionAimButton, settings.PrecisionAimButtonId);
            // The report read back has report id 0x01 first and carries the DPICycle and
            // PrecisionAim feature ids.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x01, 1, (byte)FeatureMapping.Id.DPICycle, 2, (byte)FeatureMapping.Id.PrecisionAim },
                s_rat.ProfileDevice.GetFeature(0x01));
        }
    }
}
