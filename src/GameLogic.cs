/*
 * Works out which cells of a grid map one unit can reach with its movement budget, then picks
 * destinations and traces routes through that result for player and AI movement. MoveRangeCheck
 * sets up the shared search work: InitializeSearchWork allocates the arrays for a map, then
 * SetUpSearchWork and the map resets run. It then drives a depth-first flood through
 * MA_Logic_MoveRangeCheck_sub and MA_Logic_MoveRangeCheck_Grid, which leaves per-cell remaining
 * move, step count and entry direction in sw_smap and a reach code in sw_fmap. MoveRangeMakeRoute,
 * MoveRangeMakeRoute_AI and their helpers read and overwrite those same arrays, so they depend on
 * a prior MoveRangeCheck for the same unit. Every map array is indexed [y, x], while most
 * parameters come in (x, y) order.
 */
using UnityEngine;

/// <summary>
/// All search state lives in instance fields, so one instance holds one search at a time, and a new
/// MoveRangeCheck overwrites what the last one left.
/// </summary>
public class GameLogic
{
    //探索ワーク(参照用途)
    public int sw_flag;
    /// <summary>
    /// Walk state of the flood: 0 means the cursor cell is about to be entered, 1 means the cursor
    /// sits on an already entered cell choosing or backtracking, -1 means the flood has finished.
    /// </summary>
    public int sw_data;
    public int sw_unitw_num;
    /// <summary>
    /// Single bit 1 &lt;&lt; flag2 chosen in SetUpSearchWork, or 0 when flag2 is -1.
    /// </summary>
    public int sw_mapflag;
    /// <summary>
    /// Complement of sw_mapflag within the low 8 bits (flag2 = 0 gives 254, flag2 = -1 gives 0).
    /// MoveRangeMakeRoute_Sub ANDs it into sw_fmap to knock out cells that cannot be reached this
    /// turn.
    /// </summary>
    public int sw_flagand;
    /// <summary>
    /// Start cell of the search, taken from the unit's map position; route walks stop when they
    /// reach this cell.
    /// </summary>
    public int sw_x;
    public int sw_y;
    public int sw_MapSizeX;
    public int sw_MapSizeY;
    /// <summary>
    /// Cursor cell being entered or examined by the flood, also reused as the walking cursor in
    /// MoveRangeMakeRoute_AI.
    /// </summary>
    public int sw_xp;
    public int sw_yp;
    /// <summary>
    /// Index into ma_smap_ofs for the step that led to the cursor: 0 up (y-1), 1 right, 2 down, 3
    /// left; 4 is the zero offset used before any step is taken.
    /// </summary>
    public int sw_dir;
    /// <summary>
    /// Number of steps taken to the cursor, stored per cell as dist.
    /// </summary>
    public int sw_count;
    /// <summary>
    /// Remaining move budget in hundredths; a cell's cost is subtracted when it is entered.
    /// </summary>
    public int sw_move;
    public int sw_move_type;
    public UnitCTRL sw_unitw;

    /// <summary>
    /// -1 for an empty cell, otherwise the CheckPlayerType result for its occupant; the grid step
    /// treats 0 as an occupant it may not stop inside.
    /// </summary>
    public int[,] sw_umap = null;

    /// <summary>
    /// Reach codes: 0 not reached, 1 reached and empty, 2 reached with an occupant of another kind,
    /// 3 reached with a kind-0 occupant that could be passed; -1 only before the first
    /// InitializeFmap.
    /// </summary>
    public int[,] sw_fmap = null;
    /// <summary>
    /// Filled with -1 on allocation and 0 by InitializeCmap; only exposed through the getters.
    /// </summary>
    public int[,] sw_cmap = null;
    /// <summary>
    /// Per-cell search record: remaining move, step count, entry direction, visited flag, start
    /// flag and the checkedDirection bits (16 &lt;&lt; d for each direction d already tried).
    /// </summary>
    public GameCommon.MapSearch[,] sw_smap = null;

    public GameCommon.MapInfo mapInfo = null;

    /// <summary>
    /// local_vec0, local_vec1 and local_vec2 together trace the ring of cells at Manhattan distance
    /// r: side s starts at r*vec0[s]*vec1[s] and adds vec2[s] r times. For r = 2 the ring is
    /// (0,-2),(1,-1),(2,0),(1,1),(0,2),(-1,1),(-2,0),(-1,-1).
    /// </summary>
    public static int[,] local_vec0 = { { 1, -1 }, { 1, 1 }, { -1, 1 }, { -1, -1 } };
    public static int[,] local_vec1 = { { 0, 1 }, { 1, 0 }, { 0, 1 }, { 1, 0 } };
    public static int[,] local_vec2 = { { 1, 1 }, { -1, 1 }, { -1, -1 }, { 1, -1 } };
    /// <summary>
    /// The eight neighbours, four orthogonal then four diagonal, scanned as the first ring in place
    /// of the diamond so that diagonal cells are tried at distance 1.
    /// </summary>
    public static int[,] local_vec3 =
        {
            {
                0,
                -1
            },
            {
                0,
                1
            },
            {
                -1,
                0
            },
            {
                1,
                0
            },
            {
                1,
                -1
            },
            {
                -1,
                1
            },
            {
                1,
                1
            },
            {
                -1,
                -1
            }
        }
        ;
    /// <summary>
    /// (dx, dy) offset for direction indexes 0 up, 1 right, 2 down, 3 left; row 4 is a zero offset
    /// matching sw_dir = 4.
    /// </summary>
    public static int[,] ma_smap_ofs =
        {
            {
                0,
                -1
            },
            {
                1,
                0
            },
            {
                0,
                1
            },
            {
                -1,
                0
            },
            {
                0,
                0
            }
        }
        ;
    /// <summary>
    /// For a move in direction d: [d,0] is the opposite direction and [d,1] is 16 &lt;&lt;
    /// opposite, the checkedDirection bit that marks the way back as already done. A step up (d =
    /// 0) sets 64, the bit for down.
    /// </summary>
    public static int[,] ma_smap_dir =
        {
            {
                2,
                64
            },
            {
                3,
                128
            },
            {
                0,
                16
            },
            {
                1,
                32
            }
        }
        ;

    public int[,] attackdirection =
        {
            {
                -1,
                0
            },
            {
                0,
                -1
            },
            {
                1,
                0
            },
            {
                0,
                1
            }
        }
        ;

    public GameLogic()
    {
    }

    ////////////////////////////////////////////////////////////////////
    // 移動経路チェック関数群
    ////////////////////////////////////////////////////////////////////
    // ワーク初期化呼び出し
    public void InitializeSearchWork(GameCommon.MapInfo mapinfo)
    {
        // Must run before any other search call, since every other method indexes the arrays
        // allocated here; it replaces them, so results held by earlier getters no longer reflect
        // the search.
        this.mapInfo = mapinfo;
        //引数設定
        this.sw_flag = 0;
        this.sw_data = -1;
        this.sw_unitw_num = 0;
        this.sw_mapflag = 0;
        this.sw_flagand = 0;
        this.sw_x = 0;
        this.sw_y = 0;
        this.sw_MapSizeX = this.mapInfo.mapSizeX;
        this.sw_MapSizeY = this.mapInfo.mapSizeY;
        //内部変数
        this.sw_xp = 0;
        this.sw_yp = 0;
        this.sw_dir = 0;
        this.sw_count = 0;
        this.sw_move = 0;
        this.sw_move_type = 0;
        this.sw_unitw = null;
        //各マップ配列確保
        int x;
        // All four arrays are sized from the map and indexed [y, x].
        this.sw_smap = new global::GameCommon.MapSearch[
            this.sw_MapSizeY
            ,this.sw_MapSizeX
        ]
        ;
        this.sw_umap = new int[
            this.sw_MapSizeY, this.sw_MapSizeX
            ]
       ;
        this.sw_fmap = new int[this.sw_MapSizeY, this.sw_MapSizeX]
        ;
        this.sw_cmap = new int[this.sw_MapSizeY, this.sw_MapSizeX]
        ;
        for ( int j = 0; j < this.sw_MapSizeY; j++ ) {
            for ( x = 0; x < this.sw_MapSizeX; x++ ) {
                //配列内部の初期化処理
                this.sw_smap[j, x] = new GameCommon.MapSearch();
                // -1 marks every cell as not yet classified until the Initialize* resets run.
                this.sw_umap[j, x] = -1;
                this.sw_fmap[j, x] = -1;
                this.sw_cmap[j, x] = -1;
            }
        }
    }

