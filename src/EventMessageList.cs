/*
 * Holds scenario message records as serializable data. MessageData describes one message with its
 * speaker, face, window, display position, voice file and background, and EventMessageList keeps
 * an ordered list of them as a ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MessageData {
    public int category;          //メッセージカテゴリ
    public int scenarioNumber;    //シナリオ番号
    public int playNumber;        //プレイ番号
    public int messageNumber;     //メッセージ番号
    public string voiceFileName = string.Empty;
    public short window;             // ウィンドウ指定
    public short positionCharaID;    //話者ID
    public short positionMapX;       //表示位置 X
    public short positionMapY;       //表示位置 Y
    public short charactorID;        //キャラ指定
    public short faceNumber;         //表情指定
    public short position;           //表示位置
    public string bgFilename = string.Empty;
    /// <summary>
    /// The text is a list of strings rather than one string, so a single message may carry several
    /// entries.
    /// </summary>
    public List<string> message = new List<string>();  //メッセージ
}

public class EventMessageList : ScriptableObject {

	public List<MessageData> messageData = new List<MessageData>();

}
