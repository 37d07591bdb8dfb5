/*
 * Flies an icon between two screen positions. AnimateResource looks up the icon for a resource
 * type in the description config and passes it to AnimateIcon. AnimateIcon starts a coroutine on
 * this component. The coroutine converts both points to world space through cam, takes an icon
 * from the pool, tweens it, and returns it to the pool. Callers can yield the returned Coroutine
 * to wait for the whole flight.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class FlyingIconOverlayRoot : SceneRoot
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        
        public Camera cam;
        public FlyingIconPool pool;
        public ResourceDescriptionConfig resourceDescriptionConfig;

        public Coroutine AnimateResource(Resource.Type resourceType, Vector2 from, Vector2 to, float duration,
            float delay = 0f)
        {
            return AnimateIcon(resourceDescriptionConfig.GetDescriptionForType(resourceType).icon, from, to, duration, delay);
        }

        public Coroutine AnimateIcon(Sprite sprite, Vector2 from, Vector2 to, float duration, float delay = 0f)
        {
            return StartCoroutine(AnimateIconRoutine(sprite, from, to, duration, delay));
        }

        IEnumerator AnimateIconRoutine(Sprite sprite, Vector2 from, Vector2 to, float duration, float delay)
        {
            // A z of 1 places the point one unit in front of the camera, which ScreenToWorldPoint
            // needs as the depth.
            var fromInCanvas = cam.ScreenToWorldPoint(new Vector3(from.x, from.y, 1));
            var toInCanvas = cam.ScreenToWorldPoint(new Vector3(to.x, to.y, 1));

            var element = pool.Spawn(transform);
            
            var originalScale = 0.3f * Vector3.one;
            element.transform.localScale = originalScale;
            
            element.image.sprite = sprite;
            element.gameObject.SetActive(true);
            element.transform.position = fromInCanvas;

            // The sound, move and first scale step all start after the delay. The icon grows from
            // 0.3 to 0.45 scale over half the duration, then shrinks back. It is despawned only
            // after WaitForCompletion.
            yield return DOTween.Sequence()
                .InsertCallback(delay, () =>
                {
                    _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.City.RESOURCE_COLLECTED, true);
                })
                .Insert(delay, element.transform.DOMove(toInCanvas, duration))
                .Insert(delay, element.transform.DOScale(1.5f * originalScale, duration / 2))
                .Insert(delay + duration / 2, element.transform.DOScale(originalScale, duration / 2))
                .WaitForCompletion();

            pool.Despawn(element);
        }
    }
}