    // 探索マップ初期化
    public void InitializeSmap()
    {
        // Clears every search record, then pre-marks the map edges as already tried in the
        // direction that would leave the map, so the flood does not branch off the grid.
        int x;
        int y;
        x = this.sw_MapSizeX;
        int yEnd = this.sw_MapSizeY;
        for ( y = 0; y < yEnd; y++ ) {
            for ( int k = 0; k < x; k++ ) {
                this.sw_smap[y, k].flag = 0;
                this.sw_smap[y, k].cameDirection = 0;
                this.sw_smap[y, k].searchAlready = 0;
                this.sw_smap[y, k].startFlag = 0;
                this.sw_smap[y, k].checkedDirection = 0;
                this.sw_smap[y, k].move = 0;
                this.sw_smap[y, k].dist = 0;
            }
        }

        // The top row gets 16 (up) and the bottom row 64 (down); a corner cell collects two bits,
        // e.g. the top-left cell ends with 16 + 128 = 144.
        for ( y = 0; y < this.sw_MapSizeX; y++ ) {
            this.sw_smap[0, y].checkedDirection += 16;
            this.sw_smap[yEnd - 1, y].checkedDirection += 64;
        }

        // Column 0 gets 128 (left) and the last column 32 (right).
        for ( y = 0; y < this.sw_MapSizeY; y++ ) {
            this.sw_smap[y, 0].checkedDirection += 128;
            this.sw_smap[y, x - 1].checkedDirection += 32;
        }
    }

    // 移動マップ初期化
    public void InitializeFmap()
    {
        // Resets every reach code to 0 (not reached) before a new flood.
        int y;
        int x;
        for ( x = 0; x < this.sw_MapSizeY; x++ ) {
            for ( y = 0; y < this.sw_MapSizeX; y++ ) {
                this.sw_fmap[x, y] = 0;
            }
        }
    }

    // コストマップ初期化
    public void InitializeCmap()
    {
        // Zeroes every cost entry.
        int y;
        int x;
        for ( x = 0; x < this.sw_MapSizeY; x++ ) {
            for ( y = 0; y < this.sw_MapSizeX; y++ ) {
                this.sw_cmap[x, y] = 0;
            }
        }
    }

    // ユニットマップ初期化
    public void InitializeUmap(UnitCTRL unitCTRL)
    {
        // Rebuilds occupancy from mapInfo: empty cells get -1, occupied cells get the relation
        // between unitCTRL and the occupant.
        int y;
        int x;
        for ( x = 0; x < this.sw_MapSizeY; x++ ) {
            for ( y = 0; y < this.sw_MapSizeX; y++ ) {
                if ( this.mapInfo.unitLocation[x, y] <= -1 ) {
                    this.sw_umap[x, y] = -1;
                    continue;
                } else {
                    // When unitMap holds no unit for an occupied location the previous sw_umap
                    // value is kept.
                    if ( mapInfo.unitMap[x, y] != null ) this.sw_umap[x, y] = unitCTRL.CheckPlayerType(this.mapInfo.unitMap[x, y]);
                }
            }
        }
    }

    // 移動マップの値を取得
    public int[,] GetFmap()
    {
        // Returns the live array, not a copy, so later searches change what the caller holds.
        return this.sw_fmap;
    }

    // コストマップの値を取得
    public int[,] GetCmap()
    {
        return this.sw_cmap;
    }

    // ユニットマップの値を取得
    public int[,] GetUmap()
    {
        return this.sw_umap;
    }

    // 探索マップの値を取得
    public int GetSmapMove(int x, int y)
    {
        // Reads the remaining move at (x, y); when it is 0 or less, it takes the largest value
        // among the four in-map orthogonal neighbours that is not below it. With its own 0 and
        // neighbours 300 and 500 it returns 500.
        int[] local_mapcheck_array = { 0, -1, 1, 0, 0, 1, -1, 0 };
        int local_wk01 = this.sw_smap[y, x].move;
        int local_wk02;
        int local_wk03;
        int local_wk04;
        if ( local_wk01 <= 0 ) {
            for ( local_wk02 = 0; local_wk02 < 4; local_wk02++ ) {
                local_wk03 = x + local_mapcheck_array[(local_wk02 * 2) + 0];
                local_wk04 = y + local_mapcheck_array[(local_wk02 * 2) + 1];
                if ( (local_wk03 < 0)
                    || (local_wk03 >= this.sw_MapSizeX)
                    || (local_wk04 < 0)
                    || (local_wk04 >= this.sw_MapSizeY)
                 ) {
                    continue;
                }
                // Only a neighbour with at least the current best replaces it, so the result grows
                // monotonically.
                if ( this.sw_smap[local_wk04, local_wk03].move < local_wk01 ) {
                    continue;
                }
                local_wk01 = this.sw_smap[local_wk04, local_wk03].move;
            }
        }
        return local_wk01;
    }

    // 探索情報の取得処理
    public int GetFmapGridData(int x, int y)
    {
        // Swaps to [y, x] order for the caller's (x, y) arguments.
        return this.sw_fmap[y, x];
    }

    // コストマップの値を取得
    public int GetCmapGridData(int x, int y)
    {
        return this.sw_cmap[y, x];
    }

    // ユニットマップの値を取得
    public int GetUmapGridData(int x, int y)
    {
        return this.sw_umap[y, x];
    }

    /// <summary>
    /// Cursor row; after MoveRangeMakeRoute_AI this is the chosen destination on success and on the
    /// -1 result.
    /// </summary>
    public int GetYPData()
    {
        return this.sw_yp;
    }

    public int GetXPData()
    {
        return this.sw_xp;
    }

    // 探索ワーク構築
    public void SetUpSearchWork(UnitCTRL unitCTRL, int flag1, int flag2, int mode, int moverange)
    {
        //引数設定
        this.sw_flag = flag1;
        // sw_data starts at 0 here, but MoveRangeCheck overrides it before the flood starts.
        this.sw_data = 0;
        this.sw_unitw_num = unitCTRL.GetUnitCTRLIndex();
        // flag2 of -1 means no bit is selected, so the later AND in MoveRangeMakeRoute_Sub clears
        // every reach code it is applied to.
        if ( flag2 == -1 ) {
            this.sw_mapflag = 0;
            this.sw_flagand = 0;
        } else {
            // Example: flag2 = 0 gives sw_mapflag 1 and sw_flagand 254, so ANDing clears bit 0 and
            // turns code 1 into 0 and code 3 into 2.
            this.sw_mapflag = 1 << flag2;
            this.sw_flagand = 255 ^ this.sw_mapflag;
        }
        this.sw_x = unitCTRL.GetMapPosX();
        this.sw_y = unitCTRL.GetMapPosY();
        this.sw_MapSizeX = this.mapInfo.mapSizeX;
        this.sw_MapSizeY = this.mapInfo.mapSizeY;

        //内部変数
        this.sw_xp = this.sw_x;
        // The cursor starts on the start cell.
        this.sw_yp = this.sw_y;
        this.sw_dir = 0;
        // The budget set next is in hundredths: mode 0 uses moverange * 100 (moverange 5 gives
        // 500), any other mode uses the fixed 3200, and MelroroDebug.MovePower then adjusts it.
        this.sw_count = 0;

        //mode = 0:通常 != 0:長射程
        if ( mode == 0 ) {
            //こっちが移動計算
            this.sw_move = moverange * 100;
        } else {
            //ここに来るのは射程計算のみ
            this.sw_move = 32 * 100;
        }
        //機動計算
        this.sw_move = MelroroDebug.MovePower(this.sw_move);
        // The move type selects which terrain cost column MA_Logic_MoveMapCheck reads.
        this.sw_move_type = unitCTRL.GetMoveType();
        this.sw_unitw = unitCTRL;
    }

    // マップごとの移動コスト値元データを取得
    public int MA_Logic_MoveMapCheck(int unit_movetype, int xpos, int ypos)
    {
        // Returns a terrain entry cost for a move type: 0 when the cell is off the map or its
        // terrain moveType is -1, -1 when the chosen cost column holds 9999, -1 or 0, otherwise
        // the cost. Callers treat 0 and -1 alike as not enterable.
        int local_wk03;

        //マップサイズエラーチェック
        if ( (xpos >= this.sw_MapSizeX)
            || (ypos >= this.sw_MapSizeY)
            || (xpos <= -1)
            || (ypos <= -1)
         ) {
            return 0;
        }
        //移動不能な地形
        if ( this.mapInfo.mapData[ypos, xpos].moveType == -1 ) {
            return 0;
        }
        // Move types 0 to 3 pick land, cavalry, water and sky costs; any other value falls back to
        // the land cost.
        switch ( unit_movetype ) {
        case 0:
            local_wk03 = this.mapInfo.mapData[ypos, xpos].moveCost;  //陸
            break;

        case 1:
            local_wk03 = this.mapInfo.mapData[ypos, xpos].cavalryCost;  //騎馬
            break;

        case 2:
            local_wk03 = this.mapInfo.mapData[ypos, xpos].waterCost;  //海
            break;

        case 3:
            local_wk03 = this.mapInfo.mapData[ypos, xpos].skyCost;  //空
            break;

        default:
            local_wk03 = this.mapInfo.mapData[ypos, xpos].moveCost;  //陸
            break;
        }
        //入れないマップというのが存在する
        if ( (local_wk03 == 9999)
            || (local_wk03 == -1)
            || (local_wk03 == 0)
         ) {
            return -1;
        }
        return local_wk03;
    }

