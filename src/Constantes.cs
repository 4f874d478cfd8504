/*
 * Holds the game's fixed tuning numbers and string keys in one static class, with no methods. The
 * const members cover ammunition loads, times between shots, bomb damage and bomb radius. The
 * string members are lookup keys for text, asset bundle names, and method names for Unity
 * coroutines. C# copies const values into every compiled caller, so after changing one, rebuild
 * the callers with it. The three static fields at the end (a Vector3 and two floats) are not
 * const: all code shares them, and any runtime assignment affects every later reader.
 */
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
	/// <summary>
	/// Static, so it can never be instantiated; every member is reached as Constantes.NAME.
	/// </summary>
	public static class Constantes
	{
		#region ENTIER: Nombre initiaux de chacune des munitions
		/// <summary>
		/// Starting ammunition counts, typed short, so each must stay within -32768..32767. The
		/// counts fall as the weapon number rises, from 200 for ARME002 down to 3 for ARME006, with
		/// ARMEBOMBPACKANTE at 5 beside ARME005.
		/// </summary>
		public const short ARME002_LOAD_QTY = 200 ;
		public const short ARME003_LOAD_QTY = 100 ;
		public const short ARME004_LOAD_QTY = 20 ;
		public const short ARME005_LOAD_QTY = 5 ;
		public const short ARMEBOMBPACKANTE_LOAD_QTY = 5 ; 
		public const short ARME006_LOAD_QTY = 3 ;
		#endregion

		#region FLOTTANT: Les constantes de cadence de tir

		/// <summary>
		/// The rate of fire is the inverse of this value: 1 / 0.4 gives 2.5 shots per second, and a
		/// smaller value means faster fire.
		/// </summary>
		public const float ARME001_CADENCE = 0.4f ;
		// temps entre deux tirs consécutifs en secondes

		public const float ARME002_CADENCE = 0.1f;

		/// <summary>
		/// 1 / 0.15 gives about 6.7 shots per second.
		/// </summary>
		public const float ARME003_CADENCE = 0.15f;

		/// <summary>
		/// One second between shots, so one shot per second.
		/// </summary>
		public const float ARME004_CADENCE = 1f;

		/// <summary>
		/// 1 / 1.5 gives about 0.67 shots per second. ARMEBOMBPACKANTE_CADENCE below holds the same
		/// 1.5 only by value, so changing one leaves the other as it is.
		/// </summary>
		public const float ARME005_CADENCE = 1.5f;

		/// <summary>
		/// Typed float like the other cadences, while the ammunition counts above are short, so
		/// mixing them in arithmetic promotes to float.
		/// </summary>
		public const float ARMEBOMBPACKANTE_CADENCE = 1.5f;

		#endregion

		#region ENTIER

		/// <summary>
		/// Declared as int, unlike the short ammunition counts, so no cast is needed to use it in
		/// int arithmetic.
		/// </summary>
		public const int DEGATS_DE_BOMBE = 6;

		#endregion

		#region Constatnes de déclenchement

		/// <summary>
		/// A radius of 7.5 covers a circle 15 units across. If it is compared with a squared
		/// distance, the matching threshold is 7.5 × 7.5 = 56.25, not 7.5.
		/// </summary>
		public const float BOMB_RANGE_RADIUS_IN_WORLD_SIZE = 7.5f;

		#endregion

		#region STRING

		/// <summary>
		/// Each key in this STRING region repeats its own constant name as its value. Renaming the
		/// constant in code leaves the string unchanged, while editing the string changes what it
		/// matches.
		/// </summary>
		public const string BTN_BEAT_PREVIOUS_AREA_BOSS = "BTN_BEAT_PREVIOUS_AREA_BOSS";
		public const string BTN_EARN_MORE_STARS = "BTN_EARN_MORE_STARS";

		/// <summary>
		/// Unity stores asset bundle names in lower case, so a value here written with capitals
		/// would not match a built bundle.
		/// </summary>
		public const string SOUNDS_BUNDLE_NAME = "soundsbundle";
		public const string MUSIC_BUNDLE_NAME = "musicbundle";
		public const string SPRITES_BUNDLE_NAME = "spritesbundle";
		public const string BACKGROUNDS_BUNDLE_NAME = "backgroundsbundle";
		public const string LANGUAGES_BUNDLE_NAME = "languagesbundle";
		public const string UI_BUNDLE_NAME = "uibundle";
		public const string STUFF_BUNDLE_NAME = "stuffbundle";
		/// <summary>
		/// This value has no "bundle" suffix, unlike the other bundle names above, so code that
		/// builds these names by pattern would not produce it.
		/// </summary>
		public const string CONTROLLER_PROMPTS_BUNDLE_NAME = "controller_prompts";

		/// <summary>
		/// This is literal text, not a lookup key.
		/// </summary>
		public const string LOCALIZED_TEXT_NOT_FOUND = "Localized text not found";

		// Nom de la data associée au dernier niveau joué
		public const string ONLINE_LAST_SAVED_GAME = "LAST_SAVED_GAME";

		#region BULLES DE DIALOGUES
		/// <summary>
		/// Dialogue bubble keys. The first joke is split into one question key and two answer keys,
		/// each its own entry.
		/// </summary>
		public const string BULLE_BD_ANGER_DESTRUCTION = "BULLE_BD_ANGER_DESTRUCTION";
		public const string BULLE_BD_THOU_SHALL_NOT_PASS = "BULLE_BD_THOU_SHALL_NOT_PASS";
		public const string BULLE_BD_HASTA_LA_VISTA = "BULLE_BD_HASTA_LA_VISTA";
		public const string BULLE_BD_I_SHOULD_BE_WARY = "BULLE_BD_I_SHOULD_BE_WARY";
		public const string BULLE_BD_ILL_BE_BACK = "BULLE_BD_ILL_BE_BACK";
		public const string BULLE_BD_NEW_RECORD = "BULLE_BD_NEW_RECORD";
		public const string BULLE_BD_NOT_LOOKING_GOOD = "BULLE_BD_NOT_LOOKING_GOOD";
		public const string BULLE_BD_OULA_OULA = "BULLE_BD_OULA_OULA";
		public const string BULLE_BD_FEAR_OF_HEIGHTS = "BULLE_BD_FEAR_OF_HEIGHTS";
		public const string BULLE_BD_WORLD_CHAMPION = "BULLE_BD_WORLD_CHAMPION";
		public const string BULLE_BD_JOKE0 = "BULLE_BD_JOKE0";
		public const string BULLE_BD_JOKE1_QUESTION = "BULLE_BD_JOKE1_QUESTION";
		public const string BULLE_BD_JOKE1_ANSWER1 = "BULLE_BD_JOKE1_ANSWER1";
		public const string BULLE_BD_JOKE1_ANSWER2 = "BULLE_BD_JOKE1_ANSWER2";

		/// <summary>
		/// Bomb-related bubble keys, grouped apart from the general ones above.
		/// </summary>
		public const string BULLE_BD_I_TAKE_YOU_ALL = "BULLE_BD_I_TAKE_YOU_ALL";
		public const string BULLE_BD_BOMB_APPROACHING = "BULLE_BD_BOMB_APPROACHING";
		public const string BULLE_BD_BOMB_INCOMING = "BULLE_BD_BOMB_INCOMING";

		/// <summary>
		/// A further group of bubble keys; like the others, the string must be spelled exactly as
		/// its matching entry.
		/// </summary>
		public const string BULLE_BD_NO_PROBLEMO = "BULLE_BD_NO_PROBLEMO";
		public const string BULLE_BD_OLE = "BULLE_BD_OLE";
		public const string BULLE_BD_IT_HURTS = "BULLE_BD_IT_HURTS";
		public const string BULLE_BD_GETTING_BOMBED = "BULLE_BD_GETTING_BOMBED";
		public const string BULLE_BD_TOO_QUIET = "BULLE_BD_TOO_QUIET";

		public const string BULLE_BD_DISLIKE_IT = "BULLE_BD_DISLIKE_IT";
		public const string BULLE_BD_BETTER_OFF_LESS_QUIET = "BULLE_BD_BETTER_OFF_LESS_QUIET";
		public const string BULLE_BD_BEWARE_ITLL_SLICE = "BULLE_BD_BEWARE_ITLL_SLICE";


		#endregion

		#region TUTORIAL

		/// <summary>
		/// Tutorial step keys. The three-digit number and any BIS suffix are part of the string
		/// itself, so 006 and 006BIS are two distinct keys with no link between them.
		/// </summary>
		public const string TUTORIAL_001_INTRO_SEE_HOW_TO_PLAY = "TUTORIAL_001_INTRO_SEE_HOW_TO_PLAY";

		public const string TUTORIAL_002_RULE_THEY_SHALL_NOT_PASS = "TUTORIAL_002_RULE_THEY_SHALL_NOT_PASS";
		public const string TUTORIAL_003_SEE_THEN_DO = "TUTORIAL_003_SEE_THEN_DO";

		public const string TUTORIAL_004_HOW_TO_STRETCH_TONGUE = "TUTORIAL_004_HOW_TO_STRETCH_TONGUE";
		public const string TUTORIAL_005_LOOK_WHEN_I_PUT_MY_FINGER = "TUTORIAL_005_LOOK_WHEN_I_PUT_MY_FINGER";
		public const string TUTORIAL_006_YOUR_TURN_STRETCH_TONGUE = "TUTORIAL_006_YOUR_TURN_STRETCH_TONGUE";
		/// <summary>
		/// The longest key in this group; the string must still match its entry character for
		/// character.
		/// </summary>
		public const string TUTORIAL_006BIS_TRY_AGAIN_YOUR_TURN_STRETCH_TONGUE = "TUTORIAL_006BIS_TRY_AGAIN_YOUR_TURN_STRETCH_TONGUE";

		/// <summary>
		/// Each numbered step here may have a BIS key beside it with the same number, such as 008
		/// and 008BIS.
		/// </summary>
		public const string TUTORIAL_007_THE_TONGUE_FOLLOWS = "TUTORIAL_007_THE_TONGUE_FOLLOWS";
		public const string TUTORIAL_008_YOUR_TURN_KEEP_TOUCHING_THE_TONGUE_FOLLOWS = "TUTORIAL_008_YOUR_TURN_KEEP_TOUCHING_THE_TONGUE_FOLLOWS";
		public const string TUTORIAL_008BIS_TRY_AGAIN_KEEP_TOUCHING = "TUTORIAL_008BIS_TRY_AGAIN_KEEP_TOUCHING";

		public const string TUTORIAL_009_RELEASE = "TUTORIAL_009_RELEASE";
		public const string TUTORIAL_009BIS_RELEASE = "TUTORIAL_009BIS_RELEASE";

		public const string TUTORIAL_010_A_FLY_I_SHOW_YOU = "TUTORIAL_010_A_FLY_I_SHOW_YOU";
		public const string TUTORIAL_011_A_FLY_YOUR_TURN_CATCH_IT = "TUTORIAL_011_A_FLY_YOUR_TURN_CATCH_IT";
		public const string TUTORIAL_011BIS_TRY_AGAIN_TAP_THE_FLY = "TUTORIAL_011BIS_TRY_AGAIN_TAP_THE_FLY";

		public const string TUTORIAL_012_YOU_KNOW_HOW_TO_CATCH_LITTLE_ONES = "TUTORIAL_012_YOU_KNOW_HOW_TO_CATCH_LITTLE_ONES";


		/// <summary>
		/// Numbering runs on from 012 after a blank gap; the gap is only spacing and leaves the
		/// strings unchanged.
		/// </summary>
		public const string TUTORIAL_013_WARNING_ANOTHER_ONE = "TUTORIAL_013_WARNING_ANOTHER_ONE";
		public const string TUTORIAL_014_THIS_ONES_TOUGHER = "TUTORIAL_014_THIS_ONES_TOUGHER";
		public const string TUTORIAL_015_FIRST_WAY_TOUCH_LONGER = "TUTORIAL_015_FIRST_WAY_TOUCH_LONGER";
		public const string TUTORIAL_015BIS_FIRST_WAY_WATCH = "TUTORIAL_015BIS_FIRST_WAY_WATCH";

		public const string TUTORIAL_016_SECOND_WAY_TAP_MORE_TIMES = "TUTORIAL_016_SECOND_WAY_TAP_MORE_TIMES";
		public const string TUTORIAL_016BIS_SECOND_WAY_WATCH = "TUTORIAL_016BIS_SECOND_WAY_WATCH";

		public const string TUTORIAL_017_THIRD_WAY_IN_AND_OUT = "TUTORIAL_017_THIRD_WAY_IN_AND_OUT";
		public const string TUTORIAL_017BIS_THIRD_WAY_WATCH = "TUTORIAL_017BIS_THIRD_WAY_WATCH";

		public const string TUTORIAL_018_YOUR_TURN_FOR_A_TOUGHER = "TUTORIAL_018_YOUR_TURN_FOR_A_TOUGHER";
		public const string TUTORIAL_018BIS_TRY_AGAIN_FOR_A_TOUGHER = "TUTORIAL_018BIS_TRY_AGAIN_FOR_A_TOUGHER";

		public const string TUTORIAL_019_TOXIC_ONE = "TUTORIAL_019_TOXIC_ONE";
		public const string TUTORIAL_019BIS_TOXIC_ONE_LET_IT_PASS = "TUTORIAL_019BIS_TOXIC_ONE_LET_IT_PASS";

		public const string TUTORIAL_020_TOXIC_ONE_YOUR_TURN = "TUTORIAL_020_TOXIC_ONE_YOUR_TURN";
		public const string TUTORIAL_020BIS_TRY_AGAIN_TOXIC_ONE = "TUTORIAL_020BIS_TRY_AGAIN_TOXIC_ONE";

		public const string TUTORIAL_021_TOXIC_ONE_EFFECT = "TUTORIAL_021_TOXIC_ONE_EFFECT";

		public const string TUTORIAL_022_GOOD_ONE_LAST_STEP = "TUTORIAL_022_GOOD_ONE_LAST_STEP";

		/// <summary>
		/// Steps 023 through 029 sit together without blank lines; 023BIS and 028BIS are the only
		/// BIS keys among them.
		/// </summary>
		public const string TUTORIAL_023_BOMBS = "TUTORIAL_023_BOMBS";
		public const string TUTORIAL_023BIS_BOMBS = "TUTORIAL_023BIS_BOMBS";
		public const string TUTORIAL_024_BOMB_WARNING = "TUTORIAL_024_BOMB_WARNING";
		public const string TUTORIAL_025_AVOID_BOMB_BY_JUMPING = "TUTORIAL_025_AVOID_BOMB_BY_JUMPING";
		public const string TUTORIAL_026_DOUBLE_TAP_TO_JUMP = "TUTORIAL_026_DOUBLE_TAP_TO_JUMP";
		public const string TUTORIAL_027_I_SHOW_YOU_HOW_TO_JUMP = "TUTORIAL_027_I_SHOW_YOU_HOW_TO_JUMP";
		public const string TUTORIAL_028_YOUR_TURN_TO_JUMP = "TUTORIAL_028_YOUR_TURN_TO_JUMP";
		public const string TUTORIAL_028BIS_TRY_AGAIN_JUMP = "TUTORIAL_028BIS_TRY_AGAIN_JUMP";
		public const string TUTORIAL_029_NICE_DODGE = "TUTORIAL_029_NICE_DODGE";

		/// <summary>
		/// The only tutorial keys without a step number.
		/// </summary>
		public const string TUTORIAL_END = "TUTORIAL_END";
		public const string TUTORIAL_DO_NOT_HESITATE_TO_TRAIN = "TUTORIAL_DO_NOT_HESITATE_TO_TRAIN";
		public const string TUTORIAL_QUIT_OR_REDO = "TUTORIAL_QUIT_OR_REDO";

		#endregion

		#region TUTORIAL BONUSES

		/// <summary>
		/// Bonus tutorial keys follow TUTO_BONUSES_&lt;section&gt;_&lt;two-digit index&gt;. The
		/// counts per section are INTRO 10, CATCH 7, BONUS1 9, BONUS2 8, BONUS3 8, BONUS4 6, BONUS5
		/// 7, COMBINE 6 and OUTRO 3, 64 in all. A key built from an index beyond a section's count
		/// has no constant here.
		/// </summary>
		public const string TUTO_BONUSES_INTRO_01 = "TUTO_BONUSES_INTRO_01";
		public const string TUTO_BONUSES_INTRO_02 = "TUTO_BONUSES_INTRO_02";
		public const string TUTO_BONUSES_INTRO_03 = "TUTO_BONUSES_INTRO_03";
		public const string TUTO_BONUSES_INTRO_04 = "TUTO_BONUSES_INTRO_04";
		public const string TUTO_BONUSES_INTRO_05 = "TUTO_BONUSES_INTRO_05";
		public const string TUTO_BONUSES_INTRO_06 = "TUTO_BONUSES_INTRO_06";
		public const string TUTO_BONUSES_INTRO_07 = "TUTO_BONUSES_INTRO_07";
		public const string TUTO_BONUSES_INTRO_08 = "TUTO_BONUSES_INTRO_08";
		public const string TUTO_BONUSES_INTRO_09 = "TUTO_BONUSES_INTRO_09";
		public const string TUTO_BONUSES_INTRO_10 = "TUTO_BONUSES_INTRO_10";
		public const string TUTO_BONUSES_CATCH_01 = "TUTO_BONUSES_CATCH_01";
		public const string TUTO_BONUSES_CATCH_02 = "TUTO_BONUSES_CATCH_02";
		public const string TUTO_BONUSES_CATCH_03 = "TUTO_BONUSES_CATCH_03";
		public const string TUTO_BONUSES_CATCH_04 = "TUTO_BONUSES_CATCH_04";
		public const string TUTO_BONUSES_CATCH_05 = "TUTO_BONUSES_CATCH_05";
		public const string TUTO_BONUSES_CATCH_06 = "TUTO_BONUSES_CATCH_06";
		public const string TUTO_BONUSES_CATCH_07 = "TUTO_BONUSES_CATCH_07";
		/// <summary>
		/// The index is zero-padded to two digits, so the first entry ends in "_01", not "_1".
		/// </summary>
		public const string TUTO_BONUSES_BONUS1_01 = "TUTO_BONUSES_BONUS1_01";
		public const string TUTO_BONUSES_BONUS1_02 = "TUTO_BONUSES_BONUS1_02";
		public const string TUTO_BONUSES_BONUS1_03 = "TUTO_BONUSES_BONUS1_03";
		public const string TUTO_BONUSES_BONUS1_04 = "TUTO_BONUSES_BONUS1_04";
		public const string TUTO_BONUSES_BONUS1_05 = "TUTO_BONUSES_BONUS1_05";
		public const string TUTO_BONUSES_BONUS1_06 = "TUTO_BONUSES_BONUS1_06";
		public const string TUTO_BONUSES_BONUS1_07 = "TUTO_BONUSES_BONUS1_07";
		public const string TUTO_BONUSES_BONUS1_08 = "TUTO_BONUSES_BONUS1_08";
		public const string TUTO_BONUSES_BONUS1_09 = "TUTO_BONUSES_BONUS1_09";
		public const string TUTO_BONUSES_BONUS2_01 = "TUTO_BONUSES_BONUS2_01";
		public const string TUTO_BONUSES_BONUS2_02 = "TUTO_BONUSES_BONUS2_02";
		public const string TUTO_BONUSES_BONUS2_03 = "TUTO_BONUSES_BONUS2_03";
		public const string TUTO_BONUSES_BONUS2_04 = "TUTO_BONUSES_BONUS2_04";
		public const string TUTO_BONUSES_BONUS2_05 = "TUTO_BONUSES_BONUS2_05";
		public const string TUTO_BONUSES_BONUS2_06 = "TUTO_BONUSES_BONUS2_06";
		public const string TUTO_BONUSES_BONUS2_07 = "TUTO_BONUSES_BONUS2_07";
		public const string TUTO_BONUSES_BONUS2_08 = "TUTO_BONUSES_BONUS2_08";
		public const string TUTO_BONUSES_BONUS3_01 = "TUTO_BONUSES_BONUS3_01";
		public const string TUTO_BONUSES_BONUS3_02 = "TUTO_BONUSES_BONUS3_02";
		public const string TUTO_BONUSES_BONUS3_03 = "TUTO_BONUSES_BONUS3_03";
		public const string TUTO_BONUSES_BONUS3_04 = "TUTO_BONUSES_BONUS3_04";
		public const string TUTO_BONUSES_BONUS3_05 = "TUTO_BONUSES_BONUS3_05";
		public const string TUTO_BONUSES_BONUS3_06 = "TUTO_BONUSES_BONUS3_06";
		public const string TUTO_BONUSES_BONUS3_07 = "TUTO_BONUSES_BONUS3_07";
		public const string TUTO_BONUSES_BONUS3_08 = "TUTO_BONUSES_BONUS3_08";
		public const string TUTO_BONUSES_BONUS4_01 = "TUTO_BONUSES_BONUS4_01";
		public const string TUTO_BONUSES_BONUS4_02 = "TUTO_BONUSES_BONUS4_02";
		public const string TUTO_BONUSES_BONUS4_03 = "TUTO_BONUSES_BONUS4_03";
		public const string TUTO_BONUSES_BONUS4_04 = "TUTO_BONUSES_BONUS4_04";
		public const string TUTO_BONUSES_BONUS4_05 = "TUTO_BONUSES_BONUS4_05";
		public const string TUTO_BONUSES_BONUS4_06 = "TUTO_BONUSES_BONUS4_06";
		public const string TUTO_BONUSES_BONUS5_01 = "TUTO_BONUSES_BONUS5_01";
		public const string TUTO_BONUSES_BONUS5_02 = "TUTO_BONUSES_BONUS5_02";
		public const string TUTO_BONUSES_BONUS5_03 = "TUTO_BONUSES_BONUS5_03";
		public const string TUTO_BONUSES_BONUS5_04 = "TUTO_BONUSES_BONUS5_04";
		public const string TUTO_BONUSES_BONUS5_05 = "TUTO_BONUSES_BONUS5_05";
		public const string TUTO_BONUSES_BONUS5_06 = "TUTO_BONUSES_BONUS5_06";
		public const string TUTO_BONUSES_BONUS5_07 = "TUTO_BONUSES_BONUS5_07";
		/// <summary>
		/// COMBINE and OUTRO keep the same two-digit pattern as the bonus sections above.
		/// </summary>
		public const string TUTO_BONUSES_COMBINE_01 = "TUTO_BONUSES_COMBINE_01";
		public const string TUTO_BONUSES_COMBINE_02 = "TUTO_BONUSES_COMBINE_02";
		public const string TUTO_BONUSES_COMBINE_03 = "TUTO_BONUSES_COMBINE_03";
		public const string TUTO_BONUSES_COMBINE_04 = "TUTO_BONUSES_COMBINE_04";
		public const string TUTO_BONUSES_COMBINE_05 = "TUTO_BONUSES_COMBINE_05";
		public const string TUTO_BONUSES_COMBINE_06 = "TUTO_BONUSES_COMBINE_06";
		public const string TUTO_BONUSES_OUTRO_01 = "TUTO_BONUSES_OUTRO_01";
		public const string TUTO_BONUSES_OUTRO_02 = "TUTO_BONUSES_OUTRO_02";
		public const string TUTO_BONUSES_OUTRO_03 = "TUTO_BONUSES_OUTRO_03";

		#endregion

		#region LevelManager

		/// <summary>
		/// Keys for end-of-level win and lose messages and their buttons.
		/// </summary>
		public const string MSG_WIN = "MSG_WIN";
		public const string MSG_LOSE = "MSG_LOSE";

		public const string BTN_RETRY = "BTN_RETRY";
		public const string BTN_NEXT = "BTN_NEXT";

		/// <summary>
		/// Label keys for level results and saved-game details.
		/// </summary>
		public const string LBL_LEVEL = "LBL_LEVEL";
		public const string LBL_SPEED = "LBL_SPEED";
		public const string LBL_SECONDS = "LBL_SECONDS";
		public const string LBL_SCORE_GAIN = "LBL_SCORE_GAIN";
		public const string NO_SAVED_GAME = "NO_SAVED_GAME";
		public const string LBL_STARS = "LBL_STARS";
		public const string LBL_UNLOCKED_LEVELS = "LBL_UNLOCKED_LEVELS";
		public const string LBL_SAVED_AT = "LBL_SAVED_AT";
		#endregion

		#region Scenes/Accueil

		/// <summary>
		/// Keys for sign-in and sign-out states and their buttons.
		/// </summary>
		public const string LBL_SIGNING_IN = "LBL_SIGNING_IN";
		public const string LBL_SIGNIN_FAILED = "LBL_SIGNIN_FAILED";
		public const string LBL_WAIT_WHILE_SIGN_IN = "LBL_WAIT_WHILE_SIGN_IN";
		public const string LBL_WAIT_WHILE_SIGN_OUT = "LBL_WAIT_WHILE_SIGN_OUT";
		public const string BTN_SIGNED_IN_AS = "BTN_SIGNED_IN_AS";
		public const string BTN_SIGN_OUT = "BTN_SIGN_OUT";
		public const string LBL_NOT_SIGNED_IN = "LBL_NOT_SIGNED_IN";
		public const string BTN_SIGN_IN = "BTN_SIGN_IN";
		public const string BTN_GOOGLE_PLAY_GAMES = "BTN_GOOGLE_PLAY_GAMES";
		/// <summary>
		/// The two reminder keys differ only by the NO_ in the middle, so a mistyped key would pick
		/// the other message.
		/// </summary>
		public const string LBL_GOOGLE_PLAY_GAMES_AUTO_SCORE_NO_SYNCHRO_REMINDER = "LBL_GOOGLE_PLAY_GAMES_AUTO_SCORE_NO_SYNCHRO_REMINDER";
		public const string LBL_GOOGLE_PLAY_GAMES_AUTO_SCORE_SYNCHRO_REMINDER = "LBL_GOOGLE_PLAY_GAMES_AUTO_SCORE_SYNCHRO_REMINDER";
		#endregion

		#region Boutique 
		/// <summary>
		/// Shop keys for the cart, category and equip or remove confirmations.
		/// </summary>
		public const string BTN_CANCEL = "BTN_CANCEL";
		public const string BTN_NOT_ENOUGH_STARS = "BTN_NOT_ENOUGH_STARS";
		public const string TXT_SHOPPING_CART_LEVELS_AND_ACCESSORIES_DETAILS = "TXT_SHOPPING_CART_LEVELS_AND_ACCESSORIES_DETAILS";
		public const string LBL_CATEGORY = "LBL_CATEGORY";
		public const string TXT_CONFIRM_EQUIP_STUFF_DETAILS = "TXT_CONFIRM_EQUIP_STUFF_DETAILS";
		public const string TXT_CONFIRM_REMOVE_STUFF_DETAILS = "TXT_CONFIRM_REMOVE_STUFF_DETAILS";
		public const string TXT_SHOPPING_CART_DETAILS = "TXT_SHOPPING_CART_DETAILS";

		#endregion

		#region coroutines

		/// <summary>
		/// Method names held as strings. Unity's string overloads of StartCoroutine and
		/// StopCoroutine look up the method by exact, case-sensitive name, so used that way each
		/// value must match its method. StopCoroutine by name stops only a coroutine started by
		/// that same name.
		/// </summary>
		public const string COROUTINE_SAYSOMETHING = "SaySomething";
		public const string COROUTINE_SNAP = "Snap";
		public const string COROUTINE_JUMP = "Jump";
		public const string COROUTINE_PLAYPROUT = "PlayProut";
		public const string COROUTINE_EATFLIES = "EatFlies";
		public const string COROUTINE_MALADE = "Malade";
		public const string COROUTINE_PLAYSOUND = "PlaySound";
		/// <summary>
		/// This value starts with a lower-case letter, unlike the others here, so the case must
		/// match the method as written.
		/// </summary>
		public const string COROUTINE_ANIMVENTRE = "animVentre";
		public const string COROUTINE_DISPLAYMESSAGE = "DisplayMessage";
		public const string COROUTINE_DISPLAYMESSAGELONGER = "DisplayMessageLonger";
		public const string COROUTINE_DISPLAYMESSAGELONGERANDKEEPDISPLAYED = "DisplayMessageLongerAndKeepDisplayed";
		public const string COROUTINE_MAJBONUSESBUTTONS = "MajBonusesButtons";
		/// <summary>
		/// Last of the coroutine region; the three level-running names further down keep the same
		/// exact-match rule.
		/// </summary>
		public const string COROUTINE_MAJMUNITIONSBUTTONS = "MajMunitionsButtons"; 
		#endregion

		/// <summary>
		/// Lower-case value, unlike the upper-case keys above, and set between the coroutine names
		/// outside their region.
		/// </summary>
		public const string LANGUE = "langue";

		/// <summary>
		/// One method-name string per level-running variant: normal, training and hardcore,
		/// differing only by suffix.
		/// </summary>
		public const string COROUTINE_DEROULERLENIVEAU = "DeroulerLeNiveau"; 
		public const string COROUTINE_DEROULERLENIVEAUTRAINING = "DeroulerLeNiveauTraining"; 
		public const string COROUTINE_DEROULERLENIVEAUHARDCORE = "DeroulerLeNiveauHardcore" ; 

		#endregion

		#region Vecteur

		/// <summary>
		/// Uniform scale of 1.5 on every axis. A Vector3 cannot be const in C#, so this is a
		/// mutable static field: code can reassign it or change x, y or z in place, and every later
		/// reader sees the change.
		/// </summary>
		public static Vector3 kingsize = new Vector3(1.5f, 1.5f, 1.5f);

		#endregion

		#region FLOTTANT: Vitesses des 2 armes en valeur absolue

		/// <summary>
		/// Static and not readonly, so a runtime write changes the speed for every reader
		/// afterwards.
		/// </summary>
		public static float munitionSpeed = 50f;

		/// <summary>
		/// Twice munitionSpeed (100 against 50), so over the same time this value covers double the
		/// distance.
		/// </summary>
		public static float munitionLaserSpeed = 100f;

		#endregion


	}
}
