using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// A sprite that moves inside world limits computed from the screen's safe area, and that the
    /// frog can eat.
    /// </summary>
    public interface ISpriteMoveLimited
    {
        float minX { get; set; }
        float maxX { get; set; }
        float minY { get; set; }
        float maxY { get; set; }
        bool isEaten { get; set; }

        void SetScreenBounds(GameObject uiBarPanel = null, GameObject bonusBarPanel = null, GameObject glidyFrog = null, bool isDegagezLesMouchesStage = false);
    }
}
