/*
 * Visual state of a crime scene element: Setup picks the locked, normal or ready sprite and turns
 * the particles on only in the ready state.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
	public class CrimeScene : MonoBehaviour {
        public enum State {
            Locked,
            Normal,
            Ready
        }

        public Sprite lockedSprite;
        public Sprite normalSprite;
        public Sprite readySprite;
        public SpriteRenderer crimeSceneRenderer;
        public ParticleSystem particles;
    
        public void Setup(State state) {
            switch (state) {
				case State.Locked:
				    crimeSceneRenderer.sprite = lockedSprite;
				    particles.gameObject.SetActive(false);
				    break;
				case State.Normal:
				    crimeSceneRenderer.sprite = normalSprite;
				    particles.gameObject.SetActive(false);
				    break;
				case State.Ready:
				    crimeSceneRenderer.sprite = readySprite;
				    particles.gameObject.SetActive(true);
				    break;
				default:
					// Reached only by a value cast outside the three states; the sprite and
					// particles are left as they were.
					SBDebug.LogError("Unexpected crime scene state: " + state);
					break;
            }
        }
	}
}
