/*
 * Pools pre-built battle effect objects and plays them with a frame-counted delay and lifetime,
 * and queues damage that lands after a delay. Each of three effect types has two groups of 32
 * instances; the constructor creates the groups, Initialized builds their containers,
 * LoadAndInstantiate clones one prefab into every slot of a group, ObjActive hands out slots in
 * turn, and MyUpdata must be called each tick to show and hide them. DelayDamage holds up to 64
 * pending hits and, when one's delay expires, subtracts it from the battle data, spawns its digits
 * and refreshes the battle meter.
 */
using System;
using UnityEngine;
/// <summary>
/// エフェクト管理
/// </summary>
[Serializable]
public class BattleEffectManager : MonoBehaviour
{
    //---------------
    //コンポーネントの設定
    /// <summary>
    /// Layer
    /// </summary>
    int m_layer;

    /// <summary>
    /// Root object created in Initialized under the given parent; all six effect groups hang
    /// beneath it.
    /// </summary>
    GameObject Parent;
    Transform trans;

    /// <summary>
    /// One pooled effect instance: Used is 1 while it is counting down its delay or its lifetime,
    /// Pos is the position without Offset, and Delay and Count are ticks consumed by MyUpdata.
    /// </summary>
    [Serializable]
    public class BattleEffectOne
    {
        public int Used;
        public GameObject battleOBJ;
        public Vector3 Pos;
        public Vector3 Offset;
        public Vector3 Scale;
        public int Delay;
        public int Count;

        public BattleEffectOne()
        {
            ReSet();

        }
        public void ReSet()
        {
            Used = 0;
            battleOBJ = null;
            Delay = 0;
            Count = 0;
        }
        public void MyDestroy()
        {
            // Clearing the reference after destroying makes later ObjActive calls skip this slot
            // until it is instantiated again.
            if (battleOBJ != null) UnityEngine.Object.Destroy(battleOBJ);
            ReSet();
        }

        public void ObjInstantiate(BattleSceneMain _BattleSceneMain, GameObject _OBJ, Transform _Parent, Vector3 _Off, int _layer)
        {
            // The clone starts hidden and only Offset is kept here; position and scale are applied
            // when the slot is activated.
            battleOBJ = GameObject.Instantiate(_OBJ);
            battleOBJ.transform.SetParent(_Parent);
            _BattleSceneMain.SetSortingLayer(battleOBJ.transform);
            _BattleSceneMain.SetObjLayer(battleOBJ.transform, _layer, null);
            battleOBJ.SetActive(false);
            Offset = _Off;
        }
        public void ObjActive(Vector3 _Pos, Vector3 _Scale, int _Delay, int _Count)
        {
            // Has no effect until ObjInstantiate has made an object, so activating a group before
            // LoadAndInstantiate does nothing.
            if (battleOBJ != null)
            {
                Used = 1;
                Pos = _Pos;
                Scale = _Scale;
                battleOBJ.transform.localPosition = Pos + Offset;
                battleOBJ.transform.localScale = Scale;
                Delay = _Delay;
                Count = _Count;
                // With a delay of zero or less the effect shows at once; otherwise MyUpdata shows
                // it when the delay runs out.
                if (Delay <= 0) battleOBJ.SetActive(true);
            }
        }
        public void MyUpdata()
        {
            if (Used > 0)
            {
                // Delay is spent before Count: with Delay 2 and Count 3 the object appears on the
                // second call and is hidden, with Used cleared, on the fifth. A Count of 0 never
                // hides it, and Used stays 1.
                if (Delay > 0)
                {
                    Delay--;
                    if (Delay <= 0)
                    {
                        if (battleOBJ != null) battleOBJ.SetActive(true);
                    }
                }
                else if (Count > 0)
                {
                    Count--;
                    if (Count <= 0)
                    {
                        battleOBJ.SetActive(false);
                        Used = 0;
                    }
                }
            }
        }
    }

    //---------------
    //コンポーネントの設定
    [Serializable]
    public class BattleEffectCtrl
    {

        /// <summary>
        /// 生成数
        /// </summary>
        int Max;
        /// <summary>
        /// Next slot to hand out; ObjActive walks it round the Max slots, so with 32 slots the 33rd
        /// activation reuses slot 0 and restarts it even if it is still showing.
        /// </summary>
        int Index;

        public BattleEffectOne[] One;

        /// <summary>
        /// Prefab loaded from Resources; ParentOBJ is a per-group container so a whole group can be
        /// destroyed at once.
        /// </summary>
        public GameObject Original;
        public GameObject ParentOBJ;
        public Transform ParentTrans;

        /// <summary>
        /// Delay, lifetime and scale given to every instance this group activates.
        /// </summary>
        public int DefaultDelay;
        public int DefaultCount;
        public Vector3 DefaultScale;

