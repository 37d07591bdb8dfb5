/*
 * Command that hides the loading overlay through LoadingRoot.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class HideLoadingScreenCommand : BaseCommand
    {
        public void Execute()
        {
            LoadingRoot.Hide();
        }
    }
}
