/*
 * Template for user data edits. Execute runs the subclass's ChangeData and then always saves user
 * data, so subclasses only have to change the model.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public abstract class BaseModifyUserDataCommand : BaseCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public UserDataModel _userDataModel { protected get; set; }


        public void Execute()
        {
            ChangeData();
            _commandFactory.Get<SaveUserDataCommand>().Execute ();
        }

        protected abstract void ChangeData();

    }
}
