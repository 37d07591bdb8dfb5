/*
 * Moves the user data model's inventory and progress between memory and local storage, each under
 * its own key. Init must run before any save or load because it builds the store they use. Saves
 * and loads otherwise share no state beyond the model and that store. When nothing usable is
 * found, a create command fills the model instead, without saving.
 */
using System.Diagnostics;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using UnityEngine;
using Alsanor.ThreadSafe.Unity3D;
using Alsanor.Services.Core.Storage;
using Alsanor.Services.Core.Data;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Stores inventory and progress in signed file storage under the persistent data path. Each
    /// save also writes a PlayerPrefs copy, signed the same way, that is read when the signed load
    /// returns nothing.
    /// </summary>
    public class LocalUserDataService
    {
        /// <summary>
        /// Prepended to the storage key to form the PlayerPrefs backup key, which is also the key
        /// passed to Verify for the backup.
        /// </summary>
        private const string PLAYER_PREFS_PREFIX = "PPBACKUP_";
        private const string USER_INVENTORY_KEY = "user_inventory";
        private const string USER_PROGRESS_KEY = "user_progress";

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        private SbsSignedStorage _localStore;
        /// <summary>
        /// Lets repeated Init calls return early instead of building a second store.
        /// </summary>
        private bool _isSetup = false;

        public void Init()
        {
            if (_isSetup) return;

            // File storage rooted at the persistent data path, wrapped by the signed store below;
            // the methods use only the signed store.
            SbsBasePathStorage fileStorage= new SbsBasePathStorage(Paths.PersistentDataPath, new SbsFileStorage());

            // Save, Load, Signed, Verify and Delete all go through this one store.
            _localStore = new SbsSignedStorage(fileStorage, "LOCAL_STORAGE_SIGNING_KEY_PLACEHOLDER");

            _isSetup = true;
        }

        public void SaveInventory()
        {
            // A null inventory is only logged and nothing is written, so any earlier save stays in
            // place.
            if (_userDataModel.inventory != null)
            {
                JsonSerializedSBSData serializedData = _userDataModel.inventory.ToSbsData();
                _localStore.Save(USER_INVENTORY_KEY, serializedData.Data, serializedData.FormatVersion);

                // The backup keeps the full JSON wrapper, including the format version, so it can
                // be read back through JsonSerializedSBSData.Deserialize; its payload is signed.
                serializedData.Data = _localStore.Signed(serializedData.Data, serializedData.FormatVersion);
                PlayerPrefs.SetString(PLAYER_PREFS_PREFIX + USER_INVENTORY_KEY, serializedData.Serialize());
                // PlayerPrefs.Save writes the backup to disk now rather than when the application
                // quits.
                PlayerPrefs.Save();
            }
            else
            {
                SBDebug.LogWarning("Trying to write null inventory");
            }
        }

        public void SaveProgress()
        {
            if (_userDataModel.progress != null)
            {
                JsonSerializedSBSData serializedData = _userDataModel.progress.ToSbsData();
                _localStore.Save(USER_PROGRESS_KEY, serializedData.Data, serializedData.FormatVersion);

                // Same backup scheme as the inventory: the payload is replaced by its signed form
                // before the wrapper is serialized.
                serializedData.Data = _localStore.Signed(serializedData.Data, serializedData.FormatVersion);
                PlayerPrefs.SetString(PLAYER_PREFS_PREFIX + USER_PROGRESS_KEY, serializedData.Serialize());
                PlayerPrefs.Save();
            }
            else
            {
                SBDebug.LogWarning("Trying to write null progress");
            }
        }

        /// <summary>
        /// Tries the signed store first, then the PlayerPrefs backup, whose signature is checked the
        /// same way. Only if both yield nothing is a fresh inventory created.
        /// </summary>
        public void LoadInventory()
        {
            ISbsData loadedData = _localStore.Load(USER_INVENTORY_KEY);
            if (loadedData == null || loadedData.Data == null)
            {
                // Reached only when the signed store gave null or a null payload. A missing backup
                // comes back as null and is skipped.
                string backup = PlayerPrefs.GetString(PLAYER_PREFS_PREFIX + USER_INVENTORY_KEY, null);
                if (!string.IsNullOrEmpty(backup))
                {
                    // The backup is checked under its PlayerPrefs key, not USER_INVENTORY_KEY. A
                    // backup that fails to parse reaches Verify as null.
                    loadedData = _localStore.Verify(PLAYER_PREFS_PREFIX + USER_INVENTORY_KEY, JsonSerializedSBSData.Deserialize(backup));
                    // The warning is logged whether or not Verify accepted the backup.
                    SBDebug.LogWarning("Using PlayerPrefs backup for inventory");
                }
            }

            // Still null when both store and backup failed, so CreateNewUserInventoryCommand
            // replaces the inventory.
            if (loadedData == null || loadedData.Data == null)
            {
                _commandFactory.Get<CreateNewUserInventoryCommand>().Execute ();
            }
            else
            {
                _userDataModel.inventory = UserInventory.FromSbsData(loadedData);
            }
        }

        public void LoadProgress()
        {
            // Same order as for the inventory: signed store, then PlayerPrefs backup, then a fresh
            // UserProgress.
            ISbsData loadedData = _localStore.Load(USER_PROGRESS_KEY);
            if (loadedData == null || loadedData.Data == null)
            {
                string backup = PlayerPrefs.GetString(PLAYER_PREFS_PREFIX + USER_PROGRESS_KEY, null);
                if (!string.IsNullOrEmpty(backup))
                {
                    loadedData = _localStore.Verify(PLAYER_PREFS_PREFIX + USER_PROGRESS_KEY, JsonSerializedSBSData.Deserialize(backup));
                    SBDebug.LogWarning("Using PlayerPrefs backup for progress");
                }
            }

            if (loadedData == null || loadedData.Data == null)
            {
                _commandFactory.Get<CreateNewUserProgressCommand>().Execute ();
            }
            else
            {
                _userDataModel.progress = UserProgress.FromSbsData(loadedData);
            }
        }

        #region CI

        /// <summary>
        /// Calls are compiled away unless SPIRIT_BUBBLES_CI is defined. Removes both stored entries
        /// and both backups, so the next load creates fresh data.
        /// </summary>
        [Conditional("SPIRIT_BUBBLES_CI")]
        public void CI_Reset()
        {
            _localStore.Delete(USER_INVENTORY_KEY);
            _localStore.Delete(USER_PROGRESS_KEY);

            PlayerPrefs.DeleteKey(PLAYER_PREFS_PREFIX + USER_INVENTORY_KEY);
            PlayerPrefs.DeleteKey(PLAYER_PREFS_PREFIX + USER_PROGRESS_KEY);
        }

        #endregion
    }
}
