/*
 * Drives the lifetime of one non-modal tutorial scene. It loads the scene additively, lets the
 * caller configure it, opens it, waits for completion, then closes and destroys it. Input is
 * locked during loading and opening and again during closing, but not while the player interacts
 * with the scene. Breadcrumbs record each show and hide by root type name.
 */
using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShowNonModalTutorialSceneCommand<TRoot> : BaseAsyncCommand where TRoot : NonModalTutorialSceneRoot
    {
        [Inject]
        public IBlockInputEngine _blockInputEngine { private get; set; }

        [Inject]
        public ModalDialogModel _modalDialogModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public Coroutine ExecuteAsync(Action<TRoot> beforeShowCallback = null)
        {
            return StartCoroutine(Run(beforeShowCallback));
        }

        IEnumerator Run(Action<TRoot> beforeShowCallback = null)
        {
            Type rootType = typeof(TRoot);
            string rootTypeString = "Show root: " + rootType.Name;

            SBDebug.AddBreadcrumb(rootTypeString);
            BlockInputToken blockInputToken = _blockInputEngine.LockInput(rootTypeString);

            // Instantiate and construct modal scene
            var loadSceneAdditiveCommand = _commandFactory.Get<LoadSceneAdditiveCommand<TRoot>>();

            yield return loadSceneAdditiveCommand.ExecuteAsync();

            TRoot root = loadSceneAdditiveCommand.LoadedSceneRoot;
            {
                if(beforeShowCallback != null) {
                    // Runs before Open so that configuration, including sorting order, is in place
                    // when the fade-in starts.
                    beforeShowCallback(root);
                }
                yield return root.Open();
            }
            _blockInputEngine.UnlockInput(blockInputToken);

            yield return root.WaitForCompletion();

            blockInputToken = _blockInputEngine.LockInput("close " + rootTypeString);
            yield return root.Close();
            // Destroying the object after the close fade triggers the root's OnDestroy.
            GameObject.Destroy(root.gameObject);
            _blockInputEngine.UnlockInput(blockInputToken);

            SBDebug.AddBreadcrumb("Hide root: " + rootType.Name);
        }

	}
}
