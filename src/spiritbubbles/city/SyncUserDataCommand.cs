/*
 * Runs as an async command that sends local progress to the server. If the service starts a fetch
 * because the server holds progress not yet merged, it first shows a loading wait for that fetch.
 * It then switches to the pending progress and writes it.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class SyncUserDataCommand : AsyncCommand
    {
        /// <summary>
        /// Timeout in seconds handed to WaitWhileLoadingCommand.
        /// </summary>
        private const float WAIT_IF_UNMERGED_PROGRESS_TIMEOUT = 3f;

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public RemoteUserDataService _userDataService { private get; set; }

        protected override IEnumerator Run()
        {
            bool startedFetchDueToUnmergedProgress = _userDataService.FetchIfServerHasUnmergedProgress();

            if (startedFetchDueToUnmergedProgress)
            {
                yield return _commandFactory
                    .Get<WaitWhileLoadingCommand>()
                    .ExecuteAsync(WAIT_IF_UNMERGED_PROGRESS_TIMEOUT, "__syncing your progress", () => _userDataService.IsFetching() ? 0f : 1f);
            }

            // Runs after the wait has finished or been skipped, and always before the write to the
            // server.
            _userDataService.SwitchToPendingProgress();
            _userDataService.WriteProgressToServer();

            yield return null;
        }
    }
}
