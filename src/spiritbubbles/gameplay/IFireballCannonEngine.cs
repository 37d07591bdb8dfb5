/*
 * Contract for the fireball cannon. It is shown, aimed through drag, tap and per-frame input,
 * fired and hidden, and each shot is requested through RequestShootFireball.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface IFireballCannonEngine : IBaseEngine
	{
		void Show();
		void Shoot();
		void Hide();
		void HandleDragInput(Vector2 position, GameplayInputEngine.DragInputState state);
		void HandleTapInput(Vector2 position);
		void HandleUpdate(float dt);

		Signal<FireballCannonEngine.ShootFireballVO> RequestShootFireball { get; }
	}
}
