/*
 * Names a fixed set of game message keys as an enum whose values count up from zero in declaration
 * order.
 */
namespace Message {
	public enum Game_msg
	{
		GAME_TITLE,
		SNS_HASH_TAG,
		ANDROID_URL,
		APPSTORE_URL,
		COMMON_SNS_MSG,
		RESULT_SNS_00_MSG,
		RESULT_SNS_01_MSG,
		RESULT_SNS_02_MSG,

		UNIT,
		CLASS_000,
		CLASS_001,
		CLASS_002,
		CLASS_003,
		CLASS_004,
		CLASS_005,
		CLASS_006,
		CLASS_007,
		CLASS_008,
		CLASS_009,
		CLASS_010,
		CLASS_011,
		CLASS_012,
		CLASS_013,
		CLASS_014,
		CLASS_015,
		CLASS_016,
		CLASS_017,
		CLASS_018,
		CLASS_019,
		CLASS_020,
		CLASS_021,
		CLASS_022,
		CLASS_023,
		CLASS_024,
		CLASS_025,
		CLASS_026,
		CLASS_027,
		CLASS_028,
		CLASS_029,
		ROBOT_01,
		ROBOT_02,
		ROBOT_03,
		ROBOT_04,
		ROBOT_05,
		ROBOT_06,
		ROBOT_07,
		GATTAI_MSG,

		TUTORIAL_00_MSG,

		/// <summary>
		/// No value is given, so this equals the 48 keys above it, and inserting a key shifts every
		/// later value.
		/// </summary>
		MAX_NUM
	}
}
