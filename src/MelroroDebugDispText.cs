/*
 * Builds the whole text of a debug menu in one pass and writes it to ProMessage.text at the end.
 * The thousands part of Phase chooses which screen is drawn. Within a screen, each selectable row
 * is wrapped in the strings returned by ColorStart, Select and ColorEnd, which receive the cursor
 * field for that menu level and the row number i. ContentIndex serves the top screen,
 * SubContentIndex the three second-level screens, and ThaadContentIndex the deeper screens that
 * have rows. All shown values are read from fields shared with the rest of the class, and the only
 * field this method assigns is ProMessage.text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class MelroroDebugDisp : MonoBehaviour
{

    // =======================================================
    // 表示テキスト生成・格納処理
    // =======================================================
    void SetText_Ver2()
    {
        // i is the row number handed to the three wrapper helpers. It is reassigned before each
        // row, so a row's number is whatever i was set to just before its ColorStart call, not its
        // position in the text. If any table lookup below throws, the method leaves before
        // ProMessage.text is assigned, and the previous text stays on screen.
        int i;
        // data is reused for every unit lookup. Each use reads it right after the GetCharactorData
        // call that fills it, so moving a lookup away from its use would print another unit's
        // name.
        GameCommon.CharactorData data;

        // 更新前に初期化する
        string strBuffer = string.Empty;

        // 改行する
        strBuffer += "\n" ;

        // 表示非表示
        strBuffer += "Xボタンでテキストの表示非表示が変わります" + "\n";

        // 進行度で表示を分岐
        switch (Phase / 1000)
        {
            // 初期状態
            case 0:
                // Phase values whose thousands part is 0 land here, for example 999 / 1000 = 0 in
                // integer division. They show only the two fixed header lines and IDLE. A
                // thousands part with no case at all shows just the header lines.
                strBuffer += "IDLE";
                strBuffer += "\n";
                break;

            // トップ
            case 1:
                // The top screen has three rows, numbered 0 to 2 against ContentIndex. The number
                // i is the only link between a row's label and the cursor value, so reordering
                // rows without renumbering them changes which label the wrappers mark for a given
                // ContentIndex.
                strBuffer += "「戦闘テスト画面トップ」";
                strBuffer += "\n";
                strBuffer += "\n";
                strBuffer += "\n";

                // 項目名を表示する
                // 項目Indexを格納する変数を作る
                i = 0;
                // Every row follows the same five steps: ColorStart, Select, the label, a newline,
                // then ColorEnd. The newline therefore sits inside the wrapped span, and the first
                // argument 3 is passed unchanged on every call in this method.
                strBuffer += ColorStart( 3, ContentIndex, i);
                strBuffer += Select(ContentIndex, i);
                strBuffer += "「戦闘テスト画面サブ」に移動する";
                strBuffer += "\n";
                strBuffer += ColorEnd(ContentIndex, i);
                i = 1;
                strBuffer += ColorStart(3, ContentIndex, i);
                strBuffer += Select(ContentIndex, i);
                strBuffer += "「グラフィック確認画面トップ」に移動する";
                strBuffer += "\n";
                strBuffer += ColorEnd(ContentIndex, i);
                i = 2;
                strBuffer += ColorStart(3, ContentIndex, i);
                strBuffer += Select(ContentIndex, i);
                strBuffer += "「その他テスト画面」に移動する";
                strBuffer += "\n";
                strBuffer += ColorEnd(ContentIndex, i);

                // 改行する
                strBuffer += "\n";

                break;

            // 戦闘テスト画面サブ
            case 2:
                // The second-level battle screen has nine rows, 0 to 8, against SubContentIndex.
                // They are followed by a summary that cannot be selected, built from the same
                // fields that the lower settings screens display for editing.
                strBuffer += "「戦闘テスト画面サブ」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面トップ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

                // 項目名を表示する
                // 項目Indexを格納する変数を作る
                i = 0;
                strBuffer += ColorStart( 3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「戦闘テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 1;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                // m_nPreSetIndex indexes m_PreSet directly, so it must stay inside that collection
                // while this screen is drawn. The row shows both the number and the preset's
                // Label.
                strBuffer += "「プリセット」 no." + m_nPreSetIndex + " Name " + m_PreSet[m_nPreSetIndex].Label + " 左右で変更　Aボタンで決定";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 2;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「戦闘テストキャラクター設定」に移動する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 3;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「戦闘テスト背景設定」に移動する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 4;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「戦闘テストカットイン設定」に移動する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 5;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「背景確認」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 6;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「戦闘エフェクトテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 7;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「マップエフェクトテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 8;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「魔法エフェクトテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                
                // 改行する
                strBuffer += "\n";
                strBuffer += "\n";

                // 設定を表示する
                strBuffer += "「戦闘設定」を表示";
                strBuffer += "\n";
                // The summary lines start with two spaces, which sets them apart from the
                // selectable rows above.
                strBuffer += "  ";

				// CharacterIndex[0] picks the 1P entry in UnitCsvListData.Data. That entry's
				// UnitIndex is passed to unitManager to fetch the character data, of which only
				// name[0] is printed next to the entry's file name.
				data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[0]].UnitIndex );
                strBuffer += "1P" + data.name[ 0 ] + "(" + UnitCsvListData.Data[CharacterIndex[0]].UnitFileName ;
				strBuffer += ")"; 
                strBuffer += " "; 
                strBuffer += "Speed" + MoveSpeed[0];
                strBuffer += " "; 
                strBuffer += "人数" + battleCount[0];
                strBuffer += " "; 
                // The 1P line shows battleKill[1] as its damage, and the 2P line below shows
                // battleKill[0]. This matches the character settings screen, where battleKill[1]
                // is labelled as the 1P death count and battleKill[0] as the 2P one.
                strBuffer += "損傷" + battleKill[1];
                strBuffer += " "; 
                strBuffer += "属性" + ElementType[0];
                strBuffer += " "; 
                strBuffer += "\n";

				// A nonzero escortFlag[0] prints the 1P escort taken from CharacterIndex[2]. With
				// zero, that slot is not looked up at all and the fixed text for no escort is
				// printed instead.
				if( escortFlag[0] != 0 )
				{
                    strBuffer += " "; 

				data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[2]].UnitIndex );
				strBuffer += "護衛 " + data.name[ 0 ] + "(" + UnitCsvListData.Data[CharacterIndex[2]].UnitFileName;
					strBuffer += ")"; 

				}
				else { 
				    strBuffer += " "; 
					strBuffer += "護衛 なし";
				}
				strBuffer += "\n";


				strBuffer += "  ";
				// CharacterIndex[1] is the 2P slot, as labelled on the character settings screen.
				// Its line carries the same fields as the 1P line, with index 1 in place of 0.
				data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[1]].UnitIndex );
				strBuffer += "2P" + data.name[ 0 ] + "(" + UnitCsvListData.Data[CharacterIndex[1]].UnitFileName + ")"; 
				strBuffer += " "; 
				strBuffer += "Speed" + MoveSpeed[1];
				strBuffer += " "; 
				strBuffer += "人数" + battleCount[1];
				strBuffer += " "; 
				strBuffer += "損傷" + battleKill[0];
				strBuffer += " "; 
				strBuffer += "属性" + ElementType[1];
				strBuffer += " "; 
				strBuffer += "\n";

				// Same rule for 2P: a nonzero escortFlag[1] reads the escort from
				// CharacterIndex[3]. Here the lookup comes before the leading space, which does
				// not change the text.
				if( escortFlag[1] != 0 )
				{
				data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[3]].UnitIndex );
				strBuffer += " "; 
				strBuffer += "護衛 " + data.name[ 0 ] + "(" + UnitCsvListData.Data[CharacterIndex[3]].UnitFileName;
					strBuffer += ")"; 
				}
				else {
						strBuffer += " "; 
						strBuffer += "護衛 なし";
				}
				strBuffer += "\n";




				strBuffer += "  ";
				// SampleBGIndex slots 0 and 2 are back layers and read BG_B and BG_Name_B. Slots 1
				// and 3 are front layers and read BG_F and BG_Name_F. Each slot holds an index
				// into those tables, and the table entry is what appears after No.
				strBuffer += " 左奥No." + BG_B[SampleBGIndex[0]] + " = " + BG_Name_B[SampleBGIndex[0]];
				strBuffer += " "; 
				strBuffer += " 右奥No." + BG_B[SampleBGIndex[2]] + " = " + BG_Name_B[SampleBGIndex[2]];
				strBuffer += " "; 
				strBuffer += "\n";
				strBuffer += "  ";
				strBuffer += " 左前No." + BG_F[SampleBGIndex[1]] + " = " + BG_Name_F[SampleBGIndex[1]];
				strBuffer += " "; 
				strBuffer += " 右前No." + BG_F[SampleBGIndex[3]] + " = " + BG_Name_F[SampleBGIndex[3]];
				strBuffer += " "; 
				strBuffer += "\n";

				strBuffer += "  ";
				// Both MoveEffectIndex values are printed side by side as raw numbers. They are
				// the same two values shown as rows 4 and 5 of the background settings screen.
				strBuffer += " 土煙 No." + MoveEffectIndex[0] + " No." + MoveEffectIndex[1];
				strBuffer += " "; 
				strBuffer += "\n";

				strBuffer += "  ";
				// These are the cut-in values from the cut-in settings screen: CutInFlag,
				// CutInNumber for each side, and CutInType, all printed raw.
				strBuffer += "CutInFlag" + CutInFlag;
				strBuffer += " "; 
				strBuffer += "1P" + CutInNumber[0] ;
				strBuffer += " "; 
				strBuffer += "2P" + CutInNumber[1] ;
				strBuffer += "  "; 
				strBuffer += "CutInType" + CutInType;
				strBuffer += " "; 
				strBuffer += "\n";
				break;

            // グラフィック確認画面トップ
            case 3:
                // The graphics top screen has twelve rows, 0 to 11, also keyed on SubContentIndex.
                // SubContentIndex is therefore shared by the three second-level screens, and its
                // meaning depends on which of them Phase selects.
                strBuffer += "「グラフィック確認画面トップ」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面トップ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

                // 項目名を表示する
                // 項目Indexを格納する変数を作る
                i = 0;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「立ち絵テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
				i = 1;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「インターフェイス用立ち絵テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 2;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「バストアップテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 3;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「イベント絵テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 4;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「カットインテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 5;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「ミニアイコンテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 6;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「キャラクターセレクト表示テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 7;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「軍勢用フェイス表示テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 8;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「MVP表示用テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 9;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「SDキャラクター表示テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 10;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「マップテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 11;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「ミニマップテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                break;

            // その他テスト画面
            case 4:
                // The miscellaneous screen has six rows, 0 to 5, on SubContentIndex, each with a
                // fixed label.
                strBuffer += "「その他テスト画面」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面トップ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

                // 項目名を表示する
                // 項目Indexを格納する変数を作る
                i = 0;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「サウンドテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
				i = 1;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「キー入力テスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 2;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「トロフィーテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 3;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「追加コンテンツ確認」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 4;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「BGMType変更」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                i = 5;
                strBuffer += ColorStart(3, SubContentIndex, i);
                strBuffer += Select(SubContentIndex, i);
                strBuffer += "「セーブテスト」を開始する";
                strBuffer += "\n";
                strBuffer += ColorEnd(SubContentIndex, i);
                break;

            // Phase values from 5000 to 5999 add no screen text, so only the two header lines
            // appear.
            case 5:
                break;

            // 戦闘テストキャラクター設定
            case 6:
                // The character settings screen has sixteen rows, 0 to 15, on ThaadContentIndex.
                // The two spaces before each row are added outside the wrapped span.
                strBuffer += "「戦闘テストキャラクター設定」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面サブ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

                // The unit count from UnitCsvListData.UnitMax is printed once above the rows.
                strBuffer += "ユニット数 = " + UnitCsvListData.UnitMax;
                strBuffer += "\n";


                // 項目名を表示する
                strBuffer += "  ";
                // 項目Indexを格納する変数を作る
                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);

                data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[0]].UnitIndex );

			    // Each of the four character rows shows the CharacterIndex slot value, the file
			    // name from that CSV entry, and name[0] from the character data fetched for it.
			    strBuffer += "左右で１Ｐキャラ変更 no." + CharacterIndex[0] + " fileName " + UnitCsvListData.Data[CharacterIndex[0]].UnitFileName + " Name " + data.name[ 0 ]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                strBuffer += "  ";

                // For rows 1 to 3 the lookup comes before ColorStart rather than after it as in
                // row 0. Both orders give the same text, because the lookup only fills data.
                data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[1]].UnitIndex );

                i = 1;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);

			    strBuffer += "左右で２Ｐキャラ変更 no." + CharacterIndex[1] + " fileName " + UnitCsvListData.Data[CharacterIndex[1]].UnitFileName + " Name " + data.name[ 0 ]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                strBuffer += "  ";

                data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[2]].UnitIndex );

                i = 2;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);

			    strBuffer += "左右で１Ｐ護衛変更 no." + CharacterIndex[2] + " fileName " + UnitCsvListData.Data[CharacterIndex[2]].UnitFileName + " Name " + data.name[ 0 ]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                strBuffer += "  ";

                data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[3]].UnitIndex );

                i = 3;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);

			    strBuffer += "左右で２Ｐ護衛変更 no." + CharacterIndex[3] + " fileName " + UnitCsvListData.Data[CharacterIndex[3]].UnitFileName + " Name " + data.name[ 0 ]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                strBuffer += "  ";

				i = 4;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				// Rows 4 to 15 each show one value from a two-element setting, with index 0 for 1P
				// and index 1 for 2P. The exception is the death-count rows: row 6 shows
				// battleKill[0] as the 2P value and row 7 shows battleKill[1] as the 1P value.
				strBuffer += "左右で１Ｐの戦闘人数変更 " + battleCount[0] ;
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);

                strBuffer += "  ";

				i = 5;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で２Ｐの戦闘人数変更 " + battleCount[1] ;
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 6;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で２Ｐの死亡人数変更 " + battleKill[0] ;
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 7;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で１Ｐの死亡人数変更 " + battleKill[1] ;
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 8;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				// escortFlag is printed as its raw value here. The summary on the second-level
				// screen treats any nonzero value as an escort being present.
				strBuffer += "左右で１Ｐの護衛ありなし変更 " + escortFlag[0] ;
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 9;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で２Ｐの護衛ありなし変更 " + escortFlag[1] ;
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 10;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				// MoveSpeed, ElementType and WeaponType are appended through their default string
				// conversion, with no lookup or formatting.
				strBuffer += "左右で１Ｐの移動速度変更 " + MoveSpeed[0] ;
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 11;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で２Ｐの移動速度変更 " + MoveSpeed[1] ;
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 12;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で１Ｐの攻撃属性 " + ElementType[0];
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 13;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で２Ｐの攻撃属性 " + ElementType[1];
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 14;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で１Ｐの兵種 " + WeaponType[0];
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";

				i = 15;
				strBuffer += ColorStart(3, ThaadContentIndex, i);
				strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "左右で２Ｐの兵種 " + WeaponType[1];
				strBuffer += "\n";
				strBuffer += ColorEnd(ThaadContentIndex, i);

                break;


            // 戦闘テスト背景設定
            case 7:
                // The background settings screen has six rows. Rows 0 to 3 map straight to
                // SampleBGIndex[0] to [3]: even rows use the back tables and odd rows the front
                // tables, matching the layout of the summary.
                strBuffer += "「戦闘テスト背景設定」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面サブ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

                // 項目名を表示する
                strBuffer += "  ";
                // 項目Indexを格納する変数を作る
                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    // Each row prints the slot value as Index, then the table entry it selects as No.,
			    // then that entry's name. For instance, SampleBGIndex[0] = 2 prints BG_B[2] and
			    // BG_Name_B[2].
			    strBuffer += "左右でＢＧ変更 Index." + SampleBGIndex[0] + " No." + BG_B[SampleBGIndex[0]] + " = " + BG_Name_B[SampleBGIndex[0]]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";
                i = 1;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "左右でＢＧ変更 Index." + SampleBGIndex[1] + " No." + BG_F[SampleBGIndex[1]] + " = " + BG_Name_F[SampleBGIndex[1]]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";
                i = 2;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "左右でＢＧ変更 Index." + SampleBGIndex[2] + " No." + BG_B[SampleBGIndex[2]] + " = " + BG_Name_B[SampleBGIndex[2]]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";
                i = 3;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "左右でＢＧ変更 Index." + SampleBGIndex[3] + " No." + BG_F[SampleBGIndex[3]] + " = " + BG_Name_F[SampleBGIndex[3]]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";
                i = 4;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    // Rows 4 and 5 print the two MoveEffectIndex values as plain indexes, with no
			    // table lookup.
			    strBuffer += "移動時の土煙 Index." + MoveEffectIndex[0];
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";
                i = 5;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "移動時の土煙 Index." + MoveEffectIndex[1];
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);


                break;

            // 戦闘テストカットイン設定
            case 8:
                // The cut-in settings screen has four rows on ThaadContentIndex: row 0 for the
                // flag, rows 1 and 2 for the two CutInNumber entries, and row 3 for the type. Only
                // rows 1 to 3 get the two-space indent, because it is appended after each earlier
                // row.
                strBuffer += "「戦闘テストカットイン設定」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面サブ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

                // 項目名を表示する
                // 項目Indexを格納する変数を作る
                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "左右でCutInFlag変更 " + CutInFlag ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";
                i = 1;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "左右でCutInNumber変更 " + CutInNumber[0]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";
                i = 2;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "左右でCutInNumber変更 " + CutInNumber[1]  ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                strBuffer += "  ";
                i = 3;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "左右でCutInType変更 " + CutInType ; 
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                break;

            // 背景確認
            case 9:
                // The background check screen has fourteen rows, 0 to 13, on ThaadContentIndex.
                // After them comes one line outside any row, showing the left character's motion
                // name.
                strBuffer += "「背景確認」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面サブ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

			    // アニメ
                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " キャラクターのアニメーションを変更します";
			    // AnimeIndex from m_CharacterAnimeTest selects the name in
			    // SSP_UnitAnime_NameList2, so it must be a valid index into that list whenever
			    // this screen is drawn.
			    strBuffer += " No." + m_CharacterAnimeTest.AnimeIndex;
			    strBuffer += " name." + SSP_UnitAnime_NameList2[m_CharacterAnimeTest.AnimeIndex];
			    strBuffer += " 左右で選択、Aボタン決定";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    // 左
                i =1;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    // The left and right rows read UnitFileName, UnitName and UnitClassName straight
			    // from the CSV entry for CharacterIndex[0] or [1], followed by the slot value
			    // itself.
			    data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[0]].UnitIndex );
			    strBuffer += " 左の変更";
			    strBuffer += " " + UnitCsvListData.Data[CharacterIndex[0]].UnitFileName;
			    strBuffer += " 名 " + UnitCsvListData.Data[CharacterIndex[0]].UnitName + "(" + UnitCsvListData.Data[CharacterIndex[0]].UnitClassName + ")";
			    strBuffer += " no." + CharacterIndex[0];
			    strBuffer += " 左右で選択、Aボタン決定";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    // 右
                i =2;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    data = unitManager.GetCharactorData( UnitCsvListData.Data[CharacterIndex[1]].UnitIndex );
			    strBuffer += " 右の変更";
			    strBuffer += " " + UnitCsvListData.Data[CharacterIndex[1]].UnitFileName;
			    strBuffer += " 名 " + UnitCsvListData.Data[CharacterIndex[1]].UnitName + "(" + UnitCsvListData.Data[CharacterIndex[1]].UnitClassName + ")";
			    strBuffer += " no." + CharacterIndex[1];
			    strBuffer += " 左右で選択、Aボタン決定";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    //------背景確認
			    // 奥
                i = 3;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " 奥の背景を変更します";
			    // The back and front background rows reuse SampleBGIndex slots 0 and 1. These are
			    // the same slots as the left back and left front rows on the background settings
			    // screen, so a change on either screen shows on both.
			    strBuffer += " Index." + SampleBGIndex[0] + " No." + BG_B[SampleBGIndex[0]] + " = " + BG_Name_B[SampleBGIndex[0]];
			    strBuffer += " 左右で選択、Aボタン決定";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    // 手前
                i = 4;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " 手前の背景を変更します";
			    strBuffer += " Index." + SampleBGIndex[1] + " No." + BG_F[SampleBGIndex[1]] + " = " + BG_Name_F[SampleBGIndex[1]];
			    strBuffer += " 左右で選択、Aボタン決定";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    // 背景スクロールする速度をかえます
                i = 5;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " 背景スクロールする速度をかえます";
			    // BgMovePower from m_CharacterAnimeTest is printed raw as the scroll speed.
			    strBuffer += " " + "速度" + m_CharacterAnimeTest.BgMovePower;
			    strBuffer += " 左右で変更";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    // キャラアニメの速度を変更します
                i = 6;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " 左のキャラクターのアニメ速度をかえます";
                // The animation speed is appended only when the controller in ss6CTRL[0] exists.
                // Before a character is loaded the row still renders, just without a value. The
                // right row checks ss6CTRL[1] the same way.
                if( ss6CTRL[ 0 ] != null )
                {
				strBuffer += " " + "速度" + ss6CTRL[0].nativeAnime.speed ;
                }
			    strBuffer += " 左右で変更";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                i = 7;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " 右のキャラクターのアニメ速度をかえます";
                if( ss6CTRL[ 1 ] != null )
                {
				strBuffer += " " + "速度" + ss6CTRL[1].nativeAnime.speed ;
                }
			    strBuffer += " 左右で変更";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                i = 8;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " Aボタンで背景を非表示にします";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    // カットイン
                i = 9;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    // Unlike the other character lookups, CutInNumber[0] is passed to GetCharactorData
			    // directly rather than through UnitCsvListData. This row therefore treats it as
			    // the unit index itself.
			    data = unitManager.GetCharactorData( CutInNumber[0] );
			    strBuffer += " カットインするキャラクター　No." + CutInNumber[0];
			    strBuffer += " " + "名 " + data.name[ 0 ];

			    strBuffer += " Aボタンでカットイン表示";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    // カットイン会釈
                i = 10;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " カットイン種類";
			    // CutInType values 0 to 3 each have a colour label. Any other value, including a
			    // negative one, falls through to the unknown label.
			    switch (CutInType)
			    {
			        case 0:
					    strBuffer += " プレイヤーカラー";
					    break;
			        case 1:
					    strBuffer += " 味方NPCカラー";
					    break;
			        case 2:
					    strBuffer += " エネミーカラー";
					    break;
			        case 3:
					    strBuffer += " 敵対的NPCカラー";
					    break;
				    default:
					    strBuffer += " 不明";
					    break;
			    }
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                i = 11;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " トランジションテスト ";
			    // transitionIndex is printed with transitionMax in parentheses next to it.
			    strBuffer += " " + transitionIndex + " (" + transitionMax +")";
			    strBuffer += " Aボタンで再生";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

				i = 12;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " 吹き飛びアニメテスト";
				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

				i = 13;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += " 吹き飛びアニメ終了 ";
				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
				strBuffer += " 左のキャラクター";
                // After row 13, the left character's MotionName from its CSV entry is appended
                // outside every wrapped row, so it is never a selectable line.
                strBuffer += " MotionName " + UnitCsvListData.Data[CharacterIndex[0]].MotionName;
				strBuffer += "\n";

                break;

            // 戦闘エフェクトテスト
            case 10:
                // The battle effect test has no selectable rows. It shows only the current effect
                // number and its path.
                strBuffer += "「戦闘エフェクトテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面サブ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

			    // EffectIndex is printed one-based against EffectMax. For example, EffectIndex 0
			    // with EffectMax 40 prints EffectIndex = 1/40.
			    strBuffer += "EffectIndex = " + ( EffectIndex + 1);
			    strBuffer += "/";
			    strBuffer += "" + EffectMax;

			    strBuffer += " path = ";

			    var effectTemp = EffectIndex;
			    // The effect's type, looked up by the same index, selects its folder name. The
			    // effect's own name is appended right after it with nothing in between.
			    var effectType = EffectType[ effectTemp ];
			    strBuffer += EffectFolderName[ effectType ]  + EffectName[ effectTemp ];
			    break;

            // マップエフェクトテスト
            case 11:
                strBuffer += "「マップエフェクトテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面サブ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

			    // This screen uses the same one-based display as the battle effect test, but the
			    // path is just MapEffectName at MapEffectIndex, with no folder lookup.
			    strBuffer += "EffectIndex = " + ( MapEffectIndex + 1);
			    strBuffer += "/";
			    strBuffer += "" + MapEffectMax;

			    strBuffer += " path = ";

			    var effectTemp2 = MapEffectIndex;

			    strBuffer += MapEffectName[ effectTemp2 ];
			    break;

            // 魔法エフェクトテスト
            case 12:
                // The magic effect test leaves only one newline after its header. Row 0 covers the
                // name and index, the detail lines below are not wrapped, and rows 1 and 2 follow.
                strBuffer += "「魔法エフェクトテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「戦闘テスト画面サブ」に戻る";
                strBuffer += "\n";

                // 項目名を表示する
                // 項目Indexを格納する変数を作る
                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    // Every magic field shown here is an array indexed by mapMagicData.magicIndex, so
			    // that one index moves all the displayed fields together. magicMax is printed in
			    // parentheses beside it.
			    strBuffer += "magicName = " + mapMagicData.name[ mapMagicData.magicIndex ];
			    strBuffer += "\n";
			    strBuffer += "magicIndex = " + mapMagicData.magicIndex;
			    strBuffer += "(" + mapMagicData.magicMax + ")";
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

			    strBuffer += "effectSelf = " + mapMagicData.effectSelf[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "effectTargetPos = " + mapMagicData.effectTargetPos[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "effectTargetUnit = " + mapMagicData.effectTargetUnit[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "effectPAD = " + mapMagicData.effectPAD[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "effectVoiceA = " + mapMagicData.effectVoiceA[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "effectVoiceB = " + mapMagicData.effectVoiceB[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "startSE = " + mapMagicData.startSE[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "executionSE = " + mapMagicData.executionSE[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "successSE = " + mapMagicData.successSE[mapMagicData.magicIndex];
			    strBuffer += "\n";
			    strBuffer += "failSE = " + mapMagicData.failSE[mapMagicData.magicIndex];
			    strBuffer += "\n";

                // 項目名を表示する
                i = 1;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "発動場所：";

			    // magicPosIndex 0 prints the middle position. Any other value prints the
			    // enemy-target position.
			    switch (mapMagicData.magicPosIndex)
			    {
			        case 0:
					    strBuffer += "中間";
					    break;
			        default:
					    strBuffer += "敵対象";
					    break;
			    }
			    strBuffer += "\n";

                // 項目名を表示する
                i = 2;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "成功判定：";
			    // hitJudgment 0 prints failure, and every other value prints success.
			    switch (mapMagicData.hitJudgment)
			    {
			        case 0:
					    strBuffer += " 失敗";
					    break;
			        default:
					    strBuffer += " 成功";
					    break;
			    }
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);


                break;

            //----------------グラフィック関係-
            // 立ち絵テスト
            case 13:
                // The standing-picture test shows two characters with six rows each. The left one
                // uses rows 0 to 5 and the right one rows 6 to 11, because each row number is the
                // row's offset plus nIndex * 6.
                strBuffer += "「立ち絵テスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

				// バージョン
				strBuffer += "バージョン ";
				// urushiFlag equal to ENUM_URUSHI_VERSION.NORMAL prints the normal label, and any
				// other value prints the other version label. The same test is repeated on most
				// graphics screens below.
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";

                // 左右
                for (int nIndex = 0; nIndex < 2; nIndex++)
                {
                    // 項目Indexを格納する変数を作る
                    i = nIndex * 6;
                    strBuffer += ColorStart(3, ThaadContentIndex, i);
                    strBuffer += Select(ThaadContentIndex, i);
                    // StandIndex from m_StandData[nIndex] selects the entry in m_StandList whose
                    // Name is printed, along with the index itself.
                    strBuffer += "m_StandList[" + m_StandData[nIndex].StandIndex + "].Name = " + m_StandList[m_StandData[nIndex].StandIndex].Name;
                    strBuffer += "\n";
                    strBuffer += ColorEnd(ThaadContentIndex, i);
                    i = 1 + nIndex * 6;
                    strBuffer += ColorStart(3, ThaadContentIndex, i);
                    strBuffer += Select(ThaadContentIndex, i);
                    strBuffer += "アニメーション　No." + m_StandData[nIndex].StandAnimeIndex + " アニメーション名前=" + StandAnimeName[m_StandData[nIndex].StandAnimeIndex];
                    // The animator's playback position is added on its own line only when StandOBJ
                    // is set. normalizedTime for layer 0 holds completed loops in its integer part
                    // and progress through the current loop in its fraction, so 2.25 means a
                    // quarter of the way into the third loop.
                    if (m_StandData[nIndex].StandOBJ != null)
                    {
	                	strBuffer += "\n";
                        strBuffer += m_StandData[nIndex].StandAnime.GetCurrentAnimatorStateInfo(0).normalizedTime;
                    }
                    strBuffer += "\n";
                    strBuffer += ColorEnd(ThaadContentIndex, i);
                    i = 2 + nIndex * 6;
                    strBuffer += ColorStart(3, ThaadContentIndex, i);
                    strBuffer += Select(ThaadContentIndex, i);
                    // For nIndex 1 this row is number 2 + 1 * 6 = 8, so ThaadContentIndex 8 refers
                    // to the right character's expression.
                    strBuffer += "表情 ";

                    // FaceIndex 0 to 3 print the first to fourth expression labels. Other values
                    // add nothing, leaving only the row's prefix.
                    switch (m_StandData[nIndex].FaceIndex)
                    {
                        case 0: strBuffer += " 1番"; break;
                        case 1: strBuffer += " 2番"; break;
                        case 2: strBuffer += " 3番"; break;
                        case 3: strBuffer += " 4番"; break;
                    }
                    strBuffer += "\n";
                    strBuffer += ColorEnd(ThaadContentIndex, i);
                    i = 3 + nIndex * 6;
                    strBuffer += ColorStart(3, ThaadContentIndex, i);
                    strBuffer += Select(ThaadContentIndex, i);
                    strBuffer += "アニメがあれば目パチ";
                    strBuffer += "\n";
                    strBuffer += ColorEnd(ThaadContentIndex, i);
                    i = 4 + nIndex * 6;
                    strBuffer += ColorStart(3, ThaadContentIndex, i);
                    strBuffer += Select(ThaadContentIndex, i);
                    strBuffer += "アニメがあれば口パク";
                    strBuffer += "\n";
                    strBuffer += ColorEnd(ThaadContentIndex, i);
                    i = 5 + nIndex * 6;
                    strBuffer += ColorStart(3, ThaadContentIndex, i);
                    strBuffer += Select(ThaadContentIndex, i);
                    strBuffer += "standA ";
                    // StandPaintFlag is indexed by ENUM_PAINT_TYPE. The STANDA and STANDB states
                    // are both printed on the same row, 5 for the left character and 11 for the
                    // right.
                    if (m_StandData[nIndex].StandPaintFlag[(int)ENUM_PAINT_TYPE.STANDA] == true)
                    {
                        strBuffer += "　表示";
                    }
                    else
                    {
                        strBuffer += "非表示";
                    }
					
                    strBuffer += "standB ";
                    if (m_StandData[nIndex].StandPaintFlag[(int)ENUM_PAINT_TYPE.STANDB] == true)
                    {
                        strBuffer += "　表示";
                    }
                    else
                    {
                        strBuffer += "非表示";
                    }
                    strBuffer += "\n";
                    strBuffer += ColorEnd(ThaadContentIndex, i);
                }
                break;

            // UI表情用立ち絵テスト
			case 14:
                // The interface standing-picture test has no selectable rows. It shows the version
                // and the current entry of m_UstandList.
                strBuffer += "「インターフェイス用立ち絵テスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
                strBuffer += "Rボタンでうるしはらバージョンとノーマルバージョンを変更";
                strBuffer += "\n";
                strBuffer += "\n";

				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";

                // UStandIndex indexes m_UstandList directly. m_UstandListMax is printed after the
                // slash only for comparison, not used as a bound here.
                strBuffer += "m_UstandList[" + UStandIndex + "/" + m_UstandListMax + "] = " + m_UstandList[UStandIndex].Name;
                strBuffer += "\n";
				break;

            // バストアップテスト
			case 15:
                // The bust-up test has the same layout as the interface test: a version line, then
                // one entry read at BustupIndex.
                strBuffer += "「バストアップテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
				strBuffer += "\n";
                strBuffer += "Rボタンでうるしはらバージョンとノーマルバージョンを変更";
                strBuffer += "\n";
                strBuffer += "\n";

				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";

                // BustupIndex indexes m_BustupList directly, with m_BustupListMax printed after
                // the slash.
                strBuffer += "m_BustupList[" + BustupIndex + "/" + m_BustupListMax + "] = " + m_BustupList[BustupIndex].Name;
                strBuffer += "\n";
				break;

            // イベント絵テスト
			case 16:
                strBuffer += "「イベント絵テスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";
                // EventBGIndex indexes EventBGName, with EventBGMax printed after the slash. No
                // version line is shown on this screen.
                strBuffer += "EventBGIndex[" + EventBGIndex + "/" + EventBGMax + "] = " + EventBGName[EventBGIndex]; 
                strBuffer += "\n";

				break;

            // カットインテスト
			case 17:
                strBuffer += "「カットインテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
				strBuffer += "\n";
                strBuffer += "Rボタンでうるしはらバージョンとノーマルバージョンを変更";
                strBuffer += "\n";
                strBuffer += "Lボタンで背景を変更";
                strBuffer += "\n";
                strBuffer += "左右でキャラクターを変更";
                strBuffer += "\n";

				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";

                // m_CutInNowNumber from m_CutInData indexes the name array of m_CutInCSVData. The
                // current background type follows on its own line.
                strBuffer += "m_CutInCSVData.name[" + m_CutInData.m_CutInNowNumber + "]" + m_CutInCSVData.name[m_CutInData.m_CutInNowNumber];
                strBuffer += "\n";

                strBuffer += "m_CutInData.m_CutInBGNowType" + m_CutInData.m_CutInBGNowType;
                strBuffer += "\n";


                break;

            // ミニアイコンテスト
			case 18:
                // The mini icon test shows only its header lines.
                strBuffer += "「ミニアイコンテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

				break;


            // キャラクターセレクト表示テスト
			case 19:
                // The character select, army face, MVP, SD character, map and minimap screens
                // share commonGlaphicsIndex and commonGlaphicsMax. They differ only in which CSV
                // list's name array that index reads.
                strBuffer += "「キャラクターセレクト表示テスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";

				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";
				strBuffer += "\n";

                // commonGlaphicsIndex indexes m_CharacterSelectCsvList.name. The index is printed
                // again on its own line together with commonGlaphicsMax.
                strBuffer += "m_CharacterSelectCsvList.name[" + commonGlaphicsIndex + "] = " + m_CharacterSelectCsvList.name[commonGlaphicsIndex];
                strBuffer += "\n";
                strBuffer += "commonGlaphicsIndex" + commonGlaphicsIndex;
                strBuffer += "\n";
                strBuffer += "commonGlaphicsMax" + commonGlaphicsMax;
                strBuffer += "\n";

				break;

            // 軍勢用フェイス表示テスト
			case 20:
                strBuffer += "「軍勢用フェイス表示テスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";
				strBuffer += "\n";

                // Here the shared index reads m_FaceCsvList.name.
                strBuffer += "m_FaceCsvList.name[" + commonGlaphicsIndex + "] = " + m_FaceCsvList.name[commonGlaphicsIndex];
                strBuffer += "\n";
                strBuffer += "commonGlaphicsIndex" + commonGlaphicsIndex;
                strBuffer += "\n";
                strBuffer += "commonGlaphicsMax" + commonGlaphicsMax;
                strBuffer += "\n";
				break;




            // MVP表示用テスト
			case 21:
                strBuffer += "「MVP表示用テスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";
				strBuffer += "\n";

                // Here the shared index reads m_MVPCsvList.name.
                strBuffer += "m_MVPCsvList.name[" + commonGlaphicsIndex + "] = " + m_MVPCsvList.name[commonGlaphicsIndex];
                strBuffer += "\n";
                strBuffer += "commonGlaphicsIndex" + commonGlaphicsIndex;
                strBuffer += "\n";
                strBuffer += "commonGlaphicsMax" + commonGlaphicsMax;
                strBuffer += "\n";
				break;



            // SDキャラクター表示テスト
			case 22:
                strBuffer += "「SDキャラクター表示テスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";
				strBuffer += "\n";

                // Here the shared index reads m_SdCharaCsvList.name.
                strBuffer += "m_SdCharaCsvList.name[" + commonGlaphicsIndex + "] = " + m_SdCharaCsvList.name[commonGlaphicsIndex];
                strBuffer += "\n";
                strBuffer += "commonGlaphicsIndex" + commonGlaphicsIndex;
                strBuffer += "\n";
                strBuffer += "commonGlaphicsMax" + commonGlaphicsMax;
                strBuffer += "\n";
				break;

            // マップテスト
			case 23:
                strBuffer += "「マップテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";
				strBuffer += "\n";

                // The name printed here comes from m_MapCsvList at commonGlaphicsIndex.
                strBuffer += "m_SdCharaCsvList.name[" + commonGlaphicsIndex + "] = " + m_MapCsvList.name[commonGlaphicsIndex];
                strBuffer += "\n";
                strBuffer += "commonGlaphicsIndex" + commonGlaphicsIndex;
                strBuffer += "\n";
                strBuffer += "commonGlaphicsMax" + commonGlaphicsMax;
                strBuffer += "\n";
				break;

            // ミニマップテスト
			case 24:
                strBuffer += "「ミニマップテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「グラフィック確認画面トップ」に戻る";
                strBuffer += "\n";
				// バージョン
				strBuffer += "バージョン ";
				if (urushiFlag == (int)ENUM_URUSHI_VERSION.NORMAL)
                {
					strBuffer += " ノーマル";
				}
				else
				{
					strBuffer += " うるしはら";
				}
				strBuffer += "\n";
				strBuffer += "\n";

                // The name printed here comes from m_MiniMapCsvList at commonGlaphicsIndex.
                strBuffer += "m_SdCharaCsvList.name[" + commonGlaphicsIndex + "] = " + m_MiniMapCsvList.name[commonGlaphicsIndex];
                strBuffer += "\n";
                strBuffer += "commonGlaphicsIndex" + commonGlaphicsIndex;
                strBuffer += "\n";
                strBuffer += "commonGlaphicsMax" + commonGlaphicsMax;
                strBuffer += "\n";
				break;

            // サウンドテスト
			case 25:
                // The sound test has nine rows, 0 to 8, on ThaadContentIndex. Each row number also
                // indexes SoundNumberMin, SoundNumberIndex and SoundNumberMax, so the cursor row
                // and the sound slot share the same number.
                strBuffer += "「サウンドテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「その他テスト画面」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "BGM音量";
				// The volume bar uses one counter across both loops: filled squares from
				// SoundNumberMin up to the current value, then empty squares up to SoundNumberMax
				// - 1. With Min 0, Index 3 and Max 11 that gives three filled and seven empty
				// squares, ten cells in all. An Index at or above Max - 1 leaves no empty cells.
				int bgmBar = SoundNumberMin[i];
				for( ; bgmBar < SoundNumberIndex[i] ; ++bgmBar ) {
					strBuffer += "■";
				}
				for( ; bgmBar < SoundNumberMax[i]-1 ; ++bgmBar ) {
				 	strBuffer += "□";
				}
				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                i = 1;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "BGM再生";
				// The play rows print the count and the current number from their own slot, with
				// no lookup.
				strBuffer += " 曲数=" + SoundNumberMax[i];
				strBuffer += " 曲番号 No." + SoundNumberIndex[i];

				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                i = 2;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "SE音量";
				// This is the same two-loop bar as the BGM row, read from slot 2.
				int seBar = SoundNumberMin[i];
				for( ; seBar < SoundNumberIndex[i] ; ++seBar ) {
					strBuffer += "■";
				}
				for( ; seBar < SoundNumberMax[i]-1 ; ++seBar ) {
				 	strBuffer += "□";
				}
				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                i = 3;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "SE再生";
				strBuffer += " 曲数=" + SoundNumberMax[i];
				strBuffer += " 曲番号 No." + SoundNumberIndex[i];

				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                i = 4;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "SE再生2";
				strBuffer += " 曲数=" + SoundNumberMax[i];
				strBuffer += " 曲番号 No." + SoundNumberIndex[i];

				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);
                i = 5;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "SE再生 ダブル";
				// Row 5 prints its own slot as a delay in frames, then repeats the numbers from
				// slots 3 and 4 as the first and second sounds. The row's text therefore changes
				// when either SE row changes.
				strBuffer += " ディレイ=" + SoundNumberIndex[i];
				strBuffer += "フレーム";
				strBuffer += "\n";
				strBuffer += " 最初曲番号 No." + SoundNumberIndex[3];
				strBuffer += "\n";
				strBuffer += " 次に曲番号 No." + SoundNumberIndex[4];

				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                i = 6;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "VOICE音量";
				// This is the same two-loop bar, read from slot 6.
				int voiceBar = SoundNumberMin[i];
				for( ; voiceBar < SoundNumberIndex[i] ; ++voiceBar ) {
					strBuffer += "■";
				}
				for( ; voiceBar < SoundNumberMax[i]-1 ; ++voiceBar ) {
				 	strBuffer += "□";
				}
				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                i = 7;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "VOICE用キャラ変更";
				strBuffer += " フォルダ名 ";
				// SoundNumberIndex[7] picks the entry in m_SystemVoiceFolder for both the folder
				// name and the character name.
				strBuffer += m_SystemVoiceFolder[ (int)SoundNumberIndex[i] ].FolderName;
				strBuffer += " キャラ名 ";
				strBuffer += m_SystemVoiceFolder[ (int)SoundNumberIndex[i] ].CharacterName;
				strBuffer += " index = " ;
				// D3 pads the integer to at least three digits, so 7 prints as 007 and 123 stays
				// 123.
				strBuffer += SoundNumberIndex[i].ToString("D3");
				strBuffer += " max =  " ;
				strBuffer += SoundNumberMax[i].ToString("D3");
				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

				i = 8;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
				strBuffer += "VOICE再生";
				strBuffer += " 数=" + SoundNumberMax[i];
				// Row 8 indexes m_SystemVoiceName with its own slot, separately from the folder
				// chosen on row 7.
				strBuffer += " VOICE= " + m_SystemVoiceName[ (int)SoundNumberIndex[i] ].Name;
				strBuffer += " No." + SoundNumberIndex[i];

				strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                break;

            // キーテスト
			case 26:
                // The key test has no selectable rows. Every value is read from PadInputCTRL for
                // pad 0 each time this text is built.
                strBuffer += "「キー入力テスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「その他テスト画面」に戻る";
                strBuffer += "\n";
                strBuffer += "\n";

                strBuffer += "Get_Button = ";
				// The numbers 0 to 31 are cast to ENUM_BUTTON_TYPE and back to int, so each of the
				// 32 values is passed as a button number. The results are printed in order,
				// separated by spaces.
				for(int num = 0 ; num < 32; ++num ) {
					strBuffer += " " + PadInputCTRL.Get_Button(0, (int)(ENUM_BUTTON_TYPE)num);
				}
				strBuffer += "\n";

				// The four stick readings are appended through their default string conversion,
				// one per line.
				strBuffer += "Get_AnalogStick = " + PadInputCTRL.Get_AnalogStick(0) + "\n";
				strBuffer += "Get_AnalogLStick = " + PadInputCTRL.Get_AnalogLStick(0) + "\n";
				strBuffer += "Get_AnalogRStick = " + PadInputCTRL.Get_AnalogRStick(0) + "\n";
				strBuffer += "Get_AnalogKeyStick = " + PadInputCTRL.Get_AnalogKeyStick(0) + "\n";
				// The directional buttons are read again by name, so each one appears on its own
				// labelled line apart from the unlabelled list above.
				strBuffer += "Get_ButtonCount BUTTON_ANALOG_UP = " + PadInputCTRL.Get_Button(0, (int)ENUM_BUTTON_TYPE.BUTTON_ANALOG_UP) + "\n";
				strBuffer += "Get_ButtonCount BUTTON_ANALOG_DOWN = " + PadInputCTRL.Get_Button(0, (int)ENUM_BUTTON_TYPE.BUTTON_ANALOG_DOWN) + "\n";
				strBuffer += "Get_ButtonCount BUTTON_ANALOG_LEFT = " + PadInputCTRL.Get_Button(0, (int)ENUM_BUTTON_TYPE.BUTTON_ANALOG_LEFT) + "\n";
				strBuffer += "Get_ButtonCount BUTTON_ANALOG_RIGHT = " + PadInputCTRL.Get_Button(0, (int)ENUM_BUTTON_TYPE.BUTTON_ANALOG_RIGHT) + "\n";
				strBuffer += "Get_ButtonCount BUTTON_KEY_UP = " + PadInputCTRL.Get_Button(0, (int)ENUM_BUTTON_TYPE.BUTTON_KEY_UP) + "\n";
				strBuffer += "Get_ButtonCount BUTTON_KEY_DOWN = " + PadInputCTRL.Get_Button(0, (int)ENUM_BUTTON_TYPE.BUTTON_KEY_DOWN) + "\n";
				strBuffer += "Get_ButtonCount BUTTON_KEY_LEFT = " + PadInputCTRL.Get_Button(0, (int)ENUM_BUTTON_TYPE.BUTTON_KEY_LEFT) + "\n";
				strBuffer += "Get_ButtonCount BUTTON_KEY_RIGHT = " + PadInputCTRL.Get_Button(0, (int)ENUM_BUTTON_TYPE.BUTTON_KEY_RIGHT) + "\n";
				strBuffer += "\n";

                break;

            // トロフィーテスト
			case 27:
                // The trophy test has one row, 0, which holds the index, the max and the state of
                // the trophy at Torphy_Index.
                strBuffer += "「トロフィーテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「その他テスト画面」に戻る";
                strBuffer += "\n";

                // 項目名を表示する
                // 項目Indexを格納する変数を作る
                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
			    strBuffer += "Torphy_Index = " + Torphy_Index;
			    strBuffer += "\n";
			    strBuffer += "Torphy_Max = " + Torphy_Max;
			    strBuffer += "\n";
                strBuffer += "Torphy ";
                // GetTrophy returning 0 prints the not-obtained text, and any other value prints
                // Get.
                if (Ps4_trophy.GetTrophy(Torphy_Index) == 0 )
                {
			        strBuffer += "noting ";
                }
                else
                {
			        strBuffer += "Get ";
                }
			    strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                break;

            // 追加コンテンツ確認
			case 28:
                strBuffer += "「追加コンテンツ確認」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「その他テスト画面」に戻る";
                strBuffer += "\n";
                strBuffer += "0番は未使用";
                strBuffer += "\n";
                for (int nIndex = 0; nIndex < (int)ENUM_CONTENTS.ENUM_CONTENTS_MAX; ++nIndex)
                {
                    // Every number from 0 to ENUM_CONTENTS_MAX - 1 gets a line, including 0, which
                    // the header line singles out.
                    strBuffer += "追加コンテンツ No." + nIndex;
                    // Get_ContentFlag returning 0 prints the absent label, and anything else
                    // prints the present label.
                    if (AddContentCheckScript.Get_ContentFlag((int)(ENUM_CONTENTS)nIndex) == 0)
                    {
                        strBuffer += " 無い";
                    }
                    else
                    {
                        strBuffer += " 有る";
                    }
                    strBuffer += "\n";
                }
                break;

            // BGMType変更
			case 29:
                strBuffer += "「BGMType変更」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「その他テスト画面」に戻る";
                strBuffer += "\n";

	            // The saved BGM type from StWork.systemSaveData appears above the row, and the
	            // pending nextBGMType appears inside row 0.
	            strBuffer += "config_BGMtype" + StWork.systemSaveData.config_BGMtype;
                strBuffer += "\n";


                // 項目を表示する
                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
	            strBuffer += "nextBGMType = " + nextBGMType;
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

				// Here the full Phase, not its thousands part, picks the status line. 29000,
				// 29100, 29200 and 29300 each have a label, and any other value in the 29000 range
				// adds nothing.
				switch (Phase)
				{
				    case 29000:
						strBuffer += "項目選択中";
						strBuffer += "\n";
						break;
				    case 29100:
						strBuffer += "ロード命令発行";
						strBuffer += "\n";
						break;
				    case 29200:
						strBuffer += "ロード中";
						strBuffer += "\n";
						break;
				    case 29300:
						strBuffer += "ロード終了";
						strBuffer += "\n";
						break;
					default:
						break;
				}

                break;

            // セーブテスト
			case 30:
                // The save test shows the saved BGM type, then eight fixed rows, 0 to 7: four save
                // orders followed by the same four as loads.
                strBuffer += "「セーブテスト」";
                strBuffer += "\n";
                strBuffer += "Bボタンで「その他テスト画面」に戻る";
                strBuffer += "\n";

	            strBuffer += "config_BGMtype" + StWork.systemSaveData.config_BGMtype;
                strBuffer += "\n";



                // 項目０
                i = 0;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
                // Rows 0 and 1 name the order in which game and system data are saved, and rows 4
                // and 5 name the same two orders for loading.
                strBuffer += "ゲーム →システムの順番にセーブする";
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                // 項目１
                i = 1;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
                strBuffer += "システム →ゲームの順番にセーブする";
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                // 項目２
                i = 2;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
                strBuffer += "システムをセーブする";
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                // 項目３
                i = 3;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
                strBuffer += "ゲームをセーブする";
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                // 項目４
                i = 4;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
                strBuffer += "ゲーム →システムの順番にロードする";
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                // 項目５
                i = 5;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
                strBuffer += "システム →ゲームの順番にロードする";
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                // 項目６
                i = 6;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
                strBuffer += "システムをロードする";
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

                // 項目７
                i = 7;
                strBuffer += ColorStart(3, ThaadContentIndex, i);
                strBuffer += Select(ThaadContentIndex, i);
                strBuffer += "ゲームをロードする";
                strBuffer += "\n";
                strBuffer += ColorEnd(ThaadContentIndex, i);

            	break;
            }

        // 文字列を更新する

        // 表示する
        ProMessage.text = strBuffer;
    }
}
