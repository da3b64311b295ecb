/*
 * Builds the numbers behind a two-sided battle scene and a spell scene on a grid map. Initialize
 * allocates the shared sceneInfo and magicInfo once, and MakeBattleSceneInfo and
 * MakeMagicSceneInfo then reset those same arrays, fill them from unit stats, terrain and StData
 * tuning constants, and return them. The physical path runs CalcAttack, CalcDefense and
 * CalcHitRate for each striking side, rolls up to ten strikes per side, and turns the totals into
 * figures killed and per-figure targets. The spell path runs CalcMagicAttack and CalcMagicDefense
 * through CalcMagicDamageRate, or applies percentage rules chosen by spell category. Each builder
 * writes a debug dump to the Unity log.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトルシーン管理クラス
/// </summary>
public class BattleSceneManager
{
    /// <summary>バトル時に使用するシーン管理情報</summary>
    public GameCommon.BattleSceneInfo sceneInfo;
    /// <summary>魔法使用時に使用するシーン管理情報</summary>
    public GameCommon.MagicSceneInfo magicInfo;

    /// <summary>シーン情報の初期化が完了したフラグ</summary>
    private int initFlag;

    /// <summary>
    /// 戦闘シーンの初期化
    /// </summary>
    /// <param name="mode">モード</param>
    public void SceneInfoInitialize(int mode)
    {

        // Mode 0 allocates every array and any other mode only clears them. A nonzero mode
        // therefore relies on the arrays from an earlier mode-0 call, which Initialize makes.
        sceneInfo.mapPosX = 0;
        sceneInfo.mapPosY = 0;
        sceneInfo.BGMnumber = 0;
        sceneInfo.attackOrder = 0;
        // Distance starts at 1, a melee range, until MakeBattleSceneInfo measures the real value.
        sceneInfo.distance = 1;

        if (mode == 0)
        {
            // Index 0 and 1 are the two sides. The second dimension of 10 is one slot per figure,
            // matching the cap of 10 figures used throughout MakeBattleSceneInfo.
            sceneInfo.mapAttribute = new GameCommon.MapAttribute[2];
            sceneInfo.attackUnit = new UnitCTRL[2];
            sceneInfo.unitType = new int[2];
            sceneInfo.speed = new int[2];
            sceneInfo.guardCharactor = new int[2];
            sceneInfo.BGNumber = new int[2, 3];
            sceneInfo.cutin = new int[2];
            sceneInfo.charactorCount = new int[2];
            sceneInfo.HP = new int[2];
            sceneInfo.HP_MAX = new int[2];
            sceneInfo.hitRate = new int[2];
            sceneInfo.randomValue = new int[2];
            sceneInfo.criticalCount = new int[2];
            sceneInfo.criticalCount = new int[2];
            sceneInfo.attackExcution = new int[2];
            sceneInfo.totalDamage = new int[2];
            sceneInfo.killCount = new int[2];
            sceneInfo.calcexp = new int[4];
            sceneInfo.attackTo = new int[2, 10];					// 攻撃対象情報配列
            sceneInfo.attackDamage = new int[2, 10];				// 攻撃回数予測ダメージ配列(未使用)
            sceneInfo.attackDead = new int[2, 10];					// 攻撃後死亡情報配列
            sceneInfo.startPos = new GameObject[2, 10];
            sceneInfo.unit = new SpriteStudioCTRL[2, 10];
            sceneInfo.battleBGObj = new GameObject[2];
            sceneInfo.battleBGSSP = new SpriteStudioCTRL[2];
        }
        sceneInfo.calcexp[0] = 0;
        sceneInfo.calcexp[1] = 0;
        sceneInfo.calcexp[2] = 0;
        sceneInfo.calcexp[3] = 0;

        // Unlike the distance, the resets are not all zero. -1 in guardCharactor and cutin means
        // none, HP_MAX gets a nonzero 10, and attackExcution starts at 1, which
        // MakeBattleSceneInfo treats as in reach.
        for (int i = 0; i < 2; i++)
        {
            sceneInfo.mapAttribute[i] = null;
            sceneInfo.attackUnit[i] = null;
            sceneInfo.unitType[i] = 0;
            sceneInfo.speed[i] = 0;
            sceneInfo.guardCharactor[i] = -1;
            sceneInfo.BGNumber[i, 0] = 0;
            sceneInfo.BGNumber[i, 1] = 0;
            sceneInfo.BGNumber[i, 2] = 0;
            sceneInfo.cutin[i] = -1;
            sceneInfo.charactorCount[i] = 0;
            sceneInfo.HP[i] = 0;
            sceneInfo.HP_MAX[i] = 10;
            sceneInfo.hitRate[i] = 0;
            sceneInfo.randomValue[i] = 0;
            sceneInfo.criticalCount[i] = 0;
            sceneInfo.attackExcution[i] = 1;
            sceneInfo.totalDamage[i] = 0;
            sceneInfo.killCount[i] = 0;
            sceneInfo.battleBGObj[i] = null;
            sceneInfo.battleBGSSP[i] = null;

            for (int j = 0; j < 10; j++)
            {
                sceneInfo.attackTo[i, j] = 0;
                sceneInfo.attackDamage[i, j] = 0;
                sceneInfo.attackDead[i, j] = 0;
                sceneInfo.startPos[i, j] = null;
                sceneInfo.unit[i, j] = null;
            }
        }
    }

    /// <summary>
    /// 魔法使用時シーンの初期化
    /// </summary>
    /// <param name="mode">モード</param>
    public void MagicUseInfoInitialize(int mode)
    {
        // Same rule as SceneInfoInitialize: mode 0 allocates and other modes clear. The 200-entry
        // arrays cap how many spell targets can be stored.
        if (mode == 0)
        {
            magicInfo.calcexp = new int[4];
            magicInfo.totalDamage = new int[200];
            magicInfo.hitJudgment = new int[200];
        }

        magicInfo.calcexp[0] = 0;
        magicInfo.calcexp[1] = 0;
        magicInfo.calcexp[2] = 0;
        magicInfo.calcexp[3] = 0;
        magicInfo.mapPosX = 0;
        magicInfo.mapPosY = 0;
        magicInfo.direction = 0;

        // targetUnit is left null here, so code that appends to it must first assign a list, as
        // MakeScenarioMagicSceneInfo does with flag 0.
        magicInfo.attackUnit = null;
        magicInfo.magicdata = null;
        magicInfo.targetUnit = null;

        for (int i = 0; i < 200; i++)
        {
            magicInfo.totalDamage[i] = 0;
            magicInfo.hitJudgment[i] = 0;
        }
    }

    /// <summary>
    /// 攻撃力の算出
    /// </summary>
    /// <param name="atkunit">攻撃ユニット</param>
    /// <param name="defunit">防御ユニット</param>
    /// <returns>ダメージ値</returns>
    public int CalcAttack(UnitCTRL atkunit, UnitCTRL defunit)
    {
        int ret;
        // 攻撃力の計算
        // 攻撃力＝物理攻撃or魔法攻撃×武器の攻撃力/100
        int p_atk = atkunit.GetP_Attack(1);
        int m_atk = atkunit.GetM_Attack(1);
        int p_weapon = atkunit.GetWeaponP_Attack();
        int m_weapon = atkunit.GetWeaponM_Attack();

        // 相性計算
        int unit_type = defunit.GetUnitType();
        // eff_rate is a percentage where 100 is neutral. It is only applied here when
        // BTL_CALC_DEFTYPE is 0; with type 1 MakeBattleSceneInfo applies it to the summed damage
        // instead.
        int eff_rate = atkunit.GetAttackEffect(unit_type);
        // 最終的に算出された攻撃力
        ret = (p_atk * p_weapon) / 100 + (m_atk * m_weapon) / 100;

        // 全体に影響する倍率を適用
        ret = (int)(ret * StData.BTL_DAMAGE_ATTACK_MULTIPLY_A);

        // 相性計算の方式によって算出の方法を変える
        if (StData.BTL_CALC_DEFTYPE == 0)
        {
            // Example: 60 with eff_rate 150 becomes 90, and with 50 it becomes 30.
            ret = (ret * eff_rate) / 100;
        }

        // Negative results, possible from a negative multiplier or affinity, are floored at 0.
        if (ret <= -1) { ret = 0; }
        return ret;
    }

    /// <summary>
    /// 防御力の算出
    /// </summary>
    /// <param name="atkunit">攻撃ユニット</param>
    /// <param name="defunit">防御ユニット</param>
    /// <param name="map">マップ情報</param>
    /// <returns>ダメージ値</returns>
    public int CalcDefense(UnitCTRL atkunit, UnitCTRL defunit, GameCommon.MapInfo map)
    {
        int ret;
        int x = defunit.GetMapPosX();
        int y = defunit.GetMapPosY();
        int mapdef;

        // 防御するユニットの地形効果の算出
        if (defunit.GetMoveType() == 3)
        {
            // Move type 3 ignores the terrain defence bonus entirely.
            mapdef = 0;
        }
        else
        {
            // mapData is indexed row first, as [y, x].
            mapdef = map.mapData[y, x].defence;
        }

        // 防御力の計算
        int p_def = defunit.GetP_Defense(1);
        int m_def = defunit.GetM_Defense(1);

        // ダメージの算出方法(武器種類別)
        int weapontype = atkunit.GetWeaponCategory();
        ret = 0;
        // 攻撃方法が魔法の場合
        if (weapontype == 2)
            ret = m_def; // 魔防で受け止める
        else // 物理属性で受け止める
            ret = p_def;

        // 全体に影響する倍率を適用
        ret = (int)(ret * StData.BTL_DAMAGE_DEFENSE_MULTIPLY);

        // 地形効果を適用
        ret = ret + (ret * mapdef) / 100;

        if (ret <= -1) { ret = 0; }
        return ret;
    }

    /// <summary>
    /// 命中率の算出
    /// </summary>
    /// <param name="atkunit">攻撃ユニット</param>
    /// <param name="defunit">防御ユニット</param>
    /// <param name="map">マップ情報</param>
    /// <returns>命中率(%)</returns>
    public int CalcHitRate(UnitCTRL atkunit, UnitCTRL defunit, GameCommon.MapInfo map)
    {
        int ret;
        int x = atkunit.GetMapPosX();
        int y = atkunit.GetMapPosY();

        // 攻撃するユニットの地形効果の算出
        int mapdex = map.mapData[y, x].hitCorrect;

        // 命中力の算出
        int dex = atkunit.GetDexterity(1);

        // 回避力の算出
        int agi = defunit.GetAgility(1);

        // 相性計算
        int unit_type = defunit.GetUnitType();
        int eff_rate = atkunit.GetAttackEffect(unit_type);

        // 全体に影響する倍率を適用
        dex = (int)(dex * StData.BTL_HITRATE_ATTACK_MULTIPLY) + StData.BTL_HITRATE_ATTACK_PLUS;
        agi = (int)(agi * StData.BTL_HITRATE_DEFENSE_MULTIPLY) + StData.BTL_HITRATE_DEFENSE_PLUS;

        // Only the direction of affinity matters here, not its size. Any eff_rate above 100 gives
        // +10% to dex and any below 100 gives -10%, with integer division.
        if (eff_rate != 100)
        {
            // 相性の良い場合は相性値*1.1倍する
            if (eff_rate > 100)
            {
                dex = (dex * 110) / 100;
            }
            // 相性の悪い場合は相性値*0.9倍する
            if (eff_rate < 100)
            {
                dex = (dex * 90) / 100;
            }
        }

        // 地形効果を掛ける
        dex = dex + (dex * mapdex) / 100;

        // 命中率を計算
        ret = dex - agi;

        if (ret <= -1) { ret = 0; }
        return ret;

    }

    /// <summary>
    /// ダメージ率計算
    /// </summary>
    /// <param name="atkunit">攻撃ユニット</param>
    /// <param name="defunit">防御ユニット</param>
    /// <param name="map">マップ情報</param>
    /// <returns>計算されたダメージ値</returns>
    public int CalcDamageRate(UnitCTRL atkunit, UnitCTRL defunit, GameCommon.MapInfo map)
    {
        int ret;
        // This gives a single expected-damage figure without random rolls. MakeBattleSceneInfo
        // does its own per-strike calculation instead of calling it.
        int unit_cat = atkunit.GetUnitCategory();

        int atk;
        int def;
        int hit;
        int subatk;

        atk = CalcAttack(atkunit, defunit);
        def = CalcDefense(atkunit, defunit, map);

        hit = CalcHitRate(atkunit, defunit, map);
        subatk = 10;

        // Units of category 1 deal damage in tenths by remaining strength: subatk = HP_Per/10 + 1,
        // capped at 10. For example, 45 gives 5, so (atk - def) is halved.
        if (unit_cat == 1)
        {
            int p;
            p = atkunit.GetHP_Per();
            subatk = (p / 10) + 1;
            if (subatk >= 10) subatk = 10;
        }

        ret = (atk - def) * subatk / 10;
        // hit acts as a percentage, so a hit rate above 100 can push the result above atk - def.
        ret = (ret * hit) / 100;

        if (ret <= -1) { ret = 0; }

        return ret;
    }

    /// <summary>
    /// バトルシーン情報の生成
    /// </summary>
    /// <param name="attack">攻撃ユニット</param>
    /// <param name="defence">防御ユニット</param>
    /// <param name="map">マップ情報</param>
    /// <param name="bgmnumber">再生するBGM番号</param>
    /// <param name="xpos">マップX位置</param>
    /// <param name="ypos">マップY位置</param>
    /// <param name="mode">モード</param>
    /// <returns>バトルシーン情報</returns>
    public GameCommon.BattleSceneInfo MakeBattleSceneInfo(UnitCTRL attack, UnitCTRL defence, GameCommon.MapInfo map, int bgmnumber, int xpos, int ypos, int mode)
    {
        int i;
        int unittype;
        int hp;
        int hpmax;
        int calchpper;
        int calcchara;
        int calcatack;
        int calcdefence;
        int calchitrate;
        int calctotaldamage;
        int calccount;
        int subatkcount;
        int subrandom;
        int subctichalprob;

        // シーン情報を初期化
        SceneInfoInitialize(1);

        // シーン情報を先に登録しておいた変数に格納していく
        sceneInfo.mapPosX = xpos; // X位置格納
        sceneInfo.mapPosY = ypos; // Y位置格納
        sceneInfo.BGMnumber = bgmnumber; // BGM番号

        // 攻撃者順番を決定する
        unittype = attack.GetPlayerType();
        // With player type 0 or 1, the attacker takes slot 0; otherwise the defender does.
        // attackOrder records which slot strikes first, and that index drives both passes below.
        if (unittype == 0 || unittype == 1)
        {
            sceneInfo.attackOrder = 0;
            sceneInfo.attackUnit[0] = attack;
            sceneInfo.attackUnit[1] = defence;
        }
        else
        {
            sceneInfo.attackOrder = 1;
            sceneInfo.attackUnit[0] = defence;
            sceneInfo.attackUnit[1] = attack;
        }

        // 攻撃・防御ユニットが存在する位置の距離を測る
        sceneInfo.distance = sceneInfo.attackUnit[0].CalcUnitDistance(sceneInfo.attackUnit[1]);

        // 戦闘アイコンの計算処理(メインループ)
        for (i = 0; i < 2; i++)
        {
            int posx;
            int posy;

            // 地形位置から情報を取得する
            posx = sceneInfo.attackUnit[i].GetMapPosX();
            posy = sceneInfo.attackUnit[i].GetMapPosY();
            unittype = sceneInfo.attackUnit[i].GetUnitCategory();

            // Each side starts with the background and effect of its own tile, indexed [y, x].
            sceneInfo.mapAttribute[i] = map.mapData[posy, posx];
            sceneInfo.BGNumber[i, 0] = map.mapData[posy, posx].battleBG;
            sceneInfo.BGNumber[i, 1] = map.battleBGsub[posy, posx];
            sceneInfo.BGNumber[i, 2] = map.mapData[posy, posx].moveEffect;

            // ユニットの情報を調べる
            hp = sceneInfo.attackUnit[i].GetHP();
            hpmax = sceneInfo.attackUnit[i].GetHP_MAX(1);
            // 現在の体力の情報を正規化する
            if (hp > hpmax) hp = hpmax;

            sceneInfo.HP[i] = hp;
            sceneInfo.HP_MAX[i] = hpmax;
            sceneInfo.unitType[i] = unittype;

            // ユニットの速度の値を取得する
            unittype = sceneInfo.attackUnit[i].GetBattleSpeed();
            sceneInfo.speed[i] = unittype;

            // ユニットのガードを確認する
            unittype = sceneInfo.attackUnit[i].GetGuardCharactor();
            sceneInfo.guardCharactor[i] = unittype;

            // HPに対応した値と攻撃・防御回数の関係を算出する
            if (sceneInfo.unitType[i] != 1 && sceneInfo.guardCharactor[i] == -1)
            {
                sceneInfo.charactorCount[i] = 1;
            }
            else
            {
                calchpper = sceneInfo.attackUnit[i].GetHP_Per();

                calcchara = (calchpper / 10) + 1;
                if (calcchara >= 10) calcchara = 10;
                sceneInfo.charactorCount[i] = calcchara;
            }
        }

        // 遠距離攻撃以外は地形の影響を受ける
        if (sceneInfo.distance <= 1)
        {
            int posx;
            int posy;

            posx = defence.GetMapPosX();
            posy = defence.GetMapPosY();
            if (attack.CheckMoveType(map.mapData[posy, posx]) <= 0)
            {
                posx = attack.GetMapPosX();
                posy = attack.GetMapPosY();

                sceneInfo.BGNumber[0, 0] = map.mapData[posy, posx].battleBG;
                sceneInfo.BGNumber[0, 1] = map.battleBGsub[posy, posx];
                sceneInfo.BGNumber[0, 2] = map.mapData[posy, posx].moveEffect;
                sceneInfo.BGNumber[1, 0] = map.mapData[posy, posx].battleBG;
                sceneInfo.BGNumber[1, 1] = map.battleBGsub[posy, posx];
                sceneInfo.BGNumber[1, 2] = map.mapData[posy, posx].moveEffect;
            }
        }

        // ダメージ計算
        subrandom = 0;
        for (i = 0; i < 2; i++)
        {
            int idx;
            int idx2;
            int calcrandom;

            calctotaldamage = 0;
            // + binds tighter than &, so this is (attackOrder + i) & 1. With attackOrder 1, the
            // first pass has idx 1 striking idx2 0 and the second pass has idx 0 striking idx2 1,
            // so the first striker always goes first.
            idx = sceneInfo.attackOrder + i & 1;
            idx2 = sceneInfo.attackOrder + i + 1 & 1;
            // 実際に算出するダメージ値
            // (効果により攻撃側もしくは防御側が上下する)
            calcatack = CalcAttack(sceneInfo.attackUnit[idx], sceneInfo.attackUnit[idx2]);
            calcdefence = CalcDefense(sceneInfo.attackUnit[idx], sceneInfo.attackUnit[idx2], map);

            calchitrate = CalcHitRate(sceneInfo.attackUnit[idx], sceneInfo.attackUnit[idx2], map);
            sceneInfo.attackExcution[idx] = sceneInfo.attackUnit[idx].CalcUnitAttackReach(sceneInfo.attackUnit[idx2]);
            // An attackExcution of 0 means the target is out of reach. The hit rate is zeroed, no
            // strikes are rolled, and the total stays 0.
            if (sceneInfo.attackExcution[idx] == 0)
            {
                sceneInfo.hitRate[idx] = 0;
            }
            else
            {
                sceneInfo.hitRate[idx] = calchitrate;
                if (sceneInfo.unitType[idx] == 1)
                {
                    calchpper = sceneInfo.attackUnit[idx].GetHP_Per();
                    calccount = (calchpper / 10) + 1;
                    if (calccount >= 10) calccount = 10;
                }
                else if (sceneInfo.unitType[idx] == 0)
                {
                    calchpper = sceneInfo.attackUnit[idx].GetHP_Per();
                    calccount = (calchpper / 10) + 1;

                    if (calccount >= 10) calccount = 10;
                    if (calccount == 10) calccount = 10;
                    if (calccount == 9) calccount = 9;
                    if (calccount >= 7) { if (calccount <= 8) calccount = 8; }
                    if (calccount >= 5) { if (calccount <= 6) calccount = 7; }
                    if (calccount >= 3) { if (calccount <= 4) calccount = 6; }
                    if (calccount <= 2) calccount = 5;
                }
                else
                {
                    // Any other unit type always strikes 10 times.
                    calccount = 10;
                }

                for (subatkcount = 0; subatkcount < calccount; subatkcount++)
                {
                    // Mode 2 uses no random numbers. Every strike adds atk - def, and the total is
                    // later scaled by the hit rate capped at 100.
                    if (mode == 2)
                    {
                        // ※シナリオ中の表示用情報作成処理ではランダム値を使用せず
                        // ランダム値とクリティカル判定回数を0にしておく
                        calctotaldamage += calcatack - calcdefence; // 単純に引くだけ
                        sceneInfo.randomValue[idx] = 0;
                        sceneInfo.criticalCount[idx] = 0;
                    }
                    else
                    {
                        // Mode 0 draws a random value by an increasing index for each strike. Any
                        // other mode passes -1 on every strike.
                        if (mode == 0) // バトルアニメ情報用ランダム値
                        {
                            // ランダム値
                            calcrandom = StWork.GetRandom(subrandom);
                            subrandom++;
                        }
                        else // シナリオ情報用ランダム値
                        {
                            // 乱数を使わずにシナリオ用として特別に使用する値(-1)で処理を行う
                            calcrandom = StWork.GetRandom(-1);
                        }

                        // 現在の命中率に対する対する算出時点での乱数値を格納しておく
                        sceneInfo.randomValue[idx] += calcrandom;

                        // 命中判定
                        if (calchitrate + calcrandom < 100)
                        {
                            continue;
                        }

                        subctichalprob = calcatack - calcdefence;
                        calctotaldamage += subctichalprob;

                        if (calchitrate + calcrandom < 150)
                            continue;

                        // クリティカル判定回数記録
                        calctotaldamage += subctichalprob / 4;
                        sceneInfo.criticalCount[idx]++;
                    }
                }
            }
            // Example for mode 2: 7 strikes of 40 give 280, and a hit rate of 60 makes it 168. A
            // hit rate of 130 counts as 100.
            if (mode == 2)
            {
                subctichalprob = sceneInfo.hitRate[idx];
                if (subctichalprob > 100) subctichalprob = 100;
                calctotaldamage = calctotaldamage * subctichalprob / 100;
            }
            // ダメージ値の下限を0とする
            if (calctotaldamage <= -1) calctotaldamage = 0;

            // 相性をここで計算
            if (StData.BTL_CALC_DEFTYPE == 1)
            {
                int eff_rate = sceneInfo.attackUnit[idx].GetAttackEffect(sceneInfo.attackUnit[idx2].GetUnitType());
                calctotaldamage = (calctotaldamage * eff_rate) / 100;
            }

            // Damage is summed over up to ten strikes and then divided by 10, so 7 strikes of 40
            // give a total of 28.
            sceneInfo.totalDamage[idx] = calctotaldamage / 10;
            // In the second pass, if the first striker's damage already brings the second striker
            // to 0 or below and the reply would do the same to the first striker, the reply is cut
            // to leave the first striker at exactly 1 HP.
            if (i == 1) { if (sceneInfo.HP[idx] - sceneInfo.totalDamage[idx2] <= 0) { if (sceneInfo.HP[idx2] - sceneInfo.totalDamage[idx] <= 0) { sceneInfo.totalDamage[idx] = sceneInfo.HP[idx2] - 1; } } }

            // 倒した数の確認
            if (sceneInfo.unitType[idx2] == 1 || sceneInfo.guardCharactor[idx2] >= 0)
            {
                int hit;
                float subhp;
                subhp = sceneInfo.HP_MAX[idx2] / 10f;
                hit = sceneInfo.HP[idx2] - sceneInfo.totalDamage[idx];

                if (hit <= -1) hit = 0;

                calchpper = (int)(hit / subhp);
                if (hit % subhp != 0) calchpper++;
            }
            else
            {
                // A single-figure target counts as 1 survivor while HP remains, and 0 otherwise.
                calchpper = sceneInfo.HP[idx2] - sceneInfo.totalDamage[idx];

                if (calchpper >= 1)
                    calchpper = 1;
                else
                    calchpper = 0;
            }
            // Kills are the target's figure count minus survivors. With 9 figures and 5 surviving,
            // killCount is 4.
            sceneInfo.killCount[idx] = sceneInfo.charactorCount[idx2] - calchpper;
        }

        // 攻撃を受ける側の情報を決める
        // 1ターン目と2ターン目で計算方法が違うので2回ループさせる(2回目はほぼ同じ計算方法)
        for (i = 0; i < 2; i++)
        {
            int atkidx;
            int defidx;
            int deadcount;
            int calcr;
            int calcx;


            // Same index mapping as the damage pass, so the first striker is handled first.
            atkidx = sceneInfo.attackOrder + i & 1;
            defidx = sceneInfo.attackOrder + i + 1 & 1;

            if (i == 0)
            {
                calcr = sceneInfo.charactorCount[defidx];
                calcx = sceneInfo.charactorCount[atkidx];
            }
            else
            {
                calcr = sceneInfo.charactorCount[defidx];
                calcx = sceneInfo.charactorCount[atkidx] - sceneInfo.killCount[defidx];
            }

            calcatack = 0;
            // deadcount is the number of opposing figures this side killed.
            deadcount = sceneInfo.killCount[atkidx];

            for (subatkcount = 0; subatkcount < 10; subatkcount++)
            {
                // 死亡しているところとそうでないところを分別する
                if (sceneInfo.attackDead[defidx, subatkcount] == 1 || sceneInfo.charactorCount[atkidx] <= subatkcount)
                {
                    sceneInfo.attackTo[atkidx, subatkcount] = -1;
                }
                else
                {
                    // Targets cycle through the opponent's figures. With 4 attackers and 3
                    // defenders, the targets are 0, 1, 2, 0, and -1 after that. calcr is always at
                    // least 1, so the modulo-style wrap never divides by zero.
                    sceneInfo.attackTo[atkidx, subatkcount] = calcatack;
                    calcatack++;
                    if (calcatack >= calcr) calcatack = 0;
                }

                // 倒された個体を記録する
                if (deadcount >= 1)
                {
                    // Kills are marked from slot 0 upward, so the lowest-numbered opposing figures
                    // are the ones shown as dead.
                    sceneInfo.attackDead[atkidx, subatkcount] = 1;
                    deadcount = deadcount - 1;
                }
            }
        }

        string texttable;

        // 確認用デバッグログ
        texttable = "[BattleSceneInfo]\n";
        texttable = texttable + "BGMnumber    = " + sceneInfo.BGMnumber + "\n";
        texttable = texttable + "attackOrder  = " + sceneInfo.attackOrder + "\n";
        for (i = 0; i < 2; i++)
        {
            int alldamage = sceneInfo.hitRate[i] + sceneInfo.randomValue[i];
            texttable = texttable + "-----------\n";
            texttable = texttable + "unitType[" + i + "]       = " + sceneInfo.unitType[i] + "\n";
            texttable = texttable + "BGNumber[" + i + ",0]     = " + sceneInfo.BGNumber[i, 0] + "\n";
            texttable = texttable + "BGNumber[" + i + ",1]     = " + sceneInfo.BGNumber[i, 1] + "\n";
            texttable = texttable + "cutin[" + i + "]          = " + sceneInfo.cutin[i] + "\n";
            texttable = texttable + "charactorCount[" + i + "] = " + sceneInfo.charactorCount[i] + "\n";
            texttable = texttable + "HP[" + i + "]             = " + sceneInfo.HP[i] + "\n";
            texttable = texttable + "HP_MAX[" + i + "]         = " + sceneInfo.HP_MAX[i] + "\n";
            texttable = texttable + "hitRate[" + i + "]        = " + sceneInfo.hitRate[i] + "\n";
            texttable = texttable + "randomValue[" + i + "]    = " + sceneInfo.randomValue[i] + "\n";
            texttable = texttable + "criticalCount[" + i + "]  = " + sceneInfo.criticalCount[i] + "\n";
            texttable = texttable + "totalDamage[" + i + "]    = " + sceneInfo.totalDamage[i] + "\n";
            texttable = texttable + "killCount[" + i + "]      = " + sceneInfo.killCount[i] + "\n";
            for (int chr = 0; chr < 10; chr++)
            {
                texttable = texttable + "attackTo[" + i + "," + chr + "]     = " + sceneInfo.attackTo[i, chr] + "\n";
                texttable = texttable + "attackDamage[" + i + "," + chr + "] = " + sceneInfo.attackDamage[i, chr] + "\n";
                texttable = texttable + "attackDead[" + i + "," + chr + "]   = " + sceneInfo.attackDead[i, chr] + "\n";
            }
        }
        Debug.Log(texttable);

        // The returned object holds the same arrays the manager keeps, so the next
        // MakeBattleSceneInfo call overwrites them.
        return sceneInfo;
    }

    /// <summary>
    /// 魔法ダメージ計算：攻撃量算出処理
    /// </summary>
    /// <param name="atkunit">攻撃する側のユニット情報</param>
    /// <param name="defunit">攻撃される側のユニット情報</param>
    /// <param name="magic">使用する魔法データ</param>
    /// <returns>魔法攻撃量</returns>
    public int CalcMagicAttack(UnitCTRL atkunit, UnitCTRL defunit, GameCommon.MagicData magic)
    {
        int ret;

        // 攻撃力＝魔法攻撃力×魔法データの攻撃効果/100＋魔法データの攻撃力    
        int mat = atkunit.GetM_Attack(1);
        int unit_type = defunit.GetUnitType();
        // Affinity comes from the spell's own table indexed by the target's unit type, so that
        // type must be a valid index into attackEffect.
        int eff_rate = magic.attackEffect[unit_type];

        // 最終的に算出された攻撃力
        ret = (mat * magic.ATEffect) / 100;
        ret = ret + magic.attackPower;

        // 全体に影響する倍率を適用
        ret = (int)(ret * StData.MAGIC_DAMAGE_ATTACK_MULTIPLY_A);
        // 相性計算の方式によって算出の方法を変える
        if (StData.MAGIC_CALC_DEFTYPE == 0) { ret = (ret * eff_rate) / 100; }
        
        Debug.Log("[ ★ magic damage test ] CalcMagicAttack : mat=" + mat + " / magic.attackPower=" + magic.attackPower + " / magiceffect=" + eff_rate + " / result=" + ret);
        return ret;
    }

    /// <summary>
    /// 防御力の算出
    /// </summary>
    /// <param name="atkunit">攻撃ユニット</param>
    /// <param name="defunit">防御ユニット</param>
    /// <param name="map">マップ情報</param>
    /// <returns>ダメージ値</returns>
    public int CalcMagicDefense(UnitCTRL atkunit, UnitCTRL defunit, GameCommon.MapInfo map)
    {
        int ret;
        int x = defunit.GetMapPosX();
        int y = defunit.GetMapPosY();
        int mapdef;

        // 防御するユニットの地形効果の算出
        if (defunit.GetMoveType() == 3)
        {
            mapdef = 0;
        }
        else
        {
            mapdef = map.mapData[y, x].defence;
        }

        // 魔法防御力の取得
        int m_def = defunit.GetM_Defense(1);

        // ダメージの算出方法(魔法の防御力でしか計算しない)
        ret = (int)(m_def * StData.MAGIC_DAMAGE_DEFENSE_MULTIPLY);

        ret = ret + (ret * mapdef / 100);

        Debug.Log("[ ★ magic damage test ] CalcMagicDefense : mdf=" + m_def + " / mapeff=" + mapdef + " / result=" + ret);

        return ret;
    }

    /// <summary>
    /// 魔法ダメージ計算：最終ダメージ算出：命中率・回避率・カットインは考えない
    /// </summary>
    /// <param name="atkunit">攻撃するユニット</param>
    /// <param name="defunit">攻撃をガードするユニット</param>
    /// <param name="usemagic">使用する魔法の情報</param>
    /// <param name="map">地形情報</param>
    /// <returns>計算されたダメージ量</returns>
    public int CalcMagicDamageRate(UnitCTRL atkunit, UnitCTRL defunit, GameCommon.MagicData usemagic, GameCommon.MapInfo map)
    {
        int subatk = CalcMagicAttack(atkunit, defunit, usemagic);
        int subdef = CalcMagicDefense(atkunit, defunit, map);
        int ret = subatk - subdef;

        // ダメージ値をマイナスにならないようにする
        if (ret <= -1) ret = 0;

        // 相性計算の方式によって算出の方法を変える
        if (StData.MAGIC_CALC_DEFTYPE == 1)
        {
            int eff_rate = usemagic.attackEffect[defunit.GetUnitType()];
            ret = (ret * eff_rate) / 100;
        }

        return ret;
    }

    /// <summary>
    /// 魔法使用時シーン情報生成
    /// </summary>
    /// <param name="attack">攻撃するユニット</param>
    /// <param name="usemagic">使用する魔法の情報</param>
    /// <param name="targetlist">魔法の対象になるユニット情報のリスト</param>
    /// <param name="map">地形情報</param>
    /// <param name="usemagicnumber">登録されている魔法番号を指定</param>
    /// <param name="mapx">X位置</param>
    /// <param name="mapy">Y位置</param>
    /// <param name="direction">向き</param>
    /// <param name="mapfx">ミニマップの表示X位置</param>
    /// <param name="mapfy">ミニマップの表示Y位置</param>
    /// <returns>魔法シーン情報</returns>
    public GameCommon.MagicSceneInfo MakeMagicSceneInfo(UnitCTRL attack, GameCommon.MagicData usemagic, List<UnitCTRL> targetlist, GameCommon.MapInfo map, 
        int usemagicnumber, int mapx, int mapy, int direction, float mapfx, float mapfy)
    {
        int magiccount;
        int i;
        int calctotal;
        int calchp;

        // シーン情報を初期化
        MagicUseInfoInitialize(1);

        // 魔法データを格納
        magicInfo.calcexp[0] = 0;
        magicInfo.calcexp[1] = 0;
        magicInfo.calcexp[2] = 0;
        magicInfo.calcexp[3] = 0;
        magicInfo.attackUnit = attack;
        magicInfo.magicdata = usemagic;
        magicInfo.targetUnit = targetlist;
        magicInfo.magicnumber = usemagicnumber;
        magicInfo.mapPosX = mapx;
        magicInfo.mapPosY = mapy;
        magicInfo.mapScreenX = mapfx;
        magicInfo.mapScreenY = mapfy;
        magicInfo.direction = direction;

        // 魔法をかける対象の数を調べる
        magiccount = magicInfo.targetUnit.Count;

        // 与えるダメージを算出する(カテゴリごとに処理方法を変える)
        switch (magicInfo.magicdata.category)
        {
            // ダメージを与える
            case 0:
                // Category 0 deals computed spell damage to each target and marks every target as
                // hit.
                for (i = 0; i < magiccount; i++)
                {
                    // ダメージ計算を行って配列へ格納
                    magicInfo.totalDamage[i] = CalcMagicDamageRate(attack, targetlist[i], usemagic, map);
                    magicInfo.hitJudgment[i] = 1;
                }
                break;
            
            // 最大HPの指定割合をマイナスの値で格納する(HP割合を攻撃力として適用)
            case 1:
                // Category 1 stores a negative value of attackPower percent of the target's max
                // HP. Max HP 200 with attackPower 30 gives -60.
                for (i = 0; i < magiccount; i++)
                {
                    calctotal = targetlist[i].GetHP_MAX(1) * magicInfo.magicdata.attackPower / 100;
                    magicInfo.totalDamage[i] = -calctotal;
                    magicInfo.hitJudgment[i] = 1;
                }
                break;

            // 最大HPまたは最大MPの指定割合を算出する
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                // 回復する対象(ターゲット)が体力を選んでいるか魔力を選んでいるか
                if (magicInfo.magicdata.attackPower >= 1)
                {
                    for (i = 0; i < magiccount; i++)
                    {
                        // The HP amount is ATEffect percent of max HP, held to HP - 1. With HP 10
                        // and a computed 40, it stores 9.
                        calctotal = targetlist[i].GetHP_MAX(1) * magicInfo.magicdata.ATEffect / 100;
                        calchp = targetlist[i].GetHP();
                        if (calctotal >= calchp)
                            calctotal = calchp - 1; // 0にはさせない
                        magicInfo.totalDamage[i] = calctotal;
                        magicInfo.hitJudgment[i] = 1;
                    }
                }
                else
                {
                    for (i = 0; i < magiccount; i++)
                    {
                        // The MP amount is MAGEffect percent of max MP, held to current MP, so it
                        // can equal MP.
                        calctotal = targetlist[i].GetMP_MAX(1) * magicInfo.magicdata.MAGEffect / 100;
                        calchp = targetlist[i].GetMP();
                        if (calctotal >= calchp)
                            calctotal = calchp;
                        magicInfo.totalDamage[i] = calctotal;
                        magicInfo.hitJudgment[i] = 1;
                    }
                }
                break;

            // Category 9 and unknown categories leave every entry at the 0 set by the reset,
            // including hitJudgment.
            case 9:
                break;

            default:
                break;
        }

        // 確認用にログを吐き出す
        string texttable;
        texttable = "[MagicSceneInfo]\n";
        texttable = texttable + "Magic name   = " + magicInfo.magicdata.name + "\n";
        texttable = texttable + "-----------\n";

        // Only category 0 lists per-target damage in the log.
        switch (magicInfo.magicdata.category)
        {
            case 0:
                for (i = 0; i < magiccount; i++)
                {
                    texttable = texttable + magicInfo.targetUnit[i].GetCharactorName();
                    texttable = texttable + ": damage =" + magicInfo.totalDamage[i] + "\n";
                }
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                break;
            default:
                break;
        }
        Debug.Log(texttable);
        return magicInfo;
    }

    /// <summary>
    /// シナリオ上での魔法使用時の演出に使用するシーン情報生成
    /// </summary>
    /// <param name="flag">特別処理を行うかどうかのフラグ</param>
    /// <param name="usemagic">使用する魔法の情報</param>
    /// <param name="attack">攻撃するユニット</param>
    /// <param name="defense">魔法の対象になるユニット情報</param>
    /// <returns>魔法シーン情報</returns>
    public GameCommon.MagicSceneInfo MakeScenarioMagicSceneInfo(int flag, GameCommon.MagicData usemagic, UnitCTRL attack, UnitCTRL defense)
    {
        // Flag 0 resets the scene and starts an empty target list. Any other flag appends to the
        // list that targetUnit already holds, so after Initialize, which leaves it null, the first
        // call needs flag 0.
        if (flag == 0)
        {
            // シーン情報を初期化
            MagicUseInfoInitialize(1);

            // 魔法データを格納
            magicInfo.attackUnit = attack;
            magicInfo.magicdata = usemagic;
            magicInfo.targetUnit = new List<UnitCTRL>();
        }

        // ユニットが存在するときのみ
        if (defense != null)
        {
            // 魔法をかける対象を格納する
            magicInfo.targetUnit.Add(defense);
        }

        return magicInfo;
    }

    /// <summary>
    /// Must run before any other method. It creates both scene objects and allocates their arrays
    /// through mode 0.
    /// </summary>
    public void Initialize(_SystemCTRL _sys, GameObject sspmaster, SoundPlayerCTRL sound, GameObject screen)
    {
        sceneInfo = new GameCommon.BattleSceneInfo();
        magicInfo = new GameCommon.MagicSceneInfo();
        SceneInfoInitialize(0);
        MagicUseInfoInitialize(0);
    }

    private void Awake()
    {
    }

    private void Start()
    {

    }

    public void myUpdate()
    {

    }
}
