/*
 * Moves and zooms an orthographic camera in response to drag, scroll and pinch events, keeping its
 * view inside a box collider. The event handlers set flags and apply immediate changes. LateUpdate
 * then runs DragUpdate and PinchUpdate on unscaled time, which lets a released drag glide on with
 * inertia and springs the view back when it has been pulled past an edge. Setup derives the
 * maximum orthographic size from the collider and records the camera's z, which SetCameraPosition
 * and ClampTargetPosition reuse. The isLocked flag blocks drag, pinch and scroll input, but the
 * glide and spring-back in LateUpdate keep running.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace alsanor.spiritbubbles.city
{
    public class PinchZoomBehaviour : MonoBehaviour, IEventSystemHandler, IInitializePotentialDragHandler,
                                     IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler, IBeginMultiTouchHandler,
                                     IEndMultiTouchHandler, IPinchHandler
    {
        /// <summary>
        /// x is the minimum orthographic size; y serves as the maximum only until Setup replaces it
        /// with the value derived from the collider.
        /// </summary>
        public Vector2 orthographicSizeLimit = new Vector2(5, 20);
        public bool isLocked;

        public BoxCollider2D clampPlane;

        [Space]
        public Camera targetCamera;

        [Header("Zoom speed modifiers")]

        public float zoomSpeedScroll = 1;

        public float zoomSpeedPinch = 1;

        [Header("Drag intertia")]

        public bool isDragInertial = true;

        /// <summary>
        /// The fraction of velocity kept per second, applied as rate^deltaTime. Example: at 0.135,
        /// a glide at 100 units/s slows to about 13.5 after one second.
        /// </summary>
        public float dragInertiaDecelerationRate = 0.135f;

        /// <summary>
        /// Once an axis's speed falls below this value, its inertial glide stops.
        /// </summary>
        public float dragInertiaStopThreshold = 1f;

        [Header("Drag elasticity")]

        public bool isDragElastic = true;

        /// <summary>
        /// The SmoothDamp time used when springing back from past an edge.
        /// </summary>
        public float dragElasticity = .1f;

        /// <summary>
        /// Scales how far past an edge a drag can pull the view, through RubberDelta.
        /// </summary>
        public float dragOvershotCoefficient = 0.45f;

        [Header("Pinch elasticity")]

        public bool isPinchElastic = true;

        public float pinchElasticity = .1f;

        /// <summary>
        /// Scales how far past the size limits a pinch can push the zoom, through RubberDelta.
        /// </summary>
        public float pinchOvershotCoefficient = 0.55f;

        /// <summary>
        /// Only its z is used, as the depth for every camera position write.
        /// </summary>
        private Vector3 _cameraStartPosition;
        private float _maxOrthographicSize;
        private Vector3 _prevPosition;

        private Vector2 _pointerStartPosition;
        private Vector3 _cameraPositionAtDragStart;

        private bool _isPinching;
        private bool _isDragging;
        private Vector2 _dragVelocity;

        /// <summary>
        /// The ratio of the maximum size to the current size: 1 when fully zoomed out and larger
        /// when zoomed in. Example: a maximum of 20 and a size of 5 give 4.
        /// </summary>
        public float ZoomFactor
        {
            get { return _maxOrthographicSize / targetCamera.orthographicSize; }
        }

        private void Awake()
        {
            _maxOrthographicSize = orthographicSizeLimit.y;
        }

        /// <summary>
        /// Must run after the collider size is known, since the maximum zoom-out is derived from
        /// the resized collider.
        /// </summary>
        public void Setup(Vector2 colliderSize)
        {
            clampPlane.size = colliderSize;
            _maxOrthographicSize = GetMaxOrthographicSize();
            _cameraStartPosition = targetCamera.transform.position;
        }

        public Coroutine FocusOnPosition(Vector3 position, float duration)
        {
            return StartCoroutine(FocusOnPositionRoutine(position, duration));
        }

        System.Collections.IEnumerator FocusOnPositionRoutine(Vector3 position, float duration)
        {
            // A zero or negative duration moves the camera at once; otherwise a tween that ignores
            // time scale moves it, and the coroutine waits until the tween completes.
            if (duration > 0)
            {
                yield return DOTween.Sequence()
                    .SetUpdate(true)
                    .Insert(0f, targetCamera.transform.DOMove(ClampTargetPosition(position), duration))
                    .WaitForCompletion();
            }
            else
            {
                targetCamera.transform.position = ClampTargetPosition(position);
            }
        }

        float GetMaxOrthographicSize()
        {
            // Gives the largest size whose view still fits the collider on both axes: half the
            // height, or half the width divided by aspect. Example: a 40x30 collider with aspect 2
            // gives min(15, 10) = 10.
            var colliderBounds = clampPlane.bounds.size;

            var maxOrthographicSizeY = colliderBounds.y / 2f;
            var maxOrthographicSizeX = colliderBounds.x / targetCamera.aspect / 2f;

            return Mathf.Min(maxOrthographicSizeY, maxOrthographicSizeX);
        }

        void LateUpdate()
        {
            var deltaTime = Time.unscaledDeltaTime;
            // Drag runs before pinch in each frame, and both use unscaled time, so they still run
            // while the game's time scale is zero.
            DragUpdate(deltaTime);
            PinchUpdate(deltaTime);
        }

        #region Drag handlers

        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            // Touching the screen again stops any inertial glide that is still running, but not an
            // axis's spring-back from past the edge, which runs only while it has velocity.
            var overshot = CalculateDragOvershot(Vector2.zero);
            for (var i = 0; i < 2; i++)
            {
                if (overshot[i] == 0)
                    _dragVelocity[i] = 0;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _isDragging = true;

            // Each drag event moves the camera by the total offset from these starting values,
            // rather than adding up per-event deltas.
            _pointerStartPosition = eventData.position;
            _cameraPositionAtDragStart = targetCamera.transform.position;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _isDragging = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if(isLocked) return;

            var position = eventData.position;
            var pointerOffset = position - _pointerStartPosition;
            // The pointer offset converted to world units and negated, so that the content follows
            // the finger.
            var delta = targetCamera.ScreenToWorldPoint(Vector3.zero) -
                        targetCamera.ScreenToWorldPoint(new Vector3(pointerOffset.x, pointerOffset.y, 0));
            var targetCameraPosition = _cameraPositionAtDragStart + delta;
            // The overshot of the move from the current position to the target is added, which
            // pins the target to the edge. With elasticity, a rubber-band amount is then
            // subtracted, letting the view go partly past the edge.
            var overshot = CalculateDragOvershot(targetCameraPosition - GetCameraPosition());

            targetCameraPosition += (Vector3) overshot;

            if (isDragElastic)
            {
                if (overshot.x != 0)
                    targetCameraPosition.x -= RubberDelta(overshot.x, clampPlane.size.x, dragOvershotCoefficient);
                if (overshot.y != 0)
                    targetCameraPosition.y -= RubberDelta(overshot.y, clampPlane.size.y, dragOvershotCoefficient);
            }

            SetCameraPosition(targetCameraPosition);
        }

        /// <summary>
        /// Returns, per axis, the correction that would bring the view, shifted by delta, back
        /// inside the collider: positive past the min edge, negative past the max edge, zero when
        /// inside. Example: a view min x of -12 against a clamp min of -10 gives +2.
        /// </summary>
        private Vector2 CalculateDragOvershot(Vector2 delta)
        {
            var overshot = Vector2.zero;
            var clampBounds = new Bounds(clampPlane.transform.position, clampPlane.size);
            var viewportBounds = new Bounds(targetCamera.transform.position,
                new Vector3(targetCamera.orthographicSize * 2f * targetCamera.aspect,
                    targetCamera.orthographicSize * 2f, 0));

            var viewportBoundsMin = (Vector2) viewportBounds.min + delta;
            var viewportBoundsMax = (Vector2) viewportBounds.max + delta;

            if (viewportBoundsMin.x < clampBounds.min.x)
            {
                overshot.x = clampBounds.min.x - viewportBoundsMin.x;
            }
            else if (viewportBoundsMax.x > clampBounds.max.x)
            {
                overshot.x = clampBounds.max.x - viewportBoundsMax.x;
            }

            if (viewportBoundsMin.y < clampBounds.min.y)
            {
                overshot.y = clampBounds.min.y - viewportBoundsMin.y;
            }
            else if (viewportBoundsMax.y > clampBounds.max.y)
            {
                overshot.y = clampBounds.max.y - viewportBoundsMax.y;
            }

            return overshot;
        }

        private void StopDragInertia()
        {
            _dragVelocity = Vector2.zero;
        }

        Vector3 ClampTargetPosition(Vector3 targetPosition)
        {
            // Allows the camera centre to move half the collider size minus half the view size on
            // each side. Example: a collider 40 wide, size 5 and aspect 2 give ±10 around the
            // collider's x.
            float x;
            float y;

            x = clampPlane.size.x / 2f - targetCamera.orthographicSize * targetCamera.aspect;
            y = clampPlane.size.y / 2f - targetCamera.orthographicSize;

            targetPosition.x = Mathf.Clamp(targetPosition.x, clampPlane.transform.position.x - x,
                clampPlane.transform.position.x + x);
            targetPosition.y = Mathf.Clamp(targetPosition.y, clampPlane.transform.position.y - y,
                clampPlane.transform.position.y + y);
            targetPosition.z = _cameraStartPosition.z;

            return targetPosition;
        }

        private void DragUpdate(float deltaTime)
        {
            var overshot = CalculateDragOvershot(Vector2.zero);

            // The glide runs only after release and only while some velocity is left.
            if (!_isDragging && _dragVelocity != Vector2.zero)
            {
                var resultPosition = (Vector2) GetCameraPosition();

                for (var i = 0; i < 2; i++)
                {
                    // An axis past an edge springs back toward it through SmoothDamp, with the
                    // damping velocity kept in _dragVelocity between frames.
                    if (isDragElastic && overshot[i] != 0)
                    {
                        var cameraPosition = GetCameraPosition();
                        var velocity = _dragVelocity[i];
                        resultPosition[i] = Mathf.SmoothDamp(cameraPosition[i], cameraPosition[i] + overshot[i],
                            ref velocity, dragElasticity, Mathf.Infinity, deltaTime);
                        _dragVelocity[i] = velocity;
                    }
                    else if (isDragInertial)
                    {
                        _dragVelocity[i] *= Mathf.Pow(dragInertiaDecelerationRate, deltaTime);

                        if (Mathf.Abs(_dragVelocity[i]) < dragInertiaStopThreshold)
                        {
                            _dragVelocity[i] = 0;
                        }

                        resultPosition[i] += _dragVelocity[i] * deltaTime;
                    }
                    else
                    {
                        _dragVelocity[i] = 0;
                    }
                }

                if (_dragVelocity != Vector2.zero)
                {
                    // Without elasticity, the glide is clamped so that it stops at the edge.
                    if(!isDragElastic)
                    {
                        overshot = CalculateDragOvershot(resultPosition - (Vector2)(GetCameraPosition()));
                        resultPosition += overshot;
                    }

                    SetCameraPosition(resultPosition);
                }
            }

            if (_isDragging && isDragInertial)
            {
                // While dragging, velocity follows the camera's speed from frame to frame,
                // smoothed by lerping 10*deltaTime toward it, so a release carries the recent
                // speed into the glide.
                var newDelta = (GetCameraPosition() - _prevPosition) / deltaTime;
                _dragVelocity = Vector2.Lerp(_dragVelocity, newDelta, deltaTime * 10);
            }

            // Recorded every frame so that the next frame's speed sample starts from here.
            _prevPosition = GetCameraPosition();
        }

        #endregion

        #region Pinch handlers

        public void OnBeginMultiTouch(PinchEventData data)
        {
            _isPinching = true;
            // Starting a pinch cancels any glide that is running.
            StopDragInertia();
        }

        public void OnEndMultiTouch(PinchEventData data)
        {
            _isPinching = false;
        }

        public void OnPinch(PinchEventData eventData)
        {
            if(isLocked) return;
            _isPinching = true;
            // Maps the touch point to -1..1 around the screen centre, so the zoom shift leans
            // toward where the pinch happens.
            var touchPosition = targetCamera.ScreenToViewportPoint(new Vector3(eventData.position.x, eventData.position.y, 0));
            touchPosition -= Vector3.one * 0.5f;
            touchPosition *= 2;

            // Converts the pinch delta from pixels into world units at the current zoom.
            var delta = eventData.pinchDelta * (targetCamera.orthographicSize / (Screen.height / 2f));

            DoZooming(delta * zoomSpeedPinch, touchPosition);
        }

        #endregion

        #region Scroll handler

        public void OnScroll(PointerEventData eventData)
        {
            if(isLocked) return;
            StopDragInertia();
            var touchPosition = targetCamera.ScreenToViewportPoint(
                new Vector3(eventData.position.x, eventData.position.y, 0));
            touchPosition -= Vector3.one * 0.5f;
            touchPosition *= 2;

            DoZooming(eventData.scrollDelta.y * zoomSpeedScroll, touchPosition);
        }

        #endregion

        private void DoZooming(float delta, Vector3 origin)
        {
            Vector3 cameraPos = targetCamera.transform.position;
            var startOrthographicSize = targetCamera.orthographicSize;
            // A positive delta shrinks the size, which zooms in.
            var finalOrthographicSize = targetCamera.orthographicSize - delta;

            // As with dragging, the size is first pinned to its limits, and with elasticity a
            // rubber-band amount is then allowed past them.
            var overshot = CalculateZoomOvershot(finalOrthographicSize - targetCamera.orthographicSize);

            finalOrthographicSize += overshot;
            if (isPinchElastic && overshot != 0)
            {
                // The full zoom range serves as the scale for the rubber band.
                var maxElastic = _maxOrthographicSize - orthographicSizeLimit.x;
                finalOrthographicSize -= RubberDelta(overshot, maxElastic, pinchOvershotCoefficient);
            }

            targetCamera.orthographicSize = finalOrthographicSize;

            var localTouchPosition = origin;
            localTouchPosition.z = 0;
            // Shifts the camera toward the origin by the size change scaled per axis. Example:
            // origin x of 1 and size going from 10 to 8 with aspect 2 move the camera +4 in x.
            localTouchPosition.x *= -1 * (targetCamera.orthographicSize - startOrthographicSize) *
                                    targetCamera.aspect;
            localTouchPosition.y *= -1 * (targetCamera.orthographicSize - startOrthographicSize);

            var targetLocalCameraPosition = cameraPos + localTouchPosition;

            targetCamera.transform.position = ClampTargetPosition(targetLocalCameraPosition);
        }

        /// <summary>
        /// Returns the correction that brings the size, after delta, back into the range from the
        /// minimum to _maxOrthographicSize; zero when it is already inside.
        /// </summary>
        float CalculateZoomOvershot(float delta)
        {
            var overshot = 0f;
            var orthographicSize = targetCamera.orthographicSize;
            orthographicSize += delta;

            if (orthographicSize < orthographicSizeLimit.x)
            {
                overshot = orthographicSizeLimit.x - orthographicSize;
            }
            else if (orthographicSize > _maxOrthographicSize)
            {
                overshot = _maxOrthographicSize - orthographicSize;
            }

            return overshot;
        }

        private void PinchUpdate(float deltaTime)
        {
            // Once the pinch ends, a size outside the limits springs back. Velocity starts at 0
            // every frame, so no spring speed carries over between frames.
            if (!_isPinching)
            {
                var overshot = CalculateZoomOvershot(0);

                if (isPinchElastic && overshot != 0)
                {
                    var resultOrthographicSize = targetCamera.orthographicSize;

                    var velocity = 0f;
                    resultOrthographicSize = Mathf.SmoothDamp(resultOrthographicSize,
                        resultOrthographicSize + overshot, ref velocity, pinchElasticity, Mathf.Infinity, deltaTime);

                    targetCamera.orthographicSize = resultOrthographicSize;
                }
            }
        }

        /// <summary>
        /// Maps an overstretch to a signed amount that approaches size as the overstretch grows:
        /// size*(1 - 1/(|o|*c/size + 1)). Example: o = 10, c = 0.45 and size = 20 give about 3.67.
        /// </summary>
        private static float RubberDelta(float overStretching, float size, float overshotCoefficient)
        {
            return (1 - (1 / (Mathf.Abs(overStretching) * overshotCoefficient / size + 1))) * size *
                   Mathf.Sign(overStretching);
        }

        private Vector3 GetCameraPosition()
        {
            return targetCamera.transform.position;
        }

        /// <summary>
        /// Takes only x and y and always writes the start z, so moves cannot change the camera's
        /// depth.
        /// </summary>
        private void SetCameraPosition(Vector2 position)
        {
            targetCamera.transform.position =
                new Vector3(position.x, position.y, _cameraStartPosition.z);
        }
    }
}
