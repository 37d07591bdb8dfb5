/*
 * Plays a one-off construction effect over a building node and then destroys itself. The coroutine
 * hides the node's real building, site sprite and progress bar, copies their sprites onto its own
 * animated renderers, fires the Construct trigger and a sound, then waits for the animation and
 * particles to end before showing the building again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
	
	public class BuildingConstructionAnimation : MonoBehaviour {
	
	
		public SpriteRenderer animatedBuildingSpriteRenderer;
		public SpriteRenderer animatedConstructionSiteSpriteRenderer;
		public ParticleSystem particles;
		public Animator animator;

		
		public Coroutine PlayOnBuilding(BaseBuildingNodeButton button) {
			return StartCoroutine(PlayOnBuildingRoutine(button));
		}

		
		private IEnumerator PlayOnBuildingRoutine(BaseBuildingNodeButton button) {
			SpriteRenderer buildingSpriteRenderer = button.buildingRenderer;

			// The node must have a construction site or crime scene element; a null here would
			// throw on the next line.
			SpriteRenderer constructionSiteRenderer = button.GetConstructionSiteOrCrimeSceneSpriteRenderer();
			constructionSiteRenderer.gameObject.SetActive(false);

			ResourceProgressBar resourceProgressBar = button.GetResourceProgressBar();
			if (resourceProgressBar != null) {
				resourceProgressBar.transform.localScale = Vector3.zero;
			}

			// Placed under the building's parent at the building's position so the copied sprites
			// line up with the hidden originals.
			transform.SetParent(buildingSpriteRenderer.transform.parent);
			
			transform.position = buildingSpriteRenderer.transform.position;

			animatedConstructionSiteSpriteRenderer.transform.position = constructionSiteRenderer.transform.position;
			
			animatedConstructionSiteSpriteRenderer.sprite = constructionSiteRenderer.sprite;
			animatedBuildingSpriteRenderer.sprite = buildingSpriteRenderer.sprite;
			
			buildingSpriteRenderer.gameObject.SetActive(false);

			animator.SetTrigger("Construct");

			AudioEngine.Instance.PlaySFX(Sounds.City.BUILDING_BUILT);

			// One frame is skipped so the animator is in the triggered state before normalizedTime
			// is read.
			yield return null;
			while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f) {
				yield return null;
			}

			if (resourceProgressBar != null) {
				float t = 0;
				const float SCALE_AUX_ELEMENTS_DURATION = 0.3f;
				while (t < SCALE_AUX_ELEMENTS_DURATION) {
					t += Time.deltaTime;
					// Scales the bar from 0 to 1 over 0.3 seconds; e.g. at t = 0.15 it is at half
					// size.
					float targetScale = Mathf.Clamp01(t / SCALE_AUX_ELEMENTS_DURATION);
					resourceProgressBar.transform.localScale = targetScale * Vector3.one;
					yield return null;
				}
			}
			
			while (particles.particleCount > 0) {
				yield return null;
			}

			buildingSpriteRenderer.gameObject.SetActive(true);
			Destroy(gameObject);
		}
	}
}