        public BattleEffectCtrl()
        {
            ReSet();
        }
        public void ReSet()
        {
            Max = 0;
            Index = 0;
            Original = null;
            ParentOBJ = null;
            ParentTrans = null;
            DefaultDelay = 0;
            DefaultCount = 0;
        }
        /// <summary>
        /// Allocates Max empty slots and the group container; slots get objects only in
        /// LoadAndInstantiate, which must follow.
        /// </summary>
        public void Initialized(int _Max, Transform _Parent, string _Name)
        {
            Max = _Max;
            Index = 0;
            One = new BattleEffectOne[Max];
            for (int i = 0; i < Max; i++)
            {
                One[i] = new BattleEffectOne();
            }
            ParentOBJ = new GameObject();
            ParentOBJ.name = _Name;
            ParentTrans = ParentOBJ.transform;
            ParentTrans.SetParent(_Parent);

        }
        public void LoadAndInstantiate(BattleSceneMain _BattleSceneMain, string _Str, int _Delay, int _Count, Vector3 _Scale, Vector3 _Off, int _layer)
        {
            //---
            //エフェクト読み込み
            Original = (GameObject)Resources.Load(_Str);

            //---
            //ゲームオブジェクトインスタンス化
            for (int i = 0; i < Max; i++)
            {
                // Each slot receives its own clone of the same prefab, with the same offset and
                // layer.
                One[i].ObjInstantiate(_BattleSceneMain, Original, ParentTrans, _Off, _layer);
            }
            //---
            DefaultDelay = _Delay;
            DefaultCount = _Count;
            DefaultScale = _Scale;

        }

        /// <summary>
        /// Destroying ParentOBJ also takes every clone parented beneath it.
        /// </summary>
        public void MyDestroy()
        {
            //親も管理から破棄する
            GameObject.Destroy(ParentOBJ);
            ReSet();
        }
        /// <summary>
        /// Unlike MyDestroy, keeps the container and slot array so LoadAndInstantiate can fill the
        /// group again with another prefab.
        /// </summary>
        public void ChildDestroy()
        {
            //子を破棄する
            Original = null;
            DefaultDelay = 0;
            DefaultCount = 0;
            DefaultScale = Vector3.zero;
            for (int i = 0; i < Max; i++)
            {
                One[i].MyDestroy();
            }
        }
        public void MyUpdata()
        {
            //---
            //エフェクト遅延処理(遅延管理と破棄管理を兼任)
            for (int i = 0; i < Max; i++)
            {
                One[i].MyUpdata();
            }
        }

        public void ObjActive(Vector3 _Pos)
        {
            // Takes the current Index and advances it before activation: with Max 32 and Index 31,
            // slot 31 is used and Index wraps to 0.
            int my_index = Index;
            Index++;
            if (Index >= Max)
            {
                Index = 0;
            }
            One[my_index].ObjActive(_Pos, DefaultScale, DefaultDelay, DefaultCount);
        }
    }


    //---------------
    //コンポーネントの設定
    BattleEffectCtrl[] HitEffect0;
    BattleEffectCtrl[] HitEffect1;
    BattleEffectCtrl[] HitEffect2;

    /// <summary>
    /// Three effect types, each with two groups at indexes 0 and 1, which Initialized names Left_
    /// and Right_; creating them here lets Initialized and the type switches assume non-null
    /// entries.
    /// </summary>
    public BattleEffectManager()
    {
        HitEffect0 = new BattleEffectCtrl[2];
        HitEffect1 = new BattleEffectCtrl[2];
        HitEffect2 = new BattleEffectCtrl[2];
        for (int i = 0; i < 2; i++)
        {
            HitEffect0[i] = new BattleEffectCtrl();
            HitEffect1[i] = new BattleEffectCtrl();
            HitEffect2[i] = new BattleEffectCtrl();
        }
    }

    public void Initialized(Transform _Parent)
    {
        // Layer applied to every clone, looked up by name once here.
        m_layer = LayerMask.NameToLayer("BattleCharacter");
        Parent = new GameObject();
        Parent.name = "EffectCTRLParent";
        trans = Parent.transform;
        trans.SetParent(_Parent);

        string side = "Left_";
        for (int i = 0; i < 2; i++)
        {
            if (i == 1)
            {
                side = "Right_";
            }
            // Each of the six groups gets 32 slots; the three types on a side share a container
            // name but are separate objects.
            HitEffect0[i].Initialized(32, Parent.transform, side + "EffectParent");
            HitEffect1[i].Initialized(32, Parent.transform, side + "EffectParent");
            HitEffect2[i].Initialized(32, Parent.transform, side + "EffectParent");
        }
    }

    public void LoadAndInstantiate(BattleSceneMain _BattleSceneMain, int _Type, int _Index, string _Str, int _Delay, int _Count, Vector3 _Scale, Vector3 _Off)
    {
        // A _Type outside 0 to 2 is ignored; _Index must be 0 or 1 or the array access throws.
        switch (_Type)
        {
            case 0:
                HitEffect0[_Index].LoadAndInstantiate(_BattleSceneMain, _Str, _Delay, _Count, _Scale, _Off, m_layer);
                break;
            case 1:
                HitEffect1[_Index].LoadAndInstantiate(_BattleSceneMain, _Str, _Delay, _Count, _Scale, _Off, m_layer);
                break;
            case 2:
                HitEffect2[_Index].LoadAndInstantiate(_BattleSceneMain, _Str, _Delay, _Count, _Scale, _Off, m_layer);
                break;
        }
    }

