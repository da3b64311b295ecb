/*
 * Plays a two-side battle as a per-frame state machine. The caller passes a mode to
 * PlayBattleAnime; the matching case does one step and returns the mode to pass on the next call,
 * and SCENEMODE_BATTLE_END returns -1. Initialize must run first, because it loads the templates,
 * finds the five cameras by name and creates the shared data objects. SCENEMODE_NONE chooses
 * between a camera zoom into a split-screen skirmish of up to ten soldiers per side and a display
 * of damage numbers only, while a separate simple sequence slides copies of the two map units at
 * each other. BattleCntrol works out each side's HP split, attack data and range flags before the
 * skirmish is built, and the nested classes hold the state that persists between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleSceneMain : MonoBehaviour
{
    private _SystemCTRL _sysCTRL = null;           // システム管理
    /// <summary>
    /// Assigned in Initialize. Every sound effect and voice in the battle states goes through it,
    /// so no state may run before Initialize.
    /// </summary>
    private SoundPlayerCTRL soundCTRL = null;

    /// <summary>
    /// Each value names one step of PlayBattleAnime. The numbers are only compared for equality in
    /// its switch. SCENEMODE_NONE (0) is also reused as the idle case when the per-side background
    /// phase is switched on.
    /// </summary>
    private enum SCENEMODE_NAME : int
    {
        SCENEMODE_NONE = 0,
        //通常バトル準備
        SCENEMODE_BEFORE_BATTLE_SELECT = 1000,
        SCENEMODE_AFTER_BATTLE_SELECT = 1500,

        //単ユニットバトル
        SCENEMODE_SIMPLE_BATTLE_SET = 1100,
        SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_0 = 1110,
        SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_1 = 1120,
        SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_2 = 1130,
        SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_3 = 1140,
        SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_4 = 1150,
        SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_5 = 1160,
        SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_6 = 1170,
        /// <summary>
        /// The RETURN_MOVE states undo the simple sequence: the copies slide back, are hidden and
        /// destroyed, and the map objects are shown again.
        /// </summary>
        SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_0 = 1600,
        SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_1 = 1610,
        SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_2 = 1620,
        SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_3 = 1630,

        //ノーマルバトル
        SCENEMODE_BEFORE_NOMAL_BATTLE_SET = 1010,
        SCENEMODE_BEFORE_NOMAL_BATTLE_0 = 1020,
        SCENEMODE_BEFORE_NOMAL_BATTLE_1 = 1030,
        SCENEMODE_BEFORE_NOMAL_BATTLE_2 = 1040,
        SCENEMODE_AFTER_NOMAL_BATTLE_SET = 1510,
        SCENEMODE_AFTER_NOMAL_BATTLE_0 = 1520,
        SCENEMODE_AFTER_NOMAL_BATTLE_1 = 1530,
        SCENEMODE_AFTER_NOMAL_BATTLE_2 = 1540,

        /// <summary>
        /// SET builds the skirmish in one call. RUN advances it once per call until every soldier
        /// has finished. WAIT0 and WAIT1 give one extra update each, and END tears everything down.
        /// </summary>
        SCENEMODE_NOMAL_BATTLE_SET = 3000,
        SCENEMODE_NOMAL_BATTLE_RUN = 3010,
        SCENEMODE_NOMAL_BATTLE_WAIT0 = 3020,
        SCENEMODE_NOMAL_BATTLE_WAIT1 = 3030,
        SCENEMODE_NOMAL_BATTLE_END = 3900,

        //ダメージのみのバトル
        SCENEMODE_DAMAGE_BATTLE_SET = 4000,
        SCENEMODE_DAMAGE_BATTLE_WAIT = 4010,

        SCENEMODE_BATTLE_END = 9900,//バトル画面終了
    }


    /// <summary>
    /// ACTION_NONE (0) is the phase every soldier starts in. The phases that follow it in RUN are
    /// the literal numbers 1000 to 1190 stored in CharacterActionPhase.
    /// </summary>
    private enum ACTION_TYPE : int
    {
        ACTION_NONE = 0,
        ACTION_IDLEWAIT,
        ACTION_MOVE,
        ACTION_WAIT,
        ACTION_ATTACK_0,
        ACTION_ATTACK_1,
        ACTION_ATTACK_2
    }

    public GameObject screenOBJ = null;
    private UnitManager unitManager;
    private WindowManager windowManager;
    private AssetBundlesCTRL assetBundlesCTRL;
    public GameCommon.BattleSceneInfo battleSceneInfo;// 戦闘画面情報
    public GameObject m_NumberCtrlObj = null;
    /// <summary>
    /// Floating damage numbers. They are created in Initialize, filled by SetNumberS in the simple,
    /// after and damage-only states, and cleared by AllEnd. MyUpdata at the end of every
    /// PlayBattleAnime call advances them.
    /// </summary>
    public MapDamageNumber m_NumberCtrl = null;
    public GameObject m_ThrowWeaponObj = null;
    /// <summary>
    /// Created from a prefab in Initialize. It is re-initialised with the effect names in every
    /// NOMAL_BATTLE_SET, advanced in RUN and WAIT0, and reset and destroyed in END.
    /// </summary>
    public ThrowWeapon m_ThrowWeaponCtrl = null;
    public GameObject m_BattleEffectManagerObj = null;
    /// <summary>
    /// Loads three hit effects per side in NOMAL_BATTLE_SET. ObjActive triggers them with the same
    /// slot number, and ChildDestroy in END clears them.
    /// </summary>
    public BattleEffectManager m_BattleEffectManagerCtrl = null;
    /// <summary>
    /// Queue of per-soldier damage that is applied over time. It is built in Initialize over
    /// m_NumberCtrl and m_BattleDatas, reset in NOMAL_BATTLE_SET and END, and flushed by MyUpData
    /// on every RUN and WAIT0 call.
    /// </summary>
    public BattleEffectManager.DelayDamage m_DelayDamage;

    /// <summary>
    /// Initialize sets both of these to null. Every use checks for null first, so the battle runs
    /// the same whether or not an information object exists.
    /// </summary>
    private GameObject battleInfomationOBJ = null;
    private AnimationPartsCTRL battleInfomationCTRL = null;

    /// <summary>
    /// Template cloned under each soldier as its shadow.
    /// </summary>
    private GameObject LoadShadowOBJ = null;
    /// <summary>
    /// Ten dust templates in MoveEffectName order. A side's MoveEffectIndex picks one, so that
    /// index must stay in 0..9.
    /// </summary>
    private GameObject[] LoadMoveEffectOBJ = null;

    /// <summary>
    /// Scratch buffers for CallSortingOrder with 20 entries, enough for two sides of at most ten
    /// soldiers each.
    /// </summary>
    private float[] SortingY = null;
    private int[] SortingIndex = null;

    /// <summary>
    /// Found by instance name and hidden in NOMAL_BATTLE_SET, then shown again in END. A non-debug
    /// END therefore depends on SET having found it.
    /// </summary>
    public GameObject m_MapViewCTRL = null;

    /// <summary>
    /// Stays 0 until Initialize completes. SCENEMODE_NONE ends the sequence at once while it is 0.
    /// </summary>
    private int initFlag;
    public MainCtrl m_MainCtrl;
    public DebugCtrl m_DebugCtrl;
    public CutInData m_CutInData;
    public CameraDataS m_CameraData;
    public BattleBGData m_BattleBgData;
    public BattleDataS[] m_BattleDatas;
    public BeforeBattleData m_beforeBattleData;
    public BattleBeforeAfter m_BattleBeforeAfter;
    /// <summary>
    /// Chooses one of the three transition prefabs: 0 normally and 2 when attackOrder is non-zero.
    /// No state shown here chooses 1.
    /// </summary>
    public int m_BattleTransitionIndex;
    public BattleTransition[] m_BattleTransition;
    public BattleSpecialEffect m_BttleSpecialEffect;
    public BattleCntrol m_BattleCntrol;
    public BattleAllData m_BattleAllData;
    /// <summary>
    /// Bounds for the zoom target in map coordinates. [0] and [2] are the minimum and maximum of x
    /// + mapPosX; [1] and [3] are the minimum and maximum of mapPosY - y. They are used only in
    /// BEFORE_NOMAL_BATTLE_SET.
    /// </summary>
    public int[] MapLimit = new int[] { -240, -240, 1920, 2760 };

    private void Awake()
    {

    }

    // Start is called before the first frame update
    private void Start()
    {

    }

    public void BattleHpAnime()
    {

    }

    // デバッグビューア: SetDebug (debugMode) で用意した戦闘を再生する。マップのユニットは要らない
    public int PlayBattleAnime(int scenemode)
    {
        // Passes null for both units and for the map info. The debug branches of the states this
        // reaches read unit data from m_DebugCtrl instead of from units.
        return PlayBattleAnime(scenemode, null, null, null, battleSceneInfo);
    }

    /// <summary>
    /// Does one step of the state named by scenemode and returns the state for the next call. Most
    /// cases advance at most one state per call, so battleSceneCount and m_BattleBeforeAfter.Count
    /// count calls, not seconds. After the switch, every call advances the damage numbers and
    /// re-splits the camera viewports. attackUnit and targetUnit must be the same pair for a whole
    /// sequence, because copies, visibility and animations set in early states are restored through
    /// them later.
    /// </summary>
    public int PlayBattleAnime(int scenemode, UnitCTRL attackUnit, UnitCTRL targetUnit, GameCommon.MapInfo mapInfo, GameCommon.BattleSceneInfo sceneInfo)
    {
        int i, j, c;
        UnitCTRL _unitCtrl = null;
        GameObject loadObj = null;
        GameObject loadObj1 = null;

        int BkupScenemode = scenemode;

        // Records the state being handled on the shared MainCtrl before the switch overwrites
        // scenemode.
        m_MainCtrl.BkupScenemode = scenemode;

        switch (scenemode)
        {
            case (int)SCENEMODE_NAME.SCENEMODE_NONE:
                // Without Initialize the cameras and prefabs do not exist, so the sequence ends
                // immediately instead of touching them.
                if (initFlag == 0)
                {
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_BATTLE_END;
                    break;
                }
                // Cleared so that a skip from an earlier battle does not carry over. The
                // damage-only route here and both exits from the skirmish set it back to 1.
                m_MainCtrl.ShortBattleMode = 0;

                battleSceneInfo = sceneInfo;
                //ゲームデータと仕様に合わせて、バトル画面戦闘情報を再設定する

                m_BattleCntrol.ReSet();
                // Debug runs call the parameterless SetData, so the defaults from ReSet stay in
                // force (UnitDistance 1, attack range flag 1), and the zoom-in states are skipped.
                if (m_DebugCtrl.debugMode != 0)
                {
                    m_BattleCntrol.SetData();
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_SET;
                }
                else
                {
                    // SetData must come before CalcBattleTime, because the range test there reads
                    // the weapon ranges that SetData copies. ReSet above has already emptied the
                    // action tables that CalcBattleTime appends to.
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_BEFORE_BATTLE_SELECT;
                    m_BattleCntrol.SetData(unitManager, battleSceneInfo);
                    m_BattleCntrol.CalcBattleTime(unitManager);
                    // The saved skip option, or B held during this first call, replaces the whole
                    // animation with the damage-number display.
                    if ((StWork.systemSaveData.config_BattleSkip != 0) || (_sysCTRL.Get_Button(0, (int)_SystemCTRL.ActionCode.KEY_B) != 0))
                    {
                        m_MainCtrl.ShortBattleMode = 1;
                        scenemode = (int)SCENEMODE_NAME.SCENEMODE_DAMAGE_BATTLE_SET;
                    }
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_BATTLE_SELECT:
                // The totals are logged for both sides before the route is chosen.
                battleSceneInfo = sceneInfo;
                int shortFlag = 0;
                Debug.Log("totalDamage[0]" + battleSceneInfo.totalDamage[0]);
                Debug.Log("totalDamage[1]" + battleSceneInfo.totalDamage[1]);
                if ((battleSceneInfo.totalDamage[0] <= 0 && battleSceneInfo.totalDamage[1] > 0) ||
                    (battleSceneInfo.totalDamage[0] > 0 && battleSceneInfo.totalDamage[1] <= 0))
                {
                    shortFlag = 1;
                }

                // The selector is the constant 0, so this state always continues with the camera
                // zoom into the normal battle.
                switch (0)
                {
                    default:
                        scenemode = (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_SET;
                        break;
                    case 1:
                        scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_SET;
                        break;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_BATTLE_SELECT:
                // After the skirmish, the camera zoom-out always follows.
                scenemode = (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_SET;
                break;

            //バトル画面の移動ほか
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_SET:
                // Simple sequence: both map units are duplicated, the copies slide into a band,
                // damage and a result animation are shown, and the copies slide back.
                battleSceneInfo = sceneInfo;
                // VictoryDir starts at 0. It becomes 1 when the second unit's remaining HP is
                // exactly 0 (and the first's is not), or when neither is exactly 0 and the first
                // unit dealt less than it took. Example: HP 50 and 40, damage dealt 20 and 30
                // gives hp 20 and hp2 20, and 20 < 30 gives 1.
                m_beforeBattleData.VictoryDir = 0;

                {
                    int hp = battleSceneInfo.HP[0] - battleSceneInfo.totalDamage[1];
                    int hp2 = battleSceneInfo.HP[1] - battleSceneInfo.totalDamage[0];

                    // Only an exact 0 is tested. A negative remainder falls through to the
                    // comparisons below.
                    if (hp == 0)
                    {

                    }
                    else if (hp2 == 0)
                    {
                        m_beforeBattleData.VictoryDir = 1;
                    }
                    else if (battleSceneInfo.totalDamage[0] < battleSceneInfo.totalDamage[1])
                    {
                        m_beforeBattleData.VictoryDir = 1;
                    }
                }

                //select
                {
                    // Select holds the attacker. A clone is animated while the map object is
                    // hidden further down, so the map object itself is never moved.
                    _unitCtrl = attackUnit;
                    m_beforeBattleData.Select.OriginalOBJ = _unitCtrl.GetUnitGameObject();
                    m_beforeBattleData.Select.CopyOBJ = Instantiate(m_beforeBattleData.Select.OriginalOBJ);
                    m_beforeBattleData.Select.SSCtrl = m_beforeBattleData.Select.CopyOBJ.GetComponent<SpriteStudioCTRL>();

                    m_beforeBattleData.Select.NowPos = m_beforeBattleData.Select.OriginalOBJ.transform.position;
                    m_beforeBattleData.Select.StartPos = m_beforeBattleData.Select.NowPos;
                    m_beforeBattleData.Select.CopyOBJ.transform.localPosition = m_beforeBattleData.Select.NowPos;

                    // Hides the info overlay on the clone. Find returns null when no child has
                    // that name, and the following .gameObject would then throw.
                    m_beforeBattleData.Select.CopyOBJ.transform.Find("UnitInfoCTRL(Clone)").gameObject.SetActive(false);
                    m_beforeBattleData.Select.SSCtrl.ssRootOBJ.SetActive(true);
                    // Order 10000 on the BattleCharacter layer draws the clones over sprites on
                    // that layer with lower order.
                    m_beforeBattleData.Select.SSCtrl.SSP_SetSortingOrder(10000);
                    m_beforeBattleData.Select.SSCtrl.SSP_SetSortingLayer("BattleCharacter");
                }

                //taget
                {
                    // The target's clone is made the same way, but its sprite root stays hidden
                    // until MOVE_2, so at first only the target's map object is seen.
                    _unitCtrl = targetUnit;
                    m_beforeBattleData.Taget.OriginalOBJ = _unitCtrl.GetUnitGameObject();
                    m_beforeBattleData.Taget.CopyOBJ = Instantiate(m_beforeBattleData.Taget.OriginalOBJ);
                    m_beforeBattleData.Taget.SSCtrl = m_beforeBattleData.Taget.CopyOBJ.GetComponent<SpriteStudioCTRL>();

                    m_beforeBattleData.Taget.NowPos = m_beforeBattleData.Taget.OriginalOBJ.transform.position;
                    m_beforeBattleData.Taget.StartPos = m_beforeBattleData.Taget.NowPos;
                    m_beforeBattleData.Taget.CopyOBJ.transform.localPosition = m_beforeBattleData.Taget.NowPos;

                    m_beforeBattleData.Taget.CopyOBJ.transform.Find("UnitInfoCTRL(Clone)").gameObject.SetActive(false);
                    m_beforeBattleData.Taget.SSCtrl.SSP_SetSortingOrder(10000);
                    m_beforeBattleData.Taget.SSCtrl.SSP_SetSortingLayer("BattleCharacter");
                }

                //cop unit
                {
                    // The attacker's map object is hidden now. The target's map object stays
                    // visible while its copy's sprites stay hidden; the two swap in MOVE_2.
                    m_beforeBattleData.Select.OriginalOBJ.SetActive(false);
                    m_beforeBattleData.Taget.SSCtrl.ssRootOBJ.SetActive(false);
                }


                {
                    // A player or left-NPC attacker goes to x -200 and its target to +200.
                    // Otherwise the positions swap and VictoryDir is flipped with (x + 1) % 2,
                    // which swaps which clone plays the result animations in MOVE_4 and MOVE_5.
                    int _unitType = attackUnit.GetPlayerType();
                    if ((_unitType == (int)GameCommon.GameData.PlayerType.PLAYERTYPE_PLAYER) ||
                        (_unitType == (int)GameCommon.GameData.PlayerType.PLAYERTYPE_NPC_LEFT))
                    {
                        m_beforeBattleData.Select.TagetPos = new Vector3(-200, 0, 0);
                        m_beforeBattleData.Taget.TagetPos = new Vector3(200, 0, 0);
                    }
                    else
                    {
                        m_beforeBattleData.Select.TagetPos = new Vector3(200, 0, 0);
                        m_beforeBattleData.Taget.TagetPos = new Vector3(-200, 0, 0);
                        m_beforeBattleData.VictoryDir = (m_beforeBattleData.VictoryDir + 1) % 2;
                    }
                }


                // The split-line effect is created once and kept between battles until END
                // destroys it. Here it is created inactive; NOMAL_BATTLE_SET activates it.
                if (m_BattleBgData.EffectOBJ == null)
                {
                    loadObj = (GameObject)Resources.Load("battleBG/BattleEffect/SplitLine0");
                    m_BattleBgData.EffectOBJ = Instantiate(loadObj) as GameObject;
                    m_BattleBgData.EffectAnime = m_BattleBgData.EffectOBJ.GetComponent<Animator>();
                    m_BattleBgData.EffectOBJ.SetActive(false);
                    m_BattleBgData.EffectOBJ.transform.SetParent(this.transform);
                }

                // InAreaPos is the midpoint of the two units. Example: attacker at (0,0) and
                // target at (400,0) give InAreaPos (200,0), reached in MOVE_1 at (25,0) per call
                // for 8 calls. The next leg to TagetPos (-200,0) then takes 16 calls at (-25,0).
                m_beforeBattleData.Select.InAreaPos = m_beforeBattleData.Select.NowPos + (m_beforeBattleData.Taget.NowPos - m_beforeBattleData.Select.NowPos) / 2;
                m_beforeBattleData.Taget.InAreaPos = m_beforeBattleData.Taget.NowPos;

                //戦闘陣へ行く
                m_beforeBattleData.Select.SSCtrl.SSP_AnimePlay(3);
                m_beforeBattleData.Select.InAreaMoveForce = (m_beforeBattleData.Select.InAreaPos - m_beforeBattleData.Select.StartPos) / 8;
                m_beforeBattleData.Select.TagetMoveForce = (m_beforeBattleData.Select.TagetPos - m_beforeBattleData.Select.InAreaPos) / 16;
                // The target's step is measured from its own start because it has not moved. Both
                // clones reach their TagetPos after the 16 calls of MOVE_3.
                m_beforeBattleData.Taget.TagetMoveForce = (m_beforeBattleData.Taget.TagetPos - m_beforeBattleData.Taget.StartPos) / 16;

                // MOVE_0 passes four calls before the attacker starts to move.
                m_MainCtrl.battleSceneCount = 4;

                m_beforeBattleData.BGObj.SetActive(true);
                m_beforeBattleData.BGAnime.Play("BattleSimpleBG_in");

                scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_0;
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_0:
                // Every countdown state uses --count <= 0, so a count of N makes the state run N
                // times; the last call also loads the next state's count.
                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    m_MainCtrl.battleSceneCount = 8;

                    //反転情報追加
                    if (m_beforeBattleData.Select.InAreaMoveForce.x > 0)
                    {
                        m_beforeBattleData.Select.CopyOBJ.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        m_beforeBattleData.Select.CopyOBJ.transform.localScale = new Vector3(1, 1, 1);
                    }

                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_1;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_1:
                // Moves on every call, including the last, so the 8 steps land exactly on
                // InAreaPos.
                m_beforeBattleData.Select.NowPos = m_beforeBattleData.Select.NowPos + m_beforeBattleData.Select.InAreaMoveForce;
                m_beforeBattleData.Select.CopyOBJ.transform.localPosition = m_beforeBattleData.Select.NowPos;


                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    // At the midpoint the attacker switches animation and waits 32 calls.
                    m_beforeBattleData.Select.SSCtrl.SSP_AnimePlay(1);

                    m_MainCtrl.battleSceneCount = 32;

                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_2;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_2:
                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    // The target's copy now shows its sprites and replaces its hidden map object.
                    // Both clones are turned to face each other according to which side the
                    // attacker is on.
                    m_beforeBattleData.Taget.SSCtrl.ssRootOBJ.SetActive(true);
                    m_beforeBattleData.Taget.OriginalOBJ.SetActive(false);

                    {
                        int _unitType = attackUnit.GetPlayerType();
                        if ((_unitType == (int)GameCommon.GameData.PlayerType.PLAYERTYPE_PLAYER) ||
                            (_unitType == (int)GameCommon.GameData.PlayerType.PLAYERTYPE_NPC_LEFT))
                        {
                            m_beforeBattleData.Select.CopyOBJ.transform.localScale = new Vector3(-1, 1, 1);
                            m_beforeBattleData.Taget.CopyOBJ.transform.localScale = new Vector3(1, 1, 1);
                        }
                        else
                        {
                            m_beforeBattleData.Select.CopyOBJ.transform.localScale = new Vector3(1, 1, 1);
                            m_beforeBattleData.Taget.CopyOBJ.transform.localScale = new Vector3(-1, 1, 1);
                        }
                    }
                    m_MainCtrl.battleSceneCount = 16;

                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_3;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_3:
                // Both clones take their 16 steps together, ending at x -200 and +200.
                m_beforeBattleData.Select.NowPos = m_beforeBattleData.Select.NowPos + m_beforeBattleData.Select.TagetMoveForce;
                m_beforeBattleData.Taget.NowPos = m_beforeBattleData.Taget.NowPos + m_beforeBattleData.Taget.TagetMoveForce;

                m_beforeBattleData.Select.CopyOBJ.transform.localPosition = m_beforeBattleData.Select.NowPos;
                m_beforeBattleData.Taget.CopyOBJ.transform.localPosition = m_beforeBattleData.Taget.NowPos;

                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    m_MainCtrl.battleSceneCount = 4;

                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_4;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_4:
                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    // Both clones play the same animation. With attackOrder 0, totalDamage[1]
                    // appears over the attacker and totalDamage[0] over the target; otherwise the
                    // two totals swap places.
                    m_beforeBattleData.Select.SSCtrl.SSP_AnimePlay(5);
                    m_beforeBattleData.Taget.SSCtrl.SSP_AnimePlay(5);

                    if (battleSceneInfo.attackOrder == 0)
                    {
                        m_NumberCtrl.SetNumberS(battleSceneInfo.totalDamage[1], m_beforeBattleData.Select.NowPos, 0, 1, 1);
                        m_NumberCtrl.SetNumberS(battleSceneInfo.totalDamage[0], m_beforeBattleData.Taget.NowPos, 0, 2, 1);
                    }
                    else
                    {
                        m_NumberCtrl.SetNumberS(battleSceneInfo.totalDamage[0], m_beforeBattleData.Select.NowPos, 0, 1, 1);
                        m_NumberCtrl.SetNumberS(battleSceneInfo.totalDamage[1], m_beforeBattleData.Taget.NowPos, 0, 2, 1);
                    }


                    // VictoryDir 0 gives animation 7 to the attacker's clone and 1 gives it to the
                    // target's; MOVE_5 later gives animation 9 to the other clone.
                    if (m_beforeBattleData.VictoryDir == 0)
                    {
                        m_beforeBattleData.Select.SSCtrl.SSP_AnimePlay(7);
                    }
                    else
                    {
                        m_beforeBattleData.Taget.SSCtrl.SSP_AnimePlay(7);
                    }

                    soundCTRL.Audio_PlaySE(57);

                    // 17 calls until animation 9, then 60 calls in MOVE_6 before the return
                    // begins.
                    m_MainCtrl.battleSceneCount = 17;
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_5;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_5:
                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    if (m_beforeBattleData.VictoryDir != 0)
                    {
                        m_beforeBattleData.Select.SSCtrl.SSP_AnimePlay(9);
                    }
                    else
                    {
                        m_beforeBattleData.Taget.SSCtrl.SSP_AnimePlay(9);
                    }

                    m_MainCtrl.battleSceneCount = 60;
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_6;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_ATTACK_UNIT_MOVE_6:
                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    // battleSceneCount is 0 when RETURN_MOVE_0 starts, so its decrement reaches -1
                    // and it fires on its first call.
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_0;
                }
                break;

            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_0:
                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    // Both copies play animation 3 again, the one the attacker used on its way in.
                    m_beforeBattleData.Select.CopyOBJ.SetActive(true);
                    m_beforeBattleData.Taget.CopyOBJ.SetActive(true);

                    m_beforeBattleData.Select.SSCtrl.SSP_AnimePlay(3);
                    m_beforeBattleData.Taget.SSCtrl.SSP_AnimePlay(3);


                    // The return step is (start - current) / 16, so after the 16 calls of
                    // RETURN_MOVE_1 each copy stands at its map position.
                    m_beforeBattleData.Select.TagetMoveForce = (m_beforeBattleData.Select.StartPos - m_beforeBattleData.Select.NowPos) / 16;
                    m_beforeBattleData.Taget.TagetMoveForce = (m_beforeBattleData.Taget.StartPos - m_beforeBattleData.Taget.NowPos) / 16;

                    // Clears the numbers shown since MOVE_4 as the band animates out.
                    m_NumberCtrl.AllEnd();


                    m_beforeBattleData.BGAnime.Play("BattleSimpleBG_out");

                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_1;

                    m_MainCtrl.battleSceneCount = 16;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_1:
                m_beforeBattleData.Select.NowPos = m_beforeBattleData.Select.NowPos + m_beforeBattleData.Select.TagetMoveForce;
                m_beforeBattleData.Taget.NowPos = m_beforeBattleData.Taget.NowPos + m_beforeBattleData.Taget.TagetMoveForce;

                m_beforeBattleData.Select.CopyOBJ.transform.localPosition = m_beforeBattleData.Select.NowPos;
                m_beforeBattleData.Taget.CopyOBJ.transform.localPosition = m_beforeBattleData.Taget.NowPos;

                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    // 30 calls pass before display is handed back to the map objects.
                    m_MainCtrl.battleSceneCount = 30;

                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_2;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_2:
                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    // Copies hidden, map objects shown, background closed, and both map units set
                    // to animation 1, marked IDLE.
                    m_beforeBattleData.Select.CopyOBJ.SetActive(false);
                    m_beforeBattleData.Taget.CopyOBJ.SetActive(false);

                    m_beforeBattleData.Select.OriginalOBJ.SetActive(true);
                    m_beforeBattleData.Taget.OriginalOBJ.SetActive(true);

                    m_beforeBattleData.BGObj.SetActive(false);

                    attackUnit.PlayUnitAnime(1, 0);//IDLE
                    targetUnit.PlayUnitAnime(1, 0);//IDLE

                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_3;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_SIMPLE_BATTLE_RETURN_MOVE_3:
                // The copies are destroyed one call after they were hidden. The next call returns
                // -1 through BATTLE_END.
                Destroy(m_beforeBattleData.Select.CopyOBJ);
                Destroy(m_beforeBattleData.Taget.CopyOBJ);

                scenemode = (int)SCENEMODE_NAME.SCENEMODE_BATTLE_END;
                break;


            // Zoom-in setup. The main camera position is remembered so that END and the after
            // states can return to it, and the camera target and per-call step are computed.
            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_SET:
                m_BattleBeforeAfter.Count = 0;
                m_BattleBeforeAfter.Original = m_CameraData.OBJ[0].transform.localPosition;
                m_BattleBeforeAfter.Pos = m_BattleBeforeAfter.Original;
                {
                    _unitCtrl = attackUnit;
                    m_beforeBattleData.Select.OriginalOBJ = _unitCtrl.GetUnitGameObject();
                    _unitCtrl = targetUnit;
                    m_beforeBattleData.Taget.OriginalOBJ = _unitCtrl.GetUnitGameObject();

                    // Units that are not players switch from their flat texture to the animated
                    // SpriteStudio display for the zoom. AFTER_NOMAL_BATTLE_1 switches them back.
                    if (attackUnit.GetUnitCategory() != (int)GameCommon.GameData.UnitDataCategory.UDATA_CATEGORY_PLAYER)
                    {
                        unitManager.SetSSPVisible(attackUnit.unitWork.unitCTRLIndex, true);
                        unitManager.SetUnitTextureVisible(attackUnit.unitWork.unitCTRLIndex, false);
                    }

                    if (targetUnit.GetUnitCategory() != (int)GameCommon.GameData.UnitDataCategory.UDATA_CATEGORY_PLAYER)
                    {
                        unitManager.SetSSPVisible(targetUnit.unitWork.unitCTRLIndex, true);
                        unitManager.SetUnitTextureVisible(targetUnit.unitWork.unitCTRLIndex, false);
                    }
                }

                m_BattleBeforeAfter.tmp0 = m_beforeBattleData.Select.OriginalOBJ.transform.position;
                m_BattleBeforeAfter.tmp1 = m_beforeBattleData.Taget.OriginalOBJ.transform.position;
                // tmp3 = tmp1 + (tmp0 - tmp1) / 2 is the midpoint of the two units' world
                // positions.
                m_BattleBeforeAfter.tmp2 = m_BattleBeforeAfter.tmp0 - m_BattleBeforeAfter.tmp1;
                m_BattleBeforeAfter.tmp3 = m_BattleBeforeAfter.tmp1 + m_BattleBeforeAfter.tmp2 / 2;

                // The midpoint is clamped so that x + mapPosX stays in [MapLimit[0], MapLimit[2]]
                // and mapPosY - y stays in [MapLimit[1], MapLimit[3]]. Example: mapPosX 100 and
                // midpoint x -400 give -300 < -240, so x becomes -240 - 100 = -340.
                int mapX = battleSceneInfo.mapPosX;
                int mapY = battleSceneInfo.mapPosY;
                if (m_BattleBeforeAfter.tmp3.x + mapX < MapLimit[0]) { m_BattleBeforeAfter.tmp3.x = MapLimit[0] - mapX; }
                if (-m_BattleBeforeAfter.tmp3.y + mapY < MapLimit[1]) { m_BattleBeforeAfter.tmp3.y = mapY - MapLimit[1]; }
                if (m_BattleBeforeAfter.tmp3.x + mapX > MapLimit[2]) { m_BattleBeforeAfter.tmp3.x = MapLimit[2] - mapX; }
                if (-m_BattleBeforeAfter.tmp3.y + mapY > MapLimit[3]) { m_BattleBeforeAfter.tmp3.y = mapY - MapLimit[3]; }

                m_BattleBeforeAfter.Target = m_BattleBeforeAfter.tmp3;
                // tmp4 is the full camera travel. OneMove spreads it over maxFrameIn calls and has
                // z zeroed so the camera keeps its depth. Example: travel (300,150,10) over 30
                // calls gives (10,5,0) per call.
                m_BattleBeforeAfter.tmp4 = m_BattleBeforeAfter.tmp3 - m_BattleBeforeAfter.Original;


                m_BattleBeforeAfter.OneMove = m_BattleBeforeAfter.tmp4 / m_BattleBeforeAfter.maxFrameIn;
                m_BattleBeforeAfter.OneMove.z = 0;

                // Both markers are placed at the units' world positions and play their intro.
                // NOMAL_BATTLE_SET hides them, and END plays their outro.
                m_BattleBeforeAfter.TagetCursorOBJ.transform.localPosition = m_beforeBattleData.Taget.OriginalOBJ.transform.position;
                m_BattleBeforeAfter.TagetCursorOBJ.SetActive(true);
                m_BattleBeforeAfter.TagetCurorAnime.Play("BattleMarker_In", 0, 0);

                m_BattleBeforeAfter.AttackCursorOBJ.transform.localPosition = m_beforeBattleData.Select.OriginalOBJ.transform.position;
                m_BattleBeforeAfter.AttackCursorOBJ.SetActive(true);
                m_BattleBeforeAfter.AttackCurorAnime.Play("BattleMarker_In", 0, 0);

                m_BattleTransitionIndex = 0;

                // Transition 2 is used when attackOrder is non-zero and transition 0 otherwise.
                // The same index selects the sound in NOMAL_BATTLE_SET.
                if (battleSceneInfo.attackOrder != 0)
                {
                    m_BattleTransitionIndex = 2;
                }

                scenemode = (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_0;
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_0:
                // The size curve is sampled at Count before the increment, so Count values 0 ..
                // maxFrameIn - 1 are used. The transition's own camera copies the size and
                // position so it frames the same view.
                m_CameraData.Camera[0].orthographicSize = m_BattleBeforeAfter.CameraOrthographicSizeIn.Evaluate(m_BattleBeforeAfter.Count);
                m_BattleBeforeAfter.Count++;
                m_BattleBeforeAfter.Pos += m_BattleBeforeAfter.OneMove;

                m_CameraData.OBJ[0].transform.localPosition = m_BattleBeforeAfter.Pos;
                m_BattleTransition[m_BattleTransitionIndex].ChildCamera.orthographicSize = m_CameraData.Camera[0].orthographicSize;
                m_BattleTransition[m_BattleTransitionIndex].Obj.transform.localPosition = m_BattleBeforeAfter.Pos;


                // When the zoom completes, the transition prefab appears and its render camera
                // stays enabled through BEFORE_NOMAL_BATTLE_1. BEFORE_NOMAL_BATTLE_2 turns the
                // camera off.
                if (m_BattleBeforeAfter.Count >= m_BattleBeforeAfter.maxFrameIn)
                {
                    m_BattleTransition[m_BattleTransitionIndex].Obj.SetActive(true);
                    m_BattleTransition[m_BattleTransitionIndex].Anime.Play("Battle_Off", 0, 0);
                    m_BattleTransition[m_BattleTransitionIndex].ChildCamera.enabled = true;
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_1;
                }
                break;

            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_1:
                m_BattleTransition[m_BattleTransitionIndex].Anime.Play("Battle_Idle", 0, 0);

                scenemode = (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_2;
                break;

            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_2:
                m_BattleTransition[m_BattleTransitionIndex].ChildCamera.enabled = false;
                scenemode = (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_SET;

                break;

            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_SET:
                m_BattleBeforeAfter.Count = 0;
                m_MainCtrl.battleSceneCount = 20;

                // Shows the animated display again for the zoom-out, which mirrors
                // BEFORE_NOMAL_BATTLE_SET.
                if (attackUnit.GetUnitCategory() != (int)GameCommon.GameData.UnitDataCategory.UDATA_CATEGORY_PLAYER)
                {
                    unitManager.SetSSPVisible(attackUnit.unitWork.unitCTRLIndex, true);
                    unitManager.SetUnitTextureVisible(attackUnit.unitWork.unitCTRLIndex, false);
                }

                if (targetUnit.GetUnitCategory() != (int)GameCommon.GameData.UnitDataCategory.UDATA_CATEGORY_PLAYER)
                {
                    unitManager.SetSSPVisible(targetUnit.unitWork.unitCTRLIndex, true);
                    unitManager.SetUnitTextureVisible(targetUnit.unitWork.unitCTRLIndex, false);
                }
                scenemode = (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_0;
                // With ShortBattleMode set, the totals appear over the map units using the same
                // attackOrder rule as the simple sequence, with 3 and 4 as the fourth argument.
                if (m_MainCtrl.ShortBattleMode != 0)
                {
                    if (battleSceneInfo.attackOrder == 0)
                    {
                        m_NumberCtrl.SetNumberS(battleSceneInfo.totalDamage[1], attackUnit.GetUnitGameObject().transform.position, 0, 3, 1);
                        m_NumberCtrl.SetNumberS(battleSceneInfo.totalDamage[0], targetUnit.GetUnitGameObject().transform.position, 0, 4, 1);
                    }
                    else
                    {
                        m_NumberCtrl.SetNumberS(battleSceneInfo.totalDamage[0], attackUnit.GetUnitGameObject().transform.position, 0, 3, 1);
                        m_NumberCtrl.SetNumberS(battleSceneInfo.totalDamage[1], targetUnit.GetUnitGameObject().transform.position, 0, 4, 1);
                    }
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_0:
                // Zoom-out. Pos walks back by the same OneMove used for the zoom-in, for
                // maxFrameOut calls, with the size taken from the out curve.
                m_CameraData.Camera[0].orthographicSize = m_BattleBeforeAfter.CameraOrthographicSizeOut.Evaluate(m_BattleBeforeAfter.Count);
                m_BattleBeforeAfter.Count++;
                m_BattleBeforeAfter.Pos -= m_BattleBeforeAfter.OneMove;

                m_CameraData.OBJ[0].transform.localPosition = m_BattleBeforeAfter.Pos;

                if (m_BattleBeforeAfter.Count >= m_BattleBeforeAfter.maxFrameOut)
                {
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_1;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_1:
                // The camera is snapped to its remembered position and to size 540 wherever the
                // walk ended, so different in and out frame counts leave no drift.
                m_CameraData.Camera[0].orthographicSize = 540;
                m_CameraData.OBJ[0].transform.localPosition = m_BattleBeforeAfter.Original;

                if (m_BattleTransition[m_BattleTransitionIndex].Obj != null)
                {
                    m_BattleTransition[m_BattleTransitionIndex].Obj.SetActive(false);
                }
                // Non-player units return to their flat map texture.
                if (attackUnit.GetUnitCategory() != (int)GameCommon.GameData.UnitDataCategory.UDATA_CATEGORY_PLAYER)
                {
                    unitManager.SetSSPVisible(attackUnit.unitWork.unitCTRLIndex, false);
                    unitManager.SetUnitTextureVisible(attackUnit.unitWork.unitCTRLIndex, true);
                }

                if (targetUnit.GetUnitCategory() != (int)GameCommon.GameData.UnitDataCategory.UDATA_CATEGORY_PLAYER)
                {
                    unitManager.SetSSPVisible(targetUnit.unitWork.unitCTRLIndex, false);
                    unitManager.SetUnitTextureVisible(targetUnit.unitWork.unitCTRLIndex, true);
                }
                scenemode = (int)SCENEMODE_NAME.SCENEMODE_BATTLE_END;

                // Both exits from the skirmish set ShortBattleMode to 1, so after a normal battle
                // the numbers stay for 30 more calls before they are cleared.
                if (m_MainCtrl.ShortBattleMode != 0)
                {
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_2;
                    m_BattleBeforeAfter.Count = 30;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_2:
                if (--m_BattleBeforeAfter.Count <= 0)
                {
                    m_NumberCtrl.AllEnd();
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_BATTLE_END;
                }
                break;

            // Builds the whole skirmish in one call: backgrounds, up to ten soldiers per side with
            // positions and timers, leader effects, hit effects, a death schedule, the cut-in, and
            // the HP and damage split. In m_BattleDatas, index 0 is the left screen side and 1 the
            // right.
            case (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_SET:
                m_MainCtrl.BattleLongDistanceMode = 0;

                // Clears delayed damage left from a previous battle before new entries are queued.
                m_DelayDamage.reset();

                if (m_DebugCtrl.debugMode != 0)
                {
                    m_DebugCtrl.debugRadicalFlag = 1;
                }
                else
                {
                    // The map view is found by its instance name and hidden for the battle; END
                    // shows it again.
                    m_MapViewCTRL = GameObject.Find("MapViewCTRL(Clone)");
                    m_MapViewCTRL.SetActive(false);

                    // BGNumber row 0 or 1 belongs to one unit. Column 1 goes to the back layers
                    // (even BGIndex slots), column 0 to the front layers (odd slots), and column 2
                    // is the dust index. Slots 0 and 1 are the left side and 2 and 3 the right.
                    // With attackOrder non-zero both sides start from row 0; with attackOrder 0
                    // both start from row 1. When UnitDistance > 1, both cases end with the left
                    // side on row 0 and the right side on row 1.
                    if (sceneInfo.attackOrder != 0)
                    {
                        m_MainCtrl.BGIndex[0] = sceneInfo.BGNumber[0, 1];
                        m_MainCtrl.BGIndex[1] = sceneInfo.BGNumber[0, 0];
                        m_MainCtrl.BGIndex[2] = sceneInfo.BGNumber[0, 1];
                        m_MainCtrl.BGIndex[3] = sceneInfo.BGNumber[0, 0];

                        m_BattleDatas[0].MoveEffectIndex = sceneInfo.BGNumber[0, 2];
                        m_BattleDatas[1].MoveEffectIndex = sceneInfo.BGNumber[0, 2];
                        if (m_BattleCntrol.UnitDistance > 1)
                        {
                            m_MainCtrl.BGIndex[2] = sceneInfo.BGNumber[1, 1];
                            m_MainCtrl.BGIndex[3] = sceneInfo.BGNumber[1, 0];

                            m_BattleDatas[1].MoveEffectIndex = sceneInfo.BGNumber[1, 2];

                        }
                    }
                    else
                    {
                        m_MainCtrl.BGIndex[0] = sceneInfo.BGNumber[1, 1];
                        m_MainCtrl.BGIndex[1] = sceneInfo.BGNumber[1, 0];
                        m_MainCtrl.BGIndex[2] = sceneInfo.BGNumber[1, 1];
                        m_MainCtrl.BGIndex[3] = sceneInfo.BGNumber[1, 0];

                        m_BattleDatas[0].MoveEffectIndex = sceneInfo.BGNumber[1, 2];
                        m_BattleDatas[1].MoveEffectIndex = sceneInfo.BGNumber[1, 2];

                        if (m_BattleCntrol.UnitDistance > 1)
                        {
                            m_MainCtrl.BGIndex[0] = sceneInfo.BGNumber[0, 1];
                            m_MainCtrl.BGIndex[1] = sceneInfo.BGNumber[0, 0];

                            m_BattleDatas[0].MoveEffectIndex = sceneInfo.BGNumber[0, 2];
                        }
                    }
                    m_MainCtrl.ElementType[0] = (int)GameCommon.GameDefine.BATTLE_RADICAL_TYPE.BATTLE_RADICAL_TYPE_FORCE;
                    m_MainCtrl.ElementType[1] = (int)GameCommon.GameDefine.BATTLE_RADICAL_TYPE.BATTLE_RADICAL_TYPE_WATER;
                    m_MainCtrl.ElementType[1] = (int)GameCommon.GameDefine.BATTLE_RADICAL_TYPE.BATTLE_RADICAL_TYPE_FORCE;
                    m_MainCtrl.ElementType[1] = (int)GameCommon.GameDefine.BATTLE_RADICAL_TYPE.BATTLE_RADICAL_TYPE_WATER;

                    // The map markers are hidden for the battle; END reactivates them for their
                    // outro.
                    m_BattleBeforeAfter.TagetCursorOBJ.SetActive(false);
                    m_BattleBeforeAfter.AttackCursorOBJ.SetActive(false);

                    // One leader effect slot per side is used. LeaderSS6MapEffect holds exactly
                    // one entry, so this count must not exceed 1.
                    m_DebugCtrl.debugRadicalFlag = 1;

                    // unitCTRL[0] is the attacker when attackOrder is 0 and the target otherwise.
                    // AttackType records which order was used.
                    if (sceneInfo.attackOrder == 0)
                    {
                        m_BattleAllData.AttackType = 0;
                        m_BattleAllData.unitCTRL[0] = attackUnit;
                        m_BattleAllData.unitCTRL[1] = targetUnit;
                    }
                    else
                    {
                        m_BattleAllData.AttackType = 1;
                        m_BattleAllData.unitCTRL[0] = targetUnit;
                        m_BattleAllData.unitCTRL[1] = attackUnit;
                    }

                    for (i = 0; i < 2; i++)
                    {
                        // IDs come from int.Parse on animation file names, so a name that is not
                        // numeric throws FormatException. Slots 2 and 3 hold the guard characters
                        // of slots 0 and 1. A CharacterID of 0 means no guard and skips the
                        // anime-data lookup below.
                        m_BattleAllData.CharacterID[i] = int.Parse(m_BattleAllData.unitCTRL[i].GetCharactorAnimeFileName());
                        m_BattleAllData.ClassNumber[i] = int.Parse(m_BattleAllData.unitCTRL[i].classData.animeFileName);

                        m_BattleAllData.CharacterID[2 + i] = 0;
                        if (battleSceneInfo.guardCharactor[i] != -1)
                        {
                            string getname = m_BattleAllData.unitCTRL[i].GetGuardCharactorAnimeFileName();
                            m_BattleAllData.CharacterID[2 + i] = int.Parse(getname);
                            m_BattleAllData.ClassNumber[2 + i] = int.Parse(getname);
                        }
                    }
                }

                // Anime data is looked up for every non-zero ID. A missing entry falls back to a
                // fixed character and class pair and logs the missing pair in red.
                for (i = 0; i < 4; i++)
                {
                    if (m_BattleAllData.CharacterID[i] > 0)
                    {
                        m_BattleAllData.unitAnimeData[i] = unitManager.GetUnitAnimeData(m_BattleAllData.CharacterID[i], m_BattleAllData.ClassNumber[i]);
                        if (m_BattleAllData.unitAnimeData[i] == null)
                        {
                            m_BattleAllData.unitAnimeData[i] = unitManager.GetUnitAnimeData(180, 129);
                            Debug.Log("<color=red>Unit Number" + m_BattleAllData.CharacterID[i] + "_" + m_BattleAllData.ClassNumber[i] + " NOTHING </color>");
                        }
                    }
                }

                // Throw weapons receive the four magic-effect names in slot order, with an empty
                // name for any slot without anime data. Debug runs pass empty names and no battle
                // control.
                if (m_DebugCtrl.debugMode != 0)
                {
                    m_ThrowWeaponCtrl.Initialize(m_MainCtrl.sspMasterOBJ, m_BattleEffectManagerCtrl, assetBundlesCTRL,
                        null, "", "", "", "");
                }
                else
                {
                    string[] id = new string[4];
                    id[0] = "";
                    id[1] = "";
                    id[2] = "";
                    id[3] = "";
                    if (m_BattleAllData.unitAnimeData[0] != null)
                    {
                        id[0] = m_BattleAllData.unitAnimeData[0].magicEffectFileNameA;
                    }
                    if (m_BattleAllData.unitAnimeData[1] != null)
                    {
                        id[1] = m_BattleAllData.unitAnimeData[1].magicEffectFileNameA;
                    }
                    if (m_BattleAllData.unitAnimeData[2] != null)
                    {
                        id[2] = m_BattleAllData.unitAnimeData[2].magicEffectFileNameA;
                    }
                    if (m_BattleAllData.unitAnimeData[3] != null)
                    {
                        id[3] = m_BattleAllData.unitAnimeData[3].magicEffectFileNameA;
                    }
                    m_ThrowWeaponCtrl.Initialize(m_MainCtrl.sspMasterOBJ, m_BattleEffectManagerCtrl, assetBundlesCTRL,
                        m_BattleCntrol, id[0], id[1], id[2], id[3]);
                }

                battleSceneInfo = sceneInfo;

                if (battleInfomationOBJ != null)
                {
                    battleInfomationOBJ.SetActive(true);
                }

                // A new parent is made for each battle to hold units, backgrounds and cut-ins. END
                // destroys it along with all three groups.
                m_MainCtrl.BattleParentOBJ = new GameObject();
                m_MainCtrl.BattleParentOBJ.transform.SetParent(this.transform);
                m_MainCtrl.BattleParentOBJ.name = "BattleUnitParent";

                m_MainCtrl.CharaParentOBJ = new GameObject();
                m_MainCtrl.CharaParentOBJ.transform.SetParent(m_MainCtrl.BattleParentOBJ.transform);
                m_MainCtrl.CharaParentOBJ.name = "Unit";

                m_MainCtrl.BgParentOBJ = new GameObject();
                m_MainCtrl.BgParentOBJ.transform.SetParent(m_MainCtrl.BattleParentOBJ.transform);
                m_MainCtrl.BgParentOBJ.name = "BG";

                m_MainCtrl.CutInParentOBJ = new GameObject();
                m_MainCtrl.CutInParentOBJ.transform.SetParent(m_MainCtrl.BattleParentOBJ.transform);
                m_MainCtrl.CutInParentOBJ.name = "CutIn";

                // Even slots load back layers and odd slots front layers, named by a three-digit
                // index: BGIndex 7 gives battleBG/BGBack/B007 or battleBG/BGFront/F007. A missing
                // prefab falls back to the default loaded in Initialize.
                for (j = 0; j < 4; j++)
                {
                    c = m_MainCtrl.BGIndex[j];
                    string bgFolder = c.ToString("D3");
                    if ((j % 2 == 0))
                    {
                        m_MainCtrl.BattleBGList[j] = (GameObject)Resources.Load("battleBG/BGBack/B" + bgFolder);
                    }
                    else
                    {
                        m_MainCtrl.BattleBGList[j] = (GameObject)Resources.Load("battleBG/BGFront/F" + bgFolder);
                    }
                    if (m_MainCtrl.BattleBGList[j] == null)
                    {
                        m_MainCtrl.BattleBGList[j] = m_MainCtrl.BattleBGDefault[j];
                    }
                }

                // Each side's back and front go onto the BattleLeftCamera or BattleRightCamera
                // layer. SetObjLayer gathers every descendant into Child, and their start
                // positions go into ChildPos, whose z is later used as a scroll factor.
                for (j = 0; j < 2; j++)
                {
                    m_BattleBgData.Back[j].OBJ = Instantiate(m_MainCtrl.BattleBGList[(j * 2)]);
                    m_BattleBgData.Back[j].OBJ.transform.SetParent(m_MainCtrl.BgParentOBJ.transform);
                    int layerdex = 0;
                    if (j == 0)
                    {
                        layerdex = LayerMask.NameToLayer("BattleLeftCamera");
                    }
                    else
                    {
                        layerdex = LayerMask.NameToLayer("BattleRightCamera");
                    }

                    // Child is cleared first because SetObjLayer only appends, and the list would
                    // otherwise keep objects from the previous battle.
                    m_BattleBgData.Back[j].Child.Clear();
                    SetObjLayer(m_BattleBgData.Back[j].OBJ.transform, layerdex, m_BattleBgData.Back[j].Child);
                    m_BattleBgData.Back[j].ChildPos = new Vector3[m_BattleBgData.Back[j].Child.Count];
                    for (c = 0; c < m_BattleBgData.Back[j].Child.Count; c++)
                    {
                        m_BattleBgData.Back[j].ChildPos[c] = m_BattleBgData.Back[j].Child[c].transform.localPosition;
                    }
                    m_BattleBgData.Front[j].OBJ = Instantiate(m_MainCtrl.BattleBGList[(j * 2) + 1]);
                    m_BattleBgData.Front[j].OBJ.transform.SetParent(m_MainCtrl.BgParentOBJ.transform);
                    layerdex = 0;
                    if (j == 0)
                    {
                        layerdex = LayerMask.NameToLayer("BattleLeftCamera");
                    }
                    else
                    {
                        layerdex = LayerMask.NameToLayer("BattleRightCamera");
                    }


                    //SetObjLayer
                    m_BattleBgData.Front[j].Child.Clear();
                    SetObjLayer(m_BattleBgData.Front[j].OBJ.transform, layerdex, m_BattleBgData.Front[j].Child);
                    m_BattleBgData.Front[j].ChildPos = new Vector3[m_BattleBgData.Front[j].Child.Count];
                    for (c = 0; c < m_BattleBgData.Front[j].Child.Count; c++)
                    {
                        m_BattleBgData.Front[j].ChildPos[c] = m_BattleBgData.Front[j].Child[c].transform.localPosition;
                    }
                }

                // The split-line effect plays Idle0 while the two halves are shown. RUN plays Out
                // when the split screen ends.
                if (m_BattleBgData.EffectOBJ == null)
                {
                    loadObj = (GameObject)Resources.Load("battleBG/BattleEffect/SplitLine0");
                    m_BattleBgData.EffectOBJ = Instantiate(loadObj) as GameObject;
                    m_BattleBgData.EffectAnime = m_BattleBgData.EffectOBJ.GetComponent<Animator>();
                    m_BattleBgData.EffectOBJ.transform.SetParent(this.transform);
                    m_BattleBgData.EffectAnime.Play("Idle0");
                }
                else
                {
                    m_BattleBgData.EffectOBJ.SetActive(true);
                    m_BattleBgData.EffectAnime.Play("Idle0");
                }


                // Formation constants in local units. leaderUnitOffsetX and leaderUnitOffsetY
                // shift every soldier. The tables place soldiers in columns 120 apart, the higher
                // indices nearer the centre line for the left side.
                float leaderUnitSpace = 120;
                float emblemOffset = 120;
                float escortUnitOffsetY = 120;
                float characterOffset = 80;
                float leaderUnitOffsetX = -40;
                float leaderUnitOffsetY = 200;

                // Offset_Index[j] names the earlier slot whose x the soldier in slot j must stay
                // at least emblemSize away from; -1 means no check. Slots 0 to 2 are never checked
                // in this layout.
                int[] Offset_Index =
                {
                        -1,-1,-1,0,1,2,3,4,4,5
                };

                // The non-escort layout is picked by soldier count: fewer than 4 uses Offset_2,
                // fewer than 7 uses Offset_1, and more uses Offset_0. Smaller groups therefore
                // start nearer the centre.
                Vector3[] Offset_0 = new Vector3[]
                {
                    new Vector3(-emblemOffset*3,0,0),
                    new Vector3(-emblemOffset*3,-escortUnitOffsetY,0),
                    new Vector3(-emblemOffset*3,escortUnitOffsetY,0),
                    new Vector3(-emblemOffset*2,0,0),
                    new Vector3(-emblemOffset*2,-escortUnitOffsetY,0),
                    new Vector3(-emblemOffset*2,escortUnitOffsetY,0),
                    new Vector3(-emblemOffset*1,-characterOffset,0),
                    new Vector3(-emblemOffset*1,characterOffset,0),
                    new Vector3(-emblemOffset*1,-characterOffset*2,0),
                    new Vector3(-emblemOffset*1,characterOffset*2,0)
                };
                Vector3[] Offset_1 = new Vector3[]
                {
                    new Vector3(-emblemOffset*2,0,0),
                    new Vector3(-emblemOffset*2,-escortUnitOffsetY,0),
                    new Vector3(-emblemOffset*2,escortUnitOffsetY,0),
                    new Vector3(-emblemOffset*1,0,0),
                    new Vector3(-emblemOffset*1,-escortUnitOffsetY,0),
                    new Vector3(-emblemOffset*1,escortUnitOffsetY,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0)
                };
                Vector3[] Offset_2 = new Vector3[]
                {
                    new Vector3(-emblemOffset*1,0,0),
                    new Vector3(-emblemOffset*1,-escortUnitOffsetY,0),
                    new Vector3(-emblemOffset*1,escortUnitOffsetY,0),
                    new Vector3(0,0,0),
                    new Vector3(0,-escortUnitOffsetY,0),
                    new Vector3(0,escortUnitOffsetY,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0)
                };
                // In the escort layout, slots 1 to 3 are all checked against slot 0, the leader,
                // and later slots against the slot one column nearer.
                int[] leaderOffset_Index =
                {
                        -1,0,0,0,1,2,3,4,5,6
                };
                // The escort layout is picked by count: fewer than 2 uses leaderOffset_3, fewer
                // than 5 uses leaderOffset_2, fewer than 8 uses leaderOffset_1, and more uses
                // leaderOffset_0.
                Vector3[] leaderOffset_0 = new Vector3[]
                {
                    new Vector3(-leaderUnitSpace* 4,0,0),
                    new Vector3(-leaderUnitSpace* 3,0,0),
                    new Vector3(-leaderUnitSpace* 3,-escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace* 3,escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace* 2,0,0),
                    new Vector3(-leaderUnitSpace* 2,-escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace* 2,escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace* 1,0,0),
                    new Vector3(-leaderUnitSpace* 1,-escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace* 1,escortUnitOffsetY,0)
                };
                Vector3[] leaderOffset_1 = new Vector3[]
                {
                    new Vector3(-leaderUnitSpace*3,0,0),
                    new Vector3(-leaderUnitSpace*2,0,0),
                    new Vector3(-leaderUnitSpace*2,-escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace*2,escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace*1 ,0,0),
                    new Vector3(-leaderUnitSpace*1 ,-escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace*1 ,escortUnitOffsetY,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0)
                };
                Vector3[] leaderOffset_2 = new Vector3[]
                {
                    new Vector3(-leaderUnitSpace*2,0,0),
                    new Vector3(-leaderUnitSpace*1,0,0),
                    new Vector3(-leaderUnitSpace*1,-escortUnitOffsetY,0),
                    new Vector3(-leaderUnitSpace*1,escortUnitOffsetY,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0)
                };
                Vector3[] leaderOffset_3 = new Vector3[]
                {
                    new Vector3(-leaderUnitSpace * 1,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0),
                    new Vector3(0,0,0)
                };
                // Indexed by a unitSize from 0 to 4. It sets the span of each soldier's random
                // horizontal jitter, and 0.8 of it is the minimum gap between checked slots.
                float[] unitSizeSpeed =
                {
                    80,100,120,140,160
                };

                for (i = 0; i < 2; i++)
                {
                    m_BattleDatas[i].UnitAttackType[0] = 0;
                    m_BattleDatas[i].UnitAttackType[1] = 1;
                }
                // Outside debug mode, voice, escort and leader flags start at 0 and are filled per
                // side below. The cut-in flag starts on, and the first iteration may clear it for
                // a unitType 2 leader.
                if (m_DebugCtrl.debugMode == 0)
                {
                    m_BattleDatas[0].VoiceNumber = 0;
                    m_BattleDatas[1].VoiceNumber = 0;
                    m_BattleDatas[0].EscortFlag = 0;
                    m_BattleDatas[1].EscortFlag = 0;
                    m_BattleDatas[0].LeaderFlag = 0;
                    m_BattleDatas[1].LeaderFlag = 0;

                    m_CutInData.CutInNumber[0] = 0;
                    m_CutInData.CutInNumber[1] = 0;
                    m_CutInData.CutInFlag = 1;
                }
                else
                {
                    // Debug runs take unit and voice numbers from the cut-in numbers given to
                    // SetDebug and use unitSize 2. An escorted side is given a leader.
                    m_BattleDatas[0].UnitNumber = m_CutInData.CutInNumber[0];
                    m_BattleDatas[1].UnitNumber = m_CutInData.CutInNumber[1];
                    m_BattleDatas[0].VoiceNumber = m_BattleDatas[0].UnitNumber;
                    m_BattleDatas[1].VoiceNumber = m_BattleDatas[1].UnitNumber;
                    m_BattleDatas[0].unitSize = 2;
                    m_BattleDatas[1].unitSize = 2;
                    if (m_BattleDatas[0].EscortFlag != 0)
                    {
                        m_BattleCntrol.battleCntrolSetUpDatas[0].leaderFlag = 1;
                    }
                    if (m_BattleDatas[1].EscortFlag != 0)
                    {
                        m_BattleCntrol.battleCntrolSetUpDatas[1].leaderFlag = 1;
                    }

                }


                // Weapon type and size are filled in m_BattleAllData's order: slot 0 is the
                // attacker when attackOrder is 0 and the target otherwise.
                for (i = 0; i < 2; i++)
                {
                    if (m_DebugCtrl.debugMode == 0)
                    {
                        if (sceneInfo.attackOrder == 0)
                        {
                            if (i == 0)
                            {
                                _unitCtrl = attackUnit;
                            }
                            else
                            {
                                _unitCtrl = targetUnit;
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                _unitCtrl = targetUnit;
                            }
                            else
                            {
                                _unitCtrl = attackUnit;
                            }
                        }

                        if (m_DebugCtrl.debugMode == 0)
                        {
                            m_MainCtrl.WeaponType[i] = _unitCtrl.GetWeaponNumber();
                            m_BattleDatas[i].unitSize = _unitCtrl.GetSize();
                        }
                    }

                    //エンブレムの有無で判別
                    if (m_DebugCtrl.debugMode == 0)
                    {
                        // A side counts as escorted exactly when its scene info names a guard
                        // character.
                        if (battleSceneInfo.guardCharactor[i] == -1)
                        {
                            m_BattleDatas[i].EscortFlag = 0;
                        }
                        else
                        {
                            m_BattleDatas[i].EscortFlag = 1;
                        }
                    }
                }
                // Gives 1 if slot 0's weapon type is 5, 6, 9 or 10 and adds 2 for slot 1. These
                // are the types that launch throw weapons in RUN. Example: types 6 and 2 give 1,
                // types 9 and 5 give 3.
                i = 0;
                if (m_MainCtrl.WeaponType[0] == 5 || m_MainCtrl.WeaponType[0] == 6 || m_MainCtrl.WeaponType[0] == 9 || m_MainCtrl.WeaponType[0] == 10)
                {
                    i += 1;
                }
                if (m_MainCtrl.WeaponType[1] == 5 || m_MainCtrl.WeaponType[1] == 6 || m_MainCtrl.WeaponType[1] == 9 || m_MainCtrl.WeaponType[1] == 10)
                {
                    i += 2;
                }

                m_MainCtrl.BattleLongDistanceMode = i;
                m_MainCtrl.BattleShortMode = 0;

                // When neither side has a leader, short mode gives no approach walk, no leader
                // special and shorter survival timers.
                if (m_BattleCntrol.battleCntrolSetUpDatas[0].leaderFlag == 0 &&
                    m_BattleCntrol.battleCntrolSetUpDatas[1].leaderFlag == 0)
                {
                    m_MainCtrl.BattleShortMode = 1;
                }


                // One animator controller is loaded here; each soldier later gets its own
                // instantiated copy.
                m_BattleDatas[0].AnimeController = Resources.Load("BattleEffect/CharacterAnime/CharacterAnimeControl");
                m_BattleDatas[1].AnimeController = m_BattleDatas[0].AnimeController;


                // Iteration i takes attackUnit when i is 0 and targetUnit when i is 1, but writes
                // into side c, the screen side that unit stands on. A player or left-NPC attacker
                // keeps c = i; otherwise the attacker goes right (c 1) and the target left.
                // _direction is the x scale: -1 on the left and +1 on the right.
                for (i = 0; i < 2; i++)
                {
                    _unitCtrl = null;
                    if (m_DebugCtrl.debugMode == 0)
                    {
                        if (i == 0)
                        {
                            _unitCtrl = attackUnit;
                        }
                        else
                        {
                            _unitCtrl = targetUnit;
                        }
                        // The map unit is cloned for every soldier of the side unless a guard
                        // template replaces loadObj1 below.
                        loadObj = _unitCtrl.GetUnitGameObject();
                        loadObj1 = loadObj;
                    }
                    else
                    {
                        //debug

                        loadObj = m_DebugCtrl.DebugUnitLeader[i];
                        // Debug runs clone the prepared SetDebug objects, and escorted sides use
                        // the escort object for slots after 0.
                        loadObj1 = m_DebugCtrl.DebugUnitLeader[i];
                        if (m_BattleDatas[i].EscortFlag != 0)
                        {
                            loadObj1 = m_DebugCtrl.DebugUnitEscort[i];
                        }
                    }


                    c = 0;

                    float _direction = -1.0f;
                    int _playerType = 0;

                    if (m_DebugCtrl.debugMode == 0)
                    {
                        _playerType = attackUnit.GetPlayerType();
                    }
                    else
                    {
                        _playerType = m_DebugCtrl.debugPlayerType;
                    }

                    if ((_playerType == (int)GameCommon.GameData.PlayerType.PLAYERTYPE_PLAYER) ||
                        (_playerType == (int)GameCommon.GameData.PlayerType.PLAYERTYPE_NPC_LEFT))
                    {
                        if (i != 0)
                        {
                            c = 1;
                            _direction = 1.0f;
                        }
                    }
                    else
                    {
                        if (i == 0)
                        {
                            c = 1;
                            _direction = 1.0f;
                        }
                    }

                    Vector3[] offset;
                    int[] offset_Index;

                    if (m_DebugCtrl.debugMode == 0)
                    {
                        if (i == 0)
                        {
                            if (c == 0)
                            {
                                // The battle info window is filled once, on the first iteration,
                                // with the left-side unit named first.
                                windowManager.SetBattleInfomation(attackUnit, targetUnit, 0, 0, sceneInfo);
                            }
                            else
                            {
                                windowManager.SetBattleInfomation(targetUnit, attackUnit, 0, 0, sceneInfo);
                            }
                        }

                        m_BattleDatas[c].moveSpeed = _unitCtrl.GetBattleSpeed();
                        // A guarded side gets a temporary SpriteStudio object, built from the
                        // guard's animation name, to clone its escorts from. Example: name 012
                        // gives unit012_012 inside the ps_..._Control path. It is destroyed at the
                        // end of this iteration once the clones exist.
                        if (battleSceneInfo.guardCharactor[c] == -1)
                        {
                        }
                        else
                        {

                            string AnimeName = _unitCtrl.GetGuardCharactorAnimeFileName();
                            string _path = "unit" + AnimeName + "_" + AnimeName;
                            Debug.Log(_path);
                            loadObj1 = Instantiate(m_MainCtrl.sspMasterOBJ);
                            SpriteStudioCTRL sspCTRL = loadObj1.GetComponent<SpriteStudioCTRL>();
                            if (assetBundlesCTRL != null)
                            {
                                sspCTRL.Initialize(
                                    GameCommon.GameData.Path_UnitSSP2 + "ps_" + _path + "_Control",
                                    GameCommon.GameData.SSP_UnitAnime_NameList,
                                    17,
                                    assetBundlesCTRL.GetAssetBundle_SpriteStudio(),
                                    0);
                            }
                            else
                            {
                                sspCTRL.Initialize(
                                    GameCommon.GameData.Path_UnitSSP2 + "ps_" + _path + "_Control",
                                    GameCommon.GameData.SSP_UnitAnime_NameList,
                                    17,
                                    0);
                            }
                            loadObj1.transform.SetParent(this.transform, false);
                            loadObj1.name = sspCTRL.SSP_GetName() + "_Root";
                        }

                        // unitType 0 or 2 marks a leader side. Its unit number, parsed from the
                        // animation name, becomes both its cut-in number and its default voice,
                        // and a talk ID of 0 or more overrides the voice. unitType 2 on the first
                        // iteration turns the cut-in off.
                        if (battleSceneInfo.unitType[c] == 0 || battleSceneInfo.unitType[c] == 2)
                        {
                            m_BattleDatas[c].LeaderFlag = 1;
                            m_BattleDatas[c].UnitNumber = int.Parse(_unitCtrl.GetCharactorAnimeFileName());
                            m_CutInData.CutInNumber[c] = m_BattleDatas[c].UnitNumber;
                            int _talkId = _unitCtrl.GetTalkID();
                            m_BattleDatas[c].VoiceNumber = m_BattleDatas[c].UnitNumber;
                            if (_talkId >= 0)
                            {
                                m_BattleDatas[c].VoiceNumber = _talkId;
                            }

                            if (battleSceneInfo.unitType[c] == 2)
                            {
                                if (i == 0)
                                {
                                    m_CutInData.CutInFlag = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        m_BattleDatas[c].moveSpeed = m_DebugCtrl.debugSpeed[c];
                    }
                    // moveDistance is speed × 1000; for example, speed 2 gives 2000, and the side
                    // starts that far out and walks in. A negative speed gives distance 0 and,
                    // below, no attacks. Short mode also gives distance 0.
                    m_BattleDatas[c].moveDistance = m_BattleDatas[c].moveSpeed * 1000;
                    if (m_BattleDatas[c].moveSpeed < 0)
                    {
                        m_BattleDatas[c].moveDistance = 0;
                    }
                    if (m_MainCtrl.BattleShortMode != 0)
                    {
                        m_BattleDatas[c].moveDistance = 0;
                    }

                    m_BattleDatas[c].MoveFlag = 1;
                    // When both slots are long-range or the units stand more than 1 apart, nobody
                    // walks: MoveFlag is 0 and the fixed distance 500 only offsets start
                    // positions. With one long-range slot, a side whose weapon type is 5 or 6
                    // stays where it is.
                    if (m_MainCtrl.BattleLongDistanceMode == 3 || m_BattleCntrol.UnitDistance > 1)
                    {
                        m_BattleDatas[c].MoveFlag = 0;
                        m_BattleDatas[c].moveDistance = 500;
                    }
                    else if (m_MainCtrl.BattleLongDistanceMode > 0)
                    {
                        if (m_MainCtrl.WeaponType[c] == 5 || m_MainCtrl.WeaponType[c] == 6)
                        {
                            m_BattleDatas[c].MoveFlag = 0;
                            m_BattleDatas[c].moveDistance = 0;
                        }
                    }

                    m_BattleDatas[c].AttackFlag = 1;
                    if (m_BattleDatas[c].moveSpeed < 0)
                    {
                        m_BattleDatas[c].AttackFlag = 0;
                    }
                    // A side out of weapon range never lands hits. Its soldiers still walk and
                    // then idle in phase 1040.
                    if (m_BattleCntrol.battleCntrolSetUpDatas[c].AttackRangeFlag == 0)
                    {
                        m_BattleDatas[c].AttackFlag = 0;
                    }

                    if (m_DebugCtrl.debugMode == 0)
                    {
                        // Counts are capped at 10 because Data holds ten soldiers. Kill counts are
                        // also kept at 0 or above, because they size the death schedule below.
                        m_BattleDatas[c].CharaCount = battleSceneInfo.charactorCount[c];
                        if (m_BattleDatas[c].CharaCount > 10)
                        {
                            m_BattleDatas[c].CharaCount = 10;
                            Debug.Log("m_BattleDatas[" + c + "].CharaCount is " + m_BattleDatas[c].CharaCount);
                        }
                        m_BattleDatas[c].KillCount = battleSceneInfo.killCount[c];
                        if (m_BattleDatas[c].KillCount < 0)
                        {
                            m_BattleDatas[c].KillCount = 0;

                        }
                        if (m_BattleDatas[c].KillCount > 10)
                        {
                            m_BattleDatas[c].KillCount = 10;
                        }
                    }

                    int defaultLayer = LayerMask.NameToLayer("BattleCharacter");

                    if (m_BattleDatas[c].EscortFlag != 0)
                    {
                        offset_Index = leaderOffset_Index;
                        if (m_BattleDatas[c].CharaCount < 2)
                        {
                            offset = leaderOffset_3;
                        }
                        else if (m_BattleDatas[c].CharaCount < 5)
                        {
                            offset = leaderOffset_2;
                        }
                        else if (m_BattleDatas[c].CharaCount < 8)
                        {
                            offset = leaderOffset_1;
                        }
                        else
                        {
                            offset = leaderOffset_0;
                        }
                    }
                    else
                    {
                        offset_Index = Offset_Index;
                        if (m_BattleDatas[c].CharaCount < 4)
                        {
                            offset = Offset_2;
                        }
                        else if (m_BattleDatas[c].CharaCount < 7)
                        {
                            offset = Offset_1;
                        }
                        else
                        {
                            offset = Offset_0;
                        }
                    }

                    // The side's base start point is moveDistance out from the centre at height
                    // -300. Every soldier offset below is added to it.
                    if (c == 0)
                    {
                        m_BattleDatas[c].NowPos = new Vector3(-m_BattleDatas[c].moveDistance, -300, -1);
                    }
                    else
                    {
                        m_BattleDatas[c].NowPos = new Vector3(m_BattleDatas[c].moveDistance, -300, -1);
                    }


                    for (j = 0; j < m_BattleDatas[c].CharaCount; j++)
                    {
                        // Jitter span and minimum gap come from unitSizeSpeed indexed by
                        // m_BattleDatas[i].unitSize. For example, size 2 gives 120 and 96.
                        float _speedSize = unitSizeSpeed[m_BattleDatas[i].unitSize];
                        float _emblemSize = unitSizeSpeed[m_BattleDatas[i].unitSize] * 0.8f;
                        // The float bound selects the float overload of Random.Range, so x ends up
                        // in [0, _speedSize] after the × 5, and y in [-40, 40].
                        float x = UnityEngine.Random.Range(0, _speedSize / 5) * 5;
                        float y = UnityEngine.Random.Range(-8f, 8f) * 5;
                        // Slot 0 clones the leader template and the rest clone the escort
                        // template, which is the same object when the side has no guard.
                        if (j == 0)
                        {
                            m_BattleDatas[c].Data[j].battleOBJ = Instantiate(loadObj);
                        }
                        else
                        {
                            m_BattleDatas[c].Data[j].battleOBJ = Instantiate(loadObj1);
                        }
                        // The map unit's info overlay is hidden on the clone when present; clones
                        // without it are left as they are.
                        Transform _unitInfomationcCTRLObj = m_BattleDatas[c].Data[j].battleOBJ.transform.Find("UnitInfoCTRL(Clone)");
                        if (_unitInfomationcCTRLObj != null)
                        {
                            _unitInfomationcCTRLObj.gameObject.SetActive(false);
                        }
                        m_BattleDatas[c].Data[j].battleOBJ.SetActive(true);
                        m_BattleDatas[c].Data[j].battleOBJ.transform.SetParent(m_MainCtrl.CharaParentOBJ.transform, false);

                        //SetObjLayer
                        SetObjLayer(m_BattleDatas[c].Data[j].battleOBJ.transform, defaultLayer);

                        // The layout offset receives the shared shift (-40, 200) and random
                        // jitter. The leader of an escorted side gets no jitter and keeps its
                        // exact spot. The right side mirrors x.
                        Vector3 _offset = offset[j];
                        _offset.x += leaderUnitOffsetX;
                        _offset.y += leaderUnitOffsetY;
                        if ((j != 0) || (m_BattleDatas[c].EscortFlag == 0))
                        {
                            _offset.x += x;
                            _offset.y += y;
                        }
                        if (c == 1)
                        {
                            _offset.x = -_offset.x;
                        }

                        m_BattleDatas[c].Data[j].OffsetX = _offset.x;


                        // Pushes the soldier away from its checked slot. On the left, if x minus
                        // the checked slot's x is below emblemSize, x grows by the shortfall.
                        // Example: emblemSize 96, x -130, checked slot at -200: the gap of 70 is
                        // short by 26, so x becomes -104.
                        if (offset_Index[j] >= 0)
                        {
                            float _checkOffsetX = m_BattleDatas[c].Data[j].OffsetX - m_BattleDatas[c].Data[offset_Index[j]].OffsetX;
                            if (c == 0)
                            {
                                if (_checkOffsetX < _emblemSize)
                                {
                                    float _tmpX = _offset.x;
                                    _offset.x += (_emblemSize - _checkOffsetX);
                                    Debug.Log(
                                        " d=" + c
                                        + "\n ii=" + j
                                        + "\n offset_Index[ii]=" + offset_Index[j]
                                        + "\n OffsetX=" + m_BattleDatas[c].Data[j].OffsetX
                                        + "\n OffsetX=" + m_BattleDatas[c].Data[offset_Index[j]].OffsetX
                                        + "\n x" + _checkOffsetX + "\n off.x=" + _offset.x
                                        + "\n offx_" + _tmpX
                                        + "\n size=" + _speedSize
                                        + "\n m_BattleDatas[d].NowPos+off=" + m_BattleDatas[c].NowPos + _offset
                                        + "\n offset[ii]" + offset[j]);
                                }
                            }
                            else
                            {
                                // Mirror of the left-side check. Example: emblemSize 96, x 130,
                                // checked slot at 200: the difference -70 gives 70 < 96, so x
                                // moves by -(96 - 70) to 104.
                                if (-_checkOffsetX < _emblemSize)
                                {
                                    float _tmpX = _offset.x;
                                    _offset.x += -(_emblemSize + _checkOffsetX);
                                    Debug.Log(
                                        " d=" + c
                                        + "\n ii=" + j
                                        + "\n offset_Index[ii]=" + offset_Index[j]
                                        + "\n x=" + m_BattleDatas[c].Data[j].StartPos.x
                                        + "\n x=" + m_BattleDatas[c].Data[offset_Index[j]].StartPos.x
                                        + "\n x" + _checkOffsetX
                                        + "\n off.x=" + _offset.x
                                        + "\n offx_" + _tmpX
                                        + "\n size=" + _speedSize
                                        + "\n m_BattleDatas[d].NowPos+off=" + m_BattleDatas[c].NowPos + _offset
                                        + "\n offset[ii]" + offset[j]);
                                }
                            }
                        }
                        m_BattleDatas[c].Data[j].OffsetX = _offset.x;
                        // Start is the side's base point plus the offset. Target x is -200 on the
                        // left or +200 on the right, plus the offset. Example: left side,
                        // moveDistance 2000, offset x -100 gives start -2100 and target -300.
                        m_BattleDatas[c].Data[j].StartPos = m_BattleDatas[c].NowPos + _offset;
                        m_BattleDatas[c].Data[j].TagetPos = new Vector3(-200 + 400 * c, -300, -1) + _offset;
                        // A side that does not walk starts on its target. When the units stand
                        // apart, the start moves 200 toward the centre and becomes the target, so
                        // nobody walks.
                        if (m_BattleDatas[c].moveDistance == 0)
                        {
                            m_BattleDatas[c].Data[j].StartPos = m_BattleDatas[c].Data[j].TagetPos;
                        }
                        else if (m_MainCtrl.BattleLongDistanceMode == 3 || m_BattleCntrol.UnitDistance > 1)
                        {
                            m_BattleDatas[c].Data[j].StartPos.x = m_BattleDatas[c].Data[j].StartPos.x + (200 - 400 * c);
                            m_BattleDatas[c].Data[j].TagetPos = m_BattleDatas[c].Data[j].StartPos;
                        }
                        // Only the horizontal part of the walk is kept; soldiers keep their own y.
                        m_BattleDatas[c].Data[j].MovePos = m_BattleDatas[c].Data[j].TagetPos - m_BattleDatas[c].Data[j].StartPos;
                        m_BattleDatas[c].Data[j].MovePos.y = 0;

                        m_BattleDatas[c].Data[j].battleOBJ.transform.localScale = new Vector3(_direction, 1, 1);
                        m_BattleDatas[c].Data[j].battleSSP = m_BattleDatas[c].Data[j].battleOBJ.GetComponent<SpriteStudioCTRL>();
                        m_BattleDatas[c].Data[j].battleSSP.SSP_SetVisible(true);
                        m_BattleDatas[c].Data[j].battleSSP.SSP_SetSortingLayer("BattleCharacter");
                        m_BattleDatas[c].Data[j].battleSSP.SSP_SetSpriteColor(0);

                        // Each soldier gets its own Animator on its sprite root with its own copy
                        // of the controller, so the death effects L and R play per soldier.
                        m_BattleDatas[c].Data[j].MyEffectAnime = m_BattleDatas[c].Data[j].battleSSP.ssRootOBJ.AddComponent<Animator>();
                        m_BattleDatas[c].Data[j].MyEffectAnime.runtimeAnimatorController = Instantiate(m_BattleDatas[c].AnimeController) as RuntimeAnimatorController;

                        m_BattleDatas[c].Data[j].MoveVEC = Vector3.zero;
                        m_BattleDatas[c].Data[j].OneMoveVEC = Vector3.zero;
                        m_BattleDatas[c].Data[j].CharacterActionPhase = (int)ACTION_TYPE.ACTION_NONE;

                        // The leader walks 120 steps, starts without idling and is given -10 as
                        // its wait. Other soldiers take 100 to 139 steps, idle for 0 to 59 calls
                        // and wait 10 to 19. The idle time is then taken out of the step count.
                        m_BattleDatas[c].Data[j].moveFrame = 120;
                        m_BattleDatas[c].Data[j].MoveWaitCount = UnityEngine.Random.Range(10, 20);
                        m_BattleDatas[c].Data[j].IdleFrame = UnityEngine.Random.Range(0, 60);
                        if (j == 0)
                        {
                            m_BattleDatas[c].Data[j].MoveWaitCount = -10;
                            m_BattleDatas[c].Data[j].IdleFrame = 0;
                            m_BattleDatas[c].Data[j].WeaponType = m_MainCtrl.WeaponType[c];
                        }
                        else
                        {
                            m_BattleDatas[c].Data[j].moveFrame = 100 + UnityEngine.Random.Range(0, 40);
                            m_BattleDatas[c].Data[j].WeaponType = m_MainCtrl.WeaponType[c];
                        }
                        m_BattleDatas[c].Data[j].moveFrame -= m_BattleDatas[c].Data[j].IdleFrame;

                        if ((m_BattleDatas[c].moveDistance == 0) ||
                            (m_MainCtrl.BattleLongDistanceMode == 3) ||
                            (m_BattleCntrol.UnitDistance > 1))
                        {
                            m_BattleDatas[c].Data[j].moveFrame = 0;
                            m_BattleDatas[c].Data[j].OneMovePos = Vector3.zero;
                            m_BattleDatas[c].Data[j].NowPos = m_BattleDatas[c].Data[j].StartPos;
                        }
                        else
                        {
                            // The per-step move is MovePos / moveFrame. The wait is added to the
                            // step count and the soldier starts that many steps behind its start,
                            // so it still ends exactly on its target. Example: leader, MovePos x
                            // 1800: step 15, moveFrame 110, starting 150 ahead of the start, and
                            // after 110 steps at start + 1800.
                            m_BattleDatas[c].Data[j].OneMovePos = m_BattleDatas[c].Data[j].MovePos / m_BattleDatas[c].Data[j].moveFrame;
                            m_BattleDatas[c].Data[j].moveFrame += m_BattleDatas[c].Data[j].MoveWaitCount;
                            m_BattleDatas[c].Data[j].NowPos = m_BattleDatas[c].Data[j].StartPos - m_BattleDatas[c].Data[j].OneMovePos * m_BattleDatas[c].Data[j].MoveWaitCount;
                        }

                        m_BattleDatas[c].Data[j].battleOBJ.transform.localPosition = m_BattleDatas[c].Data[j].NowPos;

                        // DeathCount is the number of active RUN calls before the soldier leaves
                        // the fight. The death schedule below shortens it for soldiers the
                        // opponent kills.
                        m_BattleDatas[c].Data[j].AttackCount = 4;
                        m_BattleDatas[c].Data[j].DeathCount = 240;
                        m_BattleDatas[c].Data[j].DamageIntervalCount = 0;

                        // Static soldiers stay on their idle animation and last 360 calls, or 120
                        // in short mode. Walking soldiers start on the move animation only if they
                        // have no idle delay.
                        if ((m_BattleDatas[c].moveDistance == 0) ||
                            (m_MainCtrl.BattleLongDistanceMode == 3) ||
                            (m_BattleCntrol.UnitDistance > 1))
                        {
                            m_BattleDatas[c].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_IDLE2, 1);
                            m_BattleDatas[c].Data[j].DeathCount = 360;

                            if (m_MainCtrl.BattleShortMode != 0)
                            {
                                m_BattleDatas[c].Data[j].DeathCount = 120;
                            }
                        }
                        else if (m_BattleDatas[c].Data[j].IdleFrame == 0)
                        {
                            m_BattleDatas[c].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_MOVE, 1);
                        }
                        else
                        {
                            m_BattleDatas[c].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_IDLE2, 1);
                        }
                        m_BattleDatas[c].Data[j].ShadowOBJ = Instantiate(LoadShadowOBJ);
                        m_BattleDatas[c].Data[j].ShadowOBJ.transform.SetParent(m_BattleDatas[c].Data[j].battleOBJ.transform, false);
                        // The body bone is searched under several name prefixes and the first one
                        // found is used. If none exists, RUN leaves the shadow where it is.
                        m_BattleDatas[c].Data[j].CharaBodyTrans = m_BattleDatas[c].Data[j].battleSSP.nativeObj.transform.Find("rootcha/u_karada_0");
                        if (m_BattleDatas[c].Data[j].CharaBodyTrans == null)
                        {
                            m_BattleDatas[c].Data[j].CharaBodyTrans = m_BattleDatas[c].Data[j].battleSSP.nativeObj.transform.Find("rootcha/d_karada_0");
                        }
                        if (m_BattleDatas[c].Data[j].CharaBodyTrans == null)
                        {
                            m_BattleDatas[c].Data[j].CharaBodyTrans = m_BattleDatas[c].Data[j].battleSSP.nativeObj.transform.Find("rootcha/s_karada_0");
                        }
                        if (m_BattleDatas[c].Data[j].CharaBodyTrans == null)
                        {
                            m_BattleDatas[c].Data[j].CharaBodyTrans = m_BattleDatas[c].Data[j].battleSSP.nativeObj.transform.Find("rootcha/h_karada_0");
                        }
                        if (m_BattleDatas[c].Data[j].CharaBodyTrans == null)
                        {
                            m_BattleDatas[c].Data[j].CharaBodyTrans = m_BattleDatas[c].Data[j].battleSSP.nativeObj.transform.Find("rootcha/karada");
                        }
                        m_BattleDatas[c].Data[j].ShadowOBJ.SetActive(true);

                        // Dust is shown only for soldiers who will walk.
                        m_BattleDatas[c].Data[j].MoveEffectOBJ = Instantiate(LoadMoveEffectOBJ[m_BattleDatas[c].MoveEffectIndex]);
                        m_BattleDatas[c].Data[j].MoveEffectOBJ.transform.SetParent(m_BattleDatas[c].Data[j].battleOBJ.transform, false);
                        if ((m_BattleDatas[c].moveDistance == 0) ||
                            (m_MainCtrl.BattleLongDistanceMode == 3) ||
                            (m_BattleCntrol.UnitDistance > 1))
                        {
                            m_BattleDatas[c].Data[j].MoveEffectOBJ.SetActive(false);
                        }
                        else
                        {
                            m_BattleDatas[c].Data[j].MoveEffectOBJ.SetActive(true);
                        }
                    }

                    // The side camera scrolls for 120 calls with the leader's per-step move.
                    // MoveFlag 0 keeps it still.
                    m_BattleDatas[c].moveFrame = 120;

                    m_BattleDatas[c].OneMovePos = m_BattleDatas[c].Data[0].OneMovePos;
                    if (m_BattleDatas[c].MoveFlag == 0)
                    {
                        m_BattleDatas[c].OneMovePos = Vector3.zero;
                    }

                    // Phase 1000 makes the side camera and backgrounds scroll; the scroll moves
                    // the phase to 1010 when its 120 calls are used up.
                    m_BattleDatas[c].BattleBGMovePhase = 1000;

                    m_CutInData.CutInCount[0] = 16;
                    // The cut-in fires when this counter reaches 0 in RUN, that is on the 30th RUN
                    // call.
                    m_CutInData.CutInCount[0] = 30;


                    //debug
                    if (m_DebugCtrl.debugMode == 0)
                    {
                        // The guard template built for this side has served its purpose now that
                        // all clones exist.
                        if (m_BattleDatas[c].EscortFlag != 0)
                        {
                            Destroy(loadObj1);
                        }
                    }
                }

                // Leader effects are built per side for the slots below debugRadicalFlag, which is
                // 1 here, so only soldier 0 carries them.
                for (i = 0; i < 2; i++)
                {
                    int defaultLayer = LayerMask.NameToLayer("BattleCharacter");
                    for (j = 0; j < m_DebugCtrl.debugRadicalFlag; j++)
                    {
                        GameObject loadBattleEffect = null;
                        // Effect A is looked up first in the SpriteStudio asset bundle and then in
                        // Resources. If neither has it, the slot is left null, and RUN checks for
                        // null before every use.
                        if (assetBundlesCTRL != null)
                        {
                            loadBattleEffect = assetBundlesCTRL.GetAssetBundle_SpriteStudio().
                                LoadAsset<GameObject>("ps_"
                                + m_BattleAllData.unitAnimeData[i].effectAFileName + "_Control");
                        }
                        if (loadBattleEffect == null)
                        {
                            loadBattleEffect = (GameObject)Resources.
                                Load("Unit/SS6Anime/ps_"
                                + m_BattleAllData.unitAnimeData[i].effectAFileName + "_Control");
                        }
                        if (loadBattleEffect != null)
                        {
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0] = Instantiate(m_MainCtrl.sspMasterOBJ);
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[0] = m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0].GetComponent<SpriteStudioCTRL>();
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[0].Initialize(loadBattleEffect);
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[0].SSP_SetSortingLayer("BattleEffectFront");
                            // Effect A sorts in front and effect B behind. Both hang under the
                            // soldier, start hidden, and are shown when the special is used.
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0].transform.SetParent(m_BattleDatas[i].Data[j].battleOBJ.transform, false);
                            //SetObjLayer
                            SetObjLayer(m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0].transform, defaultLayer);
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0].SetActive(false);
                        }
                        else
                        {
                            Debug.Log("load err no prefab Unit/SS6Anime/ps_"
                                + m_BattleAllData.unitAnimeData[i].effectAFileName + "_Control");
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0] = null;
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[0] = null;
                        }
                        loadBattleEffect = null;
                        if (assetBundlesCTRL != null)
                        {
                            loadBattleEffect = assetBundlesCTRL.GetAssetBundle_SpriteStudio().
                                LoadAsset<GameObject>("ps_"
                                + m_BattleAllData.unitAnimeData[i].effectBFileName + "_Control");
                        }
                        if (loadBattleEffect == null)
                        {
                            loadBattleEffect = (GameObject)Resources.
                                Load("Unit/SS6Anime/ps_"
                                + m_BattleAllData.unitAnimeData[i].effectBFileName + "_Control");
                        }
                        if (loadBattleEffect != null)
                        {
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1] = Instantiate(m_MainCtrl.sspMasterOBJ);
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[1] = m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1].GetComponent<SpriteStudioCTRL>();
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[1].Initialize(loadBattleEffect);
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[1].SSP_SetSortingLayer("BattleEffectBack");
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1].transform.SetParent(m_BattleDatas[i].Data[j].battleOBJ.transform, false);
                            //SetObjLayer
                            SetObjLayer(m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1].transform, defaultLayer);
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1].SetActive(false);
                        }
                        else
                        {
                            Debug.Log("load err no prefab Unit/SS6Anime/ps_"
                                + m_BattleAllData.unitAnimeData[i].effectBFileName + "_Control");
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1] = null;
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[1] = null;
                        }
                        // ActionWaitMax reloads ActionWaitCount after each special, which stops
                        // the leader from starting another too soon.
                        m_BattleDatas[i].LeaderSS6MapEffect[j].ActionWaitMax = m_BattleAllData.unitAnimeData[i].AttackFrame[2];
                        m_BattleDatas[i].LeaderSS6MapEffect[j].ActionWaitCount = 0;
                        m_BattleDatas[i].LeaderSS6MapEffect[j].RunFlag = 0;
                        m_BattleDatas[i].LeaderSS6MapEffect[j].ExPaintOfFlag = 0;
                    }
                    // One special per battle, none in short mode.
                    m_BattleDatas[i].LeaderAttackCount = 1;
                    if (m_MainCtrl.BattleShortMode != 0)
                    {
                        m_BattleDatas[i].LeaderAttackCount = 0;
                    }
                    m_BattleDatas[i].LeaderAttackFlag = 0;
                    m_BattleDatas[i].LeaderAttackDelay = 0;
                    // The leader's special becomes available 360 - AttackFrame[2] RUN calls in;
                    // for example, AttackFrame[2] of 60 gives 300. With no character ID the delay
                    // stays 0, so LeaderAttackFlag is never set.
                    if (m_BattleAllData.CharacterID[i] > 0)
                    {
                        m_BattleDatas[i].LeaderAttackDelay =
                            360 - m_BattleAllData.unitAnimeData[i].AttackFrame[2];
                    }
                    m_BattleDatas[i].LeaderAttackDamage = 0;
                    m_BattleDatas[i].TargetIndex = 0;
                }

                for (i = 0; i < 2; i++)
                {
                    // ヒットエフェクトの仮対応
                    m_BattleEffectManagerCtrl.LoadAndInstantiate(this, 0, i,
                        "BattleEffect/Integration/" + m_BattleAllData.unitAnimeData[i].hitEffectFileName[0],
                        1, 60, new Vector3(1, 1, 1 - 2 * i), new Vector3(0, 100, 0));
                    // Three hit effects per side go into slots 0 to 2. ObjActive later uses slot 0
                    // for attack hits and slot 2 for deaths. The only per-side difference is the z
                    // of the first vector: 1 for side 0 and -1 for side 1.
                    m_BattleEffectManagerCtrl.LoadAndInstantiate(this, 1, i,
                        "BattleEffect/Integration/" + m_BattleAllData.unitAnimeData[i].hitEffectFileName[1],
                        1, 60, new Vector3(1, 1, 1 - 2 * i), new Vector3(0, 100, 0));
                    m_BattleEffectManagerCtrl.LoadAndInstantiate(this, 2, i,
                        "BattleEffect/Integration/" + m_BattleAllData.unitAnimeData[i].hitEffectFileName[2],
                        1, 60, new Vector3(1, 1, 1 - 2 * i), new Vector3(0, 100, 0));
                }

                // Side i loses as many soldiers as the other side's KillCount, counted from the
                // back of its list. Each gets DeathType 1 and a staggered DeathCount. Walking
                // sides use 60 + (180 / (K + 1)) × n for slots above 0; example K = 3: slot 9 at
                // 105, slot 8 at 150, slot 7 at 195. Static sides use 180 + the same step, or 60 +
                // (60 / (K + 1)) × n including the leader in short mode.
                for (i = 0; i < 2; i++)
                {
                    c = (i + 1) % 2;

                    int dieOneIndex = m_BattleDatas[c].KillCount;
                    int dieTimeDiv = 180 / (m_BattleDatas[c].KillCount + 1);
                    int dieTimeOneDiv = 60 / (m_BattleDatas[c].KillCount + 1);
                    for (j = m_BattleDatas[i].CharaCount - 1; j >= 0; j--)
                    {
                        m_BattleDatas[i].Data[j].DeathType = 0;

                        if (dieOneIndex > 0)
                        {
                            dieOneIndex--;

                            m_BattleDatas[i].Data[j].DeathType = 1;
                            if (m_BattleDatas[i].moveDistance == 0)
                            {
                                if (m_MainCtrl.BattleShortMode != 0)
                                {
                                    m_BattleDatas[i].Data[j].DeathCount =
                                        60 + (dieTimeOneDiv * (m_BattleDatas[c].KillCount - dieOneIndex));
                                }
                                else if (j > 0)
                                {
                                    m_BattleDatas[i].Data[j].DeathCount =
                                        180 + (dieTimeDiv * (m_BattleDatas[c].KillCount - dieOneIndex));
                                }
                            }
                            else
                            {

                                if (j > 0)
                                {
                                    m_BattleDatas[i].Data[j].DeathCount =
                                        60 + (dieTimeDiv * (m_BattleDatas[c].KillCount - dieOneIndex));
                                }
                            }
                        }
                    }
                }




                // i chooses whose cut-in is shown, by attackOrder. c is the attacker's player type
                // and picks the background. Debug runs take both from DebugCutInType.
                i = 0;
                c = 0;
                if (m_DebugCtrl.debugMode == 0)
                {
                    if (sceneInfo.attackOrder == 0)
                    {
                        i = 0;
                    }
                    else
                    {
                        i = 1;
                    }
                    c = attackUnit.GetPlayerType();
                }
                else
                {
                    i = (m_DebugCtrl.DebugCutInType / 2) % 2;//二番目のカットインを使うか
                    c = (m_DebugCtrl.DebugCutInType % 4);//どキャラカットインを使うか
                }

                if (m_CutInData.CutInNumber[i] != 0)
                {
                    // Classic mode 0 or 2 uses the first folder and any other value the second.
                    // The number is padded to three digits: cut-in 7 in the first folder loads
                    // cutin/cutin007.
                    string strFolder = CutInFolder[0];
                    if (StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2)
                    {
                        strFolder = CutInFolder[0];
                    }
                    else
                    {
                        strFolder = CutInFolder[1];
                    }
                    strFolder += m_CutInData.CutInNumber[i].ToString("D3");
                    loadObj = Resources.Load<GameObject>(strFolder);
                    m_CutInData.CutInOBJ[0] = null;
                    m_CutInData.CutInBGOBJ[0] = null;
                    if (loadObj != null)
                    {
                        m_CutInData.CutInOBJ[0] = Instantiate(loadObj);
                    }
                    else
                    {
                        Debug.Log("<color=red>err cutin number = " + m_CutInData.CutInNumber[i] + "</color>");
                    }

                    // The background is loaded only when the cut-in itself loaded. Both start
                    // hidden under the cut-in parent until RUN shows them.
                    if (m_CutInData.CutInOBJ[0] != null)
                    {
                        m_CutInData.CutInOBJ[0].transform.SetParent(m_MainCtrl.CutInParentOBJ.transform);
                        m_CutInData.CutInOBJ[0].SetActive(false);

                        strFolder = CutInBgName[c];
                        loadObj = Resources.Load<GameObject>(strFolder);
                        if (loadObj != null)
                        {
                            m_CutInData.CutInBGOBJ[0] = Instantiate(loadObj);
                        }
                        if (m_CutInData.CutInBGOBJ[0] != null)
                        {
                            m_CutInData.CutInBGOBJ[0].transform.SetParent(m_MainCtrl.CutInParentOBJ.transform);
                            m_CutInData.CutInBGOBJ[0].SetActive(false);
                        }
                    }
                }

                // One step of the side scrolling runs now, so that cameras and backgrounds start
                // in place before the first RUN call. It uses up one of the side's 120 scroll
                // calls.
                for (i = 0; i < 2; i++)
                {
                    switch (m_BattleDatas[i].BattleBGMovePhase)
                    {
                        case (int)SCENEMODE_NAME.SCENEMODE_NONE:
                            break;
                        case 1000:
                            m_BattleDatas[i].NowPos = m_BattleDatas[i].NowPos + m_BattleDatas[i].OneMovePos;
                            float posX = m_BattleDatas[i].NowPos.x;
                            // Each side camera is clamped so that it never passes ±480. Example: a
                            // left side starting at -2000 with step 15 moves to -1985, and it
                            // stops moving once it reaches -480.
                            if ((i == 0) && (posX > -480)) { posX = -480; }
                            if ((i == 1) && (posX < 480)) { posX = 480; }
                            m_CameraData.OBJ[i + 1].transform.localPosition = new Vector3(posX, 0);

                            // The background offset is 0 when a camera sits at its clamp: -480 +
                            // 480 = 0 on the left and 480 + 480 - 960 = 0 on the right.
                            float _x = posX + 480 - (960 * i);
                            m_BattleBgData.Back[i].OBJ.transform.localPosition = new Vector3(_x, 0, 0);
                            for (j = 0; j < m_BattleBgData.Back[i].Child.Count; j++)
                            {
                                float _z = m_BattleBgData.Back[i].ChildPos[j].z;
                                if (_z > 0)
                                {
                                    _x = (posX + 480 - (960 * i)) / _z;
                                }
                                else
                                {
                                    _x = (posX + 480 - (960 * i)) * -_z;
                                }
                                // Children scroll at their own rate: a positive z divides the
                                // offset, zero or negative z multiplies it by -z. The result wraps
                                // every 1920 units, and C# % keeps the dividend's sign. Example,
                                // left side: offset -1520 with z 2 gives -760, then 760 - 1920 =
                                // -1160.
                                m_BattleBgData.Back[i].ChildPos[j].x = -(_x % 1920) - 1920 + 3840 * i;
                                m_BattleBgData.Back[i].Child[j].transform.localPosition = m_BattleBgData.Back[i].ChildPos[j];
                            }
                            m_BattleBgData.Front[i].OBJ.transform.localPosition = new Vector3(_x, 0, -1);
                            for (j = 0; j < m_BattleBgData.Front[i].Child.Count; j++)
                            {
                                float _z = m_BattleBgData.Front[i].ChildPos[j].z;
                                if (_z > 0)
                                {
                                    _x = (posX + 480 - (960 * i)) / _z;
                                }
                                else
                                {
                                    _x = (posX + 480 - (960 * i)) * -_z;
                                }
                                m_BattleBgData.Front[i].ChildPos[j].x = -(_x % 1920) - 1920 + 3840 * i;
                                m_BattleBgData.Front[i].Child[j].transform.localPosition = m_BattleBgData.Front[i].ChildPos[j];
                            }

                            if (--m_BattleDatas[i].moveFrame > 0)
                            {
                                break;
                            }

                            m_BattleDatas[i].BattleBGMovePhase = 1010;
                            break;
                    }
                }

                if (m_DebugCtrl.debugMode == 0)//戦闘ダメージ暇つぶし仕様
                {
                    for (i = 0; i < 2; i++)
                    {
                        // Side i takes the other index's totalDamage, stored as a negative number.
                        // It is then capped at the matching unit's HP so no side loses more than
                        // it has. Example: totalDamage 250 against HP 180 gives -180.
                        m_BattleDatas[i].TotalDamage = (-sceneInfo.totalDamage[(i + 1) % 2]);
                    }

                    if (windowManager != null)
                    {
                        if (sceneInfo.attackOrder == 0)
                        {
                            i = targetUnit.GetHP();
                            if (-m_BattleDatas[1].TotalDamage > i)
                            {
                                m_BattleDatas[1].TotalDamage = -i;
                            }
                            i = attackUnit.GetHP();
                            if (-m_BattleDatas[0].TotalDamage > i)
                            {
                                m_BattleDatas[0].TotalDamage = -i;
                            }
                        }
                        else
                        {
                            i = attackUnit.GetHP();
                            if (-m_BattleDatas[1].TotalDamage > i)
                            {
                                m_BattleDatas[1].TotalDamage = -i;
                            }
                            i = targetUnit.GetHP();
                            if (-m_BattleDatas[0].TotalDamage > i)
                            {
                                m_BattleDatas[0].TotalDamage = -i;
                            }
                        }

                        m_BattleDatas[0].Damage = 0;
                        m_BattleDatas[1].Damage = 0;
                    }

                    // HP of my unit soldiers
                    for (i = 0; i < 2; i++)
                    {
                        // Splits the side's HP across its soldiers. Without a guard, each soldier
                        // gets hpMax / 10 until the HP runs out. Example: hpMax 1000, hp 430, ten
                        // soldiers give 100, 100, 100, 100, 30, then 0s. A single soldier gets
                        // everything.
                        int hp = 100;
                        int hpMax = 100;

                        hp = battleSceneInfo.HP[i];
                        hpMax = battleSceneInfo.HP_MAX[i];

                        if (battleSceneInfo.guardCharactor[i] == -1)
                        {
                            if (m_BattleDatas[i].CharaCount == 1)
                            {
                                m_BattleDatas[i].Data[0].Hp = hp;
                            }
                            else
                            {
                                int hpDiv = hpMax / 10;
                                for (j = 0; j < m_BattleDatas[i].CharaCount; j++)
                                {
                                    if (hp >= hpDiv)
                                    {
                                        hp -= hpDiv;
                                        m_BattleDatas[i].Data[j].Hp = hpDiv;
                                    }
                                    else
                                    {
                                        m_BattleDatas[i].Data[j].Hp = hp;
                                        hp = 0;
                                    }
                                }
                            }
                        }
                        else if ((hpMax / 2) > hp)
                        {
                            for (j = 1; j < m_BattleDatas[i].CharaCount; j++)
                            {
                                m_BattleDatas[i].Data[j].Hp = 0;
                            }
                            m_BattleDatas[i].Data[0].Hp = hp;
                        }
                        else
                        {
                            // Otherwise the leader keeps half the maximum, and escorts share what
                            // is above half in chunks of (hpMax / 2) / 9. The leader also keeps
                            // whatever the escorts could not absorb. Example: hpMax 900, hp 700
                            // gives chunks of 50; slots 1 to 5 get 50 each and the leader 450.
                            int hpDiv = hpMax / 2;
                            int hpDiv1 = hpDiv / 9;

                            int _hp = hp - hpDiv;
                            for (j = 1; j < m_BattleDatas[i].CharaCount; j++)
                            {
                                if (_hp >= hpDiv1)
                                {
                                    m_BattleDatas[i].Data[j].Hp = hpDiv1;
                                    hp -= hpDiv1;
                                    _hp -= hpDiv1;
                                }
                                else
                                {
                                    m_BattleDatas[i].Data[j].Hp = _hp;
                                    hp -= _hp;
                                    _hp = 0;
                                }
                            }
                            m_BattleDatas[i].Data[0].Hp = hp;
                        }
                        //Set Damage
                        int hMax = -m_BattleDatas[i].TotalDamage;
                        // Damage is spread from the last soldier backward, each taking up to its
                        // own HP. Example: 150 damage over 100, 100, 100, 100, 30 gives slot 4 30,
                        // slot 3 100 and slot 2 20. tmpDamage is the copy that RUN consumes.
                        for (j = m_BattleDatas[i].CharaCount - 1; j >= 0; j--)
                        {
                            m_BattleDatas[i].Data[j].nowDamage = 0;
                            m_BattleDatas[i].Data[j].tmpDamage = 0;
                            if (hMax > 0)
                            {
                                if (hMax >= m_BattleDatas[i].Data[j].Hp)
                                {
                                    m_BattleDatas[i].Data[j].nowDamage = m_BattleDatas[i].Data[j].Hp;
                                    hMax -= m_BattleDatas[i].Data[j].Hp;
                                }
                                else
                                {
                                    m_BattleDatas[i].Data[j].nowDamage = hMax;
                                    hMax = 0;
                                }
                            }
                            m_BattleDatas[i].Data[j].tmpDamage = m_BattleDatas[i].Data[j].nowDamage;
                        }
                    }
                }

                // Switches from the map view to the three battle cameras: left, right and battle
                // main. The map UI camera is turned off until END.
                m_CameraData.Camera[0].enabled = false;
                m_CameraData.Camera[1].enabled = true;
                m_CameraData.Camera[2].enabled = true;
                m_CameraData.Camera[3].enabled = true;
                m_CameraData.Camera[4].enabled = false;

                // The transition is centred and the main camera is put back to its pre-zoom
                // position while it is disabled.
                m_BattleTransition[m_BattleTransitionIndex].Obj.transform.localPosition = Vector3.zero;
                m_CameraData.OBJ[0].transform.localPosition = m_BattleBeforeAfter.Original;

                m_CameraData.QuakeFlag = 0;
                m_CameraData.QuakeTime = 0;

                // The split screen stays on until both side cameras reach their clamps, or until
                // RUN finds nobody walking.
                m_CameraData.DoubleFlag = 1;


                soundCTRL.Audio_PlaySE(29);

                // The sound follows the transition chosen by attackOrder in
                // BEFORE_NOMAL_BATTLE_SET.
                switch (m_BattleTransitionIndex)
                {
                    default:
                        soundCTRL.Audio_PlaySE(60);
                        break;
                    case 2:
                        soundCTRL.Audio_PlaySE(62);
                        break;
                }

                // Loads the special-effect object for any side whose attack petrifies, so that
                // CkReaderSpecialEffect can show it during a special.
                m_BttleSpecialEffect.Load(m_BattleCntrol);

                // Sets the first draw order before any soldier moves.
                CallSortingOrder();

                m_MainCtrl.battleSceneCount = 1;

                scenemode = (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_RUN;
                break;
            // One frame of the skirmish: effects and sprites update, timers count down, each
            // soldier's phase advances, and the cameras scroll and shake. The state ends once
            // every soldier has reached phase 1190 or A or B is pressed.
            case (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_RUN:
                if (m_DebugCtrl.debugMode == 0)
                {
                    m_BattleTransition[m_BattleTransitionIndex].Anime.Play("Battle_Out");
                }

                m_BattleEffectManagerCtrl.MyUpdata();

                if (battleInfomationCTRL != null)
                {
                    battleInfomationCTRL.CallMeterAnime();
                }

                if (m_DebugCtrl.debugMode == 0)
                {
                    if (windowManager != null)
                    {
                        windowManager.CallBattleInfomationMeterAnime();
                    }
                }

                //ThrowWeapon
                m_ThrowWeaponCtrl.MyUpdata();
                m_DelayDamage.MyUpData(attackUnit, targetUnit, sceneInfo, windowManager, m_BattleDatas);

                for (i = 0; i < 2; i++)
                {
                    for (j = 0; j < m_BattleDatas[i].CharaCount; j++)
                    {
                        // Sprites are advanced by an explicit call each frame before the shadow is
                        // placed under the body bone.
                        m_BattleDatas[i].Data[j].battleSSP.SSP_myLateUpdate();

                        if (m_BattleDatas[i].Data[j].CharaBodyTrans != null)
                        {
                            //CharaBodyTrans
                            float _x = m_BattleDatas[i].Data[j].battleOBJ.transform.position.x - m_BattleDatas[i].Data[j].CharaBodyTrans.position.x;
                            if (i == 0)
                            {
                                m_BattleDatas[i].Data[j].ShadowOBJ.transform.localPosition = new Vector3(_x, 0, 0);
                            }
                            else
                            {
                                m_BattleDatas[i].Data[j].ShadowOBJ.transform.localPosition = new Vector3(-_x, 0, 0);
                            }
                        }
                    }
                    for (j = 0; j < m_DebugCtrl.debugRadicalFlag; j++)
                    {
                        // The wait between specials runs down even while the leader is busy.
                        if (m_BattleDatas[i].LeaderSS6MapEffect[j].ActionWaitCount > 0)
                        {
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ActionWaitCount--;
                        }

                        if (m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[0] != null)
                        {
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[0].SSP_myLateUpdate();
                        }
                        if (m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[1] != null)
                        {
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ss6SSP[1].SSP_myLateUpdate();
                        }
                    }
                }



                //cut in
                if (m_CutInData.CutInFlag != 0 && m_CutInData.CutInCount[0] > 0)
                {
                    m_CutInData.CutInCount[0]--;
                    if (m_CutInData.CutInCount[0] == 0)
                    {
                        i = 0;
                        if (m_DebugCtrl.debugMode == 0)
                        {
                            if (sceneInfo.attackOrder != 0)
                            {
                                i = 1;
                            }
                        }
                        else
                        {
                            i = (m_DebugCtrl.DebugCutInType / 2) % 2;//二番目のカットインを使うか
                        }

                        if (m_CutInData.CutInNumber[i] != 0)
                        {
                            if (m_CutInData.CutInOBJ[0] != null)
                            {
                                m_CutInData.CutInOBJ[0].SetActive(true);
                                m_CutInData.CutInBGOBJ[0].SetActive(true);
                            }
                            c = UnityEngine.Random.Range(0, 3);
                            soundCTRL.Audio_PlaySystemVoice(m_BattleDatas[i].VoiceNumber, 89 + c, 1 + i);//cut in talk

                            if (i == 0)
                            {
                                soundCTRL.Audio_PlaySE(27);//cut in
                            }
                            else
                            {
                                soundCTRL.Audio_PlaySE(28);//cut in
                            }
                        }
                    }
                }


                for (i = 0; i < 2; i++)
                {
                    c = (i + 1) % 2;
                    for (j = 0; j < m_DebugCtrl.debugRadicalFlag; j++)
                    {
                        // RunFlag counts calls until the leader effects appear. The special sets
                        // it to 1, so effects hidden on that call reappear on the next one and
                        // restart from the top.
                        if (m_BattleDatas[i].LeaderSS6MapEffect[j].RunFlag > 0)
                        {
                            m_BattleDatas[i].LeaderSS6MapEffect[j].RunFlag--;
                            if (m_BattleDatas[i].LeaderSS6MapEffect[j].RunFlag == 0)
                            {
                                if (m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0] != null)
                                {
                                    m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0].SetActive(true);
                                }
                                if (m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1] != null)
                                {
                                    m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1].SetActive(true);
                                }
                            }
                        }
                        // ExPaintOfFlag hides the effects again after its count runs out. Only the
                        // character and class pairs checked at the special set it.
                        if (m_BattleDatas[i].LeaderSS6MapEffect[j].ExPaintOfFlag > 0)
                        {
                            m_BattleDatas[i].LeaderSS6MapEffect[j].ExPaintOfFlag--;
                            if (m_BattleDatas[i].LeaderSS6MapEffect[j].ExPaintOfFlag == 0)
                            {
                                if (m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0] != null)
                                {
                                    m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0].SetActive(false);
                                }
                                if (m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1] != null)
                                {
                                    m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1].SetActive(false);
                                }
                            }
                        }
                    }
                    // Same scrolling as in SET, but the camera target is stored in Position and
                    // applied together with the shake offset at the end of this state.
                    switch (m_BattleDatas[i].BattleBGMovePhase)
                    {
                        case (int)SCENEMODE_NAME.SCENEMODE_NONE:
                            break;
                        case 1000:
                            m_BattleDatas[i].NowPos = m_BattleDatas[i].NowPos + m_BattleDatas[i].OneMovePos;
                            float posX = m_BattleDatas[i].NowPos.x;
                            if ((i == 0) && (posX > -480)) { posX = -480; }
                            if ((i == 1) && (posX < 480)) { posX = 480; }
                            m_CameraData.Position[i + 1] = new Vector3(posX, 0, 0);

                            float _x = posX + 480 - (960 * i);
                            m_BattleBgData.Back[i].OBJ.transform.localPosition = new Vector3(_x, 0, -1);
                            for (j = 0; j < m_BattleBgData.Back[i].Child.Count; j++)
                            {
                                float _z = m_BattleBgData.Back[i].ChildPos[j].z;
                                if (_z > 0)
                                {
                                    _x = (posX + 480 - (960 * i)) / _z;
                                }
                                else
                                {
                                    _x = (posX + 480 - (960 * i)) * -_z;
                                }
                                m_BattleBgData.Back[i].ChildPos[j].x = -(_x % 1920) - 1920 + 3840 * i;
                                m_BattleBgData.Back[i].Child[j].transform.localPosition = m_BattleBgData.Back[i].ChildPos[j];
                            }

                            _x = posX + 480 - (960 * i);
                            m_BattleBgData.Front[i].OBJ.transform.localPosition = new Vector3(_x, 0, -1);
                            for (j = 0; j < m_BattleBgData.Front[i].Child.Count; j++)
                            {
                                float _z = m_BattleBgData.Front[i].ChildPos[j].z;
                                if (_z > 0)
                                {
                                    _x = (posX + 480 - (960 * i)) / _z;
                                }
                                else
                                {
                                    _x = (posX + 480 - (960 * i)) * -_z;
                                }
                                m_BattleBgData.Front[i].ChildPos[j].x = -(_x % 1920) - 1920 + 3840 * i;
                                m_BattleBgData.Front[i].Child[j].transform.localPosition = m_BattleBgData.Front[i].ChildPos[j];
                            }

                            if (--m_BattleDatas[i].moveFrame > 0)
                            {
                                break;
                            }

                            m_BattleDatas[i].BattleBGMovePhase = 1010;
                            break;
                    }
                    // HitFrame[2] calls after the special, every opposing soldier in phase 1020 or
                    // later who still has time left is hit at once, and a slot-0 effect plays on
                    // each.
                    if (m_BattleDatas[i].LeaderAttackDamage > 0)
                    {
                        m_BattleDatas[i].LeaderAttackDamage--;
                        if (m_BattleDatas[i].LeaderAttackDamage == 0)
                        {
                            for (int zz = 0; zz < m_BattleDatas[c].CharaCount; zz++)
                            {
                                if (m_BattleDatas[c].Data[zz].CharacterActionPhase >= 1020 &&
                                    m_BattleDatas[c].Data[zz].DeathCount > 0)
                                {
                                    // Only damage above 1 is queued, one point per hit. A
                                    // soldier's last point is kept for its death, when the
                                    // remainder is flushed.
                                    if (m_DebugCtrl.debugMode == 0 && m_BattleDatas[c].Data[zz].tmpDamage > 1)
                                    {
                                        m_DelayDamage.SetDelayDamage(c, zz, 1, 1);
                                        m_BattleDatas[c].Data[zz].tmpDamage--;
                                    }
                                    m_BattleEffectManagerCtrl.ObjActive(0, i, m_BattleDatas[c].Data[zz].NowPos);
                                }
                            }
                        }
                    }
                    // When the delay runs out the leader may use its special, and phase 1050 then
                    // cuts its idle wait short.
                    if (m_BattleDatas[i].LeaderAttackDelay > 0)
                    {
                        m_BattleDatas[i].LeaderAttackDelay--;
                        if (m_BattleDatas[i].LeaderAttackDelay == 0)
                        {
                            m_BattleDatas[i].LeaderAttackFlag = 1;
                        }
                    }

                    for (j = 0; j < m_BattleDatas[i].CharaCount; j++)
                    {
                        switch (m_BattleDatas[i].Data[j].CharacterActionPhase)
                        {
                            case (int)ACTION_TYPE.ACTION_NONE:
                                // A soldier with an idle delay waits in 1000 before walking; one
                                // without starts walking in 1001 on the next call.
                                m_BattleDatas[i].Data[j].CharacterActionPhase = 1000;
                                if (m_BattleDatas[i].Data[j].IdleFrame <= 0)
                                {
                                    m_BattleDatas[i].Data[j].CharacterActionPhase = 1001;
                                }
                                break;
                            case 1000:
                                {
                                    m_BattleDatas[i].Data[j].IdleFrame--;
                                    if (m_BattleDatas[i].Data[j].IdleFrame <= 0)
                                    {
                                        m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_MOVE, 1);
                                        m_BattleDatas[i].Data[j].CharacterActionPhase = 1001;
                                    }
                                }
                                break;
                            // Static soldiers have moveFrame 0, so the decrement reaches -1 and
                            // they leave on their first call. A side out of range goes to idle
                            // instead of attacking.
                            case 1001:
                                {
                                    float _speed = 1.0f;
                                    m_BattleDatas[i].Data[j].NowPos += m_BattleDatas[i].Data[j].OneMovePos * _speed;
                                    m_BattleDatas[i].Data[j].battleOBJ.transform.localPosition = m_BattleDatas[i].Data[j].NowPos;

                                    if (--m_BattleDatas[i].Data[j].moveFrame > 0)
                                    {
                                        break;
                                    }

                                    if (m_BattleCntrol.battleCntrolSetUpDatas[i].AttackRangeFlag != 0)
                                    {
                                        m_BattleDatas[i].Data[j].CharacterActionPhase = 1010;
                                    }
                                    else
                                    {
                                        m_BattleDatas[i].Data[j].CharacterActionPhase = 1040;
                                    }
                                }
                                break;
                            case 1010:
                                {
                                    // The attack is 0 or 1 at random. A leader that has its
                                    // special available and a use left always picks 2.
                                    m_BattleDatas[i].Data[j].NowAttackType = UnityEngine.Random.Range(0, 2);
                                    if ((j == 0) && (m_BattleDatas[i].LeaderAttackFlag != 0) && m_BattleDatas[i].LeaderAttackCount > 0)
                                    {
                                        m_BattleDatas[i].Data[j].NowAttackType = 2;
                                    }
                                    int check = 1;
                                    // Only the leader checks that its anime data has the chosen
                                    // attack. If it does not, nothing plays and the roll repeats
                                    // on the next call.
                                    if ((j == 0) && (m_BattleAllData.unitAnimeData[i].AttackFlag[m_BattleDatas[i].Data[j].NowAttackType] == 0))
                                    {
                                        check = 0;
                                    }
                                    if (check != 0)
                                    {
                                        m_BattleDatas[i].Data[j].MoveWaitCount = 120;
                                        switch (m_BattleDatas[i].Data[j].NowAttackType)
                                        {
                                            default:
                                                m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_ATTACK0, 1);
                                                if (j == 0 && m_BattleCntrol.battleCntrolSetUpDatas[i].leaderFlag != 0)
                                                {
                                                    soundCTRL.Audio_PlaySystemVoice(
                                                        m_BattleDatas[i].VoiceNumber, 80 + UnityEngine.Random.Range(0, 6), 1 + i);//Attack_0
                                                }
                                                soundCTRL.Audio_PlaySE(m_BattleAllData.unitAnimeData[i].HitSE[0]);
                                                // Weapon types 5, 6, 9 and 10 launch a projectile at
                                                // the nearest living opponent. The leader of a
                                                // leader side uses type index side + 2.
                                                if (m_BattleDatas[i].Data[j].WeaponType == 6 ||
                                                    m_BattleDatas[i].Data[j].WeaponType == 5 ||
                                                    m_BattleDatas[i].Data[j].WeaponType == 9 ||
                                                    m_BattleDatas[i].Data[j].WeaponType == 10)
                                                {
                                                    int _index = Target(i, j);
                                                    int _type = i;
                                                    if (j == 0 && m_BattleCntrol.battleCntrolSetUpDatas[i].leaderFlag != 0)
                                                    {
                                                        _type += 2;
                                                    }
                                                    if (m_BattleDatas[i].AttackFlag != 0)
                                                    {
                                                        m_ThrowWeaponCtrl.SetThrowWeapon(_type, m_BattleDatas[i].Data[j].NowPos, i, m_BattleDatas[c].Data[_index]);
                                                    }
                                                }
                                                break;
                                            case 1:
                                                m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_ATTACK1, 1);
                                                if (j == 0 && m_BattleCntrol.battleCntrolSetUpDatas[i].leaderFlag != 0)
                                                {
                                                    soundCTRL.Audio_PlaySystemVoice(
                                                        m_BattleDatas[i].VoiceNumber, 86 + UnityEngine.Random.Range(0, 3), 1 + i);//Attack_1
                                                }
                                                soundCTRL.Audio_PlaySE(m_BattleAllData.unitAnimeData[i].HitSE[1]);
                                                if (m_BattleDatas[i].Data[j].WeaponType == 6 ||
                                                    m_BattleDatas[i].Data[j].WeaponType == 5 ||
                                                    m_BattleDatas[i].Data[j].WeaponType == 9 ||
                                                    m_BattleDatas[i].Data[j].WeaponType == 10)
                                                {
                                                    int _index = Target(i, j);
                                                    int _type = i;
                                                    if (j == 0 && m_BattleCntrol.battleCntrolSetUpDatas[i].leaderFlag != 0)
                                                    {
                                                        _type += 2;
                                                    }
                                                    if (m_BattleDatas[i].AttackFlag != 0)
                                                    {
                                                        m_ThrowWeaponCtrl.SetThrowWeapon(_type, m_BattleDatas[i].Data[j].NowPos, i, m_BattleDatas[c].Data[_index]);
                                                    }
                                                }
                                                break;
                                            // The special plays the second attack animation, voice
                                            // and sound. For a leader side it also shows the
                                            // petrify effect when that side's attack petrifies.
                                            case 2:
                                                m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_ATTACK1, 1);
                                                if (j == 0 && m_BattleCntrol.battleCntrolSetUpDatas[i].leaderFlag != 0)
                                                {
                                                    soundCTRL.Audio_PlaySystemVoice(
                                                        m_BattleDatas[i].VoiceNumber, 86 + UnityEngine.Random.Range(0, 3), 1 + i);//Attack_2
                                                    m_BttleSpecialEffect.CkReaderSpecialEffect(m_BattleCntrol, i, m_BattleDatas[i].Data[j].NowPos);
                                                }
                                                soundCTRL.Audio_PlaySE(m_BattleAllData.unitAnimeData[i].HitSE[2]);
                                                if (m_BattleDatas[i].AttackFlag != 0)
                                                {
                                                    if (m_BattleDatas[i].LeaderFlag != 0)
                                                    {
                                                        // j < debugRadicalFlag limits the special to slot 0,
                                                        // and the wait since the last special must have run
                                                        // out.
                                                        if (j < m_DebugCtrl.debugRadicalFlag)
                                                        {
                                                            if (m_BattleDatas[i].LeaderSS6MapEffect[j].ActionWaitCount <= 0)
                                                            {
                                                                // With one use, the special happens once per battle.
                                                                // LeaderAttackDamage starts the delayed hit on the
                                                                // whole opposing side, and the 500-call wait lets
                                                                // animation 16 finish in 1025.
                                                                m_BattleDatas[i].LeaderAttackCount--;
                                                                m_BattleDatas[i].LeaderAttackDamage =
                                                                    m_BattleAllData.unitAnimeData[i].HitFrame[2];
                                                                m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay(16, 1);
                                                                m_BattleDatas[i].Data[j].MoveWaitCount = 500;
                                                                m_BattleDatas[i].LeaderSS6MapEffect[j].RunFlag = 1;
                                                                if (m_BattleAllData.unitAnimeData[i].charactorID == 102)
                                                                {
                                                                    if (m_BattleAllData.unitAnimeData[i].classID == 122
                                                                    || m_BattleAllData.unitAnimeData[i].classID == 123
                                                                    )
                                                                    {
                                                                        m_BattleDatas[i].LeaderSS6MapEffect[j].ExPaintOfFlag = 172;
                                                                    }
                                                                }
                                                                m_BattleDatas[i].LeaderSS6MapEffect[j].ActionWaitCount = m_BattleDatas[i].LeaderSS6MapEffect[j].ActionWaitMax;
                                                                if (m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0] != null)
                                                                {
                                                                    m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[0].SetActive(false);
                                                                }
                                                                if (m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1] != null)
                                                                {
                                                                    m_BattleDatas[i].LeaderSS6MapEffect[j].ss6ParentOBJ[1].SetActive(false);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                        m_BattleDatas[i].Data[j].CharacterActionPhase = 1025;
                                    }
                                }
                                break;
                            // Waits while the attack animation plays, for at most MoveWaitCount
                            // calls. As soon as the animation stops playing, the hit resolves on
                            // that same call.
                            case 1025:
                                if (m_BattleDatas[i].Data[j].battleSSP.SSP_GetStatePlay() != false)
                                {
                                    if (--m_BattleDatas[i].Data[j].MoveWaitCount > 0)
                                    {
                                        break;
                                    }
                                }
                                if (m_BattleDatas[i].Data[j].NowAttackType == 0)
                                {
                                    m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_ATTACK0_IDLE, 1);
                                }
                                else if (m_BattleDatas[i].Data[j].NowAttackType == 1)
                                {
                                    m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_ATTACK1_IDLE, 1);
                                }
                                soundCTRL.Audio_PlaySE(Random.Range(30, 46));

                                if (m_BattleDatas[i].AttackFlag != 0)
                                {
                                    // TargetIndex walks down and wraps to the opponent's last
                                    // soldier, stopping at the first one with time left. After 11
                                    // tries it falls back to 0. Example: index 0 against five
                                    // soldiers where only slot 2 is still active checks 4, then 3,
                                    // then stops at 2.
                                    for (int zz = 0; zz < 11; zz++)
                                    {
                                        m_BattleDatas[i].TargetIndex--;
                                        if (m_BattleDatas[i].TargetIndex < 0)
                                        {
                                            m_BattleDatas[i].TargetIndex = m_BattleDatas[c].CharaCount - 1;
                                        }
                                        if (m_BattleDatas[c].Data[m_BattleDatas[i].TargetIndex].DeathCount > 0)
                                        {
                                            break;
                                        }
                                        if (zz == 10)
                                        {
                                            m_BattleDatas[i].TargetIndex = 0;
                                        }
                                    }
                                    int _index = m_BattleDatas[i].TargetIndex;
                                    if (m_DebugCtrl.debugMode == 0 && m_BattleDatas[c].Data[_index].tmpDamage > 1)
                                    {
                                        m_BattleDatas[c].Data[_index].tmpDamage--;
                                        m_DelayDamage.SetDelayDamage(c, _index, 1, 1);
                                    }
                                    m_BattleEffectManagerCtrl.ObjActive(0, i, m_BattleDatas[c].Data[_index].NowPos);
                                }
                                // The opposing soldier in the same slot has its wait shortened by
                                // 30 calls.
                                m_BattleDatas[(i + 1) % 2].Data[j].MoveWaitCount -= 30;
                                // The special goes straight to idle. Normal attacks first wait up
                                // to 120 calls in 1030 for the recovery animation.
                                if (m_BattleDatas[i].Data[j].NowAttackType == 2)
                                {
                                    m_BattleDatas[i].Data[j].CharacterActionPhase = 1040;
                                }
                                else
                                {
                                    m_BattleDatas[i].Data[j].MoveWaitCount = 120;
                                    m_BattleDatas[i].Data[j].CharacterActionPhase = 1030;
                                }
                                break;
                            case 1030:
                                if (m_BattleDatas[i].Data[j].battleSSP.SSP_GetStatePlay() != false)
                                {
                                    if (--m_BattleDatas[i].Data[j].MoveWaitCount > 0)
                                    {
                                        break;
                                    }
                                }

                                m_BattleDatas[i].Data[j].CharacterActionPhase = 1040;
                                break;
                            case 1040:
                                m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay((int)GameCommon.GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_IDLE, 1);
                                // Idles for 30 to 49 calls before attacking again.
                                m_BattleDatas[i].Data[j].MoveWaitCount = 30 + UnityEngine.Random.Range(0, 20);
                                m_BattleDatas[i].Data[j].CharacterActionPhase = 1050;
                                break;
                            case 1050:
                                // A leader whose special is ready skips the idle wait.
                                if (j == 0 && m_BattleDatas[i].LeaderAttackCount > 0 && m_BattleDatas[i].LeaderAttackFlag != 0)
                                {
                                    m_BattleDatas[i].Data[j].MoveWaitCount = 0;
                                }
                                if (--m_BattleDatas[i].Data[j].MoveWaitCount > 0)
                                {
                                    break;
                                }
                                // In range, the soldier attacks again; out of range, it keeps
                                // cycling through idle.
                                if (m_BattleCntrol.battleCntrolSetUpDatas[i].AttackRangeFlag != 0)
                                {
                                    m_BattleDatas[i].Data[j].CharacterActionPhase = 1010;
                                }
                                else
                                {
                                    m_BattleDatas[i].Data[j].CharacterActionPhase = 1040;
                                }
                                break;
                            case 1100:
                                // The death or exit animation plays for up to 120 calls, then the
                                // soldier parks in 1190, which the completion check counts as
                                // finished.
                                if (m_BattleDatas[i].Data[j].battleSSP.SSP_GetStatePlay() != false)
                                {
                                    if (--m_BattleDatas[i].Data[j].MoveWaitCount > 0)
                                    {
                                        break;
                                    }
                                }

                                m_BattleDatas[i].Data[j].CharacterActionPhase = 1190;
                                break;
                            case 1190:
                                break;

                            default:

                                break;
                        }

                        switch (m_BattleDatas[i].Data[j].CharacterActionPhase)
                        {
                            case 1010:
                            case 1020:
                            case 1025:
                            case 1030:
                            case 1040:
                            case 1050:
                                if (m_BattleDatas[i].Data[j].DamageCount > 0)
                                {
                                    m_BattleDatas[i].Data[j].DamageCount--;

                                    if (m_BattleDatas[i].Data[j].DeathCount == 0)
                                    {
                                        if (m_BattleDatas[c].AttackFlag != 0)
                                        {
                                            if (m_CameraData.QuakeFlag == 0)
                                            {
                                                m_CameraData.QuakeFlag = 2;
                                                m_CameraData.QuakeTime = 0;
                                            }

                                            if (j == 0 && m_BattleCntrol.battleCntrolSetUpDatas[i].leaderFlag != 0)
                                            {
                                                soundCTRL.Audio_PlaySystemVoice(
                                                    m_BattleDatas[i].VoiceNumber, 92 + UnityEngine.Random.Range(0, 7), 1 + c);//Damage
                                            }
                                            soundCTRL.Audio_PlaySE(48);
                                            m_BattleEffectManagerCtrl.ObjActive(1, c, m_BattleDatas[i].Data[j].NowPos);
                                        }
                                    }
                                }

                                // Only soldiers in phases 1010 to 1050 count down, so soldiers
                                // still walking never leave early. At 0 a soldier leaves whatever
                                // HP it has left, and moves to 1100.
                                if (m_BattleDatas[i].Data[j].DeathCount > 0)
                                {
                                    m_BattleDatas[i].Data[j].DeathCount--;
                                    if (m_BattleDatas[i].Data[j].DeathCount == 0)
                                    {
                                        // The visible death needs an opponent able to attack.
                                        // Otherwise the soldier quietly switches to 1100, and its
                                        // remaining damage is not queued.
                                        if (m_BattleDatas[c].AttackFlag != 0)
                                        {
                                            if (m_CameraData.QuakeFlag == 0)
                                            {
                                                m_CameraData.QuakeFlag = 2;
                                                m_CameraData.QuakeTime = 0;
                                            }

                                            // Any damage not yet shown is queued in one lump when
                                            // the soldier leaves.
                                            if (m_DebugCtrl.debugMode == 0 && m_BattleDatas[i].Data[j].tmpDamage > 0)
                                            {
                                                int _damage = m_BattleDatas[i].Data[j].tmpDamage;
                                                m_BattleDatas[i].Data[j].tmpDamage = 0;
                                                m_DelayDamage.SetDelayDamage(i, j, _damage, 1);
                                            }

                                            // DeathType 0 plays animation 9 with the damage sound.
                                            // DeathType 1 plays 10, hides the shadow and plays the
                                            // L or R effect by side.
                                            if (m_BattleDatas[i].Data[j].DeathType == 0)
                                            {
                                                m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay(9, 1);
                                                if (j == 0 && m_BattleCntrol.battleCntrolSetUpDatas[i].leaderFlag != 0)
                                                {
                                                    soundCTRL.Audio_PlaySystemVoice(
                                                        m_BattleDatas[i].VoiceNumber, 92 + UnityEngine.Random.Range(0, 7), 1 + i);//Damage
                                                }
                                                soundCTRL.Audio_PlaySE(48);
                                            }
                                            else
                                            {
                                                m_BattleDatas[i].Data[j].battleSSP.SSP_AnimePlay(10, 1);
                                                //影削除
                                                m_BattleDatas[i].Data[j].ShadowOBJ.SetActive(false);

                                                if (j == 0 && m_BattleCntrol.battleCntrolSetUpDatas[i].leaderFlag != 0)
                                                {
                                                    soundCTRL.Audio_PlaySystemVoice(m_BattleDatas[i].VoiceNumber, 99, 1 + i);//killVoice1
                                                }
                                                else
                                                {
                                                    soundCTRL.Audio_PlaySE(48);
                                                }

                                                if (i == 0)
                                                {
                                                    m_BattleDatas[i].Data[j].MyEffectAnime.Play("L", 0, 0);
                                                }
                                                else
                                                {
                                                    m_BattleDatas[i].Data[j].MyEffectAnime.Play("R", 0, 0);
                                                }
                                            }
                                            m_BattleEffectManagerCtrl.ObjActive(2, c, m_BattleDatas[i].Data[j].NowPos);
                                        }
                                        m_BattleDatas[i].Data[j].MoveWaitCount = 120;
                                        m_BattleDatas[i].Data[j].CharacterActionPhase = 1100;
                                    }
                                }
                                break;
                            default:

                                break;
                        }
                    }
                }

                // The split screen ends when both side cameras have reached their clamps, which
                // the scroll allows only at -480 and 480. The effect then plays Out with a big
                // shake. When nobody walks it ends without either.
                if (m_CameraData.DoubleFlag != 0)
                {
                    if ((m_CameraData.Position[1].x >= -480) && (m_CameraData.Position[2].x <= 480))
                    {
                        m_CameraData.DoubleFlag = 0;

                        if (m_MainCtrl.BattleShortMode == 0)
                        {
                            soundCTRL.Audio_PlaySE(26);
                        }

                        m_BattleBgData.EffectAnime.Play("Out");
                        m_CameraData.QuakeFlag = 1;
                        m_CameraData.QuakeTime = 0;
                    }
                    else if ((m_MainCtrl.BattleLongDistanceMode == 3) ||
                        (m_BattleCntrol.UnitDistance > 1))
                    {
                        m_CameraData.DoubleFlag = 0;
                    }
                }

                m_MainCtrl.battleSceneCount = 0;
                float _quakeOffset = 0;

                // Flag 1 uses the big curve and flag 2 the small one. Each runs QuakeTime from 1
                // to 60 and ends at time 1, and a new small shake starts only when none is
                // running. Only the two side cameras shake.
                switch (m_CameraData.QuakeFlag)
                {
                    case 1:
                        m_CameraData.QuakeTime += 1;
                        if (m_CameraData.QuakeTime >= 60)
                        {
                            m_CameraData.QuakeTime = 1;
                            m_CameraData.QuakeFlag = 0;
                        }
                        _quakeOffset = m_MainCtrl.BigQuake.Evaluate(m_CameraData.QuakeTime);
                        m_CameraData.EffectOffset[1].x = _quakeOffset;
                        m_CameraData.EffectOffset[2].x = _quakeOffset;
                        break;
                    case 2:
                        m_CameraData.QuakeTime += 1;
                        if (m_CameraData.QuakeTime >= 60)
                        {
                            m_CameraData.QuakeTime = 1;
                            m_CameraData.QuakeFlag = 0;
                        }
                        _quakeOffset = m_MainCtrl.SmallQuake.Evaluate(m_CameraData.QuakeTime);
                        m_CameraData.EffectOffset[1].x = _quakeOffset;
                        m_CameraData.EffectOffset[2].x = _quakeOffset;
                        break;
                }

                // Applies the stored camera positions plus shake offsets. Camera 0 therefore
                // returns to the position recorded in Initialize.
                for (i = 0; i < 4; i++)
                {
                    m_CameraData.OBJ[i].transform.localPosition = m_CameraData.Position[i] + m_CameraData.EffectOffset[i];
                }

                // battleSceneCount stays 1 while any soldier has not reached phase 1190, which
                // keeps the state in RUN.
                for (i = 0; i < 2; i++)
                {
                    for (j = 0; j < m_BattleDatas[i].CharaCount; j++)
                    {
                        if (m_BattleDatas[i].Data[j].CharacterActionPhase != 1190)
                        {
                            m_MainCtrl.battleSceneCount = 1;
                        }
                    }
                }
                // Re-sorts every call because soldiers move vertically only by their offsets but
                // may swap screen order when walking.
                CallSortingOrder();


                // Pressing A or B ends the battle at once; END clears everything still on screen.
                if (_sysCTRL.Get_Button(0, (int)_SystemCTRL.ActionCode.KEY_A) != 0 ||
                    _sysCTRL.Get_Button(0, (int)_SystemCTRL.ActionCode.KEY_B) != 0)
                {
                    m_MainCtrl.ShortBattleMode = 1;
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_END;
                    break;
                }
                if (m_MainCtrl.battleSceneCount > 0)
                {
                    break;
                }
                scenemode = (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_WAIT0;
                break;

            case (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_WAIT0:
                // One more update of projectiles and delayed damage after every soldier has
                // finished.
                m_ThrowWeaponCtrl.MyUpdata();
                m_DelayDamage.MyUpData(attackUnit, targetUnit, sceneInfo, windowManager, m_BattleDatas);

                if (m_DebugCtrl.debugMode == 0)
                {
                    if (windowManager != null)
                    {
                        windowManager.CallBattleInfomationMeterAnime();
                    }
                }
                scenemode = (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_WAIT1;
                break;

            case (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_WAIT1:
                // RUN left battleSceneCount at 0, so the decrement below reaches -1 and this state
                // ends on its first call unless A or B ends it first.
                if (_sysCTRL.Get_Button(0, (int)_SystemCTRL.ActionCode.KEY_A) != 0 ||
                    _sysCTRL.Get_Button(0, (int)_SystemCTRL.ActionCode.KEY_B) != 0)
                {
                    m_MainCtrl.ShortBattleMode = 1;
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_END;
                    break;
                }

                if (battleInfomationCTRL != null)
                {
                    battleInfomationCTRL.CallMeterAnime();
                }
                if (m_DebugCtrl.debugMode == 0)
                {
                    if (windowManager != null)
                    {
                        windowManager.CallBattleInfomationMeterAnime();
                    }
                }

                if (--m_MainCtrl.battleSceneCount > 0)
                {
                    break;
                }
                m_MainCtrl.ShortBattleMode = 1;
                scenemode = (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_END;
                break;

            case (int)SCENEMODE_NAME.SCENEMODE_NOMAL_BATTLE_END:
                // Every battle object is destroyed, and the cameras and map are restored to the
                // state before NOMAL_BATTLE_SET.
                m_BattleEffectManagerCtrl.ChildDestroy();
                m_DelayDamage.reset();
                m_ThrowWeaponCtrl.Reset();
                m_ThrowWeaponCtrl.MyDestroy();

                m_NumberCtrl.AllEnd();

                if (battleInfomationOBJ != null)
                {
                    battleInfomationOBJ.SetActive(false);
                }
                if (windowManager != null)
                {
                    windowManager.CloseBattleInfomation();
                }


                if (m_CutInData.CutInOBJ[0] != null)
                {
                    Destroy(m_CutInData.CutInOBJ[0]);
                }
                if (m_CutInData.CutInBGOBJ[0] != null)
                {
                    Destroy(m_CutInData.CutInBGOBJ[0]);
                }

                m_BttleSpecialEffect.MyDestroy();


                Destroy(m_BattleBgData.EffectOBJ);
                m_BattleBgData.EffectOBJ = null;
                for (i = 0; i < 2; i++)
                {
                    Destroy(m_BattleBgData.Back[i].OBJ);
                    Destroy(m_BattleBgData.Front[i].OBJ);
                }

                for (i = 0; i < 2; i++)
                {
                    for (j = 0; j < m_BattleDatas[i].CharaCount; j++)
                    {
                        Destroy(m_BattleDatas[i].Data[j].battleOBJ);
                    }
                }

                Destroy(m_MainCtrl.BattleParentOBJ);
                m_MainCtrl.BattleParentOBJ = null;

                m_CameraData.Camera[0].enabled = true;
                m_CameraData.Camera[1].enabled = false;
                m_CameraData.Camera[2].enabled = false;
                m_CameraData.Camera[3].enabled = false;
                m_CameraData.Camera[4].enabled = true;

                if (m_DebugCtrl.debugMode == 0)
                {
                    // The main camera returns to where the zoom-in ended, so the zoom-out in
                    // AFTER_NOMAL_BATTLE_0 starts from there.
                    m_CameraData.OBJ[0].transform.localPosition = m_BattleBeforeAfter.Pos;
                }

                // Debug runs end here. Map battles go on to the zoom-out.
                if (m_DebugCtrl.debugMode != 0)
                {
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_BATTLE_END;
                }
                else
                {
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_AFTER_BATTLE_SELECT;
                }

                if (m_BattleTransition[m_BattleTransitionIndex].Obj != null)
                {
                    m_BattleTransition[m_BattleTransitionIndex].Obj.SetActive(false);
                }

                if (m_DebugCtrl.debugMode == 0)
                {
                    m_MapViewCTRL.SetActive(true);

                    unitManager.ResetUnitAnimationALL();

                    m_BattleBeforeAfter.TagetCursorOBJ.SetActive(true);
                    m_BattleBeforeAfter.TagetCurorAnime.Play("BattleMarker_Out", 0, 0);

                    m_BattleBeforeAfter.AttackCursorOBJ.SetActive(true);
                    m_BattleBeforeAfter.AttackCurorAnime.Play("BattleMarker_Out", 0, 0);
                }

                break;

            //ダメージ限定戦闘画面(バトルアニメが全てスキップされる
            case (int)SCENEMODE_NAME.SCENEMODE_DAMAGE_BATTLE_SET:
                {
                    // Unit 0 of the scene info shows totalDamage[1] and unit 1 shows
                    // totalDamage[0]. Negative totals are shown as 0.
                    _unitCtrl = battleSceneInfo.attackUnit[0];
                    m_beforeBattleData.Select.OriginalOBJ = _unitCtrl.GetUnitGameObject();
                    _unitCtrl = battleSceneInfo.attackUnit[1];
                    m_beforeBattleData.Taget.OriginalOBJ = _unitCtrl.GetUnitGameObject();

                    int hp = battleSceneInfo.totalDamage[1];
                    int hp1 = battleSceneInfo.totalDamage[0];
                    if (hp < 0) { hp = 0; }
                    if (hp1 < 0) { hp1 = 0; }

                    Vector3 _v = m_beforeBattleData.Select.OriginalOBJ.transform.position;
                    m_NumberCtrl.SetNumberS(hp, _v, 0, 1, 1);
                    _v = m_beforeBattleData.Taget.OriginalOBJ.transform.position;
                    m_NumberCtrl.SetNumberS(hp1, _v, 0, 1, 1);

                    // The numbers stay for 30 calls and are then cleared.
                    m_MainCtrl.battleSceneCount = 30;
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_DAMAGE_BATTLE_WAIT;
                }
                break;
            case (int)SCENEMODE_NAME.SCENEMODE_DAMAGE_BATTLE_WAIT:
                if (--m_MainCtrl.battleSceneCount <= 0)
                {
                    m_NumberCtrl.AllEnd();
                    scenemode = (int)SCENEMODE_NAME.SCENEMODE_BATTLE_END;
                }
                break;

            //システム系
            case (int)SCENEMODE_NAME.SCENEMODE_BATTLE_END:
                // -1 tells the caller the sequence is over.
                scenemode = -1; // end process
                break;
            default:
                break;
        }


        switch (BkupScenemode)
        {
            case (int)SCENEMODE_NAME.SCENEMODE_NONE:
            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_BATTLE_SELECT:
            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_SET:
            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_0:
            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_1:
            case (int)SCENEMODE_NAME.SCENEMODE_BEFORE_NOMAL_BATTLE_2:
            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_SET:
            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_0:
            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_1:
            case (int)SCENEMODE_NAME.SCENEMODE_DAMAGE_BATTLE_SET:
                break;

            case (int)SCENEMODE_NAME.SCENEMODE_AFTER_NOMAL_BATTLE_2:
                break;
            default:
                break;
        }

        // Runs on every call whatever the state, so numbers set in any state keep animating.
        m_NumberCtrl.MyUpdata();


        // Camera 3 takes the full viewport of camera 0, and cameras 1 and 2 take its left and
        // right halves. Example: (0, 0, 1, 1) gives (0, 0, 0.5, 1) and (0.5, 0, 0.5, 1).
        m_CameraData.Camera[3].rect = m_CameraData.Camera[0].rect;
        Rect _cameraRect1 = m_CameraData.Camera[0].rect;
        Rect _cameraRect2 = m_CameraData.Camera[0].rect;
        float _rectWidthHalf = m_CameraData.Camera[0].rect.width / 2;
        _cameraRect1.width = _rectWidthHalf;
        _cameraRect2.x += _rectWidthHalf;
        _cameraRect2.width = _rectWidthHalf;

        m_CameraData.Camera[1].rect = _cameraRect1;
        m_CameraData.Camera[2].rect = _cameraRect2;


        return scenemode;
    }

    /// <summary>
    /// Gives every soldier a draw order by screen height: higher y draws behind and lower y in
    /// front. Both sides are counted in one list of at most 20.
    /// </summary>
    private void CallSortingOrder()
    {
        int i, j, offset;
        offset = 0;
        for (i = 0; i < 2; i++)
        {
            for (j = 0; j < m_BattleDatas[i].CharaCount; j++)
            {
                SortingY[offset] = m_BattleDatas[i].Data[j].battleOBJ.transform.position.y;
                SortingIndex[offset] = offset;
                offset++;
            }
        }
        int count = offset;
        // An exchange sort into descending y. Equal heights also swap, which can change their
        // relative order between calls.
        for (i = 0; i < count - 1; i++)
        {
            for (j = i + 1; j < count; j++)
            {
                if (SortingY[i] <= SortingY[j])
                {
                    float tmp = SortingY[j];
                    SortingY[j] = SortingY[i];
                    SortingY[i] = tmp;

                    offset = SortingIndex[j];
                    SortingIndex[j] = SortingIndex[i];
                    SortingIndex[i] = offset;
                }
            }
        }


        // Finds each soldier's rank and sets 300 + rank × 100. Example: y -100 ranks 0 and gets
        // 300; y -300 ranks 1 and gets 400, which draws on top.
        offset = 0;
        for (i = 0; i < 2; i++)
        {
            for (j = 0; j < m_BattleDatas[i].CharaCount; j++)
            {
                int no = 0;
                for (no = 0; no < count; no++)
                {
                    if (SortingIndex[no] == offset)
                    {
                        break;
                    }
                }
                m_BattleDatas[i].Data[j].battleSSP.SSP_SetSortingOrder(300 + no * 100);
                offset++;
            }
        }

    }

    /// <summary>
    /// Sets up a debug battle without map units. It builds four SpriteStudio objects (leaders in 0
    /// and 1, escorts in 2 and 3) and copies the per-side settings. The four-entry arrays need at
    /// least 4 elements and the per-side arrays at least 2. It sets debugMode to 1, so later
    /// PlayBattleAnime calls take the debug branches.
    /// </summary>
    public void SetDebug(GameObject CharacterParentOBJ,
        string[] _name,
        int[] _Escort,
        int[] _Count,
        int[] _Kill,
        int[] _BGIndex,
        int _CutInFlag,
        int[] _CutInNumber,
        int[] _Speed,
        int _CutInType,
        int[] _ElementType,
        int[] _WeaponType,
        int[] _MoveEffectIndex,
        int[] _CharaID,
        int[] _ClassID)

    {
        string AnimeName;
        m_DebugCtrl.debugMode = 1;

        GameObject loadObj;
        SpriteStudioCTRL sspCTRL;

        int count;
        count = 4;
        for (int index = 0; index < count; index++)
        {
            AnimeName = _name[index];

            loadObj = Instantiate(m_MainCtrl.sspMasterOBJ);
            sspCTRL = loadObj.GetComponent<SpriteStudioCTRL>();
            if (assetBundlesCTRL != null)
            {
                sspCTRL.Initialize(
                    GameCommon.GameData.Path_UnitSSP2 + "ps_" + AnimeName + "_Control",
                    GameCommon.GameData.SSP_UnitAnime_NameList,
                    17,
                    assetBundlesCTRL.GetAssetBundle_SpriteStudio(),
                    0);
            }
            else
            {
                sspCTRL.Initialize(
                    GameCommon.GameData.Path_UnitSSP2 + "ps_" + AnimeName + "_Control",
                    GameCommon.GameData.SSP_UnitAnime_NameList,
                    17,
                    0);
            }
            // Built under this object first with local placement, then moved under
            // CharacterParentOBJ keeping its world position, and hidden until cloned.
            loadObj.transform.SetParent(this.transform, false);
            loadObj.name = sspCTRL.SSP_GetName() + "_Root";

            loadObj.transform.SetParent(CharacterParentOBJ.transform);
            loadObj.SetActive(false);

            if (index < 2)
            {
                m_DebugCtrl.DebugUnitLeader[index] = loadObj;
            }
            else
            {
                m_DebugCtrl.DebugUnitEscort[index - 2] = loadObj;
            }

            m_BattleAllData.CharacterID[index] = _CharaID[index];
            m_BattleAllData.ClassNumber[index] = _ClassID[index];
            m_MainCtrl.BGIndex[index] = _BGIndex[index];

            m_MainCtrl.ElementType[index] = _ElementType[index];
        }
        // Leader flag follows the escort flag. A side without an escort gets CharacterID 0 in its
        // escort slot, so NOMAL_BATTLE_SET loads no anime data for it.
        for (int side = 0; side < 2; side++)
        {
            m_BattleDatas[side].CharaCount = _Count[side];
            m_BattleDatas[side].KillCount = _Kill[side];
            m_BattleDatas[side].EscortFlag = _Escort[side];
            m_BattleDatas[side].LeaderFlag = _Escort[side];
            if (m_BattleDatas[side].EscortFlag == 0)
            {
                m_BattleAllData.CharacterID[2 + side] = 0;
            }

            m_DebugCtrl.debugSpeed[side] = _Speed[side];

            m_CutInData.CutInFlag = _CutInFlag;
            m_CutInData.CutInNumber[side] = _CutInNumber[side];

            m_MainCtrl.WeaponType[side] = _WeaponType[side];

            m_BattleDatas[side].MoveEffectIndex = _MoveEffectIndex[side];
        }
        m_DebugCtrl.DebugCutInType = _CutInType;
    }


    /// <summary>
    /// Acts only when a battle information object exists.
    /// </summary>
    public void SetbattleInfomationSetParent(Transform trans)
    {
        if (battleInfomationOBJ != null)
        {
            battleInfomationOBJ.transform.SetParent(trans);
        }
    }

    /// <summary>
    /// Sets the layer on _Trans and every descendant, depth first. When _List is given, every
    /// descendant but not _Trans itself is appended in that order.
    /// </summary>
    public void SetObjLayer(Transform _Trans, int _Layer, List<GameObject> _List = null)
    {
        _Trans.gameObject.layer = _Layer;
        foreach (Transform childtransform in _Trans)
        {
            if (_List != null)
            {
                _List.Add(childtransform.gameObject);
            }
            // recursive call
            this.SetObjLayer(childtransform, _Layer, _List);
        }
    }
    /// <summary>
    /// Moves the renderer of every particle system in the subtree to the BattleEffectFront sorting
    /// layer.
    /// </summary>
    public void SetSortingLayer(Transform _Transform)
    {
        ParticleSystem _particleSys = _Transform.gameObject.GetComponent<ParticleSystem>();
        if (_particleSys != null)
        {
            Renderer _par = _particleSys.GetComponent<Renderer>();
            if (_par != null)
            {
                _par.sortingLayerName = "BattleEffectFront";
            }
        }

        foreach (Transform childtransform in _Transform.transform)
        {
            this.SetSortingLayer(childtransform);
        }
    }
    /// <summary>
    /// Returns the index of the opponent nearest to this soldier among those with DeathCount above
    /// 0. If none is active, or none is nearer than 99999, it returns 0.
    /// </summary>
    private int Target(int _Type, int _Index)
    {
        int side, index, other, n, nearest;
        Vector3 pos;
        Vector3 pos1;
        float _save = 99999;
        side = _Type;
        other = (side + 1) % 2;
        index = _Index;
        pos = m_BattleDatas[side].Data[index].NowPos;
        nearest = 0;
        for (n = 0; n < m_BattleDatas[other].CharaCount; n++)
        {
            if (m_BattleDatas[other].Data[n].DeathCount <= 0)
            {
                continue;
            }
            pos1 = pos - m_BattleDatas[other].Data[n].NowPos;
            if (_save > pos1.magnitude)
            {
                _save = pos1.magnitude;
                nearest = n;
            }
        }
        return nearest;
    }


    /// <summary>
    /// Must run before any PlayBattleAnime call. It stores the collaborators, loads templates,
    /// finds the five cameras by name and creates the controllers and data objects the states
    /// share, then sets initFlag. The order matters: DelayDamage is built last over m_NumberCtrl
    /// and m_BattleDatas.
    /// </summary>
    public void Initialize(_SystemCTRL _sys, SoundPlayerCTRL sound, TransitionCTRL transition,
        GameObject sspobj,
        GameObject screenobj, UnitManager unitmanager, WindowManager windowmanager, EffectManager effectmanager,
        AssetBundlesCTRL assetBundlesctrl = null)
    {
        _sysCTRL = _sys;
        soundCTRL = sound;
        m_MainCtrl.sspMasterOBJ = sspobj;
        // A null master object falls back to the SpriteStudioCTRL prefab in Resources.
        if (m_MainCtrl.sspMasterOBJ == null)
        {
            m_MainCtrl.sspMasterOBJ = (GameObject)Resources.Load("prefab/SpriteStudioCTRL");
        }
        screenOBJ = screenobj;
        unitManager = unitmanager;
        windowManager = windowmanager;
        assetBundlesCTRL = assetBundlesctrl;

        battleInfomationOBJ = null;
        battleInfomationCTRL = null;

        //battle anime
        LoadShadowOBJ = (GameObject)Resources.Load("charactor/UnitShade0");
        // battleにエフェクト追加
        LoadMoveEffectOBJ = new GameObject[10];
        // Dust templates are loaded in MoveEffectName order; an index of 10 or more would be out
        // of range.
        for (var i = 0; i < 10; i++)
        {
            LoadMoveEffectOBJ[i] = (GameObject)Resources.Load(MoveEffectName[i]);
        }

        // ThrowObj
        GameObject ThrowObj = Resources.Load<GameObject>("melroro/prefab/ThrowWeapon");

        // The throw-weapon controller lives under this object for the life of the scene;
        // NOMAL_BATTLE_SET only re-initialises it.
        m_ThrowWeaponObj = Instantiate(ThrowObj);
        m_ThrowWeaponObj.transform.SetParent(this.transform);
        m_ThrowWeaponCtrl = m_ThrowWeaponObj.GetComponent<ThrowWeapon>();

        //BattleBg
        m_MainCtrl.BattleBGList = new GameObject[4];
        // Slots 2 and 3, the right side, reuse the left side's default back and front.
        m_MainCtrl.BattleBGDefault = new GameObject[4];
        m_MainCtrl.BattleBGDefault[0] = (GameObject)Resources.Load("battleBG/BGBack/B001");
        m_MainCtrl.BattleBGDefault[1] = (GameObject)Resources.Load("battleBG/BGFront/F001");
        m_MainCtrl.BattleBGDefault[2] = m_MainCtrl.BattleBGDefault[0];
        m_MainCtrl.BattleBGDefault[3] = m_MainCtrl.BattleBGDefault[1];


        //CallSortingOrder 
        SortingY = new float[20];
        // 20 entries: two sides of at most ten soldiers.
        SortingIndex = new int[20];

        //debug
        m_DebugCtrl.debugMode = 0;
        // Debug mode stays off until SetDebug. debugPlayerType makes debug runs lay out sides as
        // for a player attacker.
        m_DebugCtrl.DebugUnitLeader = new GameObject[2];
        m_DebugCtrl.DebugUnitEscort = new GameObject[2];
        m_DebugCtrl.debugSpeed = new int[2];

        m_DebugCtrl.debugPlayerType = (int)GameCommon.GameData.PlayerType.PLAYERTYPE_PLAYER;

        // New side data replaces any earlier set. DelayDamage receives this array below, so it
        // must be created after this point.
        m_BattleDatas = new BattleDataS[2];
        m_BattleDatas[0] = new BattleDataS();
        m_BattleDatas[1] = new BattleDataS();

        m_CutInData.CutInOBJ = new GameObject[2];
        m_CutInData.CutInBGOBJ = new GameObject[2];
        m_CutInData.CutInCount = new int[2];
        m_CutInData.CutInNumber = new int[2];

        //Main
        m_MainCtrl.BGIndex = new int[4];
        // Four entries: BGIndex uses all four, and WeaponType and ElementType are filled per side,
        // or four at a time in SetDebug.
        m_MainCtrl.WeaponType = new int[4];
        m_MainCtrl.ElementType = new int[4];


        //カメラ情報
        m_CameraData.OBJ = null;
        // Index 0 is the main map camera, 1 and 2 the left and right battle cameras, 3 the battle
        // main camera, and 4 the map UI camera. All five must exist, or GetComponent below throws.
        m_CameraData.Camera = null;
        m_CameraData.Position = null;
        m_CameraData.EffectOffset = null;

        m_CameraData.OBJ = new GameObject[5];
        m_CameraData.Camera = new Camera[5];
        m_CameraData.Position = new Vector3[5];
        m_CameraData.EffectOffset = new Vector3[5];

        m_CameraData.OBJ[0] = GameObject.Find("Main Camera");
        m_CameraData.OBJ[1] = GameObject.Find("BattleCameraLeft");
        m_CameraData.OBJ[2] = GameObject.Find("BattleCameraRight");
        m_CameraData.OBJ[3] = GameObject.Find("BattleCameraMain");
        m_CameraData.OBJ[4] = GameObject.Find("MapUICamera");

        // Position starts at each camera's local position, and RUN later writes the side cameras'
        // scroll into it.
        for (int i = 0; i < 5; i++)
        {
            m_CameraData.Camera[i] = m_CameraData.OBJ[i].GetComponent<Camera>();
            m_CameraData.Position[i] = m_CameraData.Camera[i].transform.localPosition;
            m_CameraData.EffectOffset[i] = Vector3.zero;
        }

        //MapDamageNumberCTRL
        GameObject mapDamageNumber = Resources.Load<GameObject>("melroro/prefab/MapDamageNumber");
        // The damage number controller is parented here and initialised with this transform.
        m_NumberCtrlObj = Instantiate(mapDamageNumber);
        m_NumberCtrlObj.transform.SetParent(this.transform);
        m_NumberCtrl = m_NumberCtrlObj.GetComponent<MapDamageNumber>();
        m_NumberCtrl.Initialize(this.transform);

        //BattleEffectManagerCTRL
        GameObject battleEffectManager = Resources.Load<GameObject>("melroro/prefab/BattleEffectManager");
        // The battle effect manager is parented here; NOMAL_BATTLE_SET fills its hit-effect slots.
        m_BattleEffectManagerObj = Instantiate(battleEffectManager);
        m_BattleEffectManagerObj.transform.SetParent(this.transform);
        m_BattleEffectManagerCtrl = m_BattleEffectManagerObj.GetComponent<BattleEffectManager>();
        m_BattleEffectManagerCtrl.Initialized(this.transform);

        //バトル演出関連
        m_BattleTransition = new BattleTransition[3];
        // Three transition prefabs, TransitionBattle0 to 2. Each needs a Battle child with an
        // Animator and an RTex_Camera child with a Camera.
        for (int i = 0; i < 3; i++)
        {
            m_BattleTransition[i] = new BattleTransition();

            GameObject _loadObj = Resources.Load<GameObject>("transition/TransitionBattle" + i);
            m_BattleTransition[i].Obj = Instantiate(_loadObj);
            m_BattleTransition[i].Obj.transform.SetParent(this.transform);
            m_BattleTransition[i].Obj.SetActive(false);

            m_BattleTransition[i].Child = m_BattleTransition[i].Obj.transform.Find("Battle").gameObject;
            m_BattleTransition[i].Anime = m_BattleTransition[i].Child.GetComponent<Animator>();

            m_BattleTransition[i].ChildCameraObj = m_BattleTransition[i].Obj.transform.Find("RTex_Camera").gameObject;
            m_BattleTransition[i].ChildCamera = m_BattleTransition[i].ChildCameraObj.GetComponent<Camera>();
        }
        m_BattleTransitionIndex = 0;

        // Target and attacker markers, hidden until the zoom-in places them.
        GameObject _loadObj1 = Resources.Load<GameObject>("BattleEffect/City/BattleMarker");
        m_BattleBeforeAfter.TagetCursorOBJ = Instantiate(_loadObj1);
        m_BattleBeforeAfter.TagetCursorOBJ.transform.SetParent(this.transform);
        m_BattleBeforeAfter.TagetCurorAnime = m_BattleBeforeAfter.TagetCursorOBJ.GetComponent<Animator>();
        m_BattleBeforeAfter.TagetCursorOBJ.SetActive(false);

        GameObject _loadObj2 = Resources.Load<GameObject>("BattleEffect/City/BattleMarker_attack");
        m_BattleBeforeAfter.AttackCursorOBJ = Instantiate(_loadObj2);
        m_BattleBeforeAfter.AttackCursorOBJ.transform.SetParent(this.transform);
        m_BattleBeforeAfter.AttackCurorAnime = m_BattleBeforeAfter.AttackCursorOBJ.GetComponent<Animator>();
        m_BattleBeforeAfter.AttackCursorOBJ.SetActive(false);


        // Background band used only by the simple sequence.
        GameObject _loadObj3 = Resources.Load<GameObject>("BattleEffect/City/BattleSimpleBG");
        m_beforeBattleData.BGObj = Instantiate(_loadObj3);
        m_beforeBattleData.BGObj.transform.SetParent(this.transform);
        m_beforeBattleData.BGAnime = m_beforeBattleData.BGObj.GetComponent<Animator>();
        m_beforeBattleData.BGObj.SetActive(false);

        //バトルシーン内ですべて使う
        m_BattleAllData = new BattleAllData();

        // Built after m_NumberCtrl and m_BattleDatas, the objects it is given.
        m_DelayDamage = new BattleEffectManager.DelayDamage(m_NumberCtrl, m_BattleDatas);
        m_BattleCntrol = new BattleCntrol();

        m_BttleSpecialEffect = new BattleSpecialEffect(this.transform);

        // From here SCENEMODE_NONE starts battles instead of ending at once.
        initFlag = 1;
    }

    /// <summary>
    /// Resources paths of the ten dust effects, indexed by MoveEffectIndex.
    /// </summary>
    public static string[] MoveEffectName =
    {
        "BattleEffect/City/dust-smoke",
        "BattleEffect/City/01_dustSmoke_Brown",
        "BattleEffect/City/02_dustSmoke_White",
        "BattleEffect/City/03_dustSmoke_Splashes",
        "BattleEffect/City/04_dustSmoke_Beach",
        "BattleEffect/City/05_dustSmoke_Leaf",
        "BattleEffect/City/06_dustSmoke_Sky",
        "BattleEffect/City/07_dustSmoke_Light",
        "BattleEffect/City/08_dustSmoke_Room",
        "BattleEffect/City/09_dustSmoke_Sea"
    };

    /// <summary>
    /// Cut-in backgrounds indexed by the attacker's player type, or by DebugCutInType % 4 in debug.
    /// </summary>
    public static string[] CutInBgName =
    {
        "cutin/cutinBgPlayer",
        "cutin/cutinBgNPCL",
        "cutin/cutinBgEnemy",
        "cutin/cutinBgNPCR"
    };
    /// <summary>
    /// Cut-in folder prefixes: classic mode 0 or 2 uses the first and any other value the second.
    /// The cut-in number is appended as three digits.
    /// </summary>
    public static string[] CutInFolder =
    {
        "cutin/cutin",
        "cutin_renrovik/cutin"
    };


    /// <summary>
    /// Shared settings and scene objects for one battle. Quake curves and default backgrounds come
    /// from this object, and the parent objects are recreated for each battle.
    /// </summary>
    [System.Serializable]
    public class MainCtrl
    {
        public int BkupScenemode;
        public int BattleLongDistanceMode;//0遠距離じゃないMode 1が左　2が右 3が両方
        /// <summary>
        /// 1 when neither side has a leader: no approach walk, no special and shorter survival
        /// times.
        /// </summary>
        public int BattleShortMode;
        /// <summary>
        /// Sampled with QuakeTime from 1 to 60 for shake type 1 (big) and 2 (small).
        /// </summary>
        public AnimationCurve BigQuake;
        public AnimationCurve SmallQuake;

        /// <summary>
        /// Prefabs chosen per slot for the current battle, falling back to BattleBGDefault.
        /// </summary>
        public GameObject[] BattleBGList;
        public GameObject[] BattleBGDefault;
        /// <summary>
        /// Slots 0 and 1 are the left back and front, and 2 and 3 the right back and front.
        /// </summary>
        public int[] BGIndex;
        /// <summary>
        /// Per slot in m_BattleAllData order; types 5, 6, 9 and 10 launch projectiles.
        /// </summary>
        public int[] WeaponType;
        public int[] ElementType;

        public GameObject sspMasterOBJ;

        public GameObject BattleParentOBJ;
        public GameObject CharaParentOBJ;
        public GameObject BgParentOBJ;
        public GameObject CutInParentOBJ;

        /// <summary>
        /// Counter for the countdown states. In RUN it is 1 while any soldier is still active.
        /// </summary>
        public int battleSceneCount;
        /// <summary>
        /// 1 when the skip option, a B press at start, or the end of the skirmish asks the after
        /// states to show totals over the map.
        /// </summary>
        public int ShortBattleMode;
    }
    [System.Serializable]
    public class DebugCtrl
    {
        /// <summary>
        /// Non-zero after SetDebug; every state then takes its debug branch.
        /// </summary>
        public int debugMode;
        public GameObject[] DebugUnitLeader;
        public GameObject[] DebugUnitEscort;
        public int[] debugSpeed;

        /// <summary>
        /// Number of leader effect slots used per side. LeaderSS6MapEffect has one entry, so this
        /// must stay at 0 or 1.
        /// </summary>
        public int debugRadicalFlag;
        /// <summary>
        /// Split as (value / 2) % 2 for the cut-in side and value % 4 for the background.
        /// </summary>
        public int DebugCutInType;
        public int debugPlayerType;
    }

    [System.Serializable]
    public class CutInData
    {
        /// <summary>
        /// Only entry 0 of each object array is used. CutInNumber holds one number per side, and 0
        /// means no cut-in.
        /// </summary>
        public GameObject[] CutInOBJ;
        public GameObject[] CutInBGOBJ;
        /// <summary>
        /// Entry 0 counts RUN calls down to the cut-in.
        /// </summary>
        public int[] CutInCount;
        public int[] CutInNumber;
        public int CutInFlag;
    }
    [System.Serializable]
    public class CameraDataS
    {
        /// <summary>
        /// Indexed 0 main, 1 left, 2 right, 3 battle main, 4 map UI. Position plus EffectOffset is
        /// applied to cameras 0 to 3 every RUN call.
        /// </summary>
        public GameObject[] OBJ;
        public Camera[] Camera;
        public Vector3[] Position;
        public Vector3[] EffectOffset;
        /// <summary>
        /// 0 none, 1 big shake, 2 small shake. QuakeTime is the curve time.
        /// </summary>
        public int QuakeFlag;
        public float QuakeTime;
        /// <summary>
        /// Non-zero while the screen is split into two halves.
        /// </summary>
        public int DoubleFlag;
    }
    [System.Serializable]
    public class BattleBGDataOne
    {
        public GameObject OBJ;
        public List<GameObject> Child;
        /// <summary>
        /// Start positions of all descendants. Their z is used as a scroll factor, and their x is
        /// rewritten each scroll step.
        /// </summary>
        public Vector3[] ChildPos;
        public BattleBGDataOne()
        {
            Child = new List<GameObject>();
        }
    }
    [System.Serializable]
    public class BattleBGData
    {
        /// <summary>
        /// Split-line effect created once and destroyed in END; back and front have one entry per
        /// side.
        /// </summary>
        public GameObject EffectOBJ;
        public Animator EffectAnime;
        public BattleBGDataOne[] Back;
        public BattleBGDataOne[] Front;

        public BattleBGData()
        {
            Back = new BattleBGDataOne[2];
            Front = new BattleBGDataOne[2];
        }
    }
    /// <summary>
    /// State of one soldier. Positions and step counts come from NOMAL_BATTLE_SET, and the phase
    /// and timers are driven by RUN.
    /// </summary>
    [System.Serializable]
    public class BattleDataOne
    {
        public GameObject battleOBJ;
        public SpriteStudioCTRL battleSSP;
        public Animator MyEffectAnime;
        public GameObject ShadowOBJ;
        public Transform CharaBodyTrans;
        public GameObject MoveEffectOBJ;
        public Vector3 MoveVEC;
        public Vector3 OneMoveVEC;
        /// <summary>
        /// NowPos is the current local position. StartPos and TagetPos are the walk's ends, MovePos
        /// their horizontal difference and OneMovePos the per-call step.
        /// </summary>
        public Vector3 NowPos;
        public Vector3 StartPos;
        public Vector3 TagetPos;
        public Vector3 MovePos;
        public Vector3 OneMovePos;
        /// <summary>
        /// Horizontal layout offset, used to keep checked slots apart.
        /// </summary>
        public float OffsetX;

        /// <summary>
        /// Calls to idle before walking, and walk steps including the start delay.
        /// </summary>
        public int IdleFrame;
        public int moveFrame;
        /// <summary>
        /// 0, then 1000 idle, 1001 walk, 1010 attack, 1025/1030 recovery, 1040/1050 idle, 1100 exit
        /// and 1190 done.
        /// </summary>
        public int CharacterActionPhase;
        public int MoveWaitCount;
        /// <summary>
        /// Active calls left before the soldier leaves.
        /// </summary>
        public int DeathCount;
        public int DamageCount;
        public int DamageIntervalCount;
        public int AttackCount;
        public int AttackDelayPattern;
        public int DeathType;//0:サイレント　1:エフェクトあり
        public int NowAttackType;
        public int WeaponType;
        /// <summary>
        /// Share of the side's HP. nowDamage is its share of the damage, and tmpDamage is the part
        /// not yet queued for display.
        /// </summary>
        public int Hp;
        public int nowDamage;
        public int tmpDamage;
    }
    /// <summary>
    /// The two leader special effects of one soldier: [0] sorts in front and [1] behind. RunFlag
    /// and ExPaintOfFlag count calls until they are shown or hidden again.
    /// </summary>
    [System.Serializable]
    public class BattleLeaderSS6MapEffect
    {
        public GameObject[] ss6ParentOBJ;
        public SpriteStudioCTRL[] ss6SSP;
        public int RunFlag;
        public int ExPaintOfFlag;
        public int ActionWaitMax;
        public int ActionWaitCount;

        public BattleLeaderSS6MapEffect()
        {
            ss6ParentOBJ = new GameObject[2];
            ss6SSP = new SpriteStudioCTRL[2];
            RunFlag = 0;
            ExPaintOfFlag = 0;
        }
    }
    /// <summary>
    /// One screen side. Data holds ten soldiers, of which CharaCount are used. NowPos and
    /// OneMovePos drive the side camera scroll.
    /// </summary>
    [System.Serializable]
    public class BattleDataS
    {
        public int UnitNumber;
        public int VoiceNumber;
        public int EscortNumber;//Monster
        public int unitSize;

        public BattleDataOne[] Data;
        public int CharaCount;
        public int KillCount;

        public Vector3 NowPos;
        public Vector3 OneMovePos;


        /// <summary>
        /// 1000 while the camera scrolls and 1010 once its moveFrame calls are used up.
        /// </summary>
        public int BattleBGMovePhase;
        public int moveFrame;
        public int[] UnitAttackType;
        public int moveSpeed;//速度　情報が無ければ敵味方同じになる。
        public int moveDistance;//移動距離　速度*1000
        public int EscortFlag;

        /// <summary>
        /// TotalDamage is negative, capped at the unit's HP.
        /// </summary>
        public int Damage;
        public int TotalDamage;

        /// <summary>
        /// 0 when the side cannot hit: a negative speed or out of range.
        /// </summary>
        public int AttackFlag;
        public int MoveFlag; //1 戦闘前 後 移動する
        public int MoveEffectIndex;

        public int LeaderFlag;
        public int LeaderAttackCount;//戦闘中１回だけ出現
        /// <summary>
        /// Set when LeaderAttackDelay runs out. LeaderAttackDamage counts calls until the special
        /// hits the other side.
        /// </summary>
        public int LeaderAttackFlag;
        public int LeaderAttackDelay;
        public int LeaderAttackDamage;
        /// <summary>
        /// Last soldier hit by this side; the search continues downward from here.
        /// </summary>
        public int TargetIndex;

        public Object AnimeController;
        public BattleLeaderSS6MapEffect[] LeaderSS6MapEffect;//バトルユニットに対してリーダー一体に対して２個必ず出す

        /// <summary>
        /// Starts with ten soldier slots, CharaCount 10 and exactly one leader effect slot.
        /// </summary>
        public BattleDataS()
        {
            Data = new BattleDataOne[10];
            for (int i = 0; i < 10; i++)
            {
                Data[i] = new BattleDataOne();
            }
            CharaCount = 10;
            KillCount = 0;
            UnitAttackType = new int[2];

            LeaderSS6MapEffect = new BattleLeaderSS6MapEffect[1];
            for (int i = 0; i < 1; i++)
            {
                LeaderSS6MapEffect[i] = new BattleLeaderSS6MapEffect();
            }
        }
    }

    /// <summary>
    /// One unit in the simple sequence: its map object, the animated copy and the points and
    /// per-call steps of the two legs.
    /// </summary>
    [System.Serializable]
    public class BeforeBattleDataOne
    {
        public GameObject OriginalOBJ;
        public GameObject CopyOBJ;
        public SpriteStudioCTRL SSCtrl;
        public Vector3 StartPos;
        public Vector3 TagetPos;
        public Vector3 InAreaPos;
        public Vector3 NowPos;
        public Vector3 InAreaMoveForce;
        public Vector3 TagetMoveForce;

        public BeforeBattleDataOne()
        {
            OriginalOBJ = null;
            CopyOBJ = null;
            SSCtrl = null;
            StartPos = Vector3.zero;
            TagetPos = Vector3.zero;
            InAreaPos = Vector3.zero;
            NowPos = Vector3.zero;
            InAreaMoveForce = Vector3.zero;
            TagetMoveForce = Vector3.zero;
        }
    }
    /// <summary>
    /// Data for the simple sequence and the zoom-in: result direction, band background and the two
    /// units.
    /// </summary>
    [System.Serializable]
    public class BeforeBattleData
    {
        public int VictoryDir;//0が左　１右　//左に攻撃した奴が 0 
        public GameObject BGObj;
        public Animator BGAnime;

        public BeforeBattleDataOne Select;
        public BeforeBattleDataOne Taget;

        public BeforeBattleData()
        {
        }
    }
    /// <summary>
    /// Zoom state. maxFrameIn, maxFrameOut and the size curves are read but not assigned in this
    /// class. Original is the camera position before the zoom, Pos the current one and OneMove the
    /// per-call step.
    /// </summary>
    [System.Serializable]
    public class BattleBeforeAfter
    {
        public float maxFrameIn;
        public float maxFrameOut;
        public float Count;

        public AnimationCurve CameraOrthographicSizeIn;
        public AnimationCurve CameraOrthographicSizeOut;

        public Vector3 Pos;
        public Vector3 Target;
        public Vector3 OneMove;
        public Vector3 Original;

        /// <summary>
        /// Working vectors: tmp0 and tmp1 are the unit positions, tmp3 the clamped midpoint and
        /// tmp4 the camera travel.
        /// </summary>
        public Vector3 tmp0;
        public Vector3 tmp1;
        public Vector3 tmp2;
        public Vector3 tmp3;
        public Vector3 tmp4;

        public GameObject TagetCursorOBJ;
        public Animator TagetCurorAnime;

        public GameObject AttackCursorOBJ;
        public Animator AttackCurorAnime;

        public BattleBeforeAfter()
        {
        }
    }
    /// <summary>
    /// One transition prefab with its animated Battle child and its render camera.
    /// </summary>
    [System.Serializable]
    public class BattleTransition
    {
        public GameObject Obj;
        public GameObject Child;
        public Animator Anime;

        public Camera ChildCamera;
        public GameObject ChildCameraObj;
        public BattleTransition()
        {
        }
    }
    /// <summary>
    /// Per-side petrify effect shown at the leader during a special. It is created by Load, shown
    /// by CkReaderSpecialEffect and destroyed by MyDestroy.
    /// </summary>
    [System.Serializable]
    public class BattleSpecialEffect
    {
        public GameObject Parent;
        public Transform ParentTrans;

        public GameObject[] AttackStone;

        public BattleSpecialEffect(Transform trans)
        {
            Parent = new GameObject();
            Parent.name = "BattleSpecialEffectParent";
            ParentTrans = Parent.transform;
            ParentTrans.SetParent(trans);

            AttackStone = new GameObject[2];

            ReSet();
        }

        public void ReSet()
        {
            for (int i = 0; i < 2; ++i)
            {
                AttackStone[i] = null;
            }
        }
        /// <summary>
        /// Creates a hidden effect only for sides whose AttackStoneFlag SetData set. The other
        /// entry stays null.
        /// </summary>
        public void Load(BattleCntrol battleCntrol)
        {
            for (int i = 0; i < 2; ++i)
            {
                if (battleCntrol.battleCntrolSetUpDatas[i].AttackStoneFlag != 0)
                {
                    var obj = Resources.Load<GameObject>("BattleEffect/Integration/basiliske_eye");
                    AttackStone[i] = Instantiate(obj);
                    AttackStone[i].SetActive(false);
                    AttackStone[i].transform.SetParent(ParentTrans);
                }
            }
        }

        /// <summary>
        /// Shows the side's effect at the leader's position; sides without the flag are skipped.
        /// </summary>
        public void CkReaderSpecialEffect(BattleCntrol battleCntrol, int index, Vector3 pos)
        {
            int j = index;
            if (battleCntrol.battleCntrolSetUpDatas[j].AttackStoneFlag != 0)
            {
                AttackStone[j].SetActive(true);
                AttackStone[j].transform.localPosition = pos;

            }

        }

        /// <summary>
        /// Destroys both entries and clears them, so a later Load starts empty.
        /// </summary>
        public void MyDestroy()
        {
            for (int i = 0; i < 2; ++i)
            {
                Destroy(AttackStone[i]);
                AttackStone[i] = null;
            }
        }
    }
    /// <summary>
    /// Action list of one soldier, with up to 16 entries of type, time and wait. max is both the
    /// count and the next write index.
    /// </summary>
    [System.Serializable]
    public class BattleControlOne
    {
        public int index;
        public int max;
        public int[] acionTypeTbl;
        public int[] acionTimeTbl;
        public int[] acionWaitTbl;

        public BattleControlOne()
        {
            acionTypeTbl = new int[16];
            acionTimeTbl = new int[16];
            acionWaitTbl = new int[16];

            ReSet();
        }
        /// <summary>
        /// Empties the list. CalcBattleTime appends from max, so this must run before each battle.
        /// </summary>
        public void ReSet()
        {
            index = 0;
            max = 0;
            for (int i = 0; i < 16; i++)
            {
                acionTypeTbl[i] = 0;
                acionTimeTbl[i] = 0;
                acionWaitTbl[i] = 0;
            }
        }
    }
    /// <summary>
    /// Attack data of one soldier per attack type: whether it is used, plus its timing and sound
    /// values.
    /// </summary>
    [System.Serializable]
    public class BattleAttackInfoOne
    {
        public int[] Used;
        public int[] attackFrame;
        public int[] reverbFrame;
        public int[] hitFrame;
        public int[] hitSe;
        public BattleAttackInfoOne()
        {
            Used = new int[(int)GameCommon.GameDefine.BATTLE_ATTACK_TYPE.BATTLE_ATTACK_MAX];
            attackFrame = new int[4];
            reverbFrame = new int[4];
            hitFrame = new int[4];
            hitSe = new int[4];
        }
        /// <summary>
        /// Clears every attack type back to unused with zero timings.
        /// </summary>
        public void ReSet()
        {
            for (int i = 0; i < (int)GameCommon.GameDefine.BATTLE_ATTACK_TYPE.BATTLE_ATTACK_MAX; i++)
            {
                Used[i] = 0;
                attackFrame[i] = 0;
                reverbFrame[i] = 0;
                hitFrame[i] = 0;
                hitSe[i] = 0;
            }
        }
    }
    /// <summary>
    /// Per-soldier arrays for one side, ten entries each: alive flags, HP at start and now, damage,
    /// and attack and action data.
    /// </summary>
    [System.Serializable]
    public class BattleCharacterInfoOne
    {
        public int[] alive;
        public int[] deathFlag;
        public int[] deathCount;
        public int[] startHp;
        public int[] nowHp;
        public int[] startDamage;
        public int[] nowDamage;

        public BattleAttackInfoOne[] attackInfoOne;
        public BattleControlOne[] battleControlOne;

        public BattleCharacterInfoOne()
        {
            alive = new int[10];
            deathFlag = new int[10];
            deathCount = new int[10];
            startHp = new int[10];
            nowHp = new int[10];

            startDamage = new int[10];
            nowDamage = new int[10];

            attackInfoOne = new BattleAttackInfoOne[10];
            battleControlOne = new BattleControlOne[10];

            for (int i = 0; i < 10; i++)
            {
                //alive
                alive[i] = 0;
                attackInfoOne[i] = new BattleAttackInfoOne();
                battleControlOne[i] = new BattleControlOne();
            }
        }
        /// <summary>
        /// Clears all ten soldiers, including their attack and action lists.
        /// </summary>
        public void ReSet()
        {
            for (int i = 0; i < 10; i++)
            {
                //alive
                alive[i] = 0;
                deathFlag[i] = 0;
                deathCount[i] = 0;
                startHp[i] = 0;
                nowHp[i] = 0;
                startDamage[i] = 0;
                nowDamage[i] = 0;
                attackInfoOne[i].ReSet();
                battleControlOne[i].ReSet();
            }
        }
    }

    /// <summary>
    /// Setup for one side, filled by SetData from the scene info and refined by CalcBattleTime.
    /// </summary>
    [System.Serializable]
    public class BattleCntrolSetUpData
    {
        public UnitCTRL UnitCTRLData;

        public int maxHp;
        public int startHp;
        public int nowHp;
        public int totalHpDamage;//相手がプレイヤーユニットだった時に相手に与えたダメージ　石化用
        public int totalSoldier;
        public int totalDeath;
        public int characterNumber;
        public int classNumber;

        public int AttackRangeMinNumber;
        public int AttackRangeMaxNumber;
        public int AttackRangeFlag;

        public int MyStoneFlag;//1 石化担っている
        public int AttackStoneFlag;

        public GameCommon.UnitAnimeData unitAnimeData;

        public int escortFlag;
        public int escortCharacterNumber;
        public int escortClassNumber;
        public int SingleMonsterFlag;



        public int leaderFlag;
        public GameCommon.UnitAnimeData escortunitAnimeData;

        public BattleCntrolSetUpData()
        {
        }
        /// <summary>
        /// Defaults for a battle without scene data: one soldier with 1 HP, range 1 to 1 and in
        /// range, no escort, leader or petrify.
        /// </summary>
        public void ReSet()
        {
            maxHp = 1;
            startHp = maxHp;
            nowHp = startHp;
            totalHpDamage = 0;
            totalSoldier = 1;
            totalDeath = 0;
            characterNumber = 100;
            classNumber = 129;
            AttackRangeMinNumber = 1;
            AttackRangeMaxNumber = 1;
            AttackRangeFlag = 1;
            MyStoneFlag = 0;
            AttackStoneFlag = 0;
            escortFlag = 0;
            SingleMonsterFlag = 0;
            leaderFlag = 0;
        }
    }
    /// <summary>
    /// Per-battle logic data for both sides. UnitDistance is 1 after ReSet, 0 after SetData, and
    /// the measured distance after CalcBattleTime.
    /// </summary>
    [System.Serializable]
    public class BattleCntrol
    {
        public BattleCntrolSetUpData[] battleCntrolSetUpDatas;
        public BattleCharacterInfoOne[] CharaInfoOne;
        public int UnitDistance;
        public BattleCntrol()
        {
            battleCntrolSetUpDatas = new BattleCntrolSetUpData[2];
            CharaInfoOne = new BattleCharacterInfoOne[2];

            for (int i = 0; i < 2; i++)
            {
                battleCntrolSetUpDatas[i] = new BattleCntrolSetUpData();
                CharaInfoOne[i] = new BattleCharacterInfoOne();
            }
        }
        /// <summary>
        /// Must run before SetData so that leftover action entries and HP from the previous battle
        /// are gone.
        /// </summary>
        public void ReSet()
        {
            UnitDistance = 1;
            for (int i = 0; i < 2; i++)
            {
                battleCntrolSetUpDatas[i].ReSet();
                CharaInfoOne[i].ReSet();
            }
        }
        public void SetData()
        {
        }
        /// <summary>
        /// Fills both sides from the scene info. totalDamage[k] is always subtracted from the other
        /// side, soldier counts and deaths are capped at 10, and character and class numbers are
        /// parsed from animation names.
        /// </summary>
        public void SetData(UnitManager _unitManager, GameCommon.BattleSceneInfo _sceneInfo)
        {
            for (int i = 0; i < 2; i++)
            {
                battleCntrolSetUpDatas[i].UnitCTRLData = _sceneInfo.attackUnit[i];
                battleCntrolSetUpDatas[i].maxHp = _sceneInfo.HP_MAX[i];
                battleCntrolSetUpDatas[i].startHp = _sceneInfo.HP[i];
                battleCntrolSetUpDatas[i].nowHp = battleCntrolSetUpDatas[i].startHp;
                battleCntrolSetUpDatas[i].totalHpDamage = _sceneInfo.totalDamage[(i + 1) % 2];
                battleCntrolSetUpDatas[i].totalSoldier = _sceneInfo.charactorCount[i];
                if (battleCntrolSetUpDatas[i].totalSoldier > 10)
                {
                    battleCntrolSetUpDatas[i].totalSoldier = 10;
                }
                battleCntrolSetUpDatas[i].totalDeath = _sceneInfo.killCount[(i + 1) % 2];
                if (battleCntrolSetUpDatas[i].totalDeath > 10)
                {
                    battleCntrolSetUpDatas[i].totalDeath = 10;
                }
                battleCntrolSetUpDatas[i].characterNumber = int.Parse(battleCntrolSetUpDatas[i].UnitCTRLData.GetCharactorAnimeFileName());
                battleCntrolSetUpDatas[i].classNumber = int.Parse(battleCntrolSetUpDatas[i].UnitCTRLData.classData.animeFileName);

                // ドレスアップ時のアニメーション表示切り替えに対応
                if (battleCntrolSetUpDatas[i].classNumber == 112 && battleCntrolSetUpDatas[i].UnitCTRLData.classData.classID == 158)
                {
                    battleCntrolSetUpDatas[i].classNumber = 158;
                }
                if (battleCntrolSetUpDatas[i].characterNumber == 101 && battleCntrolSetUpDatas[i].classNumber == 158)
                {
                    battleCntrolSetUpDatas[i].classNumber = 112;
                }

                string getname = battleCntrolSetUpDatas[i].UnitCTRLData.GetGuardCharactorAnimeFileName();

                battleCntrolSetUpDatas[i].unitAnimeData = _unitManager.GetUnitAnimeData(battleCntrolSetUpDatas[i].characterNumber, battleCntrolSetUpDatas[i].classNumber);


                // A guard makes the side escorted; its character and class numbers both come from
                // the guard's animation name.
                if (_sceneInfo.guardCharactor[i] != -1)
                {
                    battleCntrolSetUpDatas[i].escortFlag = 1;
                    battleCntrolSetUpDatas[i].escortCharacterNumber = int.Parse(getname);
                    battleCntrolSetUpDatas[i].escortClassNumber = int.Parse(getname);
                    battleCntrolSetUpDatas[i].escortunitAnimeData = _unitManager.GetUnitAnimeData(battleCntrolSetUpDatas[i].escortCharacterNumber, battleCntrolSetUpDatas[i].escortClassNumber);
                }
                else
                {
                    battleCntrolSetUpDatas[i].escortFlag = 0;
                }

                battleCntrolSetUpDatas[i].leaderFlag = 0;

                // unitType other than 1 marks a leader. A leader without an escort is a single
                // monster holding all the HP.
                if (_sceneInfo.unitType[i] != 1)
                {
                    battleCntrolSetUpDatas[i].leaderFlag = 1;
                }
                battleCntrolSetUpDatas[i].SingleMonsterFlag = 0;
                if (battleCntrolSetUpDatas[i].leaderFlag != 0 && battleCntrolSetUpDatas[i].escortFlag == 0)
                {
                    battleCntrolSetUpDatas[i].SingleMonsterFlag = 1;
                }

                //HpSet
                if (battleCntrolSetUpDatas[i].SingleMonsterFlag != 0)
                {
                    CharaInfoOne[i].startHp[0] = battleCntrolSetUpDatas[i].startHp;
                }
                else if (battleCntrolSetUpDatas[i].escortFlag != 0)
                {
                    // The leader gets up to maxHp / 10. Each later soldier gets maxHp / 10 while
                    // more than that remains, and the last takes the rest. Example: maxHp 1000, hp
                    // 650, four soldiers give 100, 100, 100, 350.
                    int hp = battleCntrolSetUpDatas[i].startHp;
                    int hpMax = battleCntrolSetUpDatas[i].maxHp / 10;
                    int hpDiv = (battleCntrolSetUpDatas[i].maxHp / 10);
                    if (hp >= hpDiv)
                    {
                        CharaInfoOne[i].startHp[0] = hpDiv;
                        hp -= hpDiv;
                    }
                    else
                    {
                        CharaInfoOne[i].startHp[0] = hp;
                        hp = 0;
                    }

                    for (int j = 1; j < battleCntrolSetUpDatas[i].totalSoldier; j++)
                    {
                        if (hp > hpMax && j != battleCntrolSetUpDatas[i].totalSoldier - 1)
                        {
                            CharaInfoOne[i].startHp[j] = hpMax;
                            hp -= hpMax;
                        }
                        else
                        {
                            CharaInfoOne[i].startHp[j] = hp;
                            hp = 0;
                        }
                    }
                }
                else
                {
                    int hp = battleCntrolSetUpDatas[i].startHp;
                    int hpMax = battleCntrolSetUpDatas[i].maxHp / 10;

                    // One soldier takes all the HP. Otherwise the same chunking runs from slot 0.
                    // Example: maxHp 500, hp 120, three soldiers give 50, 50, 20.
                    if (battleCntrolSetUpDatas[i].totalSoldier == 1)
                    {
                        CharaInfoOne[i].startHp[0] = battleCntrolSetUpDatas[i].startHp;
                    }
                    else
                    {
                        for (int j = 0; j < battleCntrolSetUpDatas[i].totalSoldier; j++)
                        {
                            if (hp > hpMax && j != battleCntrolSetUpDatas[i].totalSoldier - 1)
                            {
                                CharaInfoOne[i].startHp[j] = hpMax;
                                hp -= hpMax;
                            }
                            else
                            {
                                CharaInfoOne[i].startHp[j] = hp;
                                hp = 0;
                            }
                        }
                    }
                }
                for (int j = 0; j < battleCntrolSetUpDatas[i].totalSoldier; j++)
                {
                    CharaInfoOne[i].alive[j] = 1;
                    CharaInfoOne[i].nowHp[j] = CharaInfoOne[i].startHp[j];
                }

                // Slot 0 takes its attack data from the unit's anime data, for attack types below
                // BATTLE_ATTACK_3.
                for (int j = 0; j < (int)GameCommon.GameDefine.BATTLE_ATTACK_TYPE.BATTLE_ATTACK_3; j++)
                {
                    CharaInfoOne[i].attackInfoOne[0].Used[j] = 0;
                    if (battleCntrolSetUpDatas[i].unitAnimeData.AttackFlag[j] != 0)
                    {
                        CharaInfoOne[i].attackInfoOne[0].Used[j] = 1;
                        CharaInfoOne[i].attackInfoOne[0].attackFrame[j] = battleCntrolSetUpDatas[i].unitAnimeData.AttackFrame[j];
                        CharaInfoOne[i].attackInfoOne[0].reverbFrame[j] = battleCntrolSetUpDatas[i].unitAnimeData.ReverbFrame[j];
                        CharaInfoOne[i].attackInfoOne[0].hitFrame[j] = battleCntrolSetUpDatas[i].unitAnimeData.HitFrame[j];
                        CharaInfoOne[i].attackInfoOne[0].hitSe[j] = battleCntrolSetUpDatas[i].unitAnimeData.HitSE[j];
                    }
                }
                // The other soldiers use the escort's anime data when there is one, and the unit's
                // own otherwise.
                GameCommon.UnitAnimeData _animeData = battleCntrolSetUpDatas[i].unitAnimeData;
                if (battleCntrolSetUpDatas[i].escortFlag != 0)
                {
                    _animeData = battleCntrolSetUpDatas[i].escortunitAnimeData;
                }

                for (int j = 1; j < battleCntrolSetUpDatas[i].totalSoldier; j++)
                {
                    for (int k = 0; k < (int)GameCommon.GameDefine.BATTLE_ATTACK_TYPE.BATTLE_ATTACK_3; k++)
                    {
                        CharaInfoOne[i].attackInfoOne[j].Used[k] = 0;
                        if (_animeData.AttackFlag[k] != 0)
                        {
                            CharaInfoOne[i].attackInfoOne[j].Used[k] = 1;
                            CharaInfoOne[i].attackInfoOne[j].attackFrame[k] = _animeData.AttackFrame[k];
                            CharaInfoOne[i].attackInfoOne[j].reverbFrame[k] = _animeData.ReverbFrame[k];
                            CharaInfoOne[i].attackInfoOne[j].hitFrame[k] = _animeData.HitFrame[k];
                            CharaInfoOne[i].attackInfoOne[j].hitSe[k] = _animeData.HitSE[k];
                        }
                    }
                }

                battleCntrolSetUpDatas[i].AttackRangeMinNumber =
                    battleCntrolSetUpDatas[i].UnitCTRLData.weaponData.range_MIN;
                battleCntrolSetUpDatas[i].AttackRangeMaxNumber =
                    battleCntrolSetUpDatas[i].UnitCTRLData.weaponData.range_MAX;
                // In range until CalcBattleTime compares the weapon range with the distance.
                battleCntrolSetUpDatas[i].AttackRangeFlag = 1;

                int checkNumber;
                int checkIndex = (i + 1) % 2;
                // When bit 4 of skill effect 16 is set and this side dealt damage, the opponent's
                // remaining HP after that damage is tested. An odd value (clamped at 0 first)
                // marks the opponent petrified and this side as the attacker.
                checkNumber = battleCntrolSetUpDatas[i].UnitCTRLData.GetSkillEffect(16);
                if ((checkNumber & 4) != 0)
                {
                    if (_sceneInfo.totalDamage[i] > 0)
                    {
                        int checkHp = battleCntrolSetUpDatas[checkIndex].startHp - battleCntrolSetUpDatas[checkIndex].totalHpDamage;
                        if (checkHp < 0)
                        {
                            checkHp = 0;

                        }
                        if ((checkHp & 1) == 1)
                        {
                            battleCntrolSetUpDatas[checkIndex].MyStoneFlag = 1;
                            battleCntrolSetUpDatas[i].AttackStoneFlag = 1;
                            Debug.Log("<color=red>[ 石化した ]  " +
                                _sceneInfo.attackUnit[i].GetCharactorName() +
                                "</color>");
                        }
                    }
                }
            }

            // Distance is left at 0 until CalcBattleTime measures it.
            UnitDistance = 0;
        }



        /// <summary>
        /// Measures the distance between the two units and marks each side in range when the
        /// distance is between its weapon minimum and maximum, inclusive; example: range 1 to 2 at
        /// distance 2 is in range. It then appends type 1 with a random time of 0 to 59 for every
        /// escort soldier, followed by type 2 with time 30 for every soldier.
        /// </summary>
        public void CalcBattleTime(UnitManager _unitManager)
        {
            UnitDistance = _unitManager.CalcUnitDistance(battleCntrolSetUpDatas[0].UnitCTRLData.GetUnitCTRLIndex(), battleCntrolSetUpDatas[1].UnitCTRLData.GetUnitCTRLIndex() );
            for (int i = 0; i < 2; i++)
            {
                battleCntrolSetUpDatas[i].AttackRangeFlag = 0;
                if (battleCntrolSetUpDatas[i].AttackRangeMinNumber <= UnitDistance
                    && battleCntrolSetUpDatas[i].AttackRangeMaxNumber >= UnitDistance)
                {
                    battleCntrolSetUpDatas[i].AttackRangeFlag = 1;
                }
            }

            for (int i = 0; i < 2; i++)
            {
                if (battleCntrolSetUpDatas[i].escortFlag > 0)
                {
                    for (int j = 1; j < battleCntrolSetUpDatas[i].totalSoldier; j++)
                    {
                        CharaInfoOne[i].battleControlOne[j].acionTypeTbl[CharaInfoOne[i].battleControlOne[j].max] = 1;
                        CharaInfoOne[i].battleControlOne[j].acionTimeTbl[CharaInfoOne[i].battleControlOne[j].max] = UnityEngine.Random.Range(0, 60);
                        CharaInfoOne[i].battleControlOne[j].max++;
                    }
                }
            }

            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < battleCntrolSetUpDatas[i].totalSoldier; j++)
                {
                    CharaInfoOne[i].battleControlOne[j].acionTypeTbl[CharaInfoOne[i].battleControlOne[j].max] = 2;
                    CharaInfoOne[i].battleControlOne[j].acionTimeTbl[CharaInfoOne[i].battleControlOne[j].max] = 30;
                    CharaInfoOne[i].battleControlOne[j].max++;
                }
            }
        }
    }



    //戦闘画面で使用し続けるデータ
    [System.Serializable]
    public class BattleAllData
    {
        /// <summary>
        /// Data kept for the whole skirmish in four slots: 0 and 1 are the two units in attack
        /// order, and 2 and 3 their guards.
        /// </summary>
        public int AttackType;
        public UnitCTRL[] unitCTRL;
        public int[] AttackFlag;
        /// <summary>
        /// IDs of 0 mean the slot is empty; unitAnimeData holds the data looked up for each
        /// non-zero ID.
        /// </summary>
        public int[] CharacterID;
        public int[] ClassNumber;
        public GameCommon.UnitAnimeData[] unitAnimeData;
        public int[] UnitSize;
        public int[] UnitSpeed;

        public BattleAllData()
        {
            AttackType = 0;
            unitCTRL = new UnitCTRL[4];
            CharacterID = new int[4];
            ClassNumber = new int[4];
            unitAnimeData = new GameCommon.UnitAnimeData[4];
            UnitSize = new int[4];
            UnitSpeed = new int[4];
        }
    }
}
