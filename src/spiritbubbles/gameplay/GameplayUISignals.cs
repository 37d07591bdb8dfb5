/*
 * Groups the signals passed between gameplay code and its UI into two readonly holders, fromUI and
 * toUI. GameplayUIController subscribes to fromUI.pauseButtonPressed, and GameplayContext shares
 * the whole object as a singleton.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay {

    public class GameplayUISignals {

        /// <summary>
        /// Readonly fields keep each holder and each signal the same object for the context's
        /// lifetime, so listeners added once stay attached to the objects that publishers dispatch
        /// on.
        /// </summary>
        public readonly FromUI fromUI = new FromUI();
        public readonly ToUI toUI = new ToUI();

        public class FromUI {

            public readonly Alsanor.Signals.Signal restartLevelSignal = new Alsanor.Signals.Signal();
            public readonly Alsanor.Signals.Signal quitGameplaySignal = new Alsanor.Signals.Signal();
            /// <summary>
            /// Button events use ButtonSignal rather than the plain Signal used for restart and
            /// quit, and boostButtonPressed also carries the BoostType that was pressed.
            /// </summary>
            public readonly ButtonSignal pauseButtonPressed = new ButtonSignal();
            public readonly ButtonSignal<BoostType> boostButtonPressed = new ButtonSignal<BoostType>();
            public readonly ButtonSignal skipButtonDown = new ButtonSignal();
            public readonly ButtonSignal beatLevel = new ButtonSignal();

        }

        public class ToUI {

            public readonly Alsanor.Signals.Signal<ObjectiveType, int, int> updateObjectiveProgress = new Alsanor.Signals.Signal<ObjectiveType, int, int>();
            public readonly Alsanor.Signals.Signal<int> updateScore = new Alsanor.Signals.Signal<int>();
            public readonly Alsanor.Signals.Signal<float> updateScoreCombo = new Alsanor.Signals.Signal<float>();
            public readonly Alsanor.Signals.Signal<int> updateScoreChain = new Alsanor.Signals.Signal<int>();
            public readonly Alsanor.Signals.Signal<BoostType, bool> setBoostButtonActiveMode = new Alsanor.Signals.Signal<BoostType, bool>();
            public readonly Alsanor.Signals.Signal<BoostType> unlockBoostButton = new Alsanor.Signals.Signal<BoostType>();
            /// <summary>
            /// The three companion signals carry the same kinds of values as CompanionModel's
            /// isEnabled and powerUpType, plus a float progress value.
            /// </summary>
            public readonly Alsanor.Signals.Signal<bool> setCompanionGaugeEnabled = new Alsanor.Signals.Signal<bool>();
            public readonly Alsanor.Signals.Signal<PowerUpType> setCompanionPowerUpType = new Alsanor.Signals.Signal<PowerUpType>();
            public readonly Alsanor.Signals.Signal<float> setCompanionGaugeProgress = new Alsanor.Signals.Signal<float>();
            public readonly Alsanor.Signals.Signal<bool> setPauseButtonEnabled = new Alsanor.Signals.Signal<bool>();
            public readonly Alsanor.Signals.Signal<ResourceCollection> updateGatheredResources = new Alsanor.Signals.Signal<ResourceCollection>();

        }

    }
}
