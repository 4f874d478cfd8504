/*
 * Names two tutorials after NONE, which is value 0 and so the default.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum TutorialEnum
    {
        NONE,
        BASICS,
        BONUSES
    }
}
