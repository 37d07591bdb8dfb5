/*
 * Sound names grouped by where they are heard, each a string of the kind PlaySoundCommand.Data
 * keeps in soundName; every value starts with its group's lowercase prefix (ui_, city_, gameplay_,
 * music_, voice_).
 */
namespace alsanor.spiritbubbles
{
	/// <summary>
	/// The names of the game's sounds, by where they are heard.
	/// </summary>
	public static class Sounds
	{
		/// <summary>
		/// These are const strings, so comparing a name against them compares text, and no two
		/// groups share a value because their prefixes differ.
		/// </summary>
		public static class UI
		{
			public const string SMALL_BUTTON_CLICK = "ui_small_button_click";
			public const string BIG_BUTTON_CLICK = "ui_big_button_click";
			public const string MENU_OPEN = "ui_menu_open";
			public const string PURCHASE_SUCCESSFUL = "ui_purchase_successful";
			public const string PURCHASE_COINS = "ui_purchase_coins";
			public const string LIVES_REFILLED = "ui_lives_refilled";
			public const string OUT_OF_LIVES = "ui_out_of_lives";
			public const string TYPEWRITER_TYPED = "ui_typewriter_typed";
			public const string TYPEWRITER_FINISHED = "ui_typewriter_finished";
		}

		public static class City
		{
			public const string BUILDING_BUILT = "city_building_built";
			public const string FACTORY_SELECTED = "city_factory_selected";
			public const string MONUMENT_SELECTED = "city_monument_selected";
			public const string RESTAURANT_SELECTED = "city_restaurant_selected";
			public const string TRADER_SELECTED = "city_trader_selected";
			public const string TRADER_SUCCESSFUL_TRADE = "city_trader_successful_trade";
			public const string RESOURCE_COLLECTED = "city_resource_collected";
			public const string BEAVER_WALK = "city_beaver_walk";
		}

		public static class Gameplay
		{
			/// <summary>
			/// The plain explosion has no counted variants; ConfigureAsSFX plays it with variation
			/// 0.
			/// </summary>
			public const string BUBBLE_EXPLOSION = "gameplay_bubble_explosion";
			/// <summary>
			/// Pitched variants, one for each step of a chain.
			/// </summary>
			public const string BUBBLE_EXPLOSION_TONE = "gameplay_bubble_explosion_tone";
			/// <summary>
			/// BUBBLE_EXPLOSION_TONE has eight variants; since the variation counts from 0,
			/// ConfigureAsSFXVariation takes 0 through 7 for it.
			/// </summary>
			public const int BUBBLE_EXPLOSION_TONE_VARIATIONS = 8;
			public const string BUBBLE_EXPLOSION_USELESS = "gameplay_bubble_explosion_useless";
			public const string CUPCAKE_COLLECTED = "gameplay_cupcake_collected";
			public const string SLOWMOTION_START = "gameplay_slowmotion_start";
			public const string DYNAMITE_EXPLOSION = "gameplay_dynamite_explosion";
			public const string FIRECRACKER_START = "gameplay_firecracker_start";
			public const string FIRECRACKER_EXPLOSION = "gameplay_firecracker_explosion";
			public const string JUMPING_BOMB_START = "gameplay_jumping_bomb_start";
			public const string JUMPING_BOMB_EXPLOSION = "gameplay_jumping_bomb_explosion";
			public const string BALLOON_ACCELERATES_CAST = "gameplay_balloon_accelerates_cast";
			/// <summary>
			/// ConfigureAsSFX alone would always play variation 0 of this sound; the next constant
			/// counts its variants.
			/// </summary>
			public const string BALLOON_FLAMETHROWER = "gameplay_balloon_flamethrower";
			/// <summary>
			/// Three flamethrower variants, so variations 0, 1 and 2.
			/// </summary>
			public const int BALLOON_FLAMETHROWER_VARIATIONS = 3;
			public const string OBJECTIVE_COMPLETE = "gameplay_objective_complete";
			public const string FIREWORKS = "gameplay_fireworks";
			public const string OUT_OF_SHOTS = "gameplay_out_of_shots";
			public const string LEVEL_WON = "gameplay_level_won";
			public const string LEVEL_LOST = "gameplay_level_lost";
		}

		/// <summary>
		/// Play these through ConfigureAsMusic, the only Data setup that sets isMusic to true.
		/// </summary>
		public static class Music
		{
			public const string MAIN_THEME = "music_main_theme";
			public const string AMBIENCE_CITY = "music_ambience_city";
			public const string AMBIENCE_FOREST = "music_ambience_forest";
			public const string AMBIENCE_WATER = "music_ambience_water";
			/// <summary>
			/// Silence is a music name like the others, so switching to it takes the same isMusic
			/// path.
			/// </summary>
			public const string SILENCE = "music_silence";
		}

		public static class Voice
		{
			public const string RACCOON_CELEBRATION_LEVEL_WON = "voice_raccoon_celebration_level_won";
		}
	}
}