    // 移動エリアグリッド計算
    public int MA_Logic_MoveRangeCheck_Grid(int old_h, int mode, int moverange)
    {
        // Tries to enter the cursor cell from its neighbour of height old_h, spending the
        // remaining budget. It returns 1 when entered, with the cell's record and reach code
        // written, and 0 when blocked, too costly, or not better than an earlier visit.
        int local_wk03 = MA_Logic_MoveMapCheck(this.sw_move_type, this.sw_xp, this.sw_yp);
        if ( (local_wk03 == 9999)
            || (local_wk03 == -1)
            || (local_wk03 == 0)
         ) {
            return 0;
        }

        // local_wk04 first holds the height difference, then is reused as the return value 1.
        int local_wk04;
        //地形による特別効果付加
        if ( this.sw_move_type != 3 ) {
            // Sky movers (type 3) ignore height; everyone else pays 100 per level of difference.
            int local_wk05 = this.mapInfo.height[this.sw_yp, this.sw_xp];
            if ( old_h != local_wk05 ) {
                local_wk04 = old_h - local_wk05;
                // Takes the absolute difference: old 2 and new 4 gives -2, flipped to 2.
                if ( local_wk04 <= -1 ) {
                    //差分が1以上のマイナス
                    local_wk04 = local_wk05 - old_h;
                }
                // A difference of at least moverange becomes 99, i.e. +9900, which in practice
                // exceeds the budget. Example: cost 100, old height 2, new 4, moverange 5 gives
                // 300; with moverange 2 it gives 100 + 9900.
                if ( local_wk04 >= moverange ) {
                    //不可能通路の設定を使いまわす
                    local_wk04 = 99;
                }

                local_wk03 += local_wk04 * 100;
            }
        }
        //移動力が足りず、移動不可能
        if ( this.sw_move < local_wk03 ) {
            // Not enough budget left to pay this cell's cost.
            return 0;
        }

        //全部探索済
        if ( (this.sw_smap[this.sw_yp, this.sw_xp].searchAlready != 0)
            && (this.sw_smap[this.sw_yp, this.sw_xp].move >= this.sw_move - local_wk03)
         ) {
            // A cell already entered is only re-entered when this path leaves more move than its
            // stored value, which keeps each record at its best remaining move and ends cycles.
            return 0;
        }

        local_wk04 = 1;
        //ユニットがいる
        if ( this.mapInfo.unitLocation[this.sw_yp, this.sw_xp] != -1 ) {
            if ( this.sw_umap[this.sw_yp, this.sw_xp] == 0 ) {
                //自分と同種族であり、移動範囲内には入り込めない
                if ( (mode == 0) || (mode == 2) ) {
                    return 0;
                }
                this.sw_fmap[this.sw_yp, this.sw_xp] = 3;
            } else {
                //敵ユニットだ
                //新たに移動可能領域を追加
                this.sw_fmap[this.sw_yp, this.sw_xp] = 2;
            }
        } else {
            //移動可能領域を追加
            this.sw_fmap[this.sw_yp, this.sw_xp] = 1;
        }

        // The cost is deducted from the running budget, and the new values are stored so that
        // backtracking in MA_Logic_MoveRangeCheck_sub can restore them.
        this.sw_move = this.sw_move - local_wk03;
        this.sw_count = this.sw_count + 1;
        this.sw_smap[this.sw_yp, this.sw_xp].move = this.sw_move;
        this.sw_smap[this.sw_yp, this.sw_xp].dist = this.sw_count;
        // cameDirection is the step that led here, which is what the route walks follow backwards.
        this.sw_smap[this.sw_yp, this.sw_xp].cameDirection = this.sw_dir;
        // checkedDirection is overwritten with only the way-back bit, so the three other
        // directions are left to try from this cell.
        this.sw_smap[this.sw_yp, this.sw_xp].searchAlready = 1;
        //この座標から四方向の分岐が終わるまでは、
        //このマスを通らない
        this.sw_smap[this.sw_yp, this.sw_xp].checkedDirection =
            ma_smap_dir[this.sw_dir, 1];

        return local_wk04;
    }

    // 移動エリア判定
    public int MA_Logic_MoveRangeCheck_sub(int mode, int moverange)
    {
        // Runs up to 200 steps of the flood and returns -1 once it has finished or 1 when the step
        // budget runs out; MoveRangeCheck keeps calling it until -1. All progress is held in
        // sw_xp, sw_yp, sw_dir, sw_data, sw_move, sw_count and sw_smap.
        int local_endflg;
        int local_wk01;
        int local_wk02;
        int local_wk03;

        //4方向判定(最大200回)
        for ( local_endflg = 0; local_endflg < 200;
            local_endflg++ ) {
            if ( this.sw_data == 0 ) {
                //やって来た方向へ進む
                local_wk01 = this.sw_xp - ma_smap_ofs[this.sw_dir, 0];
                local_wk02 = this.sw_yp - ma_smap_ofs[this.sw_dir, 1];
                //やって来た方向へ進行
                int local_wk04 = this.mapInfo.height[local_wk02, local_wk01];
                local_wk03 = MA_Logic_MoveRangeCheck_Grid(local_wk04, mode, moverange);
                //やってきた道はもう探索し尽くした
                local_wk01 = this.sw_xp - ma_smap_ofs[this.sw_dir, 0];
                local_wk02 = this.sw_yp - ma_smap_ofs[this.sw_dir, 1];
                // Bits are added with +=, so the sum reaches 240 once all four directions of a
                // cell have been tried.
                this.sw_smap[local_wk02, local_wk01].checkedDirection +=
                    16 << this.sw_dir;

                //侵入出来ない、もしくはもう全部探索し尽くした
                if ( (local_wk03 == 0)
                    || (this.sw_smap[this.sw_yp, this.sw_xp].startFlag == 1) ) {
                    // Blocked, or stepped back onto the start: the cursor returns to the parent
                    // and the walk switches to backtracking with the parent's entry direction.
                    this.sw_xp = local_wk01;
                    this.sw_yp = local_wk02;
                    this.sw_dir = this.sw_smap[local_wk02, local_wk01].cameDirection;
                    this.sw_data = 1;
                    //戻り地点に帰ったらさらに戻って来れない座標
                    //１つ前の探索ルートで判定させ終了
                    if ( (local_wk01 == this.sw_x)
                        && (local_wk02 == this.sw_y)
                        && (this.sw_smap[local_wk02, local_wk01].checkedDirection == 240) ) {
                        //終わり
                        this.sw_data = -1;
                        // Finished: the parent is the start and all four of its directions have
                        // been tried.
                        this.sw_dir = 4;
                    }
                } else {
                    // The upper nibble holds the tried-direction bits; the first clear bit picks
                    // the next direction, e.g. 64 >> 4 = 4 leaves 0 (up) as the first choice.
                    local_wk03 = this.sw_smap[this.sw_yp, this.sw_xp].checkedDirection >> 4;
                    //４方向分岐検査
                    //探索済でない方角へ進む
                    for ( local_wk02 = 0; local_wk02 < 4; local_wk02++ ) {
                        //探索不用
                        if ( ((local_wk03 >> local_wk02) & 1) != 0 ) {
                            continue;
                        }
                        //未開方向へ新規探索開始
                        this.sw_xp += ma_smap_ofs[local_wk02, 0];
                        // Moving on without a grid call: the next iteration, still in state 0,
                        // tries to enter this neighbour.
                        this.sw_yp += ma_smap_ofs[local_wk02, 1];
                        this.sw_dir = local_wk02;
                        break;
                    }
                }
            } else {
                //今いる地点は既に調べた道。
                local_wk03 = 1;
                // Backtracking climbs through parents as long as every direction of the current
                // cell has been tried.
                while ( local_wk03 == 1 ) {
                    // local_wk01, local_wk02 is the parent of the cursor, found by undoing the
                    // step in sw_dir.
                    local_wk01 = this.sw_xp - ma_smap_ofs[this.sw_dir, 0];
                    local_wk02 = this.sw_yp - ma_smap_ofs[this.sw_dir, 1];

                    //帰り道座標から先がもう調査し尽くなされているか
                    if ( this.sw_smap[this.sw_yp, this.sw_xp].checkedDirection == 240 ) {
                        //その地点に来れた道へと戻る
                        this.sw_xp = local_wk01;
                        // The cursor moves up to the parent, and sw_dir becomes the parent's own
                        // entry direction so that the next climb goes one further.
                        this.sw_yp = local_wk02;
                        //帰り道の探索済み方向を取得
                        this.sw_dir = this.sw_smap[local_wk02, local_wk01].cameDirection;
                        //戻り地点に帰ったらさらに戻って来れない座標
                        if ( (local_wk01 == this.sw_x)
                            && (local_wk02 == this.sw_y)
                            && (this.sw_smap[local_wk02, local_wk01].checkedDirection == 240) ) {
                            //終わり
                            this.sw_data = -1;
                            this.sw_dir = 4;
                            // -1 both stops the climbing and skips the branch choice below.
                            local_wk03 = -1;
                            break;
                        }
                    } else {
                        //探索可能なところじゃないので放棄
                        //残り移動のデータ更新
                        this.sw_move = this.sw_smap[this.sw_yp, this.sw_xp].move;
                        // A cell with untried directions resumes with the budget and step count it
                        // was first entered with, not those of the deeper branch just abandoned.
                        this.sw_count = this.sw_smap[this.sw_yp, this.sw_xp].dist;
                        break;
                    }
                }
                //4方向分岐検査
                if ( local_wk03 == 1 ) {
                    // Picks the first untried direction of the cell with budget left and returns
                    // to state 0 to enter it.
                    local_wk03 = this.sw_smap[this.sw_yp, this.sw_xp].checkedDirection >> 4;
                    //探索済でない方角へ進む
                    for ( local_wk02 = 0; local_wk02 < 4; local_wk02++ ) {
                        //探索不用
                        if ( ((local_wk03 >> local_wk02) & 1) != 0 ) {
                            continue;
                        }
                        //未開方向へ新規探索開始
                        this.sw_xp += ma_smap_ofs[local_wk02, 0];
                        this.sw_yp += ma_smap_ofs[local_wk02, 1];
                        this.sw_dir = local_wk02;
                        this.sw_data = 0;
                        break;
                    }
                }
            }

            // Stops early once the finished state is reached, instead of using up the remaining
            // steps.
            if ( this.sw_data == -1 ) {
                //探索終了
                return -1;
            }
        }
        // The 200-step budget ran out; the caller calls again and the walk continues from the
        // stored state.
        return 1;
    }

