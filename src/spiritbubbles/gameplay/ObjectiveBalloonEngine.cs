/*
 * Spawns objective balloons under this engine from setup entries and links each behaviour to its
 * data. It relays each behaviour's bubble and height signals as two engine-wide signals keyed by
 * balloon data. Other calls look up the behaviour from the data to play side flames or to set a
 * balloon's height floor. Setup must run before those calls, since they go through the links it
 * creates.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveBalloonEngine : BaseEngine, IObjectiveBalloonEngine
    {
        public struct SetupBalloonVO
        {
            public ObjectiveBalloonData balloonData;
            public TransformConfig transformConfig;
        }

        public GameObject balloonPrefab;
        /// <summary>
        /// Holds every spawned behaviour; nothing in this class removes entries.
        /// </summary>
        private readonly List<ObjectiveBalloonBehaviour> _balloons = new List<ObjectiveBalloonBehaviour>();

        /// <summary>
        /// The signals are created in the constructor so listeners can attach before Setup runs.
        /// </summary>
        public ObjectiveBalloonEngine()
        {
            BubblePassedBalloon = new Signal<BubbleData, ObjectiveBalloonData>();
            BalloonReachedNewHeight = new Signal<ObjectiveBalloonData, int>();
        }

        public void ShowSideFlameEffect(ObjectiveBalloonData balloonData)
        {
            GetBehaviourFromData<ObjectiveBalloonBehaviour>(balloonData).PlaySideFlameEffect();
        }

        public void Setup(SetupBalloonVO[] balloons)
        {
            foreach (SetupBalloonVO balloonVo in balloons)
            {
                ObjectiveBalloonData balloonData = balloonVo.balloonData;
                Vector3 startPosition = balloonVo.transformConfig.pos.ToVector3();
                GameObject gameObject = Instantiate(balloonPrefab);
                gameObject.transform.parent = transform;
                // The configured position is local to this engine's transform, because the parent
                // is set first.
                gameObject.transform.localPosition = startPosition;
                ObjectiveBalloonBehaviour balloonBehaviour = gameObject.GetComponent<ObjectiveBalloonBehaviour>();
                AttachBehaviourToData(balloonData, balloonBehaviour);
                _balloons.Add(balloonBehaviour);
                // Listeners are added per balloon and are not removed in this class.
                balloonBehaviour.bubbleEntersBottomSensorSignal.AddListener(HandleBubbleEntersBalloonBottomSensor);
                balloonBehaviour.balloonReachedNewHeightSignal.AddListener(HandleBalloonReachedNewHeight);
            }
        }

        public void EscapeLevelBottom(ObjectiveBalloonData objectiveBalloon)
        {
            GetBehaviourFromData<ObjectiveBalloonBehaviour>(objectiveBalloon).KeepCurrentHeightAtAnyCost();
        }

        public Signal<BubbleData, ObjectiveBalloonData> BubblePassedBalloon { get; private set; }
        public Signal<ObjectiveBalloonData, int> BalloonReachedNewHeight { get; private set; }

		private void HandleBubbleEntersBalloonBottomSensor(BubbleData bubbleData, ObjectiveBalloonData balloonData)
		{
			BubblePassedBalloon.Dispatch(bubbleData, balloonData);
		}

        /// <summary>
        /// Converts the behaviour to its data, so listeners receive balloon data as with the bubble
        /// signal.
        /// </summary>
        private void HandleBalloonReachedNewHeight(ObjectiveBalloonBehaviour balloon, int height)
        {
            BalloonReachedNewHeight.Dispatch(balloon.data, height);
        }
    }
}
