namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// The weapon in the frog's hands: its type and the delay in seconds between two shots.
    /// </summary>
    public class Arme
    {
        public ArmeEnum TypeArme;
        public float Cadence;

        public Arme()
        {
        }
    }
}
