/*
 * Modal lifecycle: Open, Suspend, Resume and Close return Coroutines; it also takes a z-index and
 * reports dark background and dismiss-on-resume needs.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    public interface IModalSceneRoot
    {
        void SetZIndex(int index);
        bool RequiresDarkBackground { get; }
        Coroutine Open();
        Coroutine Suspend();
        Coroutine Resume();
        Coroutine Close();
        bool ShouldDismissOnResume { get; }
        void ResumeAndDismiss();
    }
}
