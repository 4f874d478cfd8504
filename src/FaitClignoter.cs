using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Permet de faire clignoter toggler la l'activation d'une cible apres n updates
    /// </summary>
    public class FaitClignoter : MonoBehaviour
    {
        public GameObject doitClignoter;

        int counter = 0;

        // Update is called once per frame
        void Update()
        {
            // The counter counts 0 to 6 and then toggles, so the state flips once every 7 Update
            // calls.
            if (counter == 6)
            {
                doitClignoter.SetActive(!doitClignoter.activeSelf);
                counter = 0;
            }
            else
            {
                counter++;
            }
        }
    }
}
