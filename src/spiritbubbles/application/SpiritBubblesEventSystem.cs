using UnityEngine;
using UnityEngine.EventSystems;

namespace alsanor.spiritbubbles.application
{
    public class SpiritBubblesEventSystem : MonoBehaviour
    {
        private const float DRAG_THRESHOLD_INCHES = 0.12f;
        public EventSystem eventSystem;

        /// <summary>
        /// Keeps one persistent instance across scene loads. Any later copy destroys itself at
        /// once.
        /// </summary>
        private void Awake()
        {
            var instances = FindObjectsOfType<SpiritBubblesEventSystem>();

            if (instances.Length > 1)
            {
                DestroyImmediate(gameObject);
                return;
            }

            transform.parent = null;
            DontDestroyOnLoad(gameObject);
            eventSystem.gameObject.SetActive(true);

            // note: we set the pixelDragThreshold to make the drag effect dependent on the devices DPI value
            var baseDpi = 240; // the DPI that some developers consider typical for mobile devices
            // Screen.dpi is 0 when the device does not report it, so a base of 240 is used
            // instead.
            var dpi = Screen.dpi != 0 ? Screen.dpi : baseDpi;
            // A drag starts after 0.12 inches. For example, at 240 dpi that is 28 pixels, and at
            // 480 dpi it is 57 pixels.
            eventSystem.pixelDragThreshold = (int)(DRAG_THRESHOLD_INCHES * dpi);
        }
    }
}
