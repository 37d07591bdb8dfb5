/*
 * Makes a sprite with a 2D collider act as a button. Left-button pointer events from the
 * EventSystem press and release it, and a click fires onClick. The down and up events set
 * _isPointerDown, and every change to it or to interactable goes through UpdateVisuals, which
 * picks the normal, pressed or disabled sprite for targetGraphic. targetGraphic and normalSprite
 * must be assigned, because the missing pressed and disabled sprites fall back to normalSprite.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace alsanor.spiritbubbles{
    [RequireComponent(typeof(Collider2D))]
    public class Collider2DButton : MonoBehaviour, 
        IPointerUpHandler, 
        IPointerClickHandler,
        IPointerDownHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent{}

        public SpriteRenderer targetGraphic;
        /// <summary>
        /// Overwritten in Awake with the collider that RequireComponent guarantees on this object.
        /// </summary>
        public Collider2D attachedCollider;

        [Header("Provide at least a Normal Sprite")]
        public Sprite normalSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;

        private bool _isPointerDown = false;

        private bool _interactable = true;
        /// <summary>
        /// Setting this redraws the sprite at once, so targetGraphic must be assigned before
        /// anything changes it.
        /// </summary>
        public bool interactable {
            set {
                _interactable = value;
                UpdateVisuals();
            }
            get { return _interactable; }
        }

        [SerializeField]
        private ButtonClickedEvent _onClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }

        private void Awake()
        {
            attachedCollider = GetComponent<Collider2D>();
        }

        // Event delegates triggered on click.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (ShouldIgnoreInput(eventData))
            {
                return;
            }

            if (_interactable)
            {
                Press();
            }
        }

        /// <summary>
        /// Only a left press on an interactable button switches to the pressed sprite.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (ShouldIgnoreInput(eventData))
            {
                return;
            }

            _isPointerDown = true;
            UpdateVisuals();
        }
        
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            // A release counts while not interactable too, so the button is not left pressed.
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            _isPointerDown = false;
            UpdateVisuals();
        }

        /// <summary>
        /// Disabled state wins over pressed state. A non-interactable button shows the disabled
        /// sprite even while a pointer is held down on it.
        /// </summary>
        private void UpdateVisuals()
        {
            if (!_interactable)
            {
                // An unassigned disabled sprite falls back to normalSprite.
                targetGraphic.sprite = disabledSprite != null ? disabledSprite : normalSprite;
            }
            else
            {
                if (_isPointerDown)
                {
                    targetGraphic.sprite = pressedSprite != null ? pressedSprite : normalSprite;
                }
                else {
                    targetGraphic.sprite = normalSprite;
                }
            }
        }

        private bool ShouldIgnoreInput(PointerEventData eventData)
        {
            // Non-left buttons and non-interactable state are filtered for down and click alike.
            return !_interactable || eventData.button != PointerEventData.InputButton.Left;
        }

        private void Press()
        {
            if (_interactable)
            {
                _onClick.Invoke();
            }
        }
    }
}
