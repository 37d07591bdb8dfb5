/*
 * Creates a data object for each objective balloon in the config, records it in
 * ObjectiveBalloonModel, and passes it with the balloon's transform config to the engine in one
 * Setup call.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildObjectiveBalloonCommand : BaseCommand
    {
        [Inject]
        public ObjectiveBalloonModel _objectiveBalloonModel { private get; set; }

        [Inject]
        public IObjectiveBalloonEngine _objectiveBalloonEngine { private get; set; }

        public void Execute(LevelConfig levelConfig)
        {
            // With no balloons, the engine's Setup is not called at all.
            if (levelConfig.objectiveBalloons.Count > 0)
            {
                // populate balloons
                var setupBalloonVOs = new ObjectiveBalloonEngine.SetupBalloonVO[levelConfig.objectiveBalloons.Count];
                for (int i = 0; i < levelConfig.objectiveBalloons.Count; i++)
                {
                    var objectiveBalloonData = new ObjectiveBalloonData()
                    {
                        hasReachedTheTop = false
                    };

                    // Entry i of the array and the i-th balloon added to the model come from the
                    // same config entry, so both follow config order.
                    setupBalloonVOs[i].balloonData = objectiveBalloonData;
                    setupBalloonVOs[i].transformConfig = levelConfig.objectiveBalloons[i].transform;

                    _objectiveBalloonModel.balloons.Add(objectiveBalloonData);
                }

                _objectiveBalloonEngine.Setup(setupBalloonVOs);
            }

        }
    }
}
