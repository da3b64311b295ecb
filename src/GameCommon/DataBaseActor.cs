/*
 * Provides the serializable records for the game's data tables: unit classes, weapons, magic,
 * skills, items, item shops and recruitable characters. Each type is a plain set of public fields,
 * and its parameterless constructor gives every field a known starting value, so a freshly built
 * record holds no null arrays or null strings that a loader or reader might dereference. Most
 * localized text is kept in four-slot string arrays indexed by casting a WorkValue.LANGUAGE_TYPE
 * value to int. Weapons, magic and skills share the same 20-slot int attackEffect array. No type
 * here calls another; they share only the language enum and these array shapes.
 */
namespace GameCommon
{
    /// <summary>
    /// クラス構造体.
    /// </summary>
    [System.Serializable]
    public class ClassData
	{
        /// <summary>クラスID.</summary>
        public int classID;
        /// <summary>グループタイプ.</summary>
        public int groupType;
        /// <summary>カテゴリ.</summary>
        public int category;
        /// <summary>ユニットタイプ.</summary>
        public int unitType;
        /// <summary>移動範囲.</summary>
        public int moveRange;
        /// <summary>コマンド範囲.</summary>
        public int commandRange;
        // 指揮.
        /// <summary>指揮 攻撃.</summary>
        public int commandATK;
        /// <summary>指揮 防御.</summary>
        public int commandDEF;
        /// <summary>指揮 魔攻.</summary>
        public int commandMAG;
        /// <summary>指揮 魔防.</summary>
        public int commandREG;
        // 移動.
        /// <summary>移動タイプ.</summary>
        public int moveType;
        /// <summary>レベル制限.</summary>
        public int Level_MAX;
        /// <summary>最大傭兵数.</summary>
        public int mercenaryMax;
        /// <summary>ユニットサイズ.</summary>
        public int unitSize;
        /// <summary>戦闘速度.</summary>
        public int battleSpeed;
        /// <summary>護衛.</summary>
        public int guardCharactor;
        /// <summary>仕様武器数.</summary>
        public int weaponNum;
        /// <summary>獲得経験値.</summary>
        public int exp_set;
        /// <summary>獲得資金.</summary>
        public int money_set;
        /// <summary>クラス習得に必要なポイント.</summary>
        public int cost;
        /// <summary>配置時の最大HP.</summary>
        public int HP_MAX;
        /// <summary>配置時の最大MP.</summary>
        public int MP_MAX;
        // パラメータ.
        /// <summary>配置時  攻撃力.</summary>
        public int p_Attack;
        /// <summary>配置時  防御力.</summary>
        public int p_Defense;
        /// <summary>配置時  魔攻.</summary>
        public int m_Attack;
        /// <summary>配置時  魔防.</summary>
        public int m_Defense;
        // 地形.
        /// <summary>適正：陸.</summary>
        public int map_Land;
        /// <summary>適正：水.</summary>
        public int map_Water;
        /// <summary>適正：飛行.</summary>
        public int map_Sky;
        /// <summary>適正：不正.</summary>
        public int map_Indoor;
        // 魔法.
        /// <summary>初期習得MG１.</summary>
        public int magicData1;
        /// <summary>初期習得MG２.</summary>
        public int magicData2;
        // スキル.
        /// <summary>初期習得スキル１.</summary>
        public int skillData1;
        /// <summary>初期習得スキル２.</summary>
        public int skillData2;
        // 多言語対応.
        /// <summary>名前.</summary>
        public string[] name;
        /// <summary>詳細.</summary>
        public string[] description;
        /// <summary>データ検索用.</summary>
        public string searchName;
        /// <summary>アニメファイル名.</summary>
        public string animeFileName;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public ClassData()
        {
            // パラメータリセット.
            {
                // Every numeric stat, range, command bonus, terrain value, reward and cost starts
                // at 0, so a ClassData that is built but never filled by a loader reads as a class
                // with zero in each of these fields.
                this.classID = 0;
                this.groupType = 0;
                this.category = 0;
                this.unitType = 0;
                this.moveRange = 0;
                this.commandRange = 0;
                this.commandATK = 0;
                this.commandDEF = 0;
                this.commandMAG = 0;
                this.commandREG = 0;
                this.moveType = 0;
                this.Level_MAX = 0;
                this.mercenaryMax = 0;
                this.unitSize = 0;
                this.battleSpeed = 0;
                this.guardCharactor = 0;
                this.weaponNum = 0;
                this.exp_set = 0;
                this.money_set = 0;
                this.cost = 0;
                this.HP_MAX = 0;
                this.MP_MAX = 0;
                this.p_Attack = 0;
                this.p_Defense = 0;
                this.m_Attack = 0;
                this.m_Defense = 0;
                this.map_Land = 0;
                this.map_Water = 0;
                this.map_Sky = 0;
                this.map_Indoor = 0;
                // The two starting magic IDs and the two starting skill IDs start at -1 instead of
                // 0, so code that tests these slots for emptiness must compare with -1.
                // CharactorData, by contrast, starts its matching four fields at 0.
                this.magicData1 = -1;
                this.magicData2 = -1;
                this.skillData1 = -1;
                this.skillData2 = -1;
                // Both arrays get exactly four slots, one per language written below. Each slot is
                // reached by casting a WorkValue.LANGUAGE_TYPE value to int, so any such value
                // that cast to 4 or more would throw IndexOutOfRangeException on these lines.
                this.name = new string[4];
                this.description = new string[4];
                // Name and description entries become empty strings instead of staying null, so
                // text display or comparison can read any language slot without a null check.
                this.name[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                // searchName and animeFileName also start empty. Nothing in this class fills them
                // or checks them.
                this.searchName = string.Empty;
                this.animeFileName = string.Empty;
            }

            return;
        }
    }

