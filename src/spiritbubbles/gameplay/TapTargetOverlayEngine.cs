/*
 * Shows and removes tap targets. ShowTapTarget creates an unparented instance at the data's
 * position, links it to the data and starts its intro. HideTapTarget waits for the end animation,
 * then unlinks the instance and destroys it.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class TapTargetOverlayEngine : BaseEngine, ITapTargetOverlayEngine
	{
		public TapTargetBehaviour tapTargetPrefab;

		public void ShowTapTarget(TapTargetData targetData)
		{
			TapTargetBehaviour tapTarget = Instantiate(tapTargetPrefab.gameObject).GetComponent<TapTargetBehaviour>();

			tapTarget.transform.position = targetData.position;

			AttachBehaviourToData(targetData, tapTarget);

			tapTarget.StartAnimation();
		}

		public void HideTapTarget(TapTargetData targetData, bool isSelectedTarget)
		{
			StartCoroutine(HideTapTargetRoutine(targetData, isSelectedTarget));
		}

		private static IEnumerator HideTapTargetRoutine(TapTargetData targetData, bool isSelectedTarget)
		{
			TapTargetBehaviour target = GetBehaviourFromData<TapTargetBehaviour>(targetData);

			yield return target.EndAnimation(isSelectedTarget);

			// Unlinking comes before Destroy, so the data is not left holding a destroyed
			// behaviour.
			DetachDataBehaviour<TapTargetData, TapTargetBehaviour>(targetData);
			Destroy(target.gameObject);
		}
	}
}
