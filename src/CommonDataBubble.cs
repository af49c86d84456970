/// <summary>
/// Holds the game's shared session state as static fields, so every scene script reads and writes
/// the same values without passing references. It covers load flags, the current mode and level,
/// bubble, score, combo, star, time, life and coin counters, pause and end flags, UI visibility
/// switches, store links and audio switches. Nothing here resets them, so code that starts a level
/// has to set the counters it relies on.
/// </summary>
public class CommonDataBubble
{
		//判断是否是第一次加载
		public static bool game_is_first_loading = true;
		//判断是否是第一次进入3种关卡
		public static bool button_is_first_loading = true;
		public static bool rate_is_first_loading = false;
		public static bool rate_is_loading = false;
		/// <summary>
		/// Unlike game_is_first_loading, which starts true, these three rating flags all start
		/// false.
		/// </summary>
		public static bool rate_can_loading = false;
		//菜单玩按钮
		public static bool menulayer_iscanplay = true;
		public static int menulayer_button = 1;
		//当前游戏类型
		public static int current_game_type = 1;
		//游戏关卡
		public static int level_number = 1;
		//游戏目标
		public static int current_target_quliity = 1;
		//游戏泡泡个数
		public static int current_clourbull_num = 3;
		public static int current_cleanbull_num = 3;
		/// <summary>
		/// Has no initializer, so it starts at 0, like the other unassigned counters below, until
		/// something assigns it.
		/// </summary>
		public static int max_bull_number;
		//当前游戏泡泡的个数
		public static int current_bull_number;
		
		//当前游戏的分数
		public static float  current_Fraction;
		//最大游戏分数
		public static float  max_Fraction;
		
		//当前游戏combo个数
		public static int Combo_number;
		//当前combo分数
		public static int Combo_RewardBull;
		//当前游戏的星星个数
		public static int current_game_star;
		//当前游戏的剩余秒
		public static int current_game_time;
		//当前游戏添加的类型
		public static int current_game_addType;
		//游戏是否暂停
		public static bool game_is_pause;
		//判断游戏是否结束
		public static bool game_is_end = false;
		//判断游戏输赢
		public static bool game_win_or_lose = false;
		//永久生命
		public static bool moveModeAlive;
		//当前游戏生命值
		public static int current_heart_num;
		//玩游戏时，通关奖励的生命值
		public static int current_level_add_coin;
		//玩游戏时，游戏的金币数目
		public static int current_coin_number;
		//游戏目标是否可见
		public static bool top_target_show;
		//判断胜利UI是否可见
		public static bool UI_win_isvisble;
		//判断组合信息是否可见
		public static bool UI_panel_show;
		//判断传送带是否可移动
		public static bool dogcan_move;
		//判断是不是从首页进行下一关
		public static bool isNext;
		/// <summary>
		/// Starts null; index into it only after it has been assigned.
		/// </summary>
		public static int[] _shootbullType;
		public static string apdroidAppUrl = "market://details?id=com.example.bubbles";
		public static string IosAppUrl = "https://itunes.apple.com/us/app/example-bubble/id0000000000?l=zh&ls=1&mt=8";
		public static string googleShareUrl = "https://play.google.com/store/apps/details?id=com.example.bubbles";
		public static bool isAdsShowed;
		/// <summary>
		/// Music and sound start at 1, the value of G.open; G.close is 0.
		/// </summary>
		public static int game_music=1;
		public static int game_sound=1;
		public static bool FirstLoad = true;
		public static bool time_model_show = false;
		public static bool faceBookStatus;
}
