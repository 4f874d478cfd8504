/*
 * Names three values; NONE is first, so a default-initialized field reads NONE.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum BombesEnum
    {
        NONE,
        EXPLOSIVE,
        PACKANTE
    }
}
