/*
 * Holds a projectile's damage (Force) and whether it survives hits (Traverse).
 */
using UnityEngine;
namespace FenviTor.ArmedFlyingRobotFrog
{
    public class Munition : MonoBehaviour
    {
        public int Force;
        public bool Traverse;
    }
}
