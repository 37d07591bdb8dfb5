using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Shows its story elements (built hidden) while its input line is on and hides them when it
	/// turns off.
	/// </summary>
	public class GameplayStoryElementSwitchBlock : LogicBlock
	{
		[Inject]
		public IGameplayStoryElementEngine _gameplayStoryElementEngine { private get; set; }

		private readonly List<GameplayStoryElementData> _storyElements = new List<GameplayStoryElementData>();

		/// <summary>
		/// A reference to a story element id that was not built is logged and left out.
		/// </summary>
		public void Setup(GameplayStoryElementSwitchConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, GameplayStoryElementData> createdStoryElements)
		{
			foreach (int storyElementRef in config.storyElementRefs)
			{
				GameplayStoryElementData storyElement;
				if (createdStoryElements.TryGetValue(storyElementRef, out storyElement))
				{
					_storyElements.Add(storyElement);
				}
				else
				{
					SBDebug.LogError("Story element switch names a missing story element", storyElementRef.ToString());
				}
			}
			ListenToInputLine(logicLineDeserializer.GetLogicLine(config.inputLine));
		}

		protected override void HandleInputLineChanged(LogicLine line)
		{
			foreach (GameplayStoryElementData storyElement in _storyElements)
			{
				if (line.IsOn)
				{
					_gameplayStoryElementEngine.ShowStoryElement(storyElement);
				}
				else
				{
					_gameplayStoryElementEngine.HideStoryElement(storyElement);
				}
			}
		}
	}
}
