using alsanor.spiritbubbles.foundation;

// ReSharper disable once CheckNamespace

namespace alsanor.spiritbubbles.city {
	/// <summary>
	/// Groups signals going to the UI and signals raised by the UI.
	/// </summary>
	public class CitySignals {

		public readonly ToUI toUI = new ToUI();

		public readonly FromUI fromUI = new FromUI();

		/// <summary>
		/// Has no signals yet.
		/// </summary>
		public class ToUI {
		}


		// Signals triggered from UI.
		public class FromUI {

			// Attached to button components
			public ButtonSignal settingsButtonPressedSignal = new ButtonSignal();
			public ButtonSignal worldButtonPressedSignal = new ButtonSignal();
			public ButtonSignal debugButtonPressedSignal = new ButtonSignal();
		}
	}
}
