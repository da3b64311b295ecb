// TitleMain が (int)X.Y で使う列挙。値は TitleMain と周りのコードが同じ数を使う所から。

// ウィンドウ呼び出しの第 1 引数: SYSTEM_A = SetScenarioMessageWindow のシステムメッセージ吹き出しモード、
// SYSTEM_B = SetMiniMessageSelect2 の既定カーソル (「いいえ」)。他のシーンが渡す値と同じ
public enum BALLOONCHARA { SYSTEM_B = 1, SYSTEM_A = 26 }

// ラングリッサー II 体験版のプリセット: USEDATA_ID.BLACK の前に遊んだルート (どのルートも 1, 2, 3 から)
public enum BLACK_ROUTE { NONE = 1, A = 2, B = 3 }

// StDebug.bootOption の値: EDITOR = ゲーム選択を飛ばして決まったシナリオから始める展示版 (99)、100 = 体験版
public enum BOOTOPTION { EDITOR = 99, TAIKEN_USEDATA1 = 100 }

// パッドのボタン (PadInputCTRL.BUTTON_RKEY_D / _R): キャンセル ×、決定 ○
public enum BUTTON_OBJECT { CANCEL = PadInputCTRL.BUTTON_RKEY_D, CHOICE = PadInputCTRL.BUTTON_RKEY_R }

/// <summary>
/// Value of TitleMain.faceAnimeFlag: ANIME while a voiced question line plays, MOVIE for an
/// unvoiced line, NONE once the voice stops.
/// </summary>
public enum CHARA_FACE_ANIME { NONE = 0, ANIME = 1, MOVIE = 2 }

// AddContentCheck.Get_ContentFlag の結果
public enum CONTENT_FLAG { DOWNLOAD = 1 }

// GameSystemWork.sysData0_USEDLC
public enum DLC_INDEX { NONE = 0 }

/// <summary>
/// TitleMain also uses these values as indexes into the per-language message and choice arrays, so
/// they must stay small array indexes.
/// </summary>
public enum LANGUAGE_TYPE { JAPANESE = LanguageInspect.LANGUAGE_JAPAN, ENGLISH = LanguageInspect.LANGUAGE_ENGLISH }

/// <summary>
/// Pad index passed to _SystemCTRL.Get_Button.
/// </summary>
public enum PLAYERS { INDEX_0 = 0 }

// シナリオ番号: RED_1 = 最初のシナリオ (InterMission が info_ScenarioNumber == 1 を見るのと同じ)、BLACK = 体験版の開始
public enum USEDATA_ID { RED_1 = 1, BLACK = 4 }
