/*
 * Names eight music values, MUSIC_001 at 0 through MUSIC_008 at 7.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum MusicEnum
    {
        MUSIC_001,
        MUSIC_002,
        MUSIC_003,
        MUSIC_004,
        MUSIC_005,
        MUSIC_006,
        MUSIC_007,
        MUSIC_008
    }
}
