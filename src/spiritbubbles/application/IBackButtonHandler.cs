/*
 * Implemented by anything that reacts to the back button through OnBackButton.
 */
namespace alsanor.spiritbubbles.application
{
    public interface IBackButtonHandler
    {
        void OnBackButton();
    }
}
