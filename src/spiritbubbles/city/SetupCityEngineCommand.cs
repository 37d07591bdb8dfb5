// ReSharper disable once CheckNamespace
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
	/// <summary>
	/// Command whose Execute has the injected city engine load its visuals from the injected city
	/// model.
	/// </summary>
	public class SetupCityEngineCommand : BaseCommand {

		[Inject]
		public ICityEngine _cityEngine { private get; set; }
		
		[Inject]
		public CityModel _cityModel { private get; set; }

		
		public SetupCityEngineCommand() {
		}


		public void Execute() {
			_cityEngine.LoadVisuals(_cityModel);
		}
	}
}
