/*
 * Starts the ambience track chosen by the loaded background scene, played as music. Each known
 * ambience type maps to a clip and its own volume. None and unknown types fall back to the silence
 * clip at volume 1, so a music request is still sent. If no BackgroundSceneRoot instance exists,
 * nothing is played.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class PlayAmbienceSoundCommand : BaseCommand
    {
        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute()
        {
            var backgroundSceneRoot = SceneRoot.GetInstance<BackgroundSceneRoot>();
            if (backgroundSceneRoot != null)
            {
                string audioClipName = null;
                float volume = 1f;
                switch (backgroundSceneRoot.ambience)
                {
                    case BackgroundSceneRoot.AmbienceType.None:
                        break;
                    case BackgroundSceneRoot.AmbienceType.Water:
                        audioClipName = Sounds.Music.AMBIENCE_WATER;
                        volume = 0.07f;
                        break;
                    case BackgroundSceneRoot.AmbienceType.Forest:
                        audioClipName = Sounds.Music.AMBIENCE_FOREST;
                        volume = 0.15f;
                        break;
                    case BackgroundSceneRoot.AmbienceType.City:
                        audioClipName = Sounds.Music.AMBIENCE_CITY;
                        volume = 0.07f;
                        break;
                    default:
                        // An unknown type only logs a warning and leaves the clip null, which the
                        // check below replaces with silence.
                        SBDebug.LogWarning("Unknown city ambience type: " + backgroundSceneRoot.ambience);
                        break;
                }
                if(audioClipName == null)
                {
                    audioClipName = Sounds.Music.SILENCE;
                }
                // The clip and volume are passed together, so a Forest background plays its clip
                // at 0.15 volume.
                PlaySoundCommand.Data playSoundData = new PlaySoundCommand.Data().ConfigureAsMusic(audioClipName, volume, 1f);
                _gameplayNoAllocCommands.PlaySoundCommand.Execute(playSoundData);
            }
        }
    }
}
