using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Turns its output line on for good once every flammable it names is lit; it looks after
	/// each gameplay state change (lighting a flammable is one).
	/// </summary>
	public class LitFireLogicBlock : LogicBlock
	{
		[Inject]
		public GameplaySignals _gameplaySignals { private get; set; }

		private readonly List<FireObjectiveFlammableData> _flammables = new List<FireObjectiveFlammableData>();
		private LogicLine _outputLine;
		private bool _isLit;

		/// <summary>
		/// A reference to a flammable id that was not built is logged and left out.
		/// </summary>
		public void Setup(LitFireLogicConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, FireObjectiveFlammableData> createdFlammables)
		{
			_outputLine = logicLineDeserializer.GetLogicLine(config.outputLine);
			foreach (int flammableRef in config.flammableRefs)
			{
				FireObjectiveFlammableData flammable;
				if (createdFlammables.TryGetValue(flammableRef, out flammable))
				{
					_flammables.Add(flammable);
				}
				else
				{
					SBDebug.LogError("Lit fire logic names a missing flammable", flammableRef.ToString());
				}
			}
			_gameplaySignals.gameplayStateChangedSignal.AddListener(Evaluate);
		}

		private void Evaluate()
		{
			if (_isLit || IsLogicDisabled)
			{
				return;
			}
			foreach (FireObjectiveFlammableData flammable in _flammables)
			{
				if (!flammable.isLit)
				{
					return;
				}
			}
			_isLit = true;
			_gameplaySignals.gameplayStateChangedSignal.RemoveListener(Evaluate);
			SetOutputLine(_outputLine, true);
		}
	}
}
