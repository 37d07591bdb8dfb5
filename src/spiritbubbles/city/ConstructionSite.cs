/*
 * Visual state of a construction site element. SetupBuilderIcon shows the map icon of the given
 * builder type from the descriptions config; SetupState switches between the normal and ready
 * sprites, with the check mark and particles shown only when ready.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
	public class ConstructionSite : MonoBehaviour {
    
		public enum State {
			Normal,
			Ready
		}
    
		public BuilderDescriptionsConfig builderDescriptions;
        public SpriteRenderer builderIcon;
        public SpriteRenderer checkMark;
        public SpriteRenderer constructionSiteRenderer;
        public TMPro.TextMeshPro progressLabel;
        public ParticleSystem particles;
        public Sprite normalSprite;
        public Sprite readySprite;
    
        public void SetupBuilderIcon(BuildingType builderType) {
            builderIcon.sprite = builderDescriptions.GetDescriptionForType(builderType).mapIcon;
        }

        public void SetupState(State state) {
            switch (state) {
				case State.Normal:
				    constructionSiteRenderer.sprite = normalSprite;
				    checkMark.gameObject.SetActive(false);
				    particles.gameObject.SetActive(false);
				    break;
				case State.Ready:
				    constructionSiteRenderer.sprite = readySprite;
				    checkMark.gameObject.SetActive(true);
				    particles.gameObject.SetActive(true);
				    break;
				default:
					// Reached only by a value cast outside the enum; it is logged and nothing
					// changes.
					SBDebug.LogError("Unexpected construction site state: " + state);
					break;
            }
        }
	}
}
