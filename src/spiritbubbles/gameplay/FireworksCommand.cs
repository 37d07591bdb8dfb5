/*
 * Fires every remaining cannon shot as a firework, then waits for the board to settle. Run sets
 * flags that turn off chain-reaction effects and companion charge-up, disables logic and stacks a
 * firework cannon rule. It then shoots at random angles until the cannon is out of shots, and
 * finally waits for falling bubbles and then for falling shards. The rule's color list depends on
 * the level: all mapped colors when the level has no color groups, that one color when it has one,
 * and otherwise per-color copy counts from a config entry keyed by the resource types the level
 * uses.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class FireworksCommand : AsyncCommand
	{
		[Inject]
		public CannonModel _cannonModel { private get; set; }
		[Inject]
		public CommandFactory _commandFactory { private get; set; }
		[Inject]
		public ICannonEngine _cannonEngine { private get; set; }
		[Inject]
		public CompanionModel _companionModel { private get; set; }
		[Inject]
		public PauseModel _pauseModel { private get; set; }
		[Inject]
		public ConfigService _configService { private get; set; }
		[Inject]
		public BubbleColorModel _bubbleColorModel { private get; set; }

		protected override IEnumerator Run()
		{
			_pauseModel.isChainReactionEffectDisabledByFireworks = true;
			
			// disable charge up
			_companionModel.isChargeUpDisabledByFireworks = true;

			_commandFactory.Get<DisableLogicCommand>().Execute();

			PrepareCannonRuleForFirework();
			// The ternary guards the division when no shots are left. Shots end up no more than
			// 0.5 s apart and share about 3 s overall: 4 shots give min(0.5, 0.75) = 0.5 s, and 12
			// shots give 0.25 s.
			float delayBetweenShots = _cannonModel.shotsLeft > 0 ? Math.Min(0.5f, 3f/_cannonModel.shotsLeft) : 0;

			while (!_cannonModel.IsOutOfShots)
			{
				yield return new WaitForSeconds(delayBetweenShots);
				// Int Range excludes the maximum, so angles run from -45 to 44.
				int randomAngle = UnityEngine.Random.Range(-45, 45);
				_cannonEngine.ShootFireworkBubble(randomAngle);
			}

			yield return _commandFactory.Get<WaitForFallingBubblesCommand>().ExecuteAsync();

			yield return _commandFactory.Get<WaitForFallingShardsCommand>().ExecuteAsync();
		}

		private void PrepareCannonRuleForFirework()
		{
            var levelColorGroups = _bubbleColorModel.GetResourceColorGroupsForThisLevel();

            List<BubbleColor> colors;
            if (levelColorGroups.Count == 0)
            {
                colors = new List<BubbleColor>(_bubbleColorModel.groupToColorMap.Values);
            }
            else if (levelColorGroups.Count == 1)
            {
                var singleGroupColors = new List<BubbleColor>();
                singleGroupColors.Add(_bubbleColorModel.groupToColorMap[levelColorGroups[0]]);
                colors = singleGroupColors;
            }
            else
            {
                colors = CalculateFireworksColorsWithProbabilities();
            }

            // Stacked on top of the current rule and built with that rule's config.
            _cannonModel.StackCannonRule(new FireworkCannonRule(colors, _cannonModel.CurrentCannonRule.config, _bubbleColorModel.groupToColorMap));
		}

	    /// <summary>
	    /// Assumes each Resource.Type's numeric value is its position in typeFlags and in
	    /// relativeProbabilities.
	    /// </summary>
	    private int ResourceTypeIndex(Resource.Type type)
	    {
	        return (int) type;
	    }

        /// <summary>
        /// The key has one character per resource type, with '1' where the level uses that type;
        /// for example, four types with the level using types 0 and 2 give "1010". A missing key is
        /// logged, and the level's colors are returned once each.
        /// </summary>
        private List<BubbleColor> CalculateFireworksColorsWithProbabilities()
        {
            List<BubbleColor> levelColors = _bubbleColorModel.GetResourceColorGroupsForThisLevel().ConvertAll(colorGroup => _bubbleColorModel.groupToColorMap[colorGroup]);
            List<Resource.Type> resourceTypes = Resource.GetAllTypes();

            // make a string with as many zeroes as types and check which color/resource are present in this level
            char[] typeFlags = new char[resourceTypes.Count];
            for (int j = 0; j < resourceTypes.Count; j++)
            {
                typeFlags[j] = '0';
            }

            List<Resource.Type> resourceTypesForLevel = _bubbleColorModel.GetResourcesForThisLevel();
            foreach (Resource.Type t in resourceTypes)
            {
                if (resourceTypesForLevel.Contains(t))
                {
                    typeFlags[ResourceTypeIndex(t)] = '1';
                }
            }

            string key = new string(typeFlags);

            Dictionary<string, FireworkProbabilitySet> probs = _configService.GetConfig<ScoringConfig>().fireworkProbabilities;
            if (!probs.ContainsKey(key))
            {
                SBDebug.LogError("Could not resolve firework probability", "Signature key: " + key);
                return levelColors;
            }

            FireworkProbabilitySet probabilities = probs[key];
            List<BubbleColor> finalColors = new List<BubbleColor>();

            // Goes over all resource types, not just the level's, and adds
            // relativeProbabilities[index] copies of each type's color; a count of zero or less
            // adds none.
            foreach (Resource.Type type in resourceTypes)
            {
                BubbleColor color = _bubbleColorModel.allResourcesToColorsMap[type];
                int index = ResourceTypeIndex(type);
                int copies = probabilities.relativeProbabilities[index];
                for (int k = 0; k < copies; k++)
                {
                    finalColors.Add(color);
                }
            }

            return finalColors;
        }
    }
}
