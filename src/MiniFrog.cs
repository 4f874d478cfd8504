/*
 * Drives one helper frog that follows the player's frog at a fixed horizontal offset, slides under
 * the nearest reachable opponent while a bonus is active, and shoots a bullet upward every 0.2
 * real seconds with gunfire sounds. Start creates three audio sources and loads two clips from the
 * sounds asset bundle. Each Update repositions the frog through InitializePosition, picks a target
 * with isAccessible, and launches Fire, which spawns the bullet and calls PlayWeaponSound.
 * InitializePosition records the offset position that isAccessible measures range from.
 */
using System;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
	public class MiniFrog : MonoBehaviour
    {
		/**
         * STATIC FIELDS
         */
		static readonly object syncLock = new object();
		/// <summary>
		/// One generator shared by every mini frog, used to decide whether the extra sounds play.
		/// </summary>
		static readonly System.Random _randomizer = new System.Random();
        private const string MUNITION_BULLET_AUDIO_FILE = "sfb-gunshot2";
        private const string MUNITION_BULLET_RICOCHET_AUDIO_FILE = "sf-ricochet-4";
        /// <summary>
        /// Horizontal offsets from the player's frog by miniFrogNumber: frogs 1 and 3 sit left, 2
        /// and 4 right, and 3 and 4 are twice as far.
        /// </summary>
        private const float minifrog1xOffset = -3;
        private const float minifrog2xOffset = 3;
        private const float minifrog3xOffset = -6;
        private const float minifrog4xOffset = 6;
        /// <summary>
        /// Largest horizontal gap, in world units, between the recorded offset position and an
        /// opponent for it to be targeted.
        /// </summary>
        private const float maxDistance = 3;
		/**
         * END STATIC FIELDS
         */

		public short miniFrogNumber;
		public GameObject bullet;
		private Vector2 munitionVelocity;
		/// <summary>
		/// Counts unscaled seconds since the last shot, so the fire rate does not change with
		/// Time.timeScale.
		/// </summary>
		private float munitionTimer;

		private AudioSource munitionDingAudioSource;
        private AudioSource munitionBisDingAudioSource;
        private AudioSource munitionTerDingAudioSource;
        private AudioClip bulletDing_clip;
        private AudioClip bulletRicochetDing_clip;

		/// <summary>
		/// When true, Update stops snapping the frog to the player's frog, leaving it wherever
		/// InitializePosition last put it.
		/// </summary>
		internal bool isTourelle = false;
		internal Vector3 tourellePositionWithOffsetFromFrog;

		/*************************
        * START/UPDATE FUNCTIONS
        *************************/
		/**
         * Start method for loading the weapon sounds.
         */
		private System.Collections.IEnumerator Start()
		{
			lock(syncLock)
			{
				// Initialize the velocity of the projectile, before the sounds are awaited
				munitionVelocity = new Vector2(0f, Constantes.munitionSpeed);

				// Add the audio sources
	                    munitionDingAudioSource = gameObject.AddComponent<AudioSource>();
                        munitionBisDingAudioSource = gameObject.AddComponent<AudioSource>();
                        munitionTerDingAudioSource = gameObject.AddComponent<AudioSource>();
                        // Only the first source is checked; when it is missing no clip is loaded
                        // and PlayWeaponSound plays nothing.
                        if (munitionDingAudioSource != null)
                        {
                            munitionDingAudioSource.priority = 10;
                            munitionBisDingAudioSource.priority = 10;
                            munitionTerDingAudioSource.priority = 10;
                            munitionDingAudioSource.volume = 0.1f;
                            munitionBisDingAudioSource.volume = 0.25f;
                            munitionTerDingAudioSource.volume = 0.25f;

                            var soundsBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sounds);
                            {
                                AssetBundleRequest bulletDing_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_BULLET_AUDIO_FILE);
                                yield return new WaitUntil(() => bulletDing_clipRQ.isDone);
                                this.bulletDing_clip = bulletDing_clipRQ.asset as AudioClip;
                                if (this.bulletDing_clip != null)
                                {
                                    munitionDingAudioSource.clip = this.bulletDing_clip;
                                    munitionDingAudioSource.loop = false;
                                    munitionDingAudioSource.playOnAwake = false;
                                }
                            }

                            {
                                AssetBundleRequest ricochetDing_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_BULLET_RICOCHET_AUDIO_FILE);
                                yield return new WaitUntil(() => ricochetDing_clipRQ.isDone);
                                this.bulletRicochetDing_clip = ricochetDing_clipRQ.asset as AudioClip;
                            }
                            
                            munitionDingAudioSource.clip = this.bulletDing_clip;
                            // The second source plays the ricochet and the third gets no clip, so
                            // PlayWeaponSound's clip check keeps the third silent.
                            munitionBisDingAudioSource.clip = this.bulletRicochetDing_clip;
                            munitionTerDingAudioSource.clip = null;
                        }

				// On s'assure que les balles des modes tourelles perdurent bien d'une partie à l'autre
				DontDestroyOnLoad(bullet);
			}
		}

		/**
	 * Update method for aiming and firing.
	 */
		void Update()
		{
			lock(syncLock)
			{
				// Pour éviter qu'on ne fasse pleut la petite grenouille sans raison
				if (Singleton<UIManager>.Instance.isMenuOpen)
					return;

				// Re-applied every frame so the frog tracks the player's frog; this also resets
				// the recorded position that range checks use.
				if (!isTourelle)
				{
					InitializePosition(Singleton<RobotFrog>.Instance.gameObject.transform.position, false);
				}

				Mouche target = null;
				int index = Singleton<Deroulement>.Instance.Opponents.Count;

				if (Singleton<Deroulement>.Instance.bonus4ActiveMiniFrogs)
				{
					// Walks Opponents from last to first. The first opponent passing every check
					// becomes the target; a later one replaces it only if its x is horizontally
					// closer to this frog, as both distances use this frog's own y and z.
					while (index > 0)
					{
						index--;
						if (target == null)
						{
							if (isAccessible(Singleton<Deroulement>.Instance.Opponents[index].gameObject.transform.position)
								&& Singleton<Deroulement>.Instance.Opponents[index].isActiveAndEnabled
								&& Singleton<Deroulement>.Instance.Opponents[index].isActivated
								&& !Singleton<Deroulement>.Instance.Opponents[index].isEaten
								&& !Singleton<Deroulement>.Instance.Opponents[index].isFalling
								&& !Singleton<Deroulement>.Instance.Opponents[index].isLost)
							{
								target = Singleton<Deroulement>.Instance.Opponents[index];
							}
						}
						else
						{
							if (isAccessible(Singleton<Deroulement>.Instance.Opponents[index].gameObject.transform.position)
								&& Vector3.Distance(gameObject.transform.position, new Vector3(target.gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z))
								> Vector3.Distance(gameObject.transform.position, new Vector3(Singleton<Deroulement>.Instance.Opponents[index].gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z))
								&& Singleton<Deroulement>.Instance.Opponents[index].isActiveAndEnabled
								&& Singleton<Deroulement>.Instance.Opponents[index].isActivated
								&& !Singleton<Deroulement>.Instance.Opponents[index].isEaten
								&& !Singleton<Deroulement>.Instance.Opponents[index].isFalling
								&& !Singleton<Deroulement>.Instance.Opponents[index].isLost)
							{
								target = Singleton<Deroulement>.Instance.Opponents[index];
							}
						}
					}
				}

				// Move under the closest fly
				if (target != null)
				{
					// Only x changes, so the frog stays on its row and ends up directly below the
					// target.
					gameObject.transform.position = new Vector3(target.gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
				}

				// Fires when at least 0.2 real seconds have passed and the game is not paused;
				// requiring a positive time scale also keeps Fire's division by Time.timeScale
				// defined.
				if (munitionTimer >= 0.2f && Time.timeScale > 0)
				{
					StartCoroutine(nameof(Fire));
					munitionTimer = 0f;
				}

				munitionTimer += Time.unscaledDeltaTime;
			}
		}

		private System.Collections.IEnumerator Fire()
		{
				// Put the bullet in the bullet position.
            Vector3 instantiationPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.9f, 0f);
			GameObject newBullet = Instantiate(bullet, instantiationPos, Quaternion.identity);
			if (newBullet != null)
			{
				Rigidbody2D rb2d = newBullet.GetComponent<Rigidbody2D>();
				if (!newBullet.activeSelf)
				{
					newBullet.SetActive(true);
				}

				if (rb2d != null)
				{
					// Dividing by the time scale keeps bullet speed constant in real time: at
					// timeScale 0.5 the velocity is doubled.
					rb2d.velocity = munitionVelocity / Time.timeScale;
				}

				PlayWeaponSound();

				Destroy(newBullet, 5.0f);
			}
			yield return null;
		}

		private void PlayWeaponSound()
        {
            if (munitionDingAudioSource != null)
            {
                munitionDingAudioSource.Play();
                // Next(-2, 2) returns -2 to 1, so each extra sound plays with a one-in-four
                // chance.
                if (munitionBisDingAudioSource != null && munitionBisDingAudioSource.clip != null && _randomizer.Next(-2, 2) > 0)
                {
                    munitionBisDingAudioSource.Play();
                }
                if (munitionTerDingAudioSource != null && munitionTerDingAudioSource.clip != null && _randomizer.Next(-2, 2) > 0)
                {
                    munitionTerDingAudioSource.Play();
                }
            }
        }

        public void InitializePosition(Vector3 position, bool ignoreOffset = false)
		{
			// Example: player's frog at x = 10 and miniFrogNumber 3 gives x = 4; any number
			// outside 2 to 4 uses frog 1's offset of -3.
			switch (miniFrogNumber)
			{
				case 2:
					gameObject.transform.position = ignoreOffset ? position : (position + new Vector3(minifrog2xOffset, 0, 0));
					break;
				case 3:
					gameObject.transform.position = ignoreOffset ? position : (position + new Vector3(minifrog3xOffset, 0, 0));
					break;
				case 4:
					gameObject.transform.position = ignoreOffset ? position : (position + new Vector3(minifrog4xOffset, 0, 0));
					break;
				case 1:
				default:
					gameObject.transform.position = ignoreOffset ? position : (position + new Vector3(minifrog1xOffset, 0, 0));
					break;
			}
			// Recorded after every call, whether or not the offset was applied, as the centre
			// isAccessible measures from; it is not changed when Update moves the frog under a
			// target, so the frog follows a target only within maxDistance of this point.
			tourellePositionWithOffsetFromFrog = gameObject.transform.position;
		}

		/// <summary>
		/// Used to detect if an opponent is in line of sight of the tourelle position method
		/// </summary>
		private bool isAccessible(Vector3 mouchePosition)
		{
			// Example: recorded x = 4 and an opponent at x = 6.5 above the frog give a gap of 2.5,
			// within range; an opponent lower than the frog is never accessible. The gap is purely
			// horizontal only while the recorded y and z equal the frog's current ones.
			return Vector3.Distance(tourellePositionWithOffsetFromFrog, 
				                    new Vector3(mouchePosition.x, gameObject.transform.position.y, gameObject.transform.position.z)) 
				   <= maxDistance 
				   && mouchePosition.y >= gameObject.transform.position.y;
		}

    }
}
