/*
 * Keeps a LineRenderer beam on its object. Start reads the line's first two points and their
 * length, then Update redraws the beam each frame from the object's position to 5 world units
 * straight above it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class LaserMunition : MonoBehaviour
    {
        private Vector3 beginPos;
        
        private Vector3 endPos;

        private float taille;

        private LineRenderer line;

        void Start()
        {
            // Needs a LineRenderer on this object with at least two positions.
            line = gameObject.GetComponent<LineRenderer>();

            beginPos = line.GetPosition(0);

            endPos = line.GetPosition(1);

            taille = Vector2.Distance(beginPos, endPos);
        }

        void Update()
        {
            Vector3 newBeginPos = this.transform.position;

            Vector3 newEndPos = this.transform.position + new Vector3(0f, 5f, 0f);

            line.SetPosition(0, newBeginPos);

            line.SetPosition(1, newEndPos);
        }
        
    }
}
