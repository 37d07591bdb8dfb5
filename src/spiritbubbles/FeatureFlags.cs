/*
 * Resolves each feature flag by checking debug overrides before remote configuration. Every
 * property first checks the force-enable set in DebugOptions, then the force-disable set. Only if
 * neither is set does it read the FeatureFlagsConfig returned by the injected ConfigService.
 * Nothing is cached, so each read reflects the current overrides and config.
 */
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles
{
    public class FeatureFlags
    {
        /// <summary>
        /// Only the fallback path calls this service, so a flag that has a debug override can be
        /// read without it.
        /// </summary>
        [Inject] public ConfigService _configService { private get; set; }

        /// <summary>
        /// The same three-step lookup repeats in every property below. A new flag needs a field of
        /// the same name in FeatureFlagsConfig and in both override objects of DebugOptions. The
        /// debug flag screen lists flags by the public fields of FeatureFlagsConfig.
        /// </summary>
        public bool chainReactionSlomo
        {
            get
            {
                // Force-enable is checked first, so a flag set in both override objects reads as
                // true.
                if (DebugOptions.Instance.featureFlagsOverrideEnable.chainReactionSlomo)
                {
                    return true;
                }

                if (DebugOptions.Instance.featureFlagsOverrideDisable.chainReactionSlomo)
                {
                    return false;
                }

                // Fetches the config on every read rather than keeping a copy, so config changes
                // show up on the next access.
                return _configService.GetConfig<FeatureFlagsConfig>().chainReactionSlomo;
            }
        }
        public bool trackPerformance
        {
            get
            {
                if (DebugOptions.Instance.featureFlagsOverrideEnable.trackPerformance)
                {
                    return true;
                }

                if (DebugOptions.Instance.featureFlagsOverrideDisable.trackPerformance)
                {
                    return false;
                }

                return _configService.GetConfig<FeatureFlagsConfig>().trackPerformance;
            }
        }

        public bool fireball
        {
            get
            {
                if (DebugOptions.Instance.featureFlagsOverrideEnable.fireball)
                {
                    return true;
                }

                if (DebugOptions.Instance.featureFlagsOverrideDisable.fireball)
                {
                    return false;
                }

                return _configService.GetConfig<FeatureFlagsConfig>().fireball;
            }
        }

        public bool bombRush
        {
            get
            {
                if (DebugOptions.Instance.featureFlagsOverrideEnable.bombRush)
                {
                    return true;
                }

                if (DebugOptions.Instance.featureFlagsOverrideDisable.bombRush)
                {
                    return false;
                }

                return _configService.GetConfig<FeatureFlagsConfig>().bombRush;
            }
        }

        public bool lifesInLostDialog
        {
            get
            {
                if (DebugOptions.Instance.featureFlagsOverrideEnable.lifesInLostDialog)
                {
                    return true;
                }

                if (DebugOptions.Instance.featureFlagsOverrideDisable.lifesInLostDialog)
                {
                    return false;
                }

                return _configService.GetConfig<FeatureFlagsConfig>().lifesInLostDialog;
            }
        }


        public bool helpshift
        {
            get
            {
                if (DebugOptions.Instance.featureFlagsOverrideEnable.helpshift)
                {
                    return true;
                }

                if (DebugOptions.Instance.featureFlagsOverrideDisable.helpshift)
                {
                    return false;
                }

                return _configService.GetConfig<FeatureFlagsConfig>().helpshift;
            }
        }

        public bool languageSwitch
        {
            get
            {
                if (DebugOptions.Instance.featureFlagsOverrideEnable.languageSwitch)
                {
                    return true;
                }

                if (DebugOptions.Instance.featureFlagsOverrideDisable.languageSwitch)
                {
                    return false;
                }

                return _configService.GetConfig<FeatureFlagsConfig>().languageSwitch;
            }
        }
    }
}
