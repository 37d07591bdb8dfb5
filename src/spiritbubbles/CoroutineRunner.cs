using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// Runs the coroutines of a context's commands; they end when its scene goes.
	/// </summary>
	public class CoroutineRunner : MonoBehaviour
	{
		public Coroutine StartRoutine(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}
	}
}
