using System.IO;
using Alsanor.Backend;
using UnityEngine;

namespace Alsanor.Services
{
    /// <summary>
    /// The client of the maker's backend. Sign-in keeps the session in the data folder, so the
    /// same user comes back on the next start until Logout.
    /// </summary>
    public static class SBS
    {
        public class UserContext
        {
            public string user_id;
        }

        public static Alsanor.Services.KeyValueStore.ISbsKeyValueStore KeyValueStore { get; } = new Alsanor.Services.KeyValueStore.SbsKeyValueStore();

        public static Alsanor.Services.Payment.ISbsPaymentValidation PaymentValidation { get; } = new Alsanor.Services.Payment.SbsPaymentValidation();

        public static class Authentication
        {
            const string SESSION_FILE = "sbs_session";

            static UserContext _userContext;

            static string SessionPath
            {
                get { return Path.Combine(Application.persistentDataPath, SESSION_FILE); }
            }

            /// <summary>
            /// True while the session's user is one the server knows (a new data folder has none).
            /// </summary>
            public static bool IsLoggedIn()
            {
                return _userContext != null && SbsServer.IsKnownUser(_userContext.user_id);
            }

            /// <summary>
            /// Reuses the saved session while the server knows its user, else registers a new one.
            /// </summary>
            public static void Login()
            {
                if (IsLoggedIn())
                    return;
                string userId = File.Exists(SessionPath) ? File.ReadAllText(SessionPath) : null;
                if (!SbsServer.IsKnownUser(userId))
                {
                    userId = SbsServer.RegisterAnonymousUser();
                    File.WriteAllText(SessionPath, userId);
                }
                _userContext = new UserContext { user_id = userId };
            }

            /// <summary>
            /// The signed-in user; its user_id is null before Login.
            /// </summary>
            public static UserContext GetUserContext()
            {
                return _userContext ?? new UserContext();
            }

            public static void Logout()
            {
                _userContext = null;
                File.Delete(SessionPath);
            }
        }
    }
}