    // 移動範囲計算
    public int MoveRangeCheck(
        UnitCTRL unitCTRL,
        int flag,
        int mode,
        GameCommon.MapInfo map,
        int moverange
     )
    {
        //引数チェック
        if ( unitCTRL == null ) {
            // Computes the reach of unitCTRL into sw_fmap and sw_smap and writes a debug dump to
            // the log; returns -1 for a null unit, otherwise 1.
            return -1;
        }
        // A null map reuses the arrays and mapInfo from an earlier InitializeSearchWork, so that
        // call must have happened at least once.
        if ( map != null ) {
            this.InitializeSearchWork(map);
        }

        // The order matters: SetUpSearchWork fixes the start cell and budget, and the resets that
        // follow clear the results of any previous search.
        this.SetUpSearchWork(unitCTRL, 0, flag, mode, moverange);
        this.InitializeSmap();
        this.InitializeFmap();
        this.InitializeUmap(unitCTRL);
        //始点フラグON
        this.sw_smap[this.sw_y, this.sw_x].flag = 1;
        // The start record is set directly: checkedDirection 0 drops the edge bits so that all
        // four directions are counted from here, and move holds the full budget.
        this.sw_smap[this.sw_y, this.sw_x].cameDirection = 0;
        this.sw_smap[this.sw_y, this.sw_x].searchAlready = 1;
        this.sw_smap[this.sw_y, this.sw_x].startFlag = 1;
        this.sw_smap[this.sw_y, this.sw_x].checkedDirection = 0;
        this.sw_smap[this.sw_y, this.sw_x].move = this.sw_move;
        this.sw_smap[this.sw_y, this.sw_x].dist = 0;
        //自分限定
        this.sw_fmap[this.sw_y, this.sw_x] = 1;
        //入力CTRL状態
        this.sw_data = -1;
        // Used when no in-map neighbour exists; otherwise the loop below replaces it.
        this.sw_dir = 4;
        this.sw_count = 0;

        int local_wk01;
        //4方向判定
        for ( local_wk01 = 0; local_wk01 < 4; local_wk01++ ) {
            // Picks the first in-map neighbour in up, right, down, left order as the first cell to
            // enter, in state 0.
            if ( this.sw_x + ma_smap_ofs[local_wk01, 0] <= -1 ) {
                continue;
            }
            if ( this.sw_x + ma_smap_ofs[local_wk01, 0] >= this.sw_MapSizeX ) {
                continue;
            }
            if ( this.sw_y + ma_smap_ofs[local_wk01, 1] <= -1 ) {
                continue;
            }
            if ( this.sw_y + ma_smap_ofs[local_wk01, 1] >= this.sw_MapSizeY ) {
                continue;
            }
            //初期位置から始める
            this.sw_xp = this.sw_x + ma_smap_ofs[local_wk01, 0];
            // The flood then runs MA_Logic_MoveRangeCheck_sub until it reports -1.
            this.sw_yp = this.sw_y + ma_smap_ofs[local_wk01, 1];
            this.sw_data = 0;
            this.sw_dir = local_wk01;
            break;
        }

        //player move
        for ( int local_wk02 = 1; local_wk02 != -1;
            local_wk02 = this.MA_Logic_MoveRangeCheck_sub(mode, moverange) ) {
        }

        // Three text grids for the log: reach codes as symbols, step counts, and remaining move in
        // whole units.
        string local_wk03 = string.Empty;
        string local_wk04 = string.Empty;
        string local_wk05 = string.Empty;
        int x;
        local_wk01 = 0;
        while ( local_wk01 < this.sw_MapSizeY ) {
            for ( x = 0; x < this.sw_MapSizeX; x++ ) {
                // 0 is drawn as □, -1 as ×, 1 as ■, 2 as ●, 3 as ▲, 4 as ／.
                if ( this.sw_fmap[local_wk01, x] == 0 ) {
                    local_wk03 += "□";
                } else {
                    if ( this.sw_fmap[local_wk01, x] == -1 ) {
                        local_wk03 += "×";
                    }
                    if ( this.sw_fmap[local_wk01, x] == 1 ) {
                        local_wk03 += "■";
                    }
                    if ( this.sw_fmap[local_wk01, x] == 2 ) {
                        local_wk03 += "●";
                    }
                    if ( this.sw_fmap[local_wk01, x] == 3 ) {
                        local_wk03 += "▲";
                    }
                    if ( this.sw_fmap[local_wk01, x] == 4 ) {
                        local_wk03 += "／";
                    }
                }
                local_wk04 = local_wk04 + this.sw_smap[local_wk01, x].dist.ToString("D2") + "/";
                // Dividing by 100 shows whole movement points, e.g. 250 shows as 02.
                local_wk05 = local_wk05+ (this.sw_smap[local_wk01, x].move / 100).ToString("D2") + "/";
            }
            local_wk03 += "\n";
            local_wk04 += "\n";
            local_wk05 += "\n";
            local_wk01++;
        }
        Debug.Log(
            "[move map] move = "
            + this.sw_smap[this.sw_y, this.sw_x].move
            + "\n"
            + local_wk03
            + "\n"
            + local_wk04
            + "\n"
            + local_wk05
         );
        return 1;
    }

    ////////////////////////////////////////////////////////////////////
    // 新規移動経路チェック関数群
    ////////////////////////////////////////////////////////////////////
    // ユニットが移動出来る距離チェック
    public int MoveRangeMakeRoute(int xpos, int ypos)
    {
        // Walks from (xpos, ypos) back to the start through the cameDirection chain, rewriting
        // each cell so it holds the direction toward the next cell on the way to the target; the
        // target itself gets 255. The target must be a cell the last flood reached, otherwise the
        // chain need not lead back to the start.
        string local_wk00 = string.Empty;

        //スタート地点にたどり着くまで
        int local_wk01 = xpos;
        int local_wk02 = ypos;
        //絶対引っかからない移動方向
        int local_wk03 = 255;
        // local_wk03 carries the direction of the step just undone; it starts at 255, so the
        // target receives 255 as its end marker.
        int local_move_end = 1;
        while ( local_move_end == 1 ) {
            int local_wk06 = local_wk01;
            int local_wk07 = local_wk02;
            //行き止まり座標から行き止まっている された方向を取得
            int local_wk08 = this.sw_smap[local_wk07, local_wk06].cameDirection & 3;
            //強制無効移動
            this.sw_smap[local_wk07, local_wk06].cameDirection = local_wk03;
            //今のチェックマスまでたどり着くには、さかのぼるための方向を使う
            //移動方向の逆をやって、１つの座標を算出する
            if ( (local_wk06 == this.sw_x) && (local_wk07 == this.sw_y) ) {
                // The start is also rewritten before the loop stops, so it points at the first
                // step.
                local_move_end = 0;
                break;
            }
            // Example: start (2,2) and target (3,2) entered with direction 1; the target gets 255,
            // the walk moves to (2,2), which gets 1, and the loop ends there.
            local_wk01 = local_wk06 - ma_smap_ofs[local_wk08, 0];
            local_wk02 = local_wk07 - ma_smap_ofs[local_wk08, 1];
            local_wk03 = local_wk08;
            local_wk00 = local_wk00 + "(" + local_wk01 + "," + local_wk02 + ",k=" + local_wk03 + ")";
        }
        Debug.Log(
            "[move pos] x = "
            + xpos
            + " / y = "
            + ypos
            + " / k = "
            + local_wk03
            + "\n"
            + local_wk00
         );
        // Still 255 means the target was the start itself, so there is no move: returns 0,
        // otherwise 1.
        if ( local_wk03 == 255 ) {
            return 0;
        }
        return 1;
    }

