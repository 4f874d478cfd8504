/*
 * Names two languages by lowercase two-letter codes, en being 0.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum LanguagesEnum
    {
        en,
        fr
    }
}