    public void MyUpdata()
    {
        // Ticks all six groups once per call, driving every delay and lifetime countdown.
        for (int i = 0; i < 2; i++)
        {
            HitEffect0[i].MyUpdata();
            HitEffect1[i].MyUpdata();
            HitEffect2[i].MyUpdata();
        }
    }

    public void ChildDestroy()
    {
        for (int i = 0; i < 2; i++)
        {
            HitEffect0[i].ChildDestroy();
            HitEffect1[i].ChildDestroy();
            HitEffect2[i].ChildDestroy();
        }
    }

    public void ObjActive(int _Type, int _Index, Vector3 _Pos)
    {
        switch (_Type)
        {
            case 0:
                HitEffect0[_Index].ObjActive(_Pos);
                break;
            case 1:
                HitEffect1[_Index].ObjActive(_Pos);
                break;
            case 2:
                HitEffect2[_Index].ObjActive(_Pos);
                break;
        }
    }
    
    //---------------
    //コンポーネントの設定
    //---
    [Serializable]
    public class DelayDamage
    {
        /// <summary>
        /// Fixed table of 64 pending damage entries: Used marks a live entry, and indexMain and
        /// indexSub pick the side and the unit within battleData that the damage lands on.
        /// </summary>
        public int Max;
        public int[] Used;
        public Vector3[] Pos;
        public int[] Damage;
        public int[] Delay;
        public int[] indexMain;
        public int[] indexSub;
        public BattleSceneMain.BattleDataS[] battleData;

        public BattleEffectOne[] One;
        public MapDamageNumber numberCtrl;

        public DelayDamage(MapDamageNumber _numberCtrl, BattleSceneMain.BattleDataS[] _battleData)
        {
            Max = 64;
            Used = new int[Max];
            Damage = new int[Max];
            Delay = new int[Max];
            indexMain = new int[Max];
            indexSub = new int[Max];

            One = new BattleEffectOne[Max];

            numberCtrl = _numberCtrl;
            battleData = _battleData;

            reset();
        }
        public void reset()
        {
            for (int i = 0; i < Max; i++)
            {
                Used[i] = 0;
                Damage[i] = 0;
                Delay[i] = 0;
                indexMain[i] = 0;
                indexSub[i] = 0;
            }
        }
        public int SetDelayDamage(int _indexMain, int _indexSub, int _damage, int _delay)
        {
            // Claims the first free entry and returns its index, or -1 when all 64 are pending, in
            // which case the damage is not recorded.
            for (int i = 0; i < Max; i++)
            {
                if (Used[i] == 0)
                {
                    Used[i] = 1;
                    Damage[i] = _damage;
                    Delay[i] = _delay;
                    indexMain[i] = _indexMain;
                    indexSub[i] = _indexSub;
                    return i;
                }
            }
            return -1;
        }
        public void MyUpData(UnitCTRL attackUnit, UnitCTRL targetUnit, GameCommon.BattleSceneInfo sceneInfo, WindowManager windowManager, BattleSceneMain.BattleDataS[] BattleDatas)
        {
            for (int i = 0; i < Max; i++)
            {
                if (Used[i] != 0)
                {
                    // A delay of 0 or 1 takes effect on the first call; the entry is freed before
                    // the damage is applied, so it can be reused at once.
                    Delay[i]--;
                    if (Delay[i] <= 0)
                    {
                        Used[i] = 0;
                        int num = Damage[i];
                        // Damage is subtracted from both the unit's nowDamage and the side's
                        // running Damage total.
                        battleData[indexMain[i]].Data[indexSub[i]].nowDamage -= num;
                        battleData[indexMain[i]].Damage -= num;

                        // Side 0 passes -1 and the other side passes 1 as SetNumber's placement
                        // argument.
                        int setPos = 1;
                        if (indexMain[i] == 0)
                        {
                            setPos = -1;
                        };
                        int m_PreIndex = -1;
                        // Emits digits lowest first, chaining each call to the index returned by
                        // the previous one: 123 yields 3, then 2, then 1. The do-while makes a
                        // damage of 0 still show a single 0.
                        do
                        {
                            m_PreIndex = numberCtrl.SetNumber(num % 10, battleData[indexMain[i]].Data[indexSub[i]].NowPos, m_PreIndex, setPos, 0, 0);
                            num = num / 10;
                        } while (num > 0);

                        // The meter is updated only when a window manager is given; it always
                        // receives side 0's total before side 1's, with the units swapped when
                        // attackOrder is not 0, and reads the totals from the BattleDatas argument
                        // rather than the battleData field.
                        if (windowManager != null)
                        {
                            if (sceneInfo.attackOrder == 0)
                            {
                                windowManager.SetBattleInfomationMeterAnime(attackUnit, targetUnit, BattleDatas[0].Damage, BattleDatas[1].Damage, 1);
                            }
                            else
                            {
                                windowManager.SetBattleInfomationMeterAnime(targetUnit, attackUnit, BattleDatas[0].Damage, BattleDatas[1].Damage, 1);
                            }
                        }

                    }
                }
            }
        }
    }
}
