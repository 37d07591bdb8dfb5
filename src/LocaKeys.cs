/// <summary>
/// Holds text keys as static readonly strings, so callers refer to a key through a named field
/// instead of typing a literal. Every value here is spelled exactly like its own field name, and a
/// new key should keep that pattern. The part before the first underscore groups keys by screen or
/// area: loading, shop, city, settings, general, gameplay and tutorial. The CITY01 group has
/// numbered entries for restaurants, monuments, factories and a roadblock. The class has no
/// methods, so whatever looks these keys up does so with the string value alone.
/// </summary>
public static class LocaKeys
{
	public static readonly string LOADING_waiting_for_configs = "LOADING_waiting_for_configs";
	public static readonly string LOADING_loading = "LOADING_loading";
	public static readonly string SHOP_extra_label = "SHOP_extra_label";
	public static readonly string SHOP_best_offer = "SHOP_best_offer";
	public static readonly string SHOP_refill_price_label = "SHOP_refill_price_label";
	public static readonly string SHOP_connecting = "SHOP_connecting";
	public static readonly string SHOP_could_not_connect = "SHOP_could_not_connect";
	public static readonly string CITY_already_built_monument = "CITY_already_built_monument";
	public static readonly string CITY_already_built_roadblock = "CITY_already_built_roadblock";
	public static readonly string CITY_already_built_restaurant = "CITY_already_built_restaurant";
	public static readonly string CITY_trader_name = "CITY_trader_name";
	public static readonly string CITY_already_built_trader = "CITY_already_built_trader";
	public static readonly string CITY_collect_builders_from_to = "CITY_collect_builders_from_to";
	public static readonly string CITY_factory_worksite = "CITY_factory_worksite";
	public static readonly string CITY_restaurant_worksite = "CITY_restaurant_worksite";
	public static readonly string CITY_upgrade_factory_label = "CITY_upgrade_factory_label";
	public static readonly string CITY_factory_tier_label = "CITY_factory_tier_label";
	public static readonly string SETTINGS_sbs_user_id_label = "SETTINGS_sbs_user_id_label";
	public static readonly string SETTINGS_version_label = "SETTINGS_version_label";
	public static readonly string CITY_start_level_level_label = "CITY_start_level_level_label";
	public static readonly string GENERAL_x_of_y_label = "GENERAL_x_of_y_label";
	public static readonly string GENERAL_plus_label = "GENERAL_plus_label";
	public static readonly string GENERAL_x_label = "GENERAL_x_label";
	public static readonly string GAMEPLAY_level_failed = "GAMEPLAY_level_failed";
	public static readonly string GAMEPLAY_objective_complete = "GAMEPLAY_objective_complete";
	public static readonly string GAMEPLAY_tap_to_speed_up = "GAMEPLAY_tap_to_speed_up";
	public static readonly string SHOP_boost_dialog_magnet_header = "SHOP_boost_dialog_magnet_header";
	public static readonly string SHOP_boost_dialog_magnet_description = "SHOP_boost_dialog_magnet_description";
	public static readonly string SHOP_boost_dialog_fireball_header = "SHOP_boost_dialog_fireball_header";
	public static readonly string SHOP_boost_dialog_fireball_description = "SHOP_boost_dialog_fireball_description";
	public static readonly string SHOP_boost_dialog_bomb_rush_header = "SHOP_boost_dialog_bomb_rush_header";
	public static readonly string SHOP_boost_dialog_bomb_rush_description = "SHOP_boost_dialog_bomb_rush_description";
	public static readonly string SHOP_extra_shots_dialog_header = "SHOP_extra_shots_dialog_header";
	public static readonly string SHOP_extra_shots_dialog_give_up = "SHOP_extra_shots_dialog_give_up";
	public static readonly string GAMEPLAY_objective_dialog_tap_continue = "GAMEPLAY_objective_dialog_tap_continue";
	public static readonly string GAMEPLAY_objective_dialog_hinges_verb = "GAMEPLAY_objective_dialog_hinges_verb";
	public static readonly string GAMEPLAY_objective_dialog_balloon_verb = "GAMEPLAY_objective_dialog_balloon_verb";
	public static readonly string GAMEPLAY_objective_dialog_balloon_goal = "GAMEPLAY_objective_dialog_balloon_goal";
	public static readonly string GAMEPLAY_objective_dialog_collectibles_verb = "GAMEPLAY_objective_dialog_collectibles_verb";
	public static readonly string GAMEPLAY_objective_dialog_fire_verb = "GAMEPLAY_objective_dialog_fire_verb";
	public static readonly string GAMEPLAY_objective_dialog_mine_cart_verb = "GAMEPLAY_objective_dialog_mine_cart_verb";
	public static readonly string GAMEPLAY_out_of_shots = "GAMEPLAY_out_of_shots";
	public static readonly string GAMEPLAY_wait_for_it = "GAMEPLAY_wait_for_it";
	public static readonly string GAMEPLAY_give_up_waiting = "GAMEPLAY_give_up_waiting";
	public static readonly string GAMEPLAY_pause_dialog_header = "GAMEPLAY_pause_dialog_header";
	public static readonly string GAMEPLAY_pause_dialog_music = "GAMEPLAY_pause_dialog_music";
	public static readonly string GAMEPLAY_pause_dialog_sfx = "GAMEPLAY_pause_dialog_sfx";
	public static readonly string GAMEPLAY_results_dialog_header = "GAMEPLAY_results_dialog_header";
	public static readonly string GAMEPLAY_results_dialog_score_title = "GAMEPLAY_results_dialog_score_title";
	public static readonly string GAMEPLAY_results_dialog_you_won = "GAMEPLAY_results_dialog_you_won";
	public static readonly string GAMEPLAY_results_dialog_you_received = "GAMEPLAY_results_dialog_you_received";
	public static readonly string GAMEPLAY_results_dialog_claim = "GAMEPLAY_results_dialog_claim";
	public static readonly string GAMEPLAY_tutorial_aim_here = "GAMEPLAY_tutorial_aim_here";
	public static readonly string GAMEPLAY_tutorial_bubble_swap = "GAMEPLAY_tutorial_bubble_swap";
	public static readonly string GAMEPLAY_tutorial_pop_up_got_it = "GAMEPLAY_tutorial_pop_up_got_it";
	public static readonly string LOADING_update_header = "LOADING_update_header";
	public static readonly string LOADING_update_info = "LOADING_update_info";
	public static readonly string LOADING_update_button = "LOADING_update_button";
	public static readonly string SHOP_out_of_coins_header = "SHOP_out_of_coins_header";
	public static readonly string SHOP_out_of_coins_ok_button = "SHOP_out_of_coins_ok_button";
	public static readonly string SHOP_out_of_coins_shop_button = "SHOP_out_of_coins_shop_button";
	public static readonly string SHOP_purchase_failed = "SHOP_purchase_failed";
	public static readonly string SHOP_purchase_failed_button = "SHOP_purchase_failed_button";
	public static readonly string SHOP_purchase_successful = "SHOP_purchase_successful";
	public static readonly string SHOP_coin_shop_header = "SHOP_coin_shop_header";
	public static readonly string SHOP_coin_shop_no_connection = "SHOP_coin_shop_no_connection";
	public static readonly string SHOP_coin_shop_connecting = "SHOP_coin_shop_connecting";
	public static readonly string SHOP_shop_lives_header = "SHOP_shop_lives_header";
	public static readonly string SHOP_shop_lives_text = "SHOP_shop_lives_text";
	public static readonly string CITY_start_level_rewards = "CITY_start_level_rewards";
	public static readonly string CITY_start_level_select_booster = "CITY_start_level_select_booster";
	public static readonly string CITY_end_of_content_dialog = "CITY_end_of_content_dialog";
	public static readonly string CITY_end_of_content_ok = "CITY_end_of_content_ok";
	public static readonly string CITY_map_settings_header = "CITY_map_settings_header";
	public static readonly string CITY_map_settings_music = "CITY_map_settings_music";
	public static readonly string CITY_map_settings_sfx = "CITY_map_settings_sfx";
	public static readonly string CITY_quit_dialog_header = "CITY_quit_dialog_header";
	public static readonly string CITY_quit_dialog_text = "CITY_quit_dialog_text";
	public static readonly string CITY_quit_dialog_yes = "CITY_quit_dialog_yes";
	public static readonly string CITY_quit_dialog_no = "CITY_quit_dialog_no";
	public static readonly string LOADING_soft_update_header = "LOADING_soft_update_header";
	public static readonly string LOADING_soft_update_text = "LOADING_soft_update_text";
	public static readonly string LOADING_soft_update_button = "LOADING_soft_update_button";
	public static readonly string CITY_character_speech_tap_button = "CITY_character_speech_tap_button";
	public static readonly string CITY_build_factory_produces = "CITY_build_factory_produces";
	public static readonly string CITY_build_factory_requirements = "CITY_build_factory_requirements";
	public static readonly string CITY_build_factory_build_button = "CITY_build_factory_build_button";
	public static readonly string CITY_build_monument_build_button = "CITY_build_monument_build_button";
	public static readonly string CITY_build_restaurant_claim = "CITY_build_restaurant_claim";
	public static readonly string CITY_build_restaurant_build_button = "CITY_build_restaurant_build_button";
	public static readonly string CITY_build_roadblock_requirements = "CITY_build_roadblock_requirements";
	public static readonly string CITY_build_roadblock_build_button = "CITY_build_roadblock_build_button";
	public static readonly string CITY_not_enough_builders_requirements = "CITY_not_enough_builders_requirements";
	public static readonly string CITY_not_enough_builders_build_button = "CITY_not_enough_builders_build_button";
	public static readonly string CITY_trader_header = "CITY_trader_header";
	public static readonly string CITY_trader_you_give = "CITY_trader_you_give";
	public static readonly string CITY_trader_you_get = "CITY_trader_you_get";
	public static readonly string CITY_trader_deal = "CITY_trader_deal";
	public static readonly string CITY_upgrade_factory_produces = "CITY_upgrade_factory_produces";
	public static readonly string CITY_upgrade_factory_capacity = "CITY_upgrade_factory_capacity";
	public static readonly string TUTORIAL_speech_recruit_beavers = "TUTORIAL_speech_recruit_beavers";
	public static readonly string TUTORIAL_speech_three_parts_level = "TUTORIAL_speech_three_parts_level";
	public static readonly string TUTORIAL_speech_rebuilding = "TUTORIAL_speech_rebuilding";
	public static readonly string TUTORIAL_speech_pelican_intro = "TUTORIAL_speech_pelican_intro";
	public static readonly string TUTORIAL_speech_feed_beavers = "TUTORIAL_speech_feed_beavers";
	public static readonly string TUTORIAL_speech_collect_tomatoes = "TUTORIAL_speech_collect_tomatoes";
	public static readonly string TUTORIAL_speech_level_food_reward = "TUTORIAL_speech_level_food_reward";
	public static readonly string TUTORIAL_speech_trader_intro = "TUTORIAL_speech_trader_intro";
	public static readonly string TUTORIAL_popup_match_three = "TUTORIAL_popup_match_three";
	public static readonly string TUTORIAL_popup_bubble_bounce = "TUTORIAL_popup_bubble_bounce";
	public static readonly string TUTORIAL_popup_chain_reaction = "TUTORIAL_popup_chain_reaction";
	public static readonly string TUTORIAL_popup_golden_hinge = "TUTORIAL_popup_golden_hinge";
	public static readonly string TUTORIAL_popup_collectible = "TUTORIAL_popup_collectible";
	public static readonly string TUTORIAL_popup_companion = "TUTORIAL_popup_companion";
	public static readonly string TUTORIAL_popup_objective_balloon_block = "TUTORIAL_popup_objective_balloon_block";
	public static readonly string TUTORIAL_popup_objective_balloon_bounce = "TUTORIAL_popup_objective_balloon_bounce";
	public static readonly string TUTORIAL_popup_objective_fire = "TUTORIAL_popup_objective_fire";
	public static readonly string TUTORIAL_popup_remove_hinge_boost = "TUTORIAL_popup_remove_hinge_boost";
	public static readonly string TUTORIAL_popup_fireball_boost = "TUTORIAL_popup_fireball_boost";
	public static readonly string CITY01_restaurant01 = "CITY01_restaurant01";
	public static readonly string CITY01_restaurant02 = "CITY01_restaurant02";
	public static readonly string CITY01_restaurant03 = "CITY01_restaurant03";
	public static readonly string CITY01_restaurant04 = "CITY01_restaurant04";
	public static readonly string CITY01_restaurant05 = "CITY01_restaurant05";
	public static readonly string CITY01_monument01 = "CITY01_monument01";
	public static readonly string CITY01_monument02 = "CITY01_monument02";
	public static readonly string CITY01_monument03 = "CITY01_monument03";
	public static readonly string CITY01_monument04 = "CITY01_monument04";
	public static readonly string CITY01_monument05 = "CITY01_monument05";
	public static readonly string CITY01_monument06 = "CITY01_monument06";
	public static readonly string CITY01_monument07 = "CITY01_monument07";
	public static readonly string CITY01_factory01 = "CITY01_factory01";
	public static readonly string CITY01_factory02 = "CITY01_factory02";
	public static readonly string CITY01_factory03 = "CITY01_factory03";
	public static readonly string CITY01_factory04 = "CITY01_factory04";
	public static readonly string CITY01_factory05 = "CITY01_factory05";
	public static readonly string CITY01_factory06 = "CITY01_factory06";
	public static readonly string CITY01_roadblock01 = "CITY01_roadblock01";
}
