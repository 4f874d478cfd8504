/*
 * Names sixteen values: eight regular ones first, then eight boss ones, so Mouche_Boss_001 is 8
 * and Mouche_Boss_008 is 15.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum MouchesEnum
    {
        Mouche_001,
        Mouche_002,
        Mouche_003,
        Mouche_004,
        Mouche_005,
        Mouche_006,
        Mouche_007,
        Mouche_008,
        Mouche_Boss_001,
        Mouche_Boss_002,
        Mouche_Boss_003,
        Mouche_Boss_004,
        Mouche_Boss_005,
        Mouche_Boss_006,
        Mouche_Boss_007,
        Mouche_Boss_008
    }
}
