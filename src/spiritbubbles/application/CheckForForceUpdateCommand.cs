/*
 * Async command that compares the installed app version with the forceUpdateTo version in
 * GeneralConfig. When the app is older, it records a breadcrumb and a tracking event and loads the
 * ForceUpdate scene. When no update is needed, the routine ends at once.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class CheckForForceUpdateCommand : AsyncCommand
    {
        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public ITrackingService _trackingService { private get; set; }

        protected override IEnumerator Run()
        {
            var forceUpdateVersion =Versioning.Version.GetVersionFromString(_configService.GetConfig<GeneralConfig>().forceUpdateTo);
            var currentAppVersion = Versioning.Version.Load();

            if (currentAppVersion.IsLowerThan(forceUpdateVersion))
            {
                SBDebug.AddBreadcrumb("Force Update");
                _trackingService.TrackEvent("force_update", null);
                SceneManager.LoadScene("ForceUpdate");

                // After the update scene loads, the routine yields forever, so the command never
                // completes and nothing waiting on it proceeds.
                while (true)
                {
                    yield return null;
                }
            }
        }
    }
}
