/*
 * Plays the bomb blast when another component sets mustExplode, showing three explosion objects
 * along with a sound, a camera shake and a vibration. Start hides the sprite and loads the
 * explosion clip once the asset loader is ready. Update starts the Explode coroutine once per
 * request and stops it if mustExplode is cleared from outside, while Explode clears both flags
 * itself when it ends.
 */
using System.Collections;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class Explosion : MonoBehaviour
    {
        private static readonly object synclock = new object();

        internal bool mustExplode;
        internal bool isExploding;

        private SpriteRenderer sr;

        private const string BOMB_EXPLODING = "sfb-explosion2";

        private AudioSource audiosrc;

        public GameObject explosion1;
        public GameObject explosion2;
        public GameObject explosion3;

        IEnumerator Start()
        {
            // The lock stays entered across the yields below until Start finishes; Update runs on the
            // same main thread and Monitor is re-entrant, so it is not blocked.
            lock (synclock)
            {
                // Taken before the wait, since a bomb may set mustExplode meanwhile.
                sr = gameObject.GetComponent<SpriteRenderer>();

                // start is interrupted to wait for an event

                yield return new WaitUntil(() => { return Singleton<AssetsLoadingHelper>.Instance.isInitialized; });

                sr.enabled = false;
                AssetBundle sounds = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sounds);
                audiosrc = this.gameObject.AddComponent<AudioSource>();
                audiosrc.priority = 1;
                audiosrc.playOnAwake = false;
                audiosrc.loop = false;
                AssetBundleRequest bombExplodingRQ = sounds.LoadAssetAsync<AudioClip>(BOMB_EXPLODING);
                yield return new WaitUntil(() => bombExplodingRQ.isDone);
                audiosrc.clip = bombExplodingRQ.asset as AudioClip;
            }
        }

        private void Update()
        {
            lock (synclock)
            {

                // isExploding keeps a mustExplode that is still set from restarting the coroutine
                // every frame.
                if (mustExplode && !isExploding)
                {

                    StartCoroutine("Explode");
                    isExploding = true;
                }
                else if (!mustExplode && isExploding)
                {
                    // Reached when mustExplode is cleared from outside during a blast: the
                    // coroutine is stopped and the visuals are hidden at once.
                    StopCoroutine("Explode");
                    sr.enabled = false;
                    isExploding = false;
                    explosion1.SetActive(false);
                    explosion2.SetActive(false);
                    explosion3.SetActive(false);
                }

            }
        }

        IEnumerator Explode()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();

            isExploding = true;
            int counter = 0;

            Singleton<CameraShake>.Instance.ShakeHarder();
            Singleton<RobotFrog>.Instance.VibrateHard(1f);

            // audiosrc is created only after Start's wait for the loader, so a blast requested
            // before that plays without sound.
            if (audiosrc != null)
                audiosrc.Play();

            explosion1.SetActive(true);
            explosion2.SetActive(true);
            explosion3.SetActive(true);

            // Twelve passes of two end-of-frame waits keep the explosion up for about 24 frames of
            // unpaused play.
            while (counter < 12)
            {

                yield return new WaitUntil(() => { return !Singleton<Deroulement>.Instance.jeuEnPause; });
                yield return waitEndOfFrame;
                yield return waitEndOfFrame;
                counter++;
            }

            // Clearing both flags lets Update take neither branch afterwards, so the blast is not
            // repeated.
            mustExplode = false;
            isExploding = false;
            sr.enabled = false;
            explosion1.SetActive(false);
            explosion2.SetActive(false);
            explosion3.SetActive(false);
        }
    }
}
