/*
 * Keeps a resource list showing the current city's resources, refreshing it every frame from a
 * coroutine that SetupWithCityProgress starts. CountUpResources pauses that refresh and sends
 * flying icons for each resource type that changed. It then counts the shown numbers from the
 * values before the change to the current ones over half a second, and restarts the refresh. The
 * updateCoroutine handle is shared so that starting a new loop stops the previous one first.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ResourceBarPanel : MonoBehaviour
    {
        public ResourceListPanel resourceList;

        private ICityProgressReadonly _cityProgress;
        private ResourceDescriptionConfig _resourceDescriptions;

        private Coroutine updateCoroutine;

        public void SetupWithCityProgress(ICityProgressReadonly cityProgress, ResourceDescriptionConfig resourceDescriptions)
        {
            _cityProgress = cityProgress;
            _resourceDescriptions = resourceDescriptions;

            StartUpdateCoroutine();
        }

        private void StopUpdateCoroutine()
        {
            if (updateCoroutine != null)
            {
                StopCoroutine(updateCoroutine);
            }
        }

        private void StartUpdateCoroutine()
        {
            // Stops any earlier loop, so calling setup again does not leave two loops writing the
            // same list.
            StopUpdateCoroutine();
            updateCoroutine = StartCoroutine(UpdateResourcesRoutine());
        }

        IEnumerator UpdateResourcesRoutine()
        {
            while (true)
            {
                resourceList.UpdateWithResources(_cityProgress.GetResources(), _resourceDescriptions);
                yield return null;
            }
        }

        public Coroutine CountUpResources(ResourceCollection collection, Vector2 origin)
        {
            return StartCoroutine(CountUpResourcesRoutine(collection, origin));
        }

        IEnumerator CountUpResourcesRoutine(ResourceCollection collection, Vector2 origin)
        {
            // The refresh must pause here, or every frame it would overwrite the intermediate
            // counts with the final values.
            StopUpdateCoroutine();

            var allTypes = Resource.GetAllTypes();
            foreach (var resourceType in allTypes)
            {
                int amount = collection.GetAmountOfType(resourceType);
                if (amount == 0)
                {
                    continue;
                }
                var absAmount = Mathf.Abs(amount);
                // At most five icons fly per type. An amount of -12 sends 5 icons and an amount of
                // 3 sends 3.
                var numIcons = Mathf.Min(absAmount, 5);
                for (int i = 0; i < numIcons; i++)
                {
                    var target = resourceList.TransformForElementOfResourceType(resourceType).position;
                    var actualOrigin = origin;
                    // Scatters each icon's start by a random distance of up to a tenth of the
                    // screen width, in a random direction.
                    var offset = Random.Range(0f, Screen.width * 0.1f) * Random.insideUnitCircle.normalized;
                    actualOrigin += offset;
                    // Staggers icons by 0.07 seconds each, plus up to 0.2 seconds of random delay.
                    var icondelay = 0.07f * i + Random.Range(0f, 0.2f);
                    // For a negative amount the points are swapped, so icons fly from the bar back
                    // toward the origin.
                    if (amount < 0)
                    {
                        var tmp = target;
                        target = actualOrigin;
                        actualOrigin = tmp;
                    }
                    SceneRoot.GetInstance<FlyingIconOverlayRoot>()
                        .AnimateResource(resourceType, actualOrigin, target, .5f, icondelay);
                }
            }
            var countTime = 0f;
            var countDuration = 0.5f;
            while (countTime < countDuration)
            {
                // Unscaled time keeps the count running at its set speed whatever Time.timeScale
                // is.
                countTime += Time.unscaledDeltaTime;
                var ratio = Mathf.Clamp01(countTime / countDuration);
                var resources = _cityProgress.GetResources();
                var intermediate = new ResourceCollection();
                foreach (var resourceType in allTypes)
                {
                    var amount = resources.GetAmountOfType(resourceType);
                    // The shown value is the current amount minus the part of the change not yet
                    // counted. With a change of +10 and a current amount of 50, the display shows
                    // 40 at ratio 0, 45 at ratio 0.5 and 50 at ratio 1.
                    var targetOffset = Mathf.RoundToInt(Mathf.Lerp(collection.GetAmountOfType(resourceType), 0, ratio));
                    amount -= targetOffset;
                    intermediate.AddResource(new Resource(resourceType, amount));
                }
                resourceList.UpdateWithResources(intermediate, _resourceDescriptions);
                yield return null;
            }

            // Restarts the per-frame refresh once the count-up has finished.
            StartUpdateCoroutine();
        }
    }
}
