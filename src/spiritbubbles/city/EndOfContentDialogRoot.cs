/*
 * Modal dialog with a typed-out message, two characters, a paw image and a close button that
 * dismisses it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class EndOfContentDialogRoot : AnimatedUnfoldingModalSceneRoot
    {
        public Button closeButton;

        public Image leftCharacter;
        public Image rightCharacter;

        public Image pawImage;

        public TextMeshProUGUI label;
        public CanvasGroup closeButtonCanvasGroup;

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener(HandleCloseButton);
        }

        protected override bool HandleBackButton()
        {
            // Don't allow back button to close dialog
            return false;
        }

        /// <summary>
        /// Builds its own sequence instead of extending the base one. The label starts with no
        /// visible characters and counts up to the character count read here, giving a typing
        /// effect. The paw, the text and the left character start together, the right character
        /// follows at 0.3 seconds and the close button at 0.4. Each From tween starts either 10
        /// units away or fully transparent and ends at the element's current position and alpha.
        /// </summary>
        protected override Sequence CreateOpenContentSequence()
        {
            label.maxVisibleCharacters = 0;
            return DOTween.Sequence()
                .Insert(CONTENT_START_TIME,         DOTween.To(() => label.maxVisibleCharacters,
                    cc => label.maxVisibleCharacters = cc, label.textInfo.characterCount, CONTENT_START_TIME))
                .Insert(CONTENT_START_TIME,         pawImage.DOFade(0f, 0.3f).From())
                .Insert(CONTENT_START_TIME,         leftCharacter.transform           .DOMoveX(-10f, CONTENT_START_TIME).From(true))
                .Insert(CONTENT_START_TIME,         leftCharacter                     .DOFade(0f, CONTENT_START_TIME).From())
                .Insert(0.3f,                       rightCharacter.transform          .DOMoveX(10f, CONTENT_START_TIME).From(true))
                .Insert(0.3f,                       rightCharacter                    .DOFade(0f, CONTENT_START_TIME).From())
                .Insert(0.4f,                       closeButtonCanvasGroup.transform  .DOMoveY(-10f, CONTENT_START_TIME).From(true))
                .Insert(0.4f,                       closeButtonCanvasGroup            .DOFade(0f, CONTENT_START_TIME).From());
        }

        private void HandleCloseButton()
        {
            Dismiss();
        }
    }
}
