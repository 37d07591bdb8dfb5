/*
 * Compares the installed version with the latest version named in the general config. Only when
 * the installed version is lower does it add a breadcrumb, send a tracking event and open the soft
 * update dialog. Otherwise the command finishes at once.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;
using Versioning;
using alsanor.spiritbubbles.application;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    public class CheckSoftUpdateCommand : AsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }

        [Inject]
        public ITrackingService _trackingService { private get; set; }

        protected override IEnumerator Run()
        {
            var generalConfig = _configService.GetConfig<GeneralConfig>();
            var latestVersion = Version.GetVersionFromString(generalConfig.latestVersion);
            var ourVersion = Version.Load();

            if (ourVersion.IsLowerThan(latestVersion))
            {
                SBDebug.AddBreadcrumb("Soft update");
                _trackingService.TrackEvent("soft_update_after_error");
                // Yielding the dialog command's async run keeps this command from completing until
                // that dialog command completes.
                yield return _commandFactory
                    .Get<ShowModalDialogCommand<SoftUpdateRoot>>()
                    .ExecuteAsync();
            }
        }
    }
}
