/// <summary>
/// Gathers game-wide tuning values and keys: screen and bubble sizes, grid row and column counts,
/// shooting angle limits and speeds, layer numbers, score tables, effect indices, coin prices and
/// rewards, event and store lists, and key strings for settings, progress, tutorial panels and
/// tasks. Most fields are mutable statics, so any script can change them at run time. Only open,
/// close and the named single string keys are const; the two string arrays are ordinary statics.
/// </summary>
public class G
{
		/// <summary>
		/// This sets a 480 by 800 portrait frame; the shooting radius of 27 is larger than the
		/// bubble radius of 21 below.
		/// </summary>
		public static float width=480;
		public static float height=800;
		//当前尺寸下屏幕的大小
		public static float shoot_radius=27; 
		//泡泡的半径
		public static float radius = 21;
		/// <summary>
		/// rows and cols size the full bubble grid, and RoundedLevel scans all 250 by 11 cells on
		/// each rotating frame. rowsInData and colsInData are a smaller 22 by 11.
		/// </summary>
		public static int rows=250; 
		public static int cols=11;
		public static int moverows=50; 
		public static int movecols=11;
		public static int rowsInData = 22;
		public static int colsInData = 11;
		public static int rowsMoveData = 22;
		/// <summary>
		/// The limits are symmetric about 90 degrees: 90 - 15 = 165 - 90 = 75, so the allowed arc
		/// is 150 degrees wide.
		/// </summary>
		public static float shootingMinAngle = 15f;
		public static float shootingMaxAngle = 165f;
		public static float bubbleSpeed = 22f;
		public static float bubbleotherSpeed = 30f;

		/// <summary>
		/// open and close are 1 and 0, which matches the starting game_music and game_sound value
		/// of 1 in CommonDataBubble.
		/// </summary>
		public const int open=1;
		public const int close=0;
		/// <summary>
		/// Because these are const, their values are compiled into every place that uses them.
		/// </summary>
		public const string sound_name="Paopao_Sound";
		public const string music_name="Paopao_music";
		public const string level_star="Paopao_level_star";
		public const string level_name="Paopao_level_name";
		public const string count_coin_number = "Paopao_count_coin_number";
		public const string count_heart_number = "Paopao_count_heart_number";
		public const string heart_time = "Paopao_heart_time";
		public const string level_coin = "Paopao_level_coin";
		public const string bull_clour_num = "Paopao_clour_num";
		public const string bull_clean_num = "Paopao_clean_num";
		