    // 新規配置可能座標チェック
    public void UnitPut_AttributeCheck(
        ref int xpos,
        ref int ypos,
        int movetype,
        GameCommon.MapInfo map,
        int mode = 0
     )
    {
        // Moves (xpos, ypos) to the nearest cell where a unit of movetype can be placed: no
        // occupant in map and a terrain cost of at least 1. When no such cell is found the
        // coordinates stay unchanged. Terrain is read from the map stored by InitializeSearchWork,
        // occupancy from map.
        int local_wk02 = map.unitLocation[ypos, xpos];
        int local_wk03 = MA_Logic_MoveMapCheck(movetype, xpos, ypos);
        // The given cell is kept when it is empty and enterable.
        if ( (local_wk02 <= -1)
            && (local_wk03 != 9999)
            && (local_wk03 >= 1) ) {
            //元からいたところが最適だった場合
            return;
        }

        int local_wk01;
        int local_wk04;
        int yEnd;
        int local_wk05;
        int local_wk06;

        int local_wk09 = 0;
        // Rings grow up to the sum of the map sizes, which covers every Manhattan distance on the
        // map.
        yEnd = this.sw_MapSizeX + this.sw_MapSizeY;
        for ( local_wk01 = 1; local_wk01 < yEnd; local_wk01++ ) {
            //最近接地点のスキャンに入る
            //最近接地点は８方向を中心に外へ外へ走査する
            //スキャンの結果、一番近い地点に移動する
            if ( local_wk01 == 1 ) {
                //1回しか走査しないやつ
                //xとyの＋−されたマップを逆にずらして１をセットする
                local_wk04 = 0;
                // Ring 1 uses the eight neighbours of local_vec3, so a diagonal cell counts as
                // distance 1.
                while ( local_wk04 < 8 ) {
                    local_wk02 = local_vec3[local_wk04, 0];
                    local_wk03 = local_vec3[local_wk04, 1];
                    if ( ((xpos + local_wk02) < 0)
                        || ((xpos + local_wk02) >= this.sw_MapSizeX)
                        || ((ypos + local_wk03) < 0)
                        || ((ypos + local_wk03) >= this.sw_MapSizeY)
                     ) {
                        local_wk04 = local_wk04 + 1;
                        continue;
                    } else {
                        // Mode 0 ignores the reach map; mode 1 accepts only cells with a non-zero
                        // sw_fmap code; any other mode rejects every cell.
                        if ( (mode != 0)
                            && ((this.sw_fmap[ypos + local_wk03, xpos + local_wk02] == 0) || (mode != 1))
                         ) {
                            //残念ながら移動不可能
                            local_wk04 = local_wk04 + 1;
                            continue;
                        } else if ( map.unitLocation[ypos + local_wk03, xpos + local_wk02] > -1 ) {
                            //ユニットがそこにいる
                            local_wk04 = local_wk04 + 1;
                            continue;
                        }
                        local_wk06 = MA_Logic_MoveMapCheck(movetype, xpos + local_wk02, ypos + local_wk03);
                        if ( (local_wk06 == 9999)
                            || (local_wk06 == -1)
                            || (local_wk06 < 1) ) {
                            //移動不可能な地形だ
                            local_wk04 = local_wk04 + 1;
                            continue;
                        }
                        //移動可能地点を代入して終了
                        xpos = xpos + local_wk02;
                        ypos = ypos + local_wk03;
                        // -1 signals the outer loops that a cell was found.
                        local_wk09 = -1;
                        break;
                    }
                }
            } else {
                local_wk05 = 0;
                while ( local_wk05 < 4 ) {
                    // Rings of 2 and more follow the diamond pattern of local_vec0, local_vec1 and
                    // local_vec2; each of the four sides covers local_wk01 cells.
                    local_wk02 = local_wk01 * local_vec0[local_wk05, 0] * local_vec1[local_wk05, 0];
                    local_wk03 = local_wk01 * local_vec0[local_wk05, 1] * local_vec1[local_wk05, 1];

                    local_wk04 = 0;
                    while ( local_wk04 < local_wk01 ) {
                        if ( ((xpos + local_wk02) < 0)
                            || ((xpos + local_wk02) >= this.sw_MapSizeX)
                            || ((ypos + local_wk03) < 0)
                            || ((ypos + local_wk03) >= this.sw_MapSizeY)
                         ) {
                        } else {
                            if ( (mode != 0)
                                && ((this.sw_fmap[ypos + local_wk03, xpos + local_wk02] == 0) || (mode != 1))
                             ) {
                                //残念ながら移動不可能
                            } else if ( map.unitLocation[ypos + local_wk03, xpos + local_wk02] > -1 ) {
                                //ユニットがそこにいる
                            } else {
                                local_wk06 = MA_Logic_MoveMapCheck(movetype, xpos + local_wk02, ypos + local_wk03);
                                if ( (local_wk06 == 9999)
                                    || (local_wk06 == -1)
                                    || (local_wk06 < 1) ) {
                                    //移動不可能な地形だ
                                } else {
                                    //移動可能地点を代入して終了
                                    xpos = xpos + local_wk02;
                                    ypos = ypos + local_wk03;
                                    local_wk09 = -1;
                                    break;
                                }
                            }
                        }
                        // Steps to the next cell along this side of the diamond; off-map or
                        // rejected cells just move on.
                        local_wk02 += local_vec2[local_wk05, 0];
                        local_wk03 += local_vec2[local_wk05, 1];

                        local_wk04++;
                    }
                    // A find on one side ends the side loop, and the check further down ends the
                    // radius loop.
                    if ( local_wk09 <= -1 ) {
                        break;
                    }
                    local_wk05++;
                }
            }
            if ( local_wk09 <= -1 ) {
                break;
            }
        }
    }

    // 「xとyのフラグ合わせるやつ」
    void Unitmove_FlagCheck(ref int x, ref int y, int flag)
    {
        // Leaves (x, y) alone when its reach code already equals flag, otherwise moves it to the
        // nearest cell with that code, using the same ring order as UnitPut_AttributeCheck; if
        // none exists, x and y stay unchanged.
        if ( this.sw_fmap[y, x] == flag ) {
            return;
        }
        Debug.Log(
            "[ ★★★ AI Check : Unitmove_FlagCheck : START : x="
        + x
        + " / y="
        + y
        );

        int local_wk07;
        int local_wk08;
        int local_wk11;
        int local_wk12;
        int local_endflg = 0;
        int x2;
        int local_wk16;

        //xとyの＋−されたマップを逆にずらしてフラグをマッチングさせる
        //見つかったら抜け出す
        //見つからなけりゃなんかもうだめ
        x2 = this.sw_MapSizeX + this.sw_MapSizeY;
        // Radius 1 scans the eight neighbours, larger radii scan the diamond ring of cells at that
        // Manhattan distance.
        for ( local_wk08 = 1; local_wk08 < x2; local_wk08++ ) {
            if ( local_wk08 == 1 ) {
                //スキャン
                for ( local_wk07 = 0; local_wk07 < 8; local_wk07++ ) {
                    local_wk11 = GameLogic.local_vec3[local_wk07, 0];
                    local_wk12 = GameLogic.local_vec3[local_wk07, 1];
                    if ( ((x + local_wk11) >= 0)
                        && ((x + local_wk11) < this.sw_MapSizeX)
                        && ((y + local_wk12) >= 0)
                        && ((y + local_wk12) < this.sw_MapSizeY)
                        && (this.sw_fmap[y + local_wk12, x + local_wk11] == flag) ) {
                        //見つかった
                        x += local_wk11;
                        y += local_wk12;
                        local_endflg = -1;
                        break;
                    }
                }
            } else {
                for ( local_wk16 = 0; local_wk16 < 4; local_wk16++ ) {
                    // Side start is radius times the local_vec0 and local_vec1 components; for
                    // radius 3 on side 1 that is (3,0), then (2,1) and (1,2).
                    local_wk11 = local_wk08 * GameLogic.local_vec0[local_wk16, 0] * GameLogic.local_vec1[local_wk16, 0];
                    local_wk12 = local_wk08 * GameLogic.local_vec0[local_wk16, 1] * GameLogic.local_vec1[local_wk16, 1];
                    for ( local_wk07 = 0; local_wk07 < local_wk08; local_wk07++ ) {
                        if ( ((x + local_wk11) >= 0)
                            && ((x + local_wk11) < this.sw_MapSizeX)
                            && ((y + local_wk12) >= 0)
                            && ((y + local_wk12) < this.sw_MapSizeY)
                            && (this.sw_fmap[y + local_wk12, x + local_wk11] == flag) ) {
                            x += local_wk11;
                            y += local_wk12;
                            local_endflg = -1;
                            break;
                        }
                        local_wk11 += GameLogic.local_vec2[local_wk16, 0];
                        local_wk12 += GameLogic.local_vec2[local_wk16, 1];
                    }
                    if ( local_endflg <= -1 ) {
                        break;
                    }
                }
            }
            if ( local_endflg <= -1 ) {
                break;
            }
        }
        Debug.Log(
            "[ ★★★ AI Check : Unitmove_FlagCheck : END : x="
            + x
            + " / y="
            + y
        );
    }

