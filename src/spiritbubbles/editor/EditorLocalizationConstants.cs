/*
 * Editor menu root path and the preference key for the preferred editor language.
 */
namespace alsanor.spiritbubbles.editor
{
    public static class EditorLocalizationConstants
    {
        public const string MENU_ROOT = "Spirit Bubbles/Localization/";
        public const string PREFERRED_EDITOR_LANGUAGE_KEY = "PREFERRED_EDITOR_LANGUAGE_KEY";
    }
}