    /// <summary>
    /// 武器データベース.
    /// </summary>
    [System.Serializable]
    public class WeaponData
	{
        //基礎データ.
        /// <summary>カテゴリ.</summary>
        public int category;
        // 値.
        /// <summary>射程MIN.</summary>
        public int range_MIN;
        /// <summary>射程MAX.</summary>
        public int range_MAX;
        /// <summary>命中率.</summary>
        public int hitrate;
        /// <summary>物理攻撃.</summary>
        public int p_Attack;
        /// <summary>魔法攻撃.</summary>
        public int m_Attack;
        /// <summary>陸.</summary>
        public int map_Land;
        /// <summary>水.</summary>
        public int map_Water;
        /// <summary>空.</summary>
        public int map_Sky;
        /// <summary>屋内.</summary>
        public int map_Indoor;
        // 属性.
        /// <summary>属性効果.</summary>
        public int[] attackEffect;
        /// <summary>武器名.</summary>
        public string name;
        /// <summary>アニメファイル名.</summary>
        public string animeFileName;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public WeaponData()
        {
            // Both range bounds, the hit rate, both attack values and the four terrain values
            // start at 0, so an unfilled weapon has the zero-width range 0 to 0.
            this.category = 0;
            this.range_MIN = 0;
            this.range_MAX = 0;
            this.hitrate = 0;
            this.p_Attack = 0;
            this.m_Attack = 0;
            this.map_Land = 0;
            this.map_Water = 0;
            this.map_Sky = 0;
            this.map_Indoor = 0;
            // attackEffect is sized at 20, the same length MagicData and SkillData use. C#
            // zero-fills a new int array, so every effect slot starts at 0.
            this.attackEffect = new int[20];
            // Unlike the other records here, the weapon name is a single string, not a
            // per-language array, so it takes no LANGUAGE_TYPE index.
            this.name = string.Empty;
            this.animeFileName = string.Empty;

            return;
        }
    }