    // ユニットの移動経路探索
    public int MoveRangeMakeRoute_Sub(
        UnitCTRL moveunit,
        ref int startX,
        ref int startY,
        int unitmove,
        int xpos,
        int ypos,
        int mode
     )
    {
        // Picks the destination for the AI: among cells with reach code 1 it looks for one closer
        // to (xpos, ypos), or one within attack range and within the parent's command range. The
        // pick is returned through startX and startY, and the return value counts the code-1 cells
        // that remain reachable this turn.
        Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Sub : sw_MapSizeX="
            + this.sw_MapSizeX
            + " / sw_MapSizeY="
            + this.sw_MapSizeY
            + " / startX="
            + startX
            + " / startY="
            + startY
            + " / unitmove="
            + unitmove
            + " / xpos="
            + xpos
            + " / ypos="
            + ypos
            + " / mode="
            + mode
        );
        //移動可能領域の表示
        this.Debug_RouteOutput();

        int local_wk05;
        int local_wk01;
        int local_wk06;
        int local_wk07;
        int x;//s
        int y;//ss
        int z;//m
        int local_wk11;
        int sxx;
        int syy;
        int sdxx;
        int sdyy;
        int local_wk16;
        int local_wk17;
        // attackrange stays -1 unless the unit has a target for which CheckPlayerType returns 0;
        // only then does range-based placement apply.
        int attackrange = -1;
        int local_move_range = -1;
        if ( moveunit != null ) {
            int local_turn02 = moveunit.GetAITargetUnit();
            if ( local_turn02 >= 0 ) {
                UnitCTRL local_wk19 = moveunit.GetAITargetUnitCTRL();
                if ( local_wk19 != null ) {
                    //同種族
                    if ( moveunit.CheckPlayerType(local_wk19) == 0 ) {
                        attackrange = moveunit.GetAttackRange_MAX();
                    }
                }
            }
        }
        sxx = startX;
        syy = startY;
        // The start record's flag is set to 255 here.
        this.sw_smap[startY, startX].flag = 255;
        // sdxx and sdyy hold the distance from the current best cell to the target; the best
        // starts as the start cell.
        if ( xpos > sxx ) {
            sdxx = xpos - sxx;
        } else {
            sdxx = sxx - xpos;
        }
        if ( ypos > syy ) {
            sdyy = ypos - syy;
        } else {
            sdyy = syy - ypos;
        }

        //範囲が１、かつ入れなければ移動不可
        if ( (attackrange <= -1) && ((sdxx + sdyy) <= 1) ) {
            // With no attack range and the target at most one cell away, there is nothing to gain
            // unless the target itself is free reached ground (code 1) and not the start cell;
            // otherwise returns 0.
            if ( (this.sw_fmap[ypos, xpos] != 1) || ((sdxx + sdyy) == 0) ) {
                Debug.Log("[ ★★★ AI Check : MoveRangeMakeRoute_Sub : 目標地点に侵入出来ない");
                return 0;
            }
        }

