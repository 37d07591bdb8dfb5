/*
 * Holds gameplay-wide signals shared through the context's singleton binding: a parameterless
 * state-change signal and two signals whose payloads are small structs.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay {

    public class GameplaySignals {

        public readonly Alsanor.Signals.Signal gameplayStateChangedSignal = new Alsanor.Signals.Signal();

        public readonly UpdateObjectiveSignal updateObjectiveSignal = new UpdateObjectiveSignal();
        public readonly SpawnPowerUpSignal spawnPowerUpSignal = new SpawnPowerUpSignal();

        public class UpdateObjectiveSignal : Alsanor.Signals.Signal<UpdateObjectiveSignal.Data> {

            /// <summary>
            /// The payloads are structs, so each dispatch passes their fields by value rather than
            /// a shared object.
            /// </summary>
            public struct Data {
                public ObjectiveType type;
                public int amount;
            }
        }

        public class SpawnPowerUpSignal : Alsanor.Signals.Signal<SpawnPowerUpSignal.Data> {

            public struct Data {
                public BubbleData bubble;
                public PowerUpType type;
            }
        }

    }
}