    /// <summary>
    /// マジックデータベース.
    /// </summary>
    [System.Serializable]
    public class MagicData
	{
        // 消費MP.
        /// <summary>え習得レベル.</summary>
        public int level;
        /// <summary>消費MP.</summary>
        public int MP;
        /// <summary>装備アイテム.</summary>
        public int itemEquip;
        // 基本データ.
        /// <summary>カテゴリ.</summary>
        public int category;
        // 必要値.
        /// <summary>ターゲット.</summary>
        public int target;
        /// <summary>タイプ.</summary>
        public int range_Type;
        /// <summary>射程MAX.</summary>
        public int range_MAX;
        /// <summary>回復無効解除.</summary>
        public int effectRange;
        /// <summary>表示時間(アニメ再生時間).</summary>
        public int effectTime;
        /// <summary>範囲拡大.</summary>
        public int specialEffect;
        /// <summary>命中率.</summary>
        public int hitEffect;
        /// <summary>効果値.</summary>
        /// <remarks>攻撃・追加ダメージ.回復値.攻撃対象回数・状態異常・MP吸収</remarks>
        public int attackPower;
        // 補正値.
        /// <summary>物理魔法効果.</summary>
        public int ATEffect;
        /// <summary>防御効果.</summary>
        public int DFEffect;
        /// <summary>魔攻撃値効果.</summary>
        public int MAGEffect;
        /// <summary>魔防御補正値.</summary>
        public int REGEffect;
        /// <summary>命中効果.</summary>
        public int HITEffect;
        /// <summary>回避効果.</summary>
        public int AVOEffect;
        /// <summary>移動効果.</summary>
        public int MOVEffect;
        /// <summary>拡張データ.</summary>
        public int ExtendedData;
        // SE番号.
        /// <summary>発動SE.</summary>
        public int startSE;
        /// <summary>準備SE.</summary>
        public int executionSE;
        /// <summary>成功SE.</summary>
        public int successSE;
        /// <summary>失敗SE.</summary>
        public int failSE;

        // 属性.
        /// <summary>属性効果.</summary>
        public int[] attackEffect;

        /// <summary>検索用名前.</summary>
        public string searchName;
        /// <summary>見出し.</summary>
        public string[] name;
        /// <summary>詳細.</summary>
        public string[] description;

        /// <summary>アニメ情報ファイル.</summary>
        public string animeFileName;
        /// <summary>自分に使用するアニメ名.</summary>
        public string effectSelf;
        /// <summary>範囲アニメ名.</summary>
        public string effectTargetPos;
        /// <summary>ユニットに使用するアニメ名.</summary>
        public string effectTargetUnit;
        /// <summary>PADかな.</summary>
        public string effectPAD;
        /// <summary>ボイス発動.</summary>
        public string effectVoiceA;
        /// <summary>ボイス成功.</summary>
        public string effectVoiceB;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MagicData()
        {
            // スキルパラメータリセット.
            {
                // Every numeric field starts at 0. This covers the required level, the MP cost,
                // targeting and range values, effect time, the seven stat modifiers, ExtendedData
                // and the four sound-effect numbers.
                this.level = 0;
                this.MP = 0;
                this.itemEquip = 0;
                this.category = 0;
                this.target = 0;
                this.range_Type = 0;
                this.range_MAX = 0;
                this.effectRange = 0;
                this.effectTime = 0;
                this.specialEffect = 0;
                this.hitEffect = 0;
                this.attackPower = 0;
                this.ATEffect = 0;
                this.DFEffect = 0;
                this.MAGEffect = 0;
                this.REGEffect = 0;
                this.HITEffect = 0;
                this.AVOEffect = 0;
                this.MOVEffect = 0;
                this.ExtendedData = 0;
                this.startSE = 0;
                this.executionSE = 0;
                this.successSE = 0;
                this.failSE = 0;
                // This 20-slot attackEffect array has the same shape as those in WeaponData and
                // SkillData. The loop at the end of this block writes 0 into each of its 20 slots.
                this.attackEffect = new int[20];
                // name and description get four language slots each. They are filled with empty
                // strings below through WorkValue.LANGUAGE_TYPE indices, in the same way as
                // ClassData.
                this.name = new string[4];
                this.description = new string[4];

                this.searchName = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;

                // Each animation name and voice name starts as an empty string, so a record that
                // sets none of them still gives a non-null value for every one.
                this.animeFileName = string.Empty;
                this.effectSelf = string.Empty;
                this.effectTargetPos = string.Empty;
                this.effectTargetUnit = string.Empty;
                this.effectPAD = string.Empty;
                this.effectVoiceA = string.Empty;
                this.effectVoiceB = string.Empty;
                // 拡張.
                for (int a = 0; a < 20; a++)
                {
                    // The bound 20 must match the array length set above. A larger bound would
                    // throw IndexOutOfRangeException, and a smaller one would leave the trailing
                    // slots to the array's own zero fill.
                    this.attackEffect[a] = 0;
                }
            }

            return;
        }
    }

