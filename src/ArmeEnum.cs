/*
 * Lists the weapon types that an Arme stores in its TypeArme field.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum ArmeEnum
    {
        Arme_001,
        Arme_002,
        Arme_003,
        Arme_004,
        Arme_005,
        Arme_006,
        Arme_BombPackante
    }
}