        int local_turn09 = -1;
        int local_wk24 = -1;
        local_wk17 = -1;
        UnitCTRL local_wk25 = null;
        if ( moveunit != null ) {
            //命令対象
            local_wk25 = moveunit.GetUnitCTRLParent();
            if ( local_wk25 != null ) {
                //本隊からの命令距離制限取得
                local_turn09 = local_wk25.GetCommandRange(1);
            }
        }
        Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Sub start : attackrange = "
            + attackrange
            + " / commandrange = "
            + local_turn09
        );
        // Cells count as reachable this turn when stored move - 3200 + unitmove * 100 is at least
        // 0, measured against the 3200 long-range budget of SetUpSearchWork. With unitmove 5,
        // stored 2800 gives 100 and passes, stored 2600 gives -100.
        int local_wk28 = unitmove * 100;
        int local_turn11 = 0;
        local_wk11 = 0;
        for ( local_wk01 = 0; local_wk01 < this.sw_MapSizeY; local_wk01++ ) {
            for ( local_wk06 = 0; local_wk06 < this.sw_MapSizeX; local_wk06++ ) {
                // Only free reached cells (code 1) are considered as destinations.
                if ( this.sw_fmap[local_wk01, local_wk06] != 1 ) {
                    continue;
                }
                if ( local_turn09 >= 1 ) {
                    local_wk24 = local_wk25.CalcMapDistance(local_wk06, local_wk01);
                }
                if ( xpos > local_wk06 ) {
                    x = xpos - local_wk06;
                } else {
                    x = local_wk06 - xpos;
                }
                if ( ypos > local_wk01 ) {
                    y = ypos - local_wk01;
                } else {
                    y = local_wk01 - ypos;
                }
                z = 0;
                // local_wk05 is this cell's Manhattan distance to the target, local_wk07 is the
                // current best's; z = 1 marks a cell at least as close.
                local_wk05 = x + y;
                local_wk07 = sdxx + sdyy;
                //とりあえずはいれるかどうか
                if ( local_wk05 <= local_wk07 ) {
                    z = 1;
                }
                if ( z != 0 ) {
                    Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Sub : 中間報告 A / m="
            + z
            + " / distback="
            + local_wk17
            + " / commandrange="
            + local_turn09
            + " / dist="
            + local_wk24
            );
                }
                // Inside the command range, a cell at least as close becomes z = 2 when it is no
                // farther from the parent than the previous pick, and is dropped when it cannot be
                // reached this turn.
                if ( (local_turn09 >= 1) && (z == 1) && (local_turn09 >= local_wk24) ) {
                    if ( (local_wk17 == -1) || (local_wk17 >= local_wk24) ) {
                        z = 2;
                    }
                    if ( (this.sw_smap[local_wk01, local_wk06].move - 3200 + local_wk28) <= -1 ) {
                        //スタートから到達できない座標はパスする
                        z = 0;
                    }
                }
                if ( z != 0 ) {
                    Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Sub : 中間報告 B / m="
            + z
            + " / distback="
            + local_wk17
            + " / commandrange="
            + local_turn09
            + " / dist="
            + local_wk24
            );
                }
                // With an attack range of 2 or more, being merely closer (z = 1) no longer counts;
                // a cell within attack range of the target becomes z = 3 when its distance is at
                // least the largest range seen so far, favouring cells that attack from as far
                // away as possible.
                if ( attackrange >= 2 ) {
                    if ( z == 1 ) {
                        z = 0;
                    }
                    if ( (local_turn09 <= 0)
                        || ((local_turn09 >= 1)
                        && (local_turn09 >= local_wk24)) ) {
                        if ( (x + y) <= attackrange ) {
                            if ( ((x + y) >= local_move_range) || (local_move_range <= -1) ) {
                                local_move_range = x + y;
                                z = 3;
                            }
                        }
                    }
                }
                if ( z != 0 ) {
                    Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Sub : 中間報告 C / m="
            + z
            + " / attackrange="
            + attackrange
            + " / rangeback="
            + local_move_range
            + " / ii="
            + local_wk06
            + " / i="
            + local_wk01
            );
                }

                if ( z != 0 ) {
                    // On a distance tie, the candidate is dropped when it has no more stored move
                    // than the current best, and also when the best has moved off both start axes
                    // and the candidate is farther from the unit.
                    if ( local_wk05 == local_wk07 ) {
                        if ( (moveunit != null)
                            && (sxx != startX)
                            && (syy != startY)
                            && (moveunit.CalcMapDistance(local_wk06, local_wk01) > moveunit.CalcMapDistance(sxx, syy)) ) {
                            z = 0;
                        }
                        //こっちのほうが移動量が大きい
                        if ( this.sw_smap[local_wk01, local_wk06].move <= this.sw_smap[syy, sxx].move ) {
                            z = 0;
                        }
                    }
                    Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Sub : 最終チェック A / m="
            + z
            + " / sw_smap[i,ii].move="
            + this.sw_smap[local_wk01, local_wk06].move
            + " / sw_smap[sy,sx].move="
            + this.sw_smap[syy, sxx].move
            );
                    // When both the best and the candidate are 2 away from the target, a diagonal
                    // best (1 across and 1 along) is not replaced by a straight-line candidate.
                    if ( (local_wk05 == 2) && (local_wk07 == 2) && (z != 0) ) {
                        local_turn11 = 0;
                        local_wk16 = 0;
                        if ( (x == -1) || (x == 1) ) {
                            if ( (y == -1) || (y == 1) ) {
                                local_turn11 = 1;
                            }
                        }
                        if ( (sdxx == -1) || (sdxx == 1) ) {
                            if ( (sdyy == -1) || (sdyy == 1) ) {
                                local_wk16 = 1;
                            }
                        }
                        if ( (local_turn11 == 0) && (local_wk16 == 1) ) {
                            z = 0;
                        }
                    }
                    Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Sub : 最終チェック B / m="
            + z
            + " / s="
            + x
            + " / ss="
            + y
            + " / sdx="
            + sdxx
            + " / sdy="
            + sdyy
            );
                    // The candidate becomes the new best, so later cells compare against its
                    // distance and its distance to the parent.
                    if ( z != 0 ) {
                        sxx = local_wk06;
                        syy = local_wk01;
                        sdxx = x;
                        sdyy = y;
                        local_wk17 = local_wk24;
                        Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Sub : 最適位置の更新 : sx = "
            + sxx
            + " / sy = "
            + syy
            + " / sdx = "
            + sdxx
            + " / sdy = "
            + sdyy
            + " / m = "
            + z
            + " / range = "
            + (x + y)
            + " / sw_smap[i,ii].move="
            + this.sw_smap[local_wk01, local_wk06].move
            + " / mv"
            + local_wk28
            );
                    }
                }
                // Run for every code-1 cell after the choice: cells not reachable this turn lose
                // the sw_mapflag bit through sw_flagand, the rest are counted.
                if ( (this.sw_smap[local_wk01, local_wk06].move - 3200 + local_wk28) <= -1 ) {
                    //スタートから到達できない場所には移動出来ない判定をくれてやる
                    this.sw_fmap[local_wk01, local_wk06] &= this.sw_flagand;
                } else {
                    local_wk11++;
                }
            }
        }
        // The chosen cell is returned through the ref parameters; it is still the start when
        // nothing beat it.
        startX = sxx;
        startY = syy;
        return local_wk11;
    }

    // ユニットの移動経路チェック
    public int MoveRangeMakeRoute_Check(
        UnitCTRL unittmp,
        int flag,
        int unitmove,
        ref int xpos,
        ref int ypos
     )
    {
        // Walks back from (xpos, ypos) toward the start through cameDirection and rewrites xpos
        // and ypos with the result. Returns 0 when it settles on the start, 1 for a route cell or
        // the unchanged input, and 2 when flag is non-zero and a cell reachable this turn was
        // found and snapped to code 1.
        Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Check : START : flag="
        + flag
        + " / unitmove="
        + unitmove
        + " / xpos="
        + xpos
        + " / ypos="
        + ypos
        );
        int local_wk07 = 0;

        int local_wk08;
        int i;
        int ii;
        int local_wk10;
        int local_endflg;
        int sdxx;
        int sdyy;
        int local_wk13;

        // i, ii is the candidate cell, starting at the input; local_wk10 = 1 means the candidate
        // was cleared by a blocked cell and the next passable cell should take its place.
        local_wk10 = 0;
        i = sdxx = xpos;
        ii = sdyy = ypos;

        local_wk13 = unitmove * 100;
        local_endflg = 1;
        while ( local_endflg == 1 ) {
            int local_wk18 = sdxx;
            int local_wk19 = sdyy;
            //行き止まり座標から行き止まっている された方向を取得
            local_wk08 = this.sw_smap[local_wk19, local_wk18].cameDirection & 3;

            Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Check : sdx="
            + local_wk18
            + " / sdy="
            + local_wk19
            + " / kk="
            + local_wk08
            );

            // Reaching the start ends the walk; a cleared candidate means the start is the only
            // choice.
            if ( (local_wk18 == this.sw_x) && (local_wk19 == this.sw_y) ) {
                Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Check END1: sdx="
            + local_wk18
            + " / sdy="
            + local_wk19
            + " / kk="
            + local_wk08
            + " / i="
            + i
            + " / ii="
            + ii
            + " / check="
            + local_wk10
            );
                if ( (local_wk10 == 1) && (i == -1) && (ii == -1) ) {
                    sdxx = local_wk18;
                    sdyy = local_wk19;
                    local_wk07 = 0;
                } else {
                    sdxx = i;
                    sdyy = ii;
                    local_wk07 = 1;
                }
                //始点に戻ったので移動可能領域を全部吐き出したことにする
                local_endflg = 0;
                break;
            }
            sdxx = local_wk18 - ma_smap_ofs[local_wk08, 0];
            sdyy = local_wk19 - ma_smap_ofs[local_wk08, 1];
            // With flag 0 the result is the farthest cell from the start that can be reached along
            // the route without crossing a cell whose reach code is neither 1 nor 2. With no
            // blocked cells it is the input cell; a blocked cell next to the start gives the
            // start.
            if ( flag == 0 ) {
                //フラグ判定なし
                if ( (this.sw_fmap[local_wk19, local_wk18] != 1)
                && (this.sw_fmap[local_wk19, local_wk18] != 2) ) {
                    Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Check !!! : sdx="
            + local_wk18
            + " / sdy="
            + local_wk19
            + " / sw_fmap[sdy,sdx]="
            + this.sw_fmap[local_wk19, local_wk18]
            );
                    // A blocked cell clears the candidate, so only cells on the start side of the
                    // last block can be chosen.
                    i = ii = -1;
                    local_wk10 = 1;
                    continue;
                } else {
                    if ( local_wk10 == 1 ) {
                        i = local_wk18;
                        ii = local_wk19;
                        local_wk10 = 0;
                    }
                    continue;
                }
            }
            Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Check !!! : sw_smap[sdy,sdx].move="
            + this.sw_smap[local_wk19, local_wk18].move
            + " / mv="
            + local_wk13
            + " / (GameData._MOVE_V_MV*100)="
            + 3200
            );
            // With flag set, the first cell from the target end that passes the same this-turn
            // test as MoveRangeMakeRoute_Sub is taken; unreachable cells are skipped.
            if ( (this.sw_smap[local_wk19, local_wk18].move - 3200 + local_wk13) <= -1 ) {
                //スタートから到達できない場所を目的地に設定出来ない
                continue;
            } else {
                Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Check !!! : sdx="
            + local_wk18
            + " / sdy="
            + local_wk19
            + " / check="
            + local_wk10
            );
                local_wk07 = 2;
                local_endflg = 0;
                sdxx = local_wk18;
                sdyy = local_wk19;
                //マップ範囲を出ないように 移動範囲を出て行かないように座標を調整して送り出す
                Unitmove_FlagCheck(ref sdxx, ref sdyy, 1);
                Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_Check END2 : check="
            + local_wk10
            + " / sdx="
            + local_wk18
            + " / sdy="
            + local_wk19
            + " / sx="
            + sdxx
            + " / sy="
            + sdyy
            + " / kk="
            + local_wk08
            );

            }
            // A reachable cell has been taken, so the walk stops here.
            break;
        }
        // In flag mode, if nothing on the route passed the test, i and ii still hold the input, so
        // the input comes back with result 1.
        xpos = sdxx;
        ypos = sdyy;
        return local_wk07;
    }

    // 移動可能領域（行き）を表示
    public void Debug_RouteOutput()
    {
        // Logs the reach map as □ for 0 and ■ for any other code, and next to it the entry
        // directions as arrows, ● for the start and hex for other values (255 shows as FF).
        int x;
        int y;
        string outputFmapStr = string.Empty;
        string outputSmapStr = string.Empty;

        for ( y = 0; y < this.sw_MapSizeY; y++ ) {
            for ( x = 0; x < this.sw_MapSizeX; x++ ) {
                if ( this.sw_fmap[y, x] == 0 ) {
                    outputFmapStr += "□";
                } else {
                    outputFmapStr += "■";
                }
                if ( this.sw_smap[y, x].startFlag != 0 ) {
                    outputSmapStr += "●";
                } else if ( this.sw_smap[y, x].cameDirection == 0 ) {
                    outputSmapStr += "↑";
                } else if ( this.sw_smap[y, x].cameDirection == 1 ) {
                    outputSmapStr += "→";
                } else if ( this.sw_smap[y, x].cameDirection == 2 ) {
                    outputSmapStr += "↓";
                } else if ( this.sw_smap[y, x].cameDirection == 3 ) {
                    outputSmapStr += "←";
                } else {
                    outputSmapStr += this.sw_smap[y, x].cameDirection.ToString("X");
                }
            }
            outputFmapStr += "\n";
            outputSmapStr += "\n";
        }
        Debug.Log(
            "[move map] move = "
            + this.sw_smap[this.sw_y, this.sw_x].move
            + "\n"
            + outputFmapStr
            + "\n"
            + outputSmapStr
        );
    }

    // AI用移動距離の経路探索
    public int MoveRangeMakeRoute_AI(
        UnitCTRL moveunit,
        int startX,
        int startY,
        int unitmove,
        int xpos,
        int ypos,
        int mode
     )
    {
        // AI move planner: chooses a destination with MoveRangeMakeRoute_Sub, trims it along the
        // route with MoveRangeMakeRoute_Check, then rewrites the cameDirection chain into forward
        // directions. Returns 1 with the destination in sw_xp and sw_yp, 0 when there is no move,
        // 2 when the check settled on the start, 3 in mode 0 when no free cell lies on the route,
        // and -1 when a member of the unit's group occupies the destination.
        Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_AI : sw_MapSizeX="
            + this.sw_MapSizeX
            + " / sw_MapSizeY="
            + this.sw_MapSizeY
            + " / startX="
            + startX
            + " / startY="
            + startY
            + " / unitmove="
            + unitmove
            + " / xpos="
            + xpos
            + " / ypos="
            + ypos
            + " / mode="
            + mode
         );
        int local_wk08;

        int local_wk10;
        int local_wk11;
        int local_wk12;
        int local_wk13;
        int local_wk14;
        int local_wk15;
        int local_wk17;
        int local_wk27;

        local_wk08 = startX;
        local_wk10 = startY;
        // local_wk08 and local_wk10 go in as the start and come back as the chosen destination.
        local_wk11 = this.MoveRangeMakeRoute_Sub(
                moveunit,
                ref local_wk08,
                ref local_wk10,
                unitmove,
                xpos,
                ypos,
                mode
            );
        if ( local_wk11 <= 0 ) {
            //入れるマスが存在しない
            Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_AI : 移動可能な場所が存在しない"
         );
            return 0;
        }
        // mode is passed as the check flag, so mode 0 trims at blocking cells and other modes trim
        // by this turn's reach.
        local_wk12 = this.MoveRangeMakeRoute_Check(
                null,
                mode,
                unitmove,
                ref local_wk08,
                ref local_wk10
            );
        if ( local_wk12 == 0 ) {
            return 2;
        }
        if ( (local_wk08 <= -1) || (local_wk10 <= -1) ) {
            return 0;
        }
        // A destination equal to the start means there is no move to make.
        if ( (local_wk08 == startX) && (local_wk10 == startY) ) {
            return 0;
        }
        Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_AI : sx = "
            + local_wk08
            + " / sy = "
            + local_wk10
         );

        int local_wk34 = unitmove * 100;
        this.sw_xp = local_wk08;
        this.sw_yp = local_wk10;
        // Turns the destination's stored move into the this-turn remainder: stored 2800 with
        // unitmove 5 becomes 100.
        this.sw_smap[local_wk10, local_wk08].move += -3200 + local_wk34;
        local_wk13 = 255;
        local_wk12 = 1;
        while ( local_wk12 == 1 ) {
            local_wk14 = this.sw_xp;
            local_wk15 = this.sw_yp;
            // The same rewrite as MoveRangeMakeRoute: each cell gets the direction toward the next
            // cell, and the destination end gets 255.
            local_wk17 = this.sw_smap[local_wk15, local_wk14].cameDirection & 3;
            //強制移動
            this.sw_smap[local_wk15, local_wk14].cameDirection = local_wk13;
            if ( (local_wk14 == this.sw_x) && (local_wk15 == this.sw_y) ) {
                local_wk12 = 0;
                break;
            }
            this.sw_xp = local_wk14 - ma_smap_ofs[local_wk17, 0];
            this.sw_yp = local_wk15 - ma_smap_ofs[local_wk17, 1];
            // Cells at the destination end stay marked 255 until the walk meets the first free
            // reached cell (code 1), so the forward chain starts only from there.
            if ( ((this.sw_fmap[local_wk15, local_wk14] != 1)
                && (local_wk13 == 255)) ) {
            } else {
                local_wk13 = local_wk17;
            }
        }
        this.Debug_RouteOutput();
        // moveunit is dereferenced here, so it must not be null by this point even though
        // MoveRangeMakeRoute_Sub accepts null.
        if ( moveunit.GetUnitCategory() == 0 ) {
            local_wk27 = moveunit.CheckUnitMemberPos(local_wk08, local_wk10, 0);
            if ( local_wk27 >= 0 ) {
                this.sw_xp = local_wk08;
                this.sw_yp = local_wk10;
                Debug.Log(
            "[ ★★★ AI Check : 自分の傭兵が邪魔 : sx="
            + local_wk08
            + " / sy="
            + local_wk10
         );
                return -1;
            }
        }

        // Still 255 means no code-1 cell other than the start lay on the route.
        if ( local_wk13 == 255 ) {
            if ( mode == 0 ) {
                Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_AI : 味方ユニットが邪魔だった"
         );
                return 3;
            } else {
                Debug.Log(
            "[ ★★★ AI Check : MoveRangeMakeRoute_AI : 道が無かった"
         );
                return 0;
            }
        }
        this.sw_xp = local_wk08;
        this.sw_yp = local_wk10;
        return 1;
    }

    ////////////////////////////////////////////////////////////////////
    // 経路探索用関数群
    ////////////////////////////////////////////////////////////////////

    public GameCommon.MapSearch MoveRangeGetMoveData(int xpos, int ypos)
    {
        // Returns the search record at (xpos, ypos), indexed [y, x].
        return this.sw_smap[ypos, xpos];
    }

    /// <summary>
    /// Writes a straight L-shaped route from the start to the end cell into cameDirection, ignoring
    /// terrain and units. Each cell holds the direction to leave it: 0 up, 1 right, 2 down, 3 left,
    /// and the end cell gets flag 255. The longer axis is walked last. For start (1,1) and end
    /// (4,2), cell (1,1) gets 2, then (1,2), (2,2) and (3,2) get 1. Returns -1 when the end lies
    /// beyond the map's far edges, otherwise 0.
    /// </summary>
    public int Unitmove_Makeroute(
        int sxpos,
        int sypos,
        int expos,
        int eypos,
        int mapxsize,
        int mapysize
     )
    {
        int local_wk00;
        int local_wk01;
        int local_wk02;
        int local_wk03;
        if ( expos >= this.sw_MapSizeX ) {
            return -1;
        }
        if ( eypos >= this.sw_MapSizeY ) {
            return -1;
        }
        if ( sxpos > expos ) {
            local_wk00 = sxpos - expos;
        } else {
            local_wk00 = expos - sxpos;
        }
        if ( sypos > eypos ) {
            local_wk01 = sypos - eypos;
        } else {
            local_wk01 = eypos - sypos;
        }
        // All earlier search records are cleared first, so only the straight route remains in
        // sw_smap.
        this.InitializeSmap();

        // With more columns than rows to cover, the vertical leg runs first along the start column
        // and the horizontal leg then runs along the end row, and the other way round otherwise.
        if ( local_wk00 > local_wk01 ) {
            if ( sypos > eypos ) {
                local_wk02 = -1;
            } else {
                local_wk02 = 1;
            }
            for ( local_wk03 = 0; local_wk03 < local_wk01; local_wk03++ ) {
                if ( local_wk02 < 0 ) {
                    this.sw_smap[sypos + (local_wk02 * local_wk03), sxpos].cameDirection = 0;
                } else {
                    this.sw_smap[sypos + (local_wk02 * local_wk03), sxpos].cameDirection = 2;
                }
            }
            if ( sxpos > expos ) {
                local_wk02 = -1;
            } else {
                local_wk02 = 1;
            }
            for ( local_wk03 = 0; local_wk03 < local_wk00; local_wk03++ ) {
                if ( local_wk02 < 0 ) {
                    this.sw_smap[eypos, sxpos + (local_wk02 * local_wk03)].cameDirection = 3;
                } else {
                    this.sw_smap[eypos, sxpos + (local_wk02 * local_wk03)].cameDirection = 1;
                }
            }
        } else {
            if ( sxpos > expos ) {
                local_wk02 = -1;
            } else {
                local_wk02 = 1;
            }
            for ( local_wk03 = 0; local_wk03 < local_wk00; local_wk03++ ) {
                if ( local_wk02 < 0 ) {
                    this.sw_smap[sypos, sxpos + (local_wk02 * local_wk03)].cameDirection = 3;
                } else {
                    this.sw_smap[sypos, sxpos + (local_wk02 * local_wk03)].cameDirection = 1;
                }
            }
            if ( sypos > eypos ) {
                local_wk02 = -1;
            } else {
                local_wk02 = 1;
            }
            for ( local_wk03 = 0; local_wk03 < local_wk01; local_wk03++ ) {
                if ( local_wk02 < 0 ) {
                    this.sw_smap[sypos + (local_wk02 * local_wk03), expos].cameDirection = 0;
                } else {
                    this.sw_smap[sypos + (local_wk02 * local_wk03), expos].cameDirection = 2;
                }
            }
        }
        // The end cell is only flagged; its cameDirection stays as cleared by InitializeSmap.
        this.sw_smap[eypos, expos].flag = 255;
        return 0;
    }

    public void Initialize()
    {

    }

    void Awake()
    {

    }

    void Start()
    {

    }

    void myUpdate()
    {

    }
}
