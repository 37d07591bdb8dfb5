/*
 * Scene entry point that builds the city context in OnAwake. Order matters: the coroutine runner
 * and the engines are bound before context.Start, so they are already bound when the context
 * starts, and CityRoot is bound, injected and given OnPostConstruct only after the context has
 * started.
 */
using strange.extensions.injector.api;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

// ReSharper disable once CheckNamespace

namespace alsanor.spiritbubbles.city {
	public class CityContextBootstrap : ChildContextBootstrap {

		public CoroutineRunner coroutineRunner;
		public CityRoot cityRoot;
		public BlockInputEngine blockInputEngine;
		
		[Header("Engines")]
		public CityEngine cityEngine;

		private IInjectionBinder _injectionBinder;


		protected override void OnAwake() {

			CityContext cityContext = new CityContext(this);
			context = cityContext;
			_injectionBinder = cityContext.injectionBinder;

			_injectionBinder.Bind<CoroutineRunner>().ToValue(coroutineRunner);

			BindEngines();
			
			context.Start();

			// Start main city injection process
			_injectionBinder.Bind<CityRoot>().ToValue(cityRoot);
			_injectionBinder.injector.Inject(cityRoot);
			cityRoot.OnPostConstruct();
		}


		private void BindEngines() {
			_injectionBinder.Bind<ICityEngine>().ToValue(cityEngine);
			_injectionBinder.Bind<IBlockInputEngine>().ToValue(blockInputEngine);
		}
	}
}
