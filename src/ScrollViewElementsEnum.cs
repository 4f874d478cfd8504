/*
 * Names four parts of a scroll view, with content first at value 0.
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    public enum ScrollViewElementsEnum
    {
        content,
        scrollrect,
        horizontalScrollbar,
        verticalScrollbar
    }
}
