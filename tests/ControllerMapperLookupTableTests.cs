/*
 * Tests for the controller lookup table: a known GUID gives its pad type, an unknown one falls
 * back to the Xbox 360 pad, elements give icon asset names, and elements without an icon give an
 * empty string.
 */
using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    // Job 20: the controller lookup table.
    public class ControllerMapperLookupTableTests
    {
        [Fact]
        public void GivesPadTypeAndIconNames()
        {
            Assert.Equal(ControllerMapperTypesAndJoysticksEnum.DualShock_3_Controller, ControllerMapperLookupTable.GetJoystickFromGuid("71dfe6c8-9e81-428f-a58e-c7e664b7fbed"));
            // An unrecognised GUID string does not throw; the lookup returns the Xbox 360
            // controller as its default.
            Assert.Equal(ControllerMapperTypesAndJoysticksEnum.Xbox_360_Controller, ControllerMapperLookupTable.GetJoystickFromGuid("not-a-known-guid"));
            Assert.Equal("Switch_Plus", ControllerMapperLookupTable.GetAssetNameFromJoystickButtonIdentifier(ControllerMapperTypesAndJoysticksEnum.Switch_Pro_Controller, ControllerMapperJoystickElementsIdentifiersEnum.center2));
            Assert.Equal("Keyboard_White_Esc", ControllerMapperLookupTable.GetAssetNameFromKeyboardOrMouseButtonIdentifier(ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.ESCAPE));
        }

        [Fact]
        public void ElementWithoutIconGivesEmptyName()
        {
            // An empty string, not null, marks an element that has no icon for that pad or for
            // keyboard and mouse.
            Assert.Equal(string.Empty, ControllerMapperLookupTable.GetAssetNameFromJoystickButtonIdentifier(ControllerMapperTypesAndJoysticksEnum.Xbox_360_Controller, ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_3));
            Assert.Equal(string.Empty, ControllerMapperLookupTable.GetAssetNameFromKeyboardOrMouseButtonIdentifier(ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_4));
        }
    }
}
