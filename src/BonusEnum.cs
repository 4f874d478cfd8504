/*
 * Names four values, numbered from 0 in declaration order.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum BonusEnum
    {
        Bonus_001,
        Bonus_002,
        Bonus_003,
        Bonus_004
    }
}
