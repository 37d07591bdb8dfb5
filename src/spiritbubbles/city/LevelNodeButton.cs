/*
 * Shows one level node on the city map. An unlocked node shows a number label, tier dots, a
 * completion sprite, a builder icon, a current-level particle effect and a daily challenge icon.
 * Its Collider2DButton click is turned into buttonPressed carrying this node's path. Everything
 * shown comes from a Data value given to UpdateVisuals.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.city
{
    public class LevelNodeButton : MonoBehaviour
    {
        public Collider2DButton button;

        public TextMeshPro labelOutline;
        public TextMeshPro labelFront;

        public List<GameObject> dots;

        public SpriteRenderer builderIcon;
        public Sprite completionSprite;
        public Sprite completionSpritePressed;

        public GameObject dailyChallengeIcon;

        public struct Data
        {
            public bool isVisible;
            public bool isUnlocked;
            public bool hasBuildersToCollect;
            public Sprite builderSpriteToUse;

            public int tiersBeaten;
            public int tiersTotal;
            public bool isDailyChallengePart;
            public bool isCurrentLevel;
        }

        public Signal<NodePath> buttonPressed = new Signal<NodePath>();
        public ParticleSystem currentLevelParticleSystem;
        /// <summary>
        /// Must be set before the first click, since the dispatch sends whatever is stored here.
        /// </summary>
        public NodePath path;

        private void Awake()
        {
            button.onClick.AddListener(HandleButtonPressed);
        }

        private void HandleButtonPressed()
        {
            buttonPressed.Dispatch(path);
        }

        /// <summary>
        /// A hidden node is deactivated and its other fields are ignored.
        /// </summary>
        public void UpdateVisuals(Data data)
        {
            gameObject.SetActive(data.isVisible);
            if(data.isVisible)
            {
                ConfigureVisibleState(data);
            }
        }

        private void ConfigureVisibleState(Data data)
        {
            // Setting interactable redraws the button, which may then be overridden below by the
            // completion sprite.
            button.interactable = data.isUnlocked;

            builderIcon.gameObject.SetActive(data.hasBuildersToCollect);
            if (data.hasBuildersToCollect)
            {
                builderIcon.sprite = data.builderSpriteToUse;
            }

            // Needs at least one beaten tier. For example, 3 of 3 counts as completed, but 0 of 0
            // does not.
            bool isLevelCompleted = data.tiersBeaten == data.tiersTotal && data.tiersBeaten > 0;

            // Completion replaces the button's normal and pressed sprites too, so later redraws
            // keep the completion look.
            if (isLevelCompleted)
            {
                button.targetGraphic.sprite = completionSprite;
                button.normalSprite = completionSprite;
                button.pressedSprite = completionSpritePressed;
                dots.ForEach((dot) => dot.SetActive(false));
            }
            else
            {
                // Only dots at indices from tiersBeaten upward are deactivated. For example, with
                // 3 dots and 1 tier beaten, dots 1 and 2 are hidden. Dot 0 keeps whatever active
                // state it already had.
                for(int i = 0 ; i < dots.Count; i++)
                {
                    if (i >= data.tiersBeaten)
                    {
                        dots[i].SetActive(false);
                    }
                }
            }

            currentLevelParticleSystem.gameObject.SetActive(data.isCurrentLevel);
            if(data.isCurrentLevel)
            {
                currentLevelParticleSystem.Play();
            }

            dailyChallengeIcon.SetActive(data.isDailyChallengePart);
       }
        
        /// <summary>
        /// Outline and front labels always get the same text, so the layered text stays aligned.
        /// </summary>
        public void SetText(string text)
        {
            labelOutline.text = text;
            labelFront.text = text;
        }
    }
}