    /// <summary>
    /// スキルデータベース.
    /// </summary>
    [System.Serializable]
    public class SkillData
	{
        // スキル区分.
        /// <summary>カテゴリ.</summary>
        public int slotType;
        /// <summary>スキルアイコン.</summary>
        public int iconType;
        // 条件.
        /// <summary>ターゲット.</summary>
        public int conditions;
        // 範囲足し込み.
        /// <summary>指揮範囲補正値足上げ.</summary>
        public int commandRange;
        // 指揮.
        /// <summary>指揮範囲補正値.</summary>
        public int commandAT;
        /// <summary>指揮範囲補正値.</summary>
        public int commandDF;
        /// <summary>指揮範囲補正値.</summary>
        public int commandMAT;
        /// <summary>指揮範囲補正値.</summary>
        public int commandMDF;
        // 値.
        /// <summary>ユニット  攻.</summary>
        public int unitAT;
        /// <summary>ユニット  防.</summary>
        public int unitDF;
        /// <summary>ユニット  魔攻.</summary>
        public int unitMAT;
        /// <summary>ユニット  魔防.</summary>
        public int unitMDF;
        /// <summary>ユニット 移動力.</summary>
        public int move;
        /// <summary>ユニット 可能部下数.</summary>
        public int mercenary;
        /// <summary>ユニット  HP.</summary>
        public int HP;
        /// <summary>ユニット  MP.</summary>
        public int MP;
        /// <summary>ユニット  器用.</summary>
        public int dexterity;
        /// <summary>ユニット  素早.</summary>
        public int agility;
        // 拡張.
        /// <summary>効果フラグ.</summary>
        public int specialEffects;

