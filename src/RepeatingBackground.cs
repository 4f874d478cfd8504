/*
 * Tiles a background vertically with a paired copy: once FullwidthSprite reports fullwidthed, it
 * measures its scaled sprite height, starts at the origin or one height above, and jumps up two
 * heights whenever it drops below minus one height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
	public class RepeatingBackground : MonoBehaviour
	{
		private float backgroundVerticalLength;
			
		private FullwidthSprite fssprite;

		public bool isRepeater;

		private IEnumerator Start()
		{
			fssprite = this.gameObject.GetComponent<FullwidthSprite>();

			// Waits so the height below is read from the local scale only after fullwidthed is
			// set.
			yield return new WaitUntil(() => fssprite.fullwidthed);

			SpriteRenderer spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
			if (spriteRenderer != null && spriteRenderer.sprite != null) {
				backgroundVerticalLength = spriteRenderer.sprite.bounds.size.y * transform.localScale.y;
			}

			if (isRepeater)
			{
				transform.position = new Vector3(0, backgroundVerticalLength, 0);	
			}
			else
			{
				transform.position = Vector3.zero;
			}
		}

		private void FixedUpdate()
		{
			if (transform.position.y < -backgroundVerticalLength)
			{
				RepositionBackground();
			}
		}

		internal void RepositionBackground()
		{
			// With a height of 10, a tile at y -10.2 moves to 9.8, above its partner.
			transform.position = transform.position + new Vector3(0f, backgroundVerticalLength * 2f, 0f);
		}
	}
}
