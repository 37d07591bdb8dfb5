/*
 * Builds four extra-shot packages from the current board, shows them in a modal dialog and records
 * whether the player bought one. Run first rates each fully on-screen color by the bubbles of that
 * color on screen and across the level grid. It then builds packages that mix rating-based picks
 * with uniform picks: four rating-based colors in the first package, two in the second, one in the
 * third and none in the random package. PrepareRatings fills the shared _colorRatings list, so it
 * must run before any package is created.
 */
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ExtraShotsPanelCommand : AsyncCommand
    {
        /// <summary>
        /// Weight added per bubble of a color, with hinged bubbles counting more than free ones.
        /// For example, one free on-screen red bubble plus two hinged red bubbles on the grid gives
        /// red 0.1 + 2 × 0.09 = 0.28.
        /// </summary>
        private const float WEIGHT_ONSCREEN_BUBBLE = 0.1f;
        private const float WEIGHT_ONSCREEN_HINGED_BUBBLE = .5f;
        private const float WEIGHT_OFFSCREEN_BUBBLE = 0.02f;
        private const float WEIGHT_OFFSCREEN_HINGED_BUBBLE = 0.09f;

        /// <summary>
        /// Holds one entry per completely-on-screen color, each starting at weight 0;
        /// PrepareRatings rebuilds it on every Run.
        /// </summary>
        private List<WeightedBubbleColor> _colorRatings;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public BubbleColorModel _bubbleColorModel { private get; set; }

        [Inject]
        public GameplayStateModel _gameplayStateModel { private get; set; }

        [Inject]
        public LevelModel _levelModel { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }

        /// <summary>
        /// Reset to false before the dialog opens and set true only when the dialog ends with
        /// PURCHASED.
        /// </summary>
        public bool HasPurchased { get; private set; }

        protected override IEnumerator Run()
        {
            PrepareRatings();

            var panelConfig = new GameplayExtraShotsDialogRoot.ExtraShotsPanelConfig
            {
                packages = new[]
                {
                    CreateFirstPackage(),
                    CreateSecondPackage(),
                    CreateThirdPackage(),
                    CreateRandomPackage()
                }
            };

            HasPurchased = false;

            var dialogCommand = _commandFactory.Get<ShowModalDialogCommand<GameplayExtraShotsDialogRoot, GameplayExtraShotsDialogRoot.Result>>();

            // The callback hands the packages to the dialog root. The yield holds Run until the
            // dialog command finishes, and only then is UserAction read.
            yield return dialogCommand.ExecuteAsync((root) => {
                root.ConfigureExtraShotsPanel(panelConfig);
            });

            if (dialogCommand.UserAction == GameplayExtraShotsDialogRoot.Result.PURCHASED)
            {
                HasPurchased = true;
            }
        }

        private GameplayExtraShotsDialogRoot.PackageConfig CreateFirstPackage()
        {
            // The three fixed packages cost defaultCost; only the random package uses randomCost.
            return new GameplayExtraShotsDialogRoot.PackageConfig
            {
                packageName = "1",
                colors = new[]
                {
                    GetWeightedRandomColor(),
                    GetWeightedRandomColor(),
                    GetWeightedRandomColor(),
                    GetWeightedRandomColor()
                },
                price = _configService.GetConfig<ExtraShotsConfig>().defaultCost
            };
        }

        private GameplayExtraShotsDialogRoot.PackageConfig CreateSecondPackage()
        {
            return new GameplayExtraShotsDialogRoot.PackageConfig
            {
                packageName = "2",
                colors = new[]
                {
                    GetWeightedRandomColor(),
                    GetWeightedRandomColor(),
                    GetRandomColor(),
                    GetRandomColor()
                },
                price = _configService.GetConfig<ExtraShotsConfig>().defaultCost
            };
        }

        private GameplayExtraShotsDialogRoot.PackageConfig CreateThirdPackage()
        {
            return new GameplayExtraShotsDialogRoot.PackageConfig
            {
                packageName = "3",
                colors = new[]
                {
                    GetWeightedRandomColor(),
                    GetRandomColor(),
                    GetRandomColor(),
                    GetRandomColor()
                },
                price = _configService.GetConfig<ExtraShotsConfig>().defaultCost
            };
        }

        private GameplayExtraShotsDialogRoot.PackageConfig CreateRandomPackage()
        {
            return new GameplayExtraShotsDialogRoot.PackageConfig
            {
                packageName = "random",
                colors = new[]
                {
                    GetRandomColor(),
                    GetRandomColor(),
                    GetRandomColor(),
                    GetRandomColor()
                },
                price = _configService.GetConfig<ExtraShotsConfig>().randomCost
            };
        }

        /// <summary>
        /// Only colors listed in completelyOnScreenColors get an entry. Bubbles of any other color
        /// found in either loop add nothing, because IncreaseRating finds no match for them.
        /// </summary>
        private void PrepareRatings()
        {
            _colorRatings = new List<WeightedBubbleColor>();

            foreach (var color in _gameplayStateModel.completelyOnScreenColors)
            {
                _colorRatings.Add(new WeightedBubbleColor(color));
            }

            foreach (var bubbleData in _gameplayStateModel.completelyOnScreenBubbles)
            {
                if (bubbleData.hinge == null)
                {
                    IncreaseRating(bubbleData.color, WEIGHT_ONSCREEN_BUBBLE);
                }
                else
                {
                    IncreaseRating(bubbleData.color, WEIGHT_ONSCREEN_HINGED_BUBBLE);
                }
            }

            // Every grid node that holds a bubble adds the smaller weights; empty nodes are
            // skipped.
            foreach (var gridNodeData in _levelModel.gridNodeList)
            {
                if (gridNodeData.BubbleData != null)
                {
                    if (gridNodeData.BubbleData.hinge == null)
                    {
                        IncreaseRating(gridNodeData.BubbleData.color, WEIGHT_OFFSCREEN_BUBBLE);
                    }
                    else
                    {
                        IncreaseRating(gridNodeData.BubbleData.color, WEIGHT_OFFSCREEN_HINGED_BUBBLE);
                    }
                }
            }
        }

        /// <summary>
        /// Adds value to every entry with a matching color; if no entry matches, the call does
        /// nothing.
        /// </summary>
        private void IncreaseRating(BubbleColor color, float value)
        {
            for (int i = 0; i < _colorRatings.Count; i++)
            {
                if (_colorRatings[i].Color == color)
                {
                    _colorRatings[i].Weight += value;
                }
            }
        }

        /// <summary>
        /// Copies the ratings into parallel arrays, marks every entry pickable and lets
        /// RandomIndexGenerator.GetIndex choose the index from the weights.
        /// </summary>
        private BubbleColor GetWeightedRandomColor()
        {
            BubbleColor color;
            if (_colorRatings.Count > 0)
            {
                var i = 0;
                var values = new BubbleColor[_colorRatings.Count];
                var weights = new float[_colorRatings.Count];
                var pickable = new bool[_colorRatings.Count];
                foreach (var data in _colorRatings)
                {
                    values[i] = data.Color;
                    weights[i] = data.Weight;
                    pickable[i] = true;
                    i++;
                }
                color = values[RandomIndexGenerator.GetIndex(weights, pickable)];
            }
            else
            {
                // With no rated colors, the pick falls back to a uniform one.
                color = GetRandomColor();
            }

            return color;
        }

        /// <summary>
        /// Picks uniformly from the completely-on-screen colors. If there are none, it picks from
        /// the rated colors, and failing that it uses the color mapped from a random ColorGroup.
        /// </summary>
        private BubbleColor GetRandomColor()
        {
            BubbleColor result;
            var colors = _gameplayStateModel.completelyOnScreenColors;
            if (colors.Count > 0)
            {
                result = colors.RandomElement();
            }
            else if (_colorRatings.Count > 0)
            {
                // Range with int arguments excludes the upper bound, so the index stays within
                // 0..Count-1.
                result = _colorRatings[UnityEngine.Random.Range(0, _colorRatings.Count)].Color;
            }
            else
            {
                result = _bubbleColorModel.groupToColorMap[EnumUtils.GetRandomElement<config.ColorGroup>()];
            }

            return result;
        }

        /// <summary>
        /// Pairs a color with its accumulated rating. Color is fixed at construction, and Weight
        /// starts at 0 and is raised only by IncreaseRating.
        /// </summary>
        private class WeightedBubbleColor
        {
            public WeightedBubbleColor(BubbleColor color)
            {
                Color = color;
                Weight = 0;
            }
            public BubbleColor Color { get; private set; }

            public float Weight { get; set; }

        }
    }
}
