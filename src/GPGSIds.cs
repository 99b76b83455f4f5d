 /// <summary>
 /// Holds thirty-seven string constants and no state or methods: thirty-six achievement IDs and one
 /// leaderboard ID, leaderboard_score. Each value is its field name in upper case with _ID added
 /// after the first word, so achievement_kill_5_zombies holds ACHIEVEMENT_ID_KILL_5_ZOMBIES. Tiers
 /// of one goal, such as the 5, 20 and 100 zombie kills, are spread through the list rather than
 /// kept together, so the order of declarations means nothing. The fields are const, so their
 /// values are copied into every assembly that compiles against them. Changing a value here
 /// therefore takes effect elsewhere only after those assemblies are rebuilt.
 /// </summary>
 public static class GPGSIds
 {
     public const string achievement_collect_10000_silver_coins = "ACHIEVEMENT_ID_COLLECT_10000_SILVER_COINS";
     public const string achievement_complete_2_locations = "ACHIEVEMENT_ID_COMPLETE_2_LOCATIONS";
     public const string achievement_play_5_days = "ACHIEVEMENT_ID_PLAY_5_DAYS";
     public const string achievement_collect_5000_silver_coins = "ACHIEVEMENT_ID_COLLECT_5000_SILVER_COINS";
     public const string achievement_deal_1000_damages_in_1_turn = "ACHIEVEMENT_ID_DEAL_1000_DAMAGES_IN_1_TURN";
     public const string achievement_collect_10_boxes = "ACHIEVEMENT_ID_COLLECT_10_BOXES";
     public const string achievement_get_60_skulls = "ACHIEVEMENT_ID_GET_60_SKULLS";
     public const string achievement_collect_10_foods = "ACHIEVEMENT_ID_COLLECT_10_FOODS";
     public const string achievement_collect_250_silver_coins_in_1_mission = "ACHIEVEMENT_ID_COLLECT_250_SILVER_COINS_IN_1_MISSION";
     public const string achievement_collect_50_foods = "ACHIEVEMENT_ID_COLLECT_50_FOODS";
     public const string achievement_open_50_safe_boxes = "ACHIEVEMENT_ID_OPEN_50_SAFE_BOXES";
     public const string achievement_open_10_safe_boxes = "ACHIEVEMENT_ID_OPEN_10_SAFE_BOXES";
     public const string achievement_collect_1000_silver_coins = "ACHIEVEMENT_ID_COLLECT_1000_SILVER_COINS";
     public const string achievement_kill_5_zombies = "ACHIEVEMENT_ID_KILL_5_ZOMBIES";
     public const string achievement_play_10_days = "ACHIEVEMENT_ID_PLAY_10_DAYS";
     public const string achievement_collect_50_boxes = "ACHIEVEMENT_ID_COLLECT_50_BOXES";
     public const string achievement_collect_100_boxes = "ACHIEVEMENT_ID_COLLECT_100_BOXES";
     public const string leaderboard_score = "LEADERBOARD_ID_SCORE";
     public const string achievement_collect_50_silver_coins_in_1_mission = "ACHIEVEMENT_ID_COLLECT_50_SILVER_COINS_IN_1_MISSION";
     public const string achievement_deal_500_damages_in_1_turn = "ACHIEVEMENT_ID_DEAL_500_DAMAGES_IN_1_TURN";
     public const string achievement_collect_50_cans = "ACHIEVEMENT_ID_COLLECT_50_CANS";
     public const string achievement_collect_100_foods = "ACHIEVEMENT_ID_COLLECT_100_FOODS";
     public const string achievement_restore_30_armor_in_1_turn = "ACHIEVEMENT_ID_RESTORE_30_ARMOR_IN_1_TURN";
     public const string achievement_deal_3000_damages_in_1_turn = "ACHIEVEMENT_ID_DEAL_3000_DAMAGES_IN_1_TURN";
     public const string achievement_restore_20_armor_in_1_turn = "ACHIEVEMENT_ID_RESTORE_20_ARMOR_IN_1_TURN";
     public const string achievement_get_30_skulls = "ACHIEVEMENT_ID_GET_30_SKULLS";
     public const string achievement_complete_3_locations = "ACHIEVEMENT_ID_COMPLETE_3_LOCATIONS";
     public const string achievement_collect_10_cans = "ACHIEVEMENT_ID_COLLECT_10_CANS";
     public const string achievement_collect_100_cans = "ACHIEVEMENT_ID_COLLECT_100_CANS";
     public const string achievement_collect_100_silver_coins_in_1_mission = "ACHIEVEMENT_ID_COLLECT_100_SILVER_COINS_IN_1_MISSION";
     public const string achievement_kill_100_zombies = "ACHIEVEMENT_ID_KILL_100_ZOMBIES";
     public const string achievement_restore_50_armor_in_1_turn = "ACHIEVEMENT_ID_RESTORE_50_ARMOR_IN_1_TURN";
     public const string achievement_play_2_days = "ACHIEVEMENT_ID_PLAY_2_DAYS";
     public const string achievement_open_2_safe_boxes = "ACHIEVEMENT_ID_OPEN_2_SAFE_BOXES";
     public const string achievement_kill_20_zombies = "ACHIEVEMENT_ID_KILL_20_ZOMBIES";
     public const string achievement_complete_5_locations = "ACHIEVEMENT_ID_COMPLETE_5_LOCATIONS";
     public const string achievement_get_120_skulls = "ACHIEVEMENT_ID_GET_120_SKULLS";
 }
