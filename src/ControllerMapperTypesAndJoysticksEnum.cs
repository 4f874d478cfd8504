/*
 * Names eight controller models; a model used over USB and over Bluetooth has a separate value for
 * each.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum ControllerMapperTypesAndJoysticksEnum
    {
        Xbox_360_Controller,
        Xbox_One_Controller_USB,
        Xbox_One_Controller_Bluetooth,
        DualShock_3_Controller,
        DualShock_4_Controller_USB,
        Super_Famicom_30_Pro_Bluetooth,
        Super_Famicom_30_Pro_Plus_Bluetooth,
        Switch_Pro_Controller
    }
}
