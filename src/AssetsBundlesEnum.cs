/*
 * Lists asset bundle kinds, numbered from zero in declaration order.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum AssetsBundlesEnum
    {
        backgrounds,
        music,
        sounds,
        sprites,
        languages,
        ui,
        stuff,
        controller_prompts
    }
}
