// Enums TitleMain uses as (int)X.Y; values from how TitleMain and its neighbours use the same numbers.

// first argument of the window calls: SYSTEM_A = the system-message balloon mode of SetScenarioMessageWindow,
// SYSTEM_B = the default cursor ("no") of SetMiniMessageSelect2, as the other scenes pass them
public enum BALLOONCHARA { SYSTEM_B = 1, SYSTEM_A = 26 }

// trial preset of Langrisser II: the route played before USEDATA_ID.BLACK (every route starts 1, 2, 3)
public enum BLACK_ROUTE { NONE = 1, A = 2, B = 3 }

// StDebug.bootOption values: EDITOR = the show build (99) that skips game select for a set scenario; 100 = trial
public enum BOOTOPTION { EDITOR = 99, TAIKEN_USEDATA1 = 100 }

// pad buttons (PadInputCTRL.BUTTON_RKEY_D / _R): cancel ×, confirm ○
public enum BUTTON_OBJECT { CANCEL = PadInputCTRL.BUTTON_RKEY_D, CHOICE = PadInputCTRL.BUTTON_RKEY_R }

public enum CHARA_FACE_ANIME { NONE = 0, ANIME = 1, MOVIE = 2 }

// AddContentCheck.Get_ContentFlag result
public enum CONTENT_FLAG { DOWNLOAD = 1 }

// GameSystemWork.sysData0_USEDLC
public enum DLC_INDEX { NONE = 0 }

public enum LANGUAGE_TYPE { JAPANESE = LanguageInspect.LANGUAGE_JAPAN, ENGLISH = LanguageInspect.LANGUAGE_ENGLISH }

public enum PLAYERS { INDEX_0 = 0 }

// scenario numbers: RED_1 = the first scenario (as InterMission checks info_ScenarioNumber == 1), BLACK = trial start
public enum USEDATA_ID { RED_1 = 1, BLACK = 4 }
