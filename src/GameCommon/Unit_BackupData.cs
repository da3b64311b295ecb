/*
 * Defines the serialisable records that make up save data: a per-save summary header, and a system
 * record holding configuration values, per-language clear flags and arrays of those headers. Both
 * constructors zero every int field, and SystemBackupData sizes its arrays from the GameData
 * limits, so the lengths follow those constants. The header arrays are allocated with null
 * elements, so a GameBackupHeadder has to be placed in a slot before its fields are read.
 */
using UnityEngine;
using Common;
using GameCommon;

namespace GameCommon {
	/// <summary>
	/// Sixteen ints in four groups of four. [System.Serializable] lets Unity serialise the public
	/// fields, and the constructor sets each of them to 0.
	/// </summary>
	[System.Serializable]
	public class GameBackupHeadder {
		public int				flag;
		public int				gameSelect;
		public int				pad1;
		public int				pad2;

		public int				info_ScenarioNumber;
		public int				info_storyNumber;
		public int				info_PlayerLevel;
		public int				info_Timer;

		public int				info_Money;
		public int				info_Turn;
		public int				info_TOPLevelChara;
		public int				info_TOPLevel;

		public int				info_USEDLC;
		public int				info_RepeatPlay;
		public int				info_PAD1;
		public int				info_PAD2;

		public GameBackupHeadder () {
			this.flag = 0;
			this.gameSelect = 0;
			this.pad1 = 0;
			this.pad2 = 0;

			this.info_ScenarioNumber = 0;
			this.info_storyNumber = 0;
			this.info_PlayerLevel = 0;
			this.info_Timer = 0;

			this.info_Money = 0;
			this.info_Turn = 0;
			this.info_TOPLevelChara = 0;
			this.info_TOPLevel = 0;
			
			this.info_USEDLC = 0;
			this.info_RepeatPlay = 0;
			this.info_PAD1 = 0;
			this.info_PAD2 = 0;
		}
	}
	/// <summary>
	/// Each language gets 128 scenario flags, 16 route flags, 4 continue headers and 20 save
	/// headers, and L1 and L2 are kept in separate arrays of equal size.
	/// </summary>
	[System.Serializable]
	public class SystemBackupData{
		public int				flag;
		public int				pad1;
		public int				pad2;
		public int				pad3;

		public int				config_SEVolume;
		public int				config_BGMVolume;
		public int				config_VoiceVolume;
		public int				config_BGMtype;

		public int				config_MessageSpeed;
		public int				config_BattleSkip;
		public int				config_KeyType;
		public int				config_LanguageType;
		
		public int				config_ClassicMode;
		public int				editor_Config_Pad;
		public int				editor_Config_PAD1;
		public int				editor_Config_PAD2;
		public int				editor_Config_PAD3;
		public int				editor_Config_PAD4;
		public int				editor_Config_PAD5;
		public int				editor_Config_PAD6;

		public int[]			L1_ClearScenario;
		public int[]			L2_ClearScenario;
		
		public int[]			L1_RouteClearFlag;
		public int[]			L2_RouteClearFlag;
		
		public GameBackupHeadder[]	L1_Continue;
		public GameBackupHeadder[]	L2_Continue;
		
		public GameBackupHeadder[]	L1_Headder;
		public GameBackupHeadder[]	L2_Headder;

		public SystemBackupData () {
			this.flag = 0;
			this.pad1 = 0;
			this.pad2 = 0;
			this.pad3 = 0;
			
			this.config_SEVolume = 0;
			this.config_BGMVolume = 0;
			this.config_VoiceVolume = 0;
			this.config_BGMtype = 0;
			
			this.config_MessageSpeed = 0;
			this.config_BattleSkip = 0;
			this.config_KeyType = 0;
			this.config_LanguageType = 0;
			
			this.config_ClassicMode = 0;
			this.editor_Config_Pad = 0;
			this.editor_Config_PAD1 = 0;
			this.editor_Config_PAD2 = 0;
			this.editor_Config_PAD3 = 0;
			this.editor_Config_PAD4 = 0;
			this.editor_Config_PAD5 = 0;
			this.editor_Config_PAD6 = 0;
			
			L1_ClearScenario = new int[ GameData._BACKUP_L1_SCENARIOCLEARFLAG ];
			L2_ClearScenario = new int[ GameData._BACKUP_L2_SCENARIOCLEARFLAG ];
			
			L1_RouteClearFlag = new int[ GameData._BACKUP_L1_ROUTECLEARFLAG ];
			L2_RouteClearFlag = new int[ GameData._BACKUP_L2_ROUTECLEARFLAG ];
			
			// Only arrays of references are created here, with no GameBackupHeadder objects, so
			// L1_Continue[0].flag throws NullReferenceException until a header is assigned.
			L1_Continue = new GameBackupHeadder[ GameData._BACKUP_L1_DATACONTINUEMAX ];
			L2_Continue = new GameBackupHeadder[ GameData._BACKUP_L2_DATACONTINUEMAX ];
			
			L1_Headder = new GameBackupHeadder[ GameData._BACKUP_L1_DATAHEADDERMAX ];
			L2_Headder = new GameBackupHeadder[ GameData._BACKUP_L2_DATAHEADDERMAX ];
			
			// Each loop is bounded by the same constant that sized its array, so indices 0..127 or
			// 0..15 are set to 0 without overrunning.
			for ( int i = 0 ; i < GameData._BACKUP_L1_SCENARIOCLEARFLAG ; i++ ) {
				L1_ClearScenario[ i ] = 0;
			}
			
			for ( int i = 0 ; i < GameData._BACKUP_L2_SCENARIOCLEARFLAG ; i++ ) {
				L2_ClearScenario[ i ] = 0;
			}

			for ( int i = 0 ; i < GameData._BACKUP_L1_ROUTECLEARFLAG ; i++ ) {
				L1_RouteClearFlag[ i ] = 0;
			}
			
			for ( int i = 0 ; i < GameData._BACKUP_L2_ROUTECLEARFLAG ; i++ ) {
				L2_RouteClearFlag[ i ] = 0;
			}
		}
	}
}