        /// <summary>属性効果.</summary>
        public int[] attackEffect;
        /// <summary>アニメファイル名.</summary>
        public string animeFileName;
        /// <summary>検索用名前.</summary>
        public string searchName;
        /// <summary>言語.</summary>
        public string[] name;
        /// <summary>詳細.</summary>
        public string[] description;
        /// <summary>詳細(短)_文字サイズを押さえた説明文.</summary>
        public string[] descriptionShort;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SkillData()
        {
            // リセット.
            {
                // Slot type, icon, conditions, command range and command bonuses, the per-unit
                // stat values and specialEffects all start at 0, so an unfilled skill holds zero
                // for every modifier.
                this.slotType = 0;
                this.iconType = 0;
                this.conditions = 0;
                this.commandRange = 0;
                this.commandAT = 0;
                this.commandDF = 0;
                this.commandMAT = 0;
                this.commandMDF = 0;
                this.unitAT = 0;
                this.unitDF = 0;
                this.unitMAT = 0;
                this.unitMDF = 0;
                this.move = 0;
                this.mercenary = 0;
                this.HP = 0;
                this.MP = 0;
                this.dexterity = 0;
                this.agility = 0;
                this.specialEffects = 0;
                // This attackEffect array has the same 20-slot shape as those in WeaponData and
                // MagicData.
                this.attackEffect = new int[20];
                this.animeFileName = string.Empty;
                this.searchName = string.Empty;
                // These are three parallel four-slot text arrays: name, description and the
                // shorter descriptionShort, all indexed the same way by WorkValue.LANGUAGE_TYPE.
                this.name = new string[4];
                this.description = new string[4];
                this.descriptionShort = new string[4];

                this.name[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                // descriptionShort is filled exactly like description, so every language slot of
                // both arrays reads as an empty string until data is loaded.
                this.descriptionShort[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.descriptionShort[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.descriptionShort[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.descriptionShort[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                // 拡張.
                for (int a = 0; a < 20; a++)
                {
                    // This loop writes 0 into each of the 20 attackEffect slots. Its bound must
                    // stay equal to the array length allocated above.
                    this.attackEffect[a] = 0;
                }
            }

            return;
        }
    }

    /// <summary>
    /// アイテムデータベース.
    /// </summary>
    [System.Serializable]
    public class ItemData
	{
        // アイテム区分.
        /// <summary>カテゴリ.</summary>
        public int slotType;
        /// <summary>装備部位.</summary>
        public int unitType;
        // 条件.
        /// <summary>装備可能種族.</summary>
        public int conditions;
        // 範囲足し込み.
        /// <summary>指揮範囲補正値足上げ.</summary>
        public int commandRange;
        // 指揮.
        /// <summary>指揮範囲補正値.</summary>
        public int commandAT;
        /// <summary>指揮範囲補正値.</summary>
        public int commandDF;
        /// <summary>指揮範囲補正値.</summary>
        public int commandMAT;
        /// <summary>指揮範囲補正値.</summary>
        public int commandMDF;
        // 値.
        /// <summary>ユニット  攻.</summary>
        public int unitAT;
        /// <summary>ユニット  防.</summary>
        public int unitDF;
        /// <summary>ユニット  魔攻.</summary>
        public int unitMAT;
        /// <summary>ユニット  魔防.</summary>
        public int unitMDF;
        /// <summary>ユニット 移動力.</summary>
        public int move;
        /// <summary>ユニット  HP.</summary>
        public int HP;
        /// <summary>ユニット  MP.</summary>
        public int MP;
        /// <summary>ユニット  器用.</summary>
        public int dexterity;
        /// <summary>ユニット  素早.</summary>
        public int agility;
        // 購入.
        /// <summary>ユニット  price.</summary>
        public int price;
        // 拡張.
        /// <summary>効果フラグ.</summary>
        public int specialEffects;
        /// <summary>アイテム変化するか.</summary>
        public int changeFlag;
        /// <summary>変化先.</summary>
        public int changeItem;
        //備考.
        /// <summary>習得するMGの数.</summary>
        public int learningMagic;
        /// <summary>習得するSKの数.</summary>
        public int learningSkill;
        /// <summary>習得する傭兵の数.</summary>
        public int learningMercenary;

        /// <summary>アイテム名.</summary>
        public string[] name;
        /// <summary>詳細.</summary>
        public string[] description;
        /// <summary>詳細(短)_文字サイズを押さえた説明文.</summary>
        public string[] descriptionShort;
        /// <summary>アニメファイル名.</summary>
        public string animeFileName;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public ItemData()
        {
            // リセット.
            {
                // Every numeric field starts at 0, including price, changeFlag, changeItem and the
                // three learning counts, so an unfilled item has price 0 and learns no magic,
                // skills or mercenaries by count.
                this.slotType = 0;
                this.unitType = 0;
                this.conditions = 0;
                this.commandRange = 0;
                this.commandAT = 0;
                this.commandDF = 0;
                this.commandMAT = 0;
                this.commandMDF = 0;
                this.unitAT = 0;
                this.unitDF = 0;
                this.unitMAT = 0;
                this.unitMDF = 0;
                this.move = 0;
                this.HP = 0;
                this.MP = 0;
                this.dexterity = 0;
                this.agility = 0;
                this.price = 0;
                this.specialEffects = 0;
                this.changeFlag = 0;
                this.changeItem = 0;
                this.learningMagic = 0;
                this.learningSkill = 0;
                this.learningMercenary = 0;
                // ItemData has no searchName field, unlike ClassData, MagicData and SkillData. Its
                // text lives only in these three four-slot arrays, which all use the same
                // LANGUAGE_TYPE indexing.
                this.name = new string[4];
                this.description = new string[4];
                this.descriptionShort = new string[4];
                this.animeFileName = string.Empty;
                // Each of the three text arrays gets an empty string in all four language slots,
                // so none of the 12 entries is null after construction.
                this.name[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.description[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                this.descriptionShort[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.descriptionShort[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.descriptionShort[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.descriptionShort[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
            }

            return;
        }
    }

    /// <summary>
    /// アイテムショップデータ.
    /// </summary>
    [System.Serializable]
    public class ItemShopData
	{
        /// <summary>このショップ情報を使う店はどこか.</summary>
        public int category; //パッシブウェポン,マップ,シナリオ,.
        /// <summary>マップ・シナリオ毎のお店か.</summary>
        public int scenarioNumber;
        /// <summary>買値率.</summary>
        public int buyRate;
        /// <summary>売値率.</summary>
        public int sellRate;
        /// <summary>商品リスト.</summary>
        public int[] shopItemList;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public ItemShopData()
        {
            // パラメータ.
            this.category = 0;
            // scenarioNumber, buyRate and sellRate start at 0, the same as category on the line
            // above.
            this.scenarioNumber = 0;
            this.buyRate = 0;
            this.sellRate = 0;
            // The shop list has a fixed 128 slots. A shop with fewer items leaves the remaining
            // slots at 0, so any code scanning the list sees 0 in every unused slot.
            this.shopItemList = new int[128];
            // リセット.
            for (int a = 0; a < 128; a++)
            {
                // This loop writes 0 into each of the 128 slots, and its bound must match the
                // allocation above.
                this.shopItemList[a] = 0;
            }

            return;
        }
    }

    /// <summary>
    /// 志願兵データ構造体.
    /// </summary>
    [System.Serializable]
    public class CharactorData
	{
        /// <summary>傭兵ID.</summary>
        public int charactorID;
        /// <summary>登録フラグ 0:未登録,1:作成前公開済,2:登録済み.</summary>
        public int entryFlag;
        /// <summary>カテゴリ(種族).</summary>
        public int category;
        /// <summary>成長タイプ.</summary>
        public int levelUpType;
        /// <summary>HP　MAX.</summary>
        public int HP_MAX;
        /// <summary>MP　MAX.</summary>
        public int MP_MAX;
        // パラメータ.
        /// <summary>攻撃力.</summary>
        public int p_Attack;
        /// <summary>物防.</summary>
        public int p_Defense;
        /// <summary>魔攻.</summary>
        public int m_Attack;
        /// <summary>魔防.</summary>
        public int m_Defense;
        /// <summary>器用さ.</summary>
        public int dexterity;
        /// <summary>素早さ.</summary>
        public int agility;
        /// <summary>運.</summary>
        public int luck;
        /// <summary>抵抗力.</summary>
        public int magicRegist;
        // 魔法.
        /// <summary>初期習得MG１.</summary>
        public int magicData1;
        /// <summary>初期習得MG２.</summary>
        public int magicData2;
        // スキル.
        /// <summary>初期習得スキル１.</summary>
        public int skillData1;
        /// <summary>初期習得スキル２.</summary>
        public int skillData2;
        // 相性.
        /// <summary>相性.</summary>
        public int[] affinityList;
        // 多言語対応.
        /// <summary>言語(名前).</summary>
        public string[] name;
        /// <summary>検索用名前.</summary>
        public string searchName;
        /// <summary>アニメファイル名.</summary>
        public string animeFileName;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public CharactorData()
        {
            // パラメータ.
            {
                // The ID, the registration flag, race category, growth type and every base stat
                // start at 0. By the scale in entryFlag's own comment, a fresh record is therefore
                // unregistered.
                this.charactorID = 0;
                this.entryFlag = 0;
                this.category = 0;
                this.levelUpType = 0;
                this.HP_MAX = 0;
                this.MP_MAX = 0;
                this.p_Attack = 0;
                this.p_Defense = 0;
                this.m_Attack = 0;
                this.m_Defense = 0;
                this.dexterity = 0;
                this.agility = 0;
                this.luck = 0;
                this.magicRegist = 0;
                // The starting magic and skill IDs start at 0 here, unlike ClassData, where the
                // same four fields start at -1.
                this.magicData1 = 0;
                this.magicData2 = 0;
                this.skillData1 = 0;
                this.skillData2 = 0;
                // affinityList holds four entries, and the loop at the end of this block sets each
                // of them to -1.
                this.affinityList = new int[4];
                // Only name is localized in this record. It gets four slots, which are filled with
                // empty strings below.
                this.name = new string[4];
                this.name[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
                this.name[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;
                this.searchName = string.Empty;
                this.animeFileName = string.Empty;
                // This loop sets all four affinity entries to -1, the only -1 defaults in this
                // record. Code that tests for an empty affinity entry must therefore compare with
                // -1.
                for (int i = 0; i < 4; i++)
                {
                    this.affinityList[i] = -1;
                }
            }

            return;
        }
    }
}