		public static int GameMaxLevel=560;
		/// <summary>
		/// Every layer number except MonsterLayer starts at 0 and can be changed, so FallEffect
		/// uses whatever FallLayer holds when its Start runs.
		/// </summary>
		public static int DefaultLayer=0;
		public static int FallLayer=0;
		public static int BorderLayer=0;
		public static int ShooterLayer=0;
		public static int MonsterLayer=12;
		public static int MoveLayer=0;
		public static int MoveRotateLayer=0;
		public static int SchemeLayer = 0;
		public static int SchemeParkLayer = 0;
		//各种过关奖励分（大于两个星）
		public static float [] additional_reward={0f,0f,200f,300f,400f,600f,900f,1200f,1400f,1600f};
		//小圆炸3个奖励分
		public static float [] drops_fraction={150f,200f ,250f, 300f, 450f,500f, 550f, 600f,650f,  700f};
		//各种掉落奖励分
		public static float [] destroy_fraction ={60f,   80f,  100f,  120f,  140f,  160f,  180f,  220f,  260f,  300f};
		//爆了奖励...子弹
		public static float bull_fraction=275f;
		//每怕爆一个球，所得分数
		public static float each_bull_fraction=400f;
		//剩余子弹奖励分
		public static float Surplus_bull_fraction=900f;
		//得分
		public static int effect_firework_blue=0;
		/// <summary>
		/// The effect indices run from 0 to 17, then 19 to 22 for the get entries and 27 to 32 at
		/// the end, leaving 18 and 23 to 26 unused. RoundedLevel passes effect_boom2 as the first
		/// argument of BubbleManager.createEffect.
		/// </summary>
		public static int effect_boom2=1;
		public static int effect_boom3=2;
		public static int effect_lianji=3;
		public static int effect_firework_orange=4;
		public static int effect_firework_green=5;
		public static int effect_firework_red=6;
		public static int effect_Lightning = 7;
		public static int effect_small_firework1=8;
		public static int effect_small_firework2=9;
		public static int effect_small_firework3=10;
		public static int effect_small_firework4=11;
		//换球
		public static int effect_changeColorBull=12;
		public static int effect_addBull=13;
		public static int effect_Swirl=14;
		public static int effect_Cover=15;
		//出现道具
		public static int effect_AppearProps1=16;
		public static int effect_AppearProps2=17;
		public static int getCleanboom=19;
		public static int getColorboom=20;
		public static int getsmallboom=21;
		public static int getlineboom=22;
		public static int effect_binboom = 27;
		public static int effect_xueboom = 28;
		public static int effect_zengjiabushuboom = 29;
		public static int effect_jianshaobushuboom = 30;
		public static int effect_ball_30 = 31;
		public static int effect_ball_98 = 32;
		//游戏3中游戏玩法
		public static int game_way_one = 1;
		/// <summary>
		/// These values, 1 to 3, are the same kind of number as CommonDataBubble.current_game_type,
		/// which starts at 1. RoundedLevel compares that field with the literals 4 and 7 instead.
		/// </summary>
		public static int game_way_two = 2;
		public static int game_way_three = 3;
		public static int every_level_count_coin=50;
		public static int get_one_star_get_coin=20;
		public static int get_two_star_get_coin=30;
		public static int get_three_star_get_coin=50;
		public static int price_fill_life=10;
		public static int every_heart_time=10;
		public static int price_props=10;
		public static int price_bubbles=12;
		public static int price_heart=500;
		/// <summary>
		/// Both arrays hold fifteen entries, so their valid indexes are 0 to 14.
		/// </summary>
		public static string[] googleEvent = {"GOOGLE_EVENT_ID_1","GOOGLE_EVENT_ID_2","GOOGLE_EVENT_ID_3","GOOGLE_EVENT_ID_4","GOOGLE_EVENT_ID_5","GOOGLE_EVENT_ID_6","GOOGLE_EVENT_ID_7","GOOGLE_EVENT_ID_8","GOOGLE_EVENT_ID_9","GOOGLE_EVENT_ID_10","GOOGLE_EVENT_ID_11","GOOGLE_EVENT_ID_12","GOOGLE_EVENT_ID_13","GOOGLE_EVENT_ID_14","GOOGLE_EVENT_ID_15"}; 	
		public static string[] more_game_url = {"https://play.google.com/store/apps/details?id=com.example.puzzle","https://play.google.com/store/apps/details?id=com.example.games.basset2.all","https://play.google.com/store/apps/details?id=com.example.games.calf1.all","https://play.google.com/store/apps/details?id=com.example.games.cat3.all","https://play.google.com/store/apps/details?id=com.example.games.chick1.all","https://play.google.com/store/apps/details?id=com.example.games.dragon1.all","https://play.google.com/store/apps/details?id=com.example.games.tweenshusky.all","https://play.google.com/store/apps/details?id=com.example.games.monkey1.all","https://play.google.com/store/apps/details?id=com.example.games.mouse1.all","https://play.google.com/store/apps/details?id=com.example.games.piggy1.all","https://play.google.com/store/apps/details?id=com.example.games.pony1.all","https://play.google.com/store/apps/details?id=com.example.games.dog1.all","https://play.google.com/store/apps/details?id=com.example.games.puppychick.all","https://play.google.com/store/apps/details?id=com.example.games.rabbit1.all","https://play.google.com/store/apps/details?id=com.example.games.sheep1.all"}; 	
		/// <summary>
		/// Each value contains its panel number; for example, guide_7 holds guide_Panel_7_edit.
		/// </summary>
		public const string guide_1="guide_Panel_1_edit";
		public const string guide_2="guide_Panel_2_edit";
		public const string guide_3="guide_Panel_3_edit";
		public const string guide_4="guide_Panel_4_edit";
		public const string guide_5="guide_Panel_5_edit";
		public const string guide_6="guide_Panel_6_edit";
		public const string guide_7="guide_Panel_7_edit";
		public const string guide_8="guide_Panel_8_edit";
		public const string guide_9="guide_Panel_9_edit";
		public const string guide_10="guide_Panel_10_edit";
		public const string guide_11="guide_Panel_11_edit";
		public const string guide_12="guide_Panel_12_edit";
		public const string guide_13="guide_Panel_13_edit";
		public const string guide_14="guide_Panel_14_edit";
		public const string guide_15="guide_Panel_15_edit";
		public const string guide_16="guide_Panel_16_edit";
		public const string guide_17="guide_Panel_17_edit";
		public const string guide_18="guide_Panel_18_edit";
		public const string guide_19="guide_Panel_19_edit";
		public const string guide_20="guide_Panel_20_edit";
		public const string guide_21="guide_Panel_21_edit";
		public const string guide_22="guide_Panel_22_edit";
		public const string guide_23="guide_Panel_23_edit";
		public const string guide_24="guide_Panel_24_edit";
		public const string guide_25="guide_Panel_25_edit";
		public const string guide_26="guide_Panel_26_edit";
		public const string guide_27="guide_Panel_27_edit";
		public const string guide_28="guide_Panel_28_edit";
		public const string guide_29="guide_Panel_29_edit";
		public const string guide_30="guide_Panel_30_edit";
		public const string guide_31="guide_Panel_31_edit";
		public const string guide_32="guide_Panel_32_edit";
		public const string guide_33="guide_Panel_33_edit";
		public const string guide_34="guide_Panel_34edit";
		public const string guide_shooter="guide_shooter_ball";
		/// <summary>
		/// Each task counter has its own key, followed by the key for the ad-removal purchase flag.
		/// </summary>
		public const string taskRainbowNumber="TaskRainNumber";
		public const string taskCleanNumber="TaskCleanNumber";
		public const string taskExchangeNumber="TaskExchangeNumber";
		public const string taskShootNumber="TaskShootNumber";
		public const string taskBatterNumber="TaskBatterNumber";
		public const string removeAd="PurchasesRemoveIAd";
}
