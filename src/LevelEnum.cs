/*
 * Names eight levels, Level01 holding value 0 and Level08 value 7.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum LevelEnum
    {
        Level01,
        Level02,
        Level03,
        Level04,
        Level05,
        Level06,
        Level07,
        Level08
    }
}
