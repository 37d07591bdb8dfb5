using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Plays the removal of a sprite on a copy of it, so the sprite's own object can be destroyed
	/// at once: the copy shrinks and fades out, then goes.
	/// </summary>
	public class SpriteRemovalAnimatorBehaviour : MonoBehaviour
	{
		private const float DURATION = 0.3f;

		public void PlayRemovalAnimation(SpriteRenderer spriteRenderer)
		{
			var copy = new GameObject(spriteRenderer.name + "Removal");
			copy.transform.SetParent(transform, false);
			copy.transform.position = spriteRenderer.transform.position;
			copy.transform.rotation = spriteRenderer.transform.rotation;
			copy.transform.localScale = spriteRenderer.transform.lossyScale;

			var copyRenderer = copy.AddComponent<SpriteRenderer>();
			copyRenderer.sprite = spriteRenderer.sprite;
			copyRenderer.color = spriteRenderer.color;
			copyRenderer.sortingLayerName = spriteRenderer.sortingLayerName;
			copyRenderer.sortingOrder = spriteRenderer.sortingOrder;

			DOTween.Sequence()
				.SetId("Gameplay")
				.Insert(0f, copy.transform.DOScale(Vector3.zero, DURATION))
				.Insert(0f, copyRenderer.DOFade(0f, DURATION))
				.OnComplete(() => Destroy(copy));
		}
	}
}
