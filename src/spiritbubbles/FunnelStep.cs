/*
 * Funnel steps passed to ITrackingService.TrackFunnel; values rise strictly in declaration order,
 * mostly in steps of 10 from 1000 to 1580.
 */
namespace alsanor.spiritbubbles
{
    public enum FunnelStep
    {
        // initial stuff
        loading_0 = 1000,
        /// <summary>
        /// Each value is explicit, so moving or adding members leaves existing numbers unchanged; a
        /// new step must take an unused value.
        /// </summary>
        loading_100 = 1010,
        pockets_greetings_continue = 1020,

        // level 1
        level1_tapped_level = 1030,
        level1_tapped_play = 1040,
        level1_ingame_continue = 1050,
        level1_got_it_match3 = 1060,
        level1_first_shot = 1070,
        level1_second_shot = 1080,
        level1_third_shot = 1090,
        /// <summary>
        /// Every level block, including level4_2, closes with an end_claim step.
        /// </summary>
        level1_end_claim = 1100,

        // level 2
        level2_tapped = 1110,
        level2_tapped_play = 1120,
        level2_ingame_continue = 1130,
        level2_first_shot = 1140,
        level2_second_shot = 1150,
        level2_third_shot = 1160,
        level2_got_it_chain_reaction = 1170,
        level2_got_it_collect_keys = 1180,
        level2_end_claim = 1190,

        // level 3
        level3_tapped = 1200,
        level3_tapped_play = 1210,
        level3_ingame_continue = 1220,
        level3_tapped_swap = 1230,
        level3_got_it_bounce_walls = 1240,
        level3_end_claim = 1250,

        // level 4
        level4_tapped_play = 1260,
        level4_end_claim = 1270,

        // satfety meter
        safe_tomatos_continue = 1280,

        // food info
        food_info_continue = 1290,

        // level 5
        level5_tapped_play = 1300,
        level5_got_it_help_balloon = 1310,
        level5_got_it_hit_balloon = 1320,
        level5_moved_balloon1 = 1330,
        level5_moved_balloon2 = 1340,
        level5_end_claim = 1350,

        // level 6
        level6_tapped_play = 1360,
        level6_end_claim = 1370,

        // level 7
        level7_tapped_play = 1380,
        /// <summary>
        /// 1385 sits between level7_tapped_play (1380) and level7_end_claim (1390), keeping numeric
        /// order equal to declaration order without renumbering later steps.
        /// </summary>
        level7_got_it_use_magnet = 1385,
        level7_end_claim = 1390,

        // level 8
        level8_tapped_play = 1400,
        level8_end_claim = 1410,

        // restaurant
        restaurant_info_tapped = 1420,
        restaurant_info_continue = 1430,

        // level 4-2
        level4_2_tapped = 1440,
        /// <summary>
        /// The level4_2 steps (1440 to 1470) follow level 8 numerically, so sorting by value does
        /// not sort by level number.
        /// </summary>
        level4_2_beavers_info_continue = 1450,
        level4_2_tapped_play = 1460,
        level4_2_end_claim = 1470,

        // level 9
        level9_tapped_play = 1480,
        level9_end_claim = 1490,

        // level 10
        level10_tapped_play = 1500,
        level10_end_claim = 1510,

        // shop
        shop_info_continue = 1520,

        // level 11
        level11_tapped_play = 1530,
        level11_end_claim = 1540,

        // level 12
        level12_tapped_play = 1550,
        level12_end_claim = 1560,

        // monument
        monument_info_continue = 1570,

        // bridge
        bridge_build = 1580
    }
}
