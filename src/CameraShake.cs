using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class CameraShake : Singleton<CameraShake>
    {
        public Transform camTransform;       // Transform of the camera to shake. Grabs the gameObject's transform

        internal float shakeAmount = 0.1f;    // Amplitude of the shake. A larger value shakes the camera harder.
        internal float shakeDuration;		// How long the shake lasts. A larger value results in a longer shake.
        public float decreaseFactor = 1.0f;	// How quickly the shake effect ends. A larger value equals faster ending

        private const float SHAKE_DURATION = 1f;
        private const float SHAKE_AMOUNT = 0.05f;
        private const float SHAKE_MEDIUM_AMOUNT = 0.1f;
        private const float SHAKE_HARD_AMOUNT = 0.15f;
        private const float SHAKE_HARDER_AMOUNT = 0.3f;

        private bool isShaking;
        private Vector3 originalPos;    // The camera's original position

        private static readonly object syncLock = new object();

        /// <summary>
        /// The following code make the Singleton usable with the MonoBehaviour Functions (as Start, Awake, etc.)
        /// </summary>
        protected CameraShake() {
            //needed if our class needs monobehaviour methodes
        }

        void Awake()
        {
            lock (syncLock) // Initialisation protected from multi thread
            {
                if (camTransform == null)
                {
                    camTransform = gameObject.GetComponent(typeof(Transform)) as Transform;
                }
                // Captured whether camTransform was assigned or found here.
                originalPos = camTransform.localPosition;
            } // lock (syncLock) { // Initialisation protected from multi thread
        }

        void Update()
        {
            lock (syncLock) // protection from multi thread
            {
                // While the game is paused the else branch runs, so a pause ends any shake at once
                // instead of suspending it.
                if (shakeDuration > 0 && !Deroulement.Instance.jeuEnPause)
                {
                    // Offsets from the stored position rather than the current one, so shakes
                    // never drift the camera.
                    camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

                    // With decreaseFactor at 1 the one-second duration lasts about one second of
                    // scaled time.
                    shakeDuration -= Time.deltaTime * decreaseFactor;
                }
                else
                {
                    shakeDuration = 0f;
                    camTransform.localPosition = originalPos;
                    isShaking = false;
                    // The component disables itself when idle; each Shake method turns it back on.
                    this.enabled = false;
                }
            } // lock (syncLock) { // protection from multi thread
        }

        internal void Shake()
        {
            lock (syncLock) // protection from multi thread
            {
                // A weaker request never cuts short a stronger shake in progress; an equal or
                // stronger one restarts the full duration.
                if (isShaking && shakeAmount > SHAKE_AMOUNT) {
                    return;
                }

                shakeAmount = SHAKE_AMOUNT;
                shakeDuration = SHAKE_DURATION;
                isShaking = true;
                this.enabled = true;
            } // lock (syncLock) { // protection from multi thread
        }

        internal void ShakeMedium()
        {
            lock (syncLock) // protection from multi thread
            {
                // Same rule: returns only while a shake stronger than medium is running.
                if (isShaking && shakeAmount > SHAKE_MEDIUM_AMOUNT) {
                    return;
                }

                shakeAmount = SHAKE_MEDIUM_AMOUNT;
                shakeDuration = SHAKE_DURATION;
                isShaking = true;
                this.enabled = true;
            } // lock (syncLock) { // protection from multi thread
        }

        internal void ShakeHard()
        {
            lock (syncLock) // protection from multi thread
            {
                // Same rule: returns only while a shake stronger than hard is running.
                if (isShaking && shakeAmount > SHAKE_HARD_AMOUNT) {
                    return;
                }

                shakeAmount = SHAKE_HARD_AMOUNT;
                shakeDuration = SHAKE_DURATION;
                isShaking = true;
                this.enabled = true;
            } // lock (syncLock) { // protection from multi thread
        }

        internal void ShakeHarder()
        {
            lock (syncLock) // protection from multi thread
            {
                // No amount exceeds the hardest, so this request always restarts the shake.
                if (isShaking && shakeAmount > SHAKE_HARDER_AMOUNT) {
                    return;
                }

                shakeAmount = SHAKE_HARDER_AMOUNT;
                shakeDuration = SHAKE_DURATION;
                isShaking = true;
                this.enabled = true;
            } // lock (syncLock) { // protection from multi thread
       }
    }
}
