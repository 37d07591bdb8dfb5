/*
 * Dependency-injection context for the city: CreateControllers supplies the startup, map and UI
 * controllers, and mapBindings adds the city signals, city model and modal dialog model as single
 * shared instances on top of the base bindings.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

// ReSharper disable once CheckNamespace

namespace alsanor.spiritbubbles.city {
	public class CityContext : BaseControllerContext {

		public CityContext(ContextView contextView) : base(contextView) {
		}

		protected override List<BaseController> CreateControllers() {

			return new List<BaseController> {
				new CityStartupController(),
				new CityMapController(),
				new CityUIController(),
			};
		}


		protected override void mapBindings() {

			base.mapBindings();
			
			injectionBinder.Bind<CitySignals>().ToSingleton();

			injectionBinder.Bind<CityModel>().ToSingleton();
			
			injectionBinder.Bind<ModalDialogModel>().ToSingleton();
		}
	}
}
