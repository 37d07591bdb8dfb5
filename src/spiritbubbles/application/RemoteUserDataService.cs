using System.Collections;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Syncs user progress with the remote key value store. A fetched server copy is held unmerged
	/// until SwitchToPendingProgress folds it into the local model.
	/// </summary>
	public class RemoteUserDataService
	{
		private bool _isSetup = false;

		private Alsanor.Services.KeyValueStore.ISbsKeyValueStore _remoteStore;
		private bool _isFetchingFromServer = false;
		private bool _isWritingToServer = false;

		private UserProgress _unmergedServerProgress;
		private bool _doesServerHaveUnmergedProgress = false;

		// Dependencies

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public CoroutineRunner _coroutineRunner { private get; set; }

		#region public methods

		/// <summary>
		/// Repeat calls do nothing, so the store is bound only once.
		/// </summary>
		public void Init()
		{
			if (this._isSetup == false)
			{
				this._remoteStore = Alsanor.Services.SBS.KeyValueStore;
				this._isSetup = true;
			}
		}

		public bool IsFetching()
		{
			return this._isFetchingFromServer;
		}

		/// <summary>
		/// Starts a fetch only when the server was flagged as holding progress and none is waiting
		/// yet. Returns whether a read was requested.
		/// </summary>
		public bool FetchIfServerHasUnmergedProgress()
		{
			if (this._doesServerHaveUnmergedProgress && this._unmergedServerProgress == null)
			{
				this.ReadProgressFromServer();
				return true;
			}

			return false;
		}

		#endregion

		#region private methods

		private void ReadProgressFromServer()
		{
			// Note: foreign check needed as multiple devices might trying to get their data with the same account and thus get a FormatVersionError.
			if (SbsService.IsAuthenticated() == false)
				return;

			// Keeps a single read in flight; overlapping calls return at once.
			if (this._isFetchingFromServer)
				return;

			this._isFetchingFromServer = true;
			this._coroutineRunner.StartRoutine(this.ReadProgressFromServerRoutine());
		}

		private IEnumerator ReadProgressFromServerRoutine()
		{
			// We should keep this magic variable name around somewhere as global constant
			var promise = this._remoteStore.ReadFromBucketAsync("user_progress");
			while (promise.state == Promises.PromiseState.Pending)
			{
				yield return null;
			}

			// Cleared before the result is checked, so a rejected promise also allows a new fetch;
			// the unmerged flag stays as it was in that case.
			this._isFetchingFromServer = false;

			if (promise.state == Promises.PromiseState.Fulfilled)
			{
				var result = promise.result;
				this._doesServerHaveUnmergedProgress = true;

				Alsanor.Services.Core.Data.ISbsData sbsData = result.Data;
				if (UserProgress.IsSbsDataNewerThanSupported(sbsData))
				{
					// Progress newer than this client can parse is never loaded. Clearing the flag
					// stops FetchIfServerHasUnmergedProgress from asking again.
					this._doesServerHaveUnmergedProgress = false;   // Stop the requests
				}
				else
				{
					this._unmergedServerProgress = UserProgress.FromSbsData(sbsData);
				}
			}
		}

		#region Client public methods

		public void SwitchToPendingProgress()
		{
			if (this._unmergedServerProgress != null)
			{
				// Both sides go through serialization, so the merge works on copies and not on the
				// live model object.
				var sbsData = this.MergeLocalProgressWithPendingServerProgress(this._userDataModel.progress.ToSbsData(), this._unmergedServerProgress.ToSbsData());
				this._userDataModel.progress = UserProgress.FromSbsData(sbsData);

				// Clearing both fields makes the next FetchIfServerHasUnmergedProgress return
				// false until a write flags the server again.
				this._unmergedServerProgress = null;
				this._doesServerHaveUnmergedProgress = false;
			}
		}
		
		#endregion
		
		private Alsanor.Services.Core.Data.ISbsData MergeLocalProgressWithPendingServerProgress(Alsanor.Services.Core.Data.ISbsData myData, Alsanor.Services.Core.Data.ISbsData serverData)
		{
			if (UserProgress.IsSbsDataNewerThanSupported(serverData))
			{
				// Can't merge. Keeping mine. Server will be force overwritten with this one soon anyway.
				return myData;
			}

			var mine = UserProgress.FromSbsData(myData);
			var theirs = UserProgress.FromSbsData(serverData); // - because they are coming from the server they are the remote progress

			var merged = UserProgress.MergeUserProgress(mine, theirs);
			return merged.ToSbsData();
		}

		public void WriteProgressToServer() // will be automatically merge before writing
		{
			
			// Note: foreign check needed as multiple devices might try to write their data with the same account and thus get a FormatVersionError.
			if (SbsService.IsAuthenticated() == false)
				return;
			
			if (this._userDataModel.progress == null)
				return;

			// Keeps a single write in flight; calls made while writing are dropped, not queued.
			if (this._isWritingToServer)
				return;

			this._isWritingToServer = true;
			this._coroutineRunner.StartRoutine(this.WriteProgressToServerRoutine());
		}

		private IEnumerator WriteProgressToServerRoutine()
		{
			// We should keep this magic variable name around somewhere as global constant
			JsonSerializedSBSData sbsData = this._userDataModel.progress.ToSbsData();

			// The store calls WriteProgressMergeHandler when it must reconcile with what the
			// server already holds.
			var promise = this._remoteStore.WriteJsonToBucketAsync("user_progress", sbsData.Data, sbsData.FormatVersion, this.WriteProgressMergeHandler);
			while (promise.state == Promises.PromiseState.Pending)
			{
				yield return null;
			}

			this._isWritingToServer = false;
			
			// A write that needed a merge leaves the server ahead of the local model, so the
			// merged copy is read back for SwitchToPendingProgress.
			if (promise.state == Promises.PromiseState.Fulfilled && this._doesServerHaveUnmergedProgress)
			{
				this.ReadProgressFromServer();
			}
		}


		/// <summary>
		/// Returns the data the store should keep. Newer-format server data wins untouched;
		/// otherwise both are merged and the server is flagged as ahead of the local model.
		/// </summary>
		private Alsanor.Services.Core.Data.ISbsData WriteProgressMergeHandler(Alsanor.Services.Core.Data.ISbsData myData, Alsanor.Services.Core.Data.ISbsData serverData)
		{
			if (UserProgress.IsSbsDataNewerThanSupported(serverData))
			{
				// Can't merge. Keeping the server one.
				return serverData;
			}

			var mine = UserProgress.FromSbsData(myData);
			var theirs = UserProgress.FromSbsData(serverData);

			var merged = UserProgress.MergeUserProgress(mine, theirs);
			this._doesServerHaveUnmergedProgress = true;

			return merged.ToSbsData();
		}

		#endregion
	}
}
