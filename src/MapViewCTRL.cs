/*
 * Drives a grid map view in which each cell is 120 units wide, with grid Y growing downward and
 * local Y negative. Initialize loads the map prefab, resets scroll and cursor, and builds the
 * per-cell MapInfo. After that, Set_CursolMove starts a one-cell cursor step and myUpdate, called
 * from outside each frame, runs Call_CursolMove to animate the cursor and the map scroll until the
 * step ends. Background layer 0 is the loaded prefab, and higher layers are forwarded to
 * TileMapCTRL. Effect and item objects in the prefab can be shown or hidden by index.
 */
using UnityEngine;
using GameCommon;


public class MapViewCTRL : MonoBehaviour
{
    [SerializeField] public GameObject	mapScreenOBJ;
    [SerializeField] public string		mapName;
	private GameObject					mapGraphicOBJ;
    [SerializeField] public int         mapSize_X;
    [SerializeField] public int         mapSize_Y;

	[SerializeField] public int			mapScroll_X;
	[SerializeField] public int			mapScroll_Y;
	[SerializeField] public int			mapScroll_X_Grid;
	[SerializeField] public int			mapScroll_Y_Grid;
	[SerializeField] public int			mapScroll_mode;
	private int							mapScroll_X_ofset;
	private int							mapScroll_Y_ofset;
	private int							mapScroll_moveX;
	private int							mapScroll_moveY;
    private int                         mapScrollFrame_X = 2;
    private int                         mapScrollFrame_Y = 2;

	[SerializeField] public GameObject[] mapEffectOBJ;
	[SerializeField] public GameObject[] mapItemOBJ;
	[SerializeField] public TileMapCTRL  tileMapCTRL;

	[SerializeField] public GameObject	mapCursolOBJ;
	[SerializeField] public GameObject	gridCursorOBJ;
	[SerializeField] public Animator	gridCursorANIM;
	[SerializeField] public GameObject	mapCursolDummyOBJ;
	[SerializeField] public GameObject	mapCursolInfoOBJ;
	[SerializeField] public TextMesh	mapCursolInfoText;

    [SerializeField] public int         mapCursol_X;
    [SerializeField] public int         mapCursol_Y;
    [SerializeField] public int         mapCursol_mode;
    private int                         mapCursol_X_old;
    private int                         mapCursol_Y_old;
    private int                         mapCursol_X_ofset;
    private int                         mapCursol_Y_ofset;
    private int                         mapCursol_moveX;
    private int                         mapCursol_moveY;
    private int                         mapCursol_moveSpeed;
    private int                         mapCursol_moveCount;

    [SerializeField] public GameObject  CharactorScreenOBJ;
    [SerializeField] public Camera      rt_Object_Camera;
    [SerializeField] public GameObject  rt_Object_Sprite;

    [SerializeField] public GameCommon.MapInfo mapInfo;

	private bool		FlagInitialized;
    private int         initFlag;

    /// <summary>
    /// Sets the render camera's orthographic size and scales the sprite uniformly in X and Y,
    /// keeping its Z scale.
    /// </summary>
    public void SetRtObjectCameraSize(int camerasize, float scale)
    {
        rt_Object_Camera.orthographicSize = (float)camerasize;

        Vector3 vec = rt_Object_Sprite.transform.localScale;
        vec.x = scale;
        vec.y = scale;
        rt_Object_Sprite.transform.localScale = vec;
    }

	/// <summary>
	/// Requires mapSize_X and mapSize_Y to be set first. Each map's cells are stored flat and
	/// row-major, so cell (x, y) is read at cnt = y*mapSize_X + x. For example, on a 30-wide map,
	/// cell (2,1) is at index 32. unitLocation starts at -1 in every cell. The terrain, height and
	/// BG arrays need at least mapSize_X*mapSize_Y entries per map.
	/// </summary>
	public void SetMapInfo( int flag, short[,] terrain, byte[,] height, byte[,] battleBGsub, int mapnumber ) {
		int y;
		int x;
		int cnt;
		int terrainID;

		mapInfo.flag = 1;
		mapInfo.pad1 = 0;
		mapInfo.pad2 = 0;
		mapInfo.pad3 = 0;
		mapInfo.mapSizeX = mapSize_X;
		mapInfo.mapSizeY = mapSize_Y;
		mapInfo.attribute = new short[mapSize_Y,mapSize_X];
		mapInfo.height = new byte[mapSize_Y,mapSize_X];
		mapInfo.battleBGsub = new byte[mapSize_Y,mapSize_X];
		mapInfo.moveWork = new int[mapSize_Y,mapSize_X];
		mapInfo.eventSet = new int[mapSize_Y,mapSize_X];
		mapInfo.unitLocation = new int[mapSize_Y,mapSize_X];
		mapInfo.mapData = new GameCommon.MapAttribute[mapSize_Y,mapSize_X];

		for (y = 0; y < mapSize_Y; y++) {
			for (x = 0; x < mapSize_X; x++) {
				mapInfo.attribute[y,x] = 0;
				mapInfo.height[y,x] = 0;
				mapInfo.battleBGsub[y,x] = 0;
				mapInfo.moveWork[y, x] = 0;
				mapInfo.eventSet[y, x] = 0;
				mapInfo.unitLocation[y, x] = -1;
				mapInfo.mapData[y,x] = new GameCommon.MapAttribute();
			}
		}

		cnt = 0;
		for (y = 0; y < mapSize_Y; y++) {
			for (x = 0; x < mapSize_X; x++) {
				mapInfo.attribute[y, x] = terrain[mapnumber, cnt];
				mapInfo.height[y, x] = height[mapnumber, cnt];
				mapInfo.battleBGsub[y, x] = battleBGsub[mapnumber, cnt];
				cnt += 1;
			}
		}

		// When flag is 0, each cell's attribute is looked up in StWork.mapAttribute using its
		// terrain ID. ID 255 is read as 0 so that it indexes a valid entry.
		if (flag == 0) {
			for (y = 0; y < mapSize_Y; y++) {
				for (x = 0; x < mapSize_X; x++) {
					terrainID = (int)mapInfo.attribute[y,x];

					if ((terrainID == 255)||(terrainID == 255)) {
						terrainID = 0;
					}
					mapInfo.mapData[y,x] = StWork.mapAttribute[terrainID];
				}
			}
		}
	}

	/// <summary>
	/// The dummy is placed half a cell right of and below the cursor's corner, which is the cell
	/// centre.
	/// </summary>
	public void SetMapCursolDummyActive(bool flag)
	{
		if( flag == false )
		{
			mapCursolDummyOBJ.SetActive(false);
		}
		else
		{
			Vector3 vec = mapCursolOBJ.transform.localPosition;
			vec.x += 60;
			vec.y -= 60;
			mapCursolDummyOBJ.transform.localPosition = vec;
			mapCursolDummyOBJ.SetActive(true);
		}
	}

	public GameCommon.MapInfo GetMapInfo() {
		return mapInfo;
	}

	public GameObject GetSpriteScreenOBJ() {
		return CharactorScreenOBJ;
	}
	public GameObject GetMapScreenOBJ() {
		return mapScreenOBJ;
	}

	public void SetLocalPos(Vector3 pos) {
		gameObject.transform.localPosition = pos;
	}

	/// <summary>
	/// Layer 0 moves the prefab itself. Other layers go to TileMapCTRL at BGnumber - 1.
	/// </summary>
	public void SetZpos(int BGnumber,float zdepth) {
		if (BGnumber == 0) {
			Vector3 vecPos;
			vecPos = new Vector3();
			vecPos = mapGraphicOBJ.transform.localPosition;
			vecPos.z = zdepth;
			mapGraphicOBJ.transform.localPosition = vecPos;
		}
		else {
			tileMapCTRL.SetZpos(BGnumber - 1, zdepth);
		}

	}

	public void SetXYpos(int BGnumber, float xpos, float ypos) {
		if (BGnumber == 0) {
			Vector3 vecPos;
			vecPos = new Vector3();
			vecPos = mapGraphicOBJ.transform.localPosition;
			vecPos.x = xpos;
			vecPos.y = ypos;
			mapGraphicOBJ.transform.localPosition = vecPos;
		}
		else {
			tileMapCTRL.SetXYpos(BGnumber - 1, xpos, ypos);
		}
	}

	public void SetVisible(int BGnumber, bool flag) {
		if (BGnumber == 0) {
			mapGraphicOBJ.SetActive(flag);
		}
		else {
			tileMapCTRL.SetVisible(BGnumber - 1, flag);
		}
	}

	/// <summary>
	/// This overload always clears first (clearflag 1). Unlike the position and visibility methods,
	/// the layer number is passed to TileMapCTRL unchanged.
	/// </summary>
	public void SetTileFromFlagMap(int BGnumber, int tileindex, int sizex, int sizey, int[,] fmap) {
        tileMapCTRL.SetTileFromFlagMap(BGnumber, tileindex, sizex, sizey, fmap, 1);
	}
    public void SetTileFromFlagMap(int BGnumber, int tileindex, int sizex, int sizey, int[,] fmap, int clearflag)
    {
        tileMapCTRL.SetTileFromFlagMap(BGnumber, tileindex, sizex, sizey, fmap, clearflag);
    }

    public void SetTileMap(int BGnumber, int tileindex, int posx, int posy) {
		tileMapCTRL.SetTile(BGnumber, tileindex, posx, posy);
	}

	public void ClearTileMap(int BGnumber) {
		tileMapCTRL.ClearTiles(BGnumber);
	}

	public void SetMapDebugInfo( ) {
	}

	public void SetVisibleCursol( bool flag ) {
		mapCursolOBJ.SetActive( flag );
	}

	public void SetCursolPos(int xpos, int ypos) {
		mapCursol_X = xpos;
		mapCursol_Y = ypos;
		// Converts grid to local units: cell (3,2) becomes (360,-240). The existing Z is kept so
		// draw order is not changed.
		Vector3 pos = new Vector3((float)(xpos*120),(float)(-ypos*120),0);
		pos.z = mapCursolOBJ.transform.localPosition.z;

		mapCursolOBJ.transform.localPosition = pos;

		SetMapDebugInfo( );

	}

	public float GetMapScrollXPos()
	{
		// Returns the cursor's current, possibly mid-animation, X offset relative to the scrolled
		// view. The Y version adds the scroll because Y is inverted.
		return GetCursolScreenOffsetX() - mapScroll_X;
	}

	public float GetMapScrollYPos()
	{
		return GetCursolScreenOffsetY() + mapScroll_Y;
	}

	public int GetMapViewPosX()
	{
		return mapScroll_X;
	}

	public int GetMapViewPosY()
	{
		return mapScroll_Y;
	}

    /// <summary>
    /// Takes grid coordinates. The map screen moves opposite to the view, so grid (2,3) gives
    /// mapScroll 240,360 and a screen position of (-240,360).
    /// </summary>
    public void SetMapScrollPos(int xpos, int ypos)
    {
		mapScroll_X = xpos*120;
		mapScroll_Y = ypos*120;
		mapScroll_X_Grid = xpos;
		mapScroll_Y_Grid = ypos;

		Vector3 pos = new Vector3((float)(-mapScroll_X),(float)mapScroll_Y,0);
		pos.z = mapScreenOBJ.transform.localPosition.z;

		mapScreenOBJ.transform.localPosition = pos;

	}

	public float GetMapCursolScreenPosX() {
		return mapCursol_X*120 - mapScroll_X;
	}

	public float GetMapCursolScreenPosY() {
		return -(mapCursol_Y*120) + mapScroll_Y;
	}

	/// <summary>
	/// Returns 1 and sets mapScroll_moveX/Y when the view must scroll, otherwise 0. Mode 0 centres
	/// the cursor: the target grid is the cursor minus 8 in X and minus 4 in Y, clamped. On a 30×30
	/// map that gives X in -2..16 and Y in -2..23. The move is the target minus the current grid,
	/// and the grid itself is only updated later by ResetCursol. The other mode scrolls one cell
	/// when the cursor comes within 2 cells of a view edge, with 14 by 7 as the inner limit, and
	/// updates the grid right away.
	/// </summary>
	public int CheckMapScroll( int mode ) {
		int FieldSize_X;
		int FieldSize_Y;
		int nextGridSize_X;
		int nextGridSize_Y;

		mapScroll_moveX = 0;
		mapScroll_moveY = 0;
		if ( mode == 0) {
			FieldSize_X = 8;
			FieldSize_Y = 4;
			nextGridSize_X = mapSize_X - FieldSize_X;
			nextGridSize_Y = mapSize_Y - FieldSize_Y;

			if ( mapCursol_X >= (FieldSize_X - mapScrollFrame_X) && mapCursol_X <= nextGridSize_X + mapScrollFrame_X) {
				mapScroll_moveX = (mapCursol_X - FieldSize_X);
			} else {
				if ( mapCursol_X < (FieldSize_X - mapScrollFrame_X) ) {
					mapScroll_moveX = -mapScrollFrame_X;
				}
				if ( mapCursol_X > nextGridSize_X + mapScrollFrame_X ) {
					mapScroll_moveX = (nextGridSize_X + mapScrollFrame_X -FieldSize_X);
				}
				
			}
			if ( mapCursol_Y >= (FieldSize_Y - mapScrollFrame_Y) && mapCursol_Y <= nextGridSize_Y + (mapScrollFrame_Y-1)) {
				mapScroll_moveY = (mapCursol_Y - FieldSize_Y);
			} else {
				if ( mapCursol_Y < (FieldSize_Y - mapScrollFrame_Y) ) {
					mapScroll_moveY = -mapScrollFrame_Y;
				}
				if ( mapCursol_Y > nextGridSize_Y + (mapScrollFrame_Y -1)) {
					mapScroll_moveY = (nextGridSize_Y + (mapScrollFrame_Y - 1) - FieldSize_Y);
				}
			}
			if ( mapScroll_moveX != mapScroll_X_Grid || mapScroll_moveY != mapScroll_Y_Grid) {
				mapScroll_moveX -= mapScroll_X_Grid;
				mapScroll_moveY -= mapScroll_Y_Grid;

				return 1;
			}
		} else {
			FieldSize_X = 16 - mapScrollFrame_X;
			FieldSize_Y = 9 - mapScrollFrame_Y;
			nextGridSize_X = mapSize_X - FieldSize_X;
			nextGridSize_Y = mapSize_Y - FieldSize_Y;

			if ((mapScroll_X_Grid + mapScrollFrame_X) > (mapCursol_X) ) {
				mapScroll_moveX = -1;
			} else if ((mapScroll_X_Grid + FieldSize_X) <= (mapCursol_X) ) {
				mapScroll_moveX = 1;
			}
			if ((mapScroll_Y_Grid + mapScrollFrame_Y) > (mapCursol_Y) ) {
				mapScroll_moveY = -1;
			} else if ((mapScroll_Y_Grid + FieldSize_Y) <= (mapCursol_Y) ) {
				mapScroll_moveY = 1;
			}
			if ( mapScroll_moveX != 0 || mapScroll_moveY != 0) {
				mapScroll_X_Grid += mapScroll_moveX;
				mapScroll_Y_Grid += mapScroll_moveY;
				return 1;
			}
		}
		mapScroll_moveX = 0;
		mapScroll_moveY = 0;
		return 0;
	}

	/// <summary>
	/// Uses the same clamped centring as CheckMapScroll mode 0, but writes the scroll grid directly
	/// and snaps both the view and the cursor with no animation. For example, on a 30-wide map,
	/// xpos 3 is below 6, so the grid X becomes -2.
	/// </summary>
	public void ResetCursol( int xpos, int ypos ) {
		int FieldSize_X;
		int FieldSize_Y;
		int nextGridSize_X;
		int nextGridSize_Y;

		FieldSize_X = 8;
		FieldSize_Y = 4;
		nextGridSize_X = mapSize_X - FieldSize_X;
		nextGridSize_Y = mapSize_Y - FieldSize_Y;

		if (xpos >= (FieldSize_X - mapScrollFrame_X) && xpos <= (nextGridSize_X + mapScrollFrame_X) )
		{
			mapScroll_X_Grid = xpos - FieldSize_X;
		}
		else
		{
			if ( xpos < (FieldSize_X - mapScrollFrame_X) )
			{
				mapScroll_X_Grid = -mapScrollFrame_X;
			}
			if ( xpos > nextGridSize_X + mapScrollFrame_X )
			{
				mapScroll_X_Grid = (nextGridSize_X + mapScrollFrame_X - FieldSize_X);
			}
				
		}
		if ((ypos >= (FieldSize_Y - mapScrollFrame_Y)) && (ypos <= (nextGridSize_Y + (mapScrollFrame_Y -1))) )
		{
			mapScroll_Y_Grid = ypos - FieldSize_Y;
		}
		else
		{
			if ( ypos < (FieldSize_Y - mapScrollFrame_Y) )
			{
				mapScroll_Y_Grid = -mapScrollFrame_Y;
			}
			if ( ypos > (nextGridSize_Y + (mapScrollFrame_Y - 1)) )
			{
				mapScroll_Y_Grid = (nextGridSize_Y + mapScrollFrame_Y - 1 - FieldSize_Y);
			}
		}

		SetMapScrollPos(mapScroll_X_Grid, mapScroll_Y_Grid);

		SetCursolPos(xpos, ypos);
	}

	public int GetCursolMode() {
		return mapCursol_mode;
	}

	public int GetCursolPosX() {
		return mapCursol_X;
	}

	public int GetCursolPosY() {
		return mapCursol_Y;
	}

	public int GetCursolScreenPosX() {
		return mapCursol_X;
	}

	public int GetCursolScreenPosY() {
		return mapCursol_Y;
	}

	/// <summary>
	/// While a step is running (moveCount &lt; moveSpeed), returns the old cell position plus the
	/// animated offset. Otherwise it returns the target cell position.
	/// </summary>
	public float GetCursolScreenOffsetX()
	{
		float posX;
		if( mapCursol_moveCount >= mapCursol_moveSpeed )
		{
			posX = mapCursol_X * 120;
		}
		else
		{
			posX = mapCursol_X_old * 120 + mapCursol_X_ofset;
		}
		return posX;
	}

	public float GetCursolScreenOffsetY()
	{
		float posY;

		if( mapCursol_moveCount >= mapCursol_moveSpeed )
		{
			posY = -mapCursol_Y * 120;
		}
		else
		{
			posY = -mapCursol_Y_old * 120 - mapCursol_Y_ofset;
		}
		return posY;
	}

	/// <summary>
	/// Does nothing while a step is running. Only the sign of xpos and ypos matters: the cursor
	/// moves one cell per axis, diagonals are allowed, and it stays inside the map. The logical
	/// position is advanced at once, and the old cell is kept for the animation.
	/// </summary>
	public void Set_CursolMove( int xpos, int ypos, int speed, int mode ) {
		if (mapCursol_mode != 0) {
			return;
		}
		mode = 0;

		mapCursol_moveX = 0;
		mapCursol_moveY = 0;
		if( mapCursol_mode == 0) {
			if( xpos != 0 ) {
				if( xpos <= -1 && mapCursol_X-1 >= 0 ) mapCursol_moveX = -1;
				else if( xpos >= 1 && mapCursol_X+1 < mapSize_X ) mapCursol_moveX = 1;
			}
			if( ypos != 0 ) {
				if( ypos <= -1 && mapCursol_Y-1 >= 0 ) mapCursol_moveY = -1;
				else if( ypos >= 1 && mapCursol_Y+1 < mapSize_Y ) mapCursol_moveY = 1;
			}

			if( mapCursol_moveX != 0 || mapCursol_moveY != 0 ) {
				mapCursol_X_old = mapCursol_X;
				mapCursol_Y_old = mapCursol_Y;
				mapCursol_X += mapCursol_moveX;
				mapCursol_Y += mapCursol_moveY;
				mapCursol_X_ofset = 0;
				mapCursol_Y_ofset = 0;
				mapCursol_moveSpeed = speed;
				mapCursol_moveCount = 1;
				if ( mode == 0) {
					mapCursol_mode = 1000;
				} else {
					mapCursol_mode = 1100;
				}
				// The scroll decision is made here, at the start of the step, so the view and the
				// cursor animate together.
				mapScroll_mode = CheckMapScroll(mode);
				if ( mapScroll_mode != 0) {
					mapScroll_X_ofset = 0;
					mapScroll_Y_ofset = 0;
				}

				SetMapDebugInfo( );

			}
		}
	}

	/// <summary>
	/// Runs one frame of a cursor step. Each frame the offset is ((12000/speed*count)/100) in
	/// integer math, times the direction. With speed 4 this gives 30, 60 and 90 units, and on the
	/// fourth call the cursor snaps to its cell. With a speed of 0 or 1 the step finishes on the
	/// first call, before any division.
	/// </summary>
	public void Call_CursolMove() {
		if (mapCursol_mode == 0) return;

		switch (mapCursol_mode)
		{
			case 1000:
			case 1100:
				if( mapCursol_moveCount >= mapCursol_moveSpeed ) {
					mapCursol_moveX = 0;
					mapCursol_moveY = 0;
					mapCursol_X_ofset = 0;
					mapCursol_X_ofset = 0;
					mapCursol_moveSpeed = 0;
					mapCursol_moveCount = 0;
					SetCursolPos( mapCursol_X, mapCursol_Y );

					mapScroll_mode = 0;
					mapScroll_X_ofset = 0;
					mapScroll_Y_ofset = 0;
					// Mode 1000 re-centres the view and snaps it, while the other mode applies the
					// grid that CheckMapScroll already moved.
					if ( mapCursol_mode == 1000)
					{
						ResetCursol(mapCursol_X, mapCursol_Y);
					}
					else
					{
						SetMapScrollPos(mapScroll_X_Grid, mapScroll_Y_Grid);
					}

					mapCursol_mode = 0;
				}
				else {
					if( mapCursol_moveX != 0 ) mapCursol_X_ofset = ((12000/mapCursol_moveSpeed*mapCursol_moveCount)/100) * mapCursol_moveX;
					if( mapCursol_moveY != 0 ) mapCursol_Y_ofset = ((12000/mapCursol_moveSpeed*mapCursol_moveCount)/100) * mapCursol_moveY;

					mapCursolOBJ.transform.localPosition = new Vector3(mapCursol_X_old * 120 + mapCursol_X_ofset,  -(mapCursol_Y_old * 120) - mapCursol_Y_ofset,  mapCursolOBJ.transform.localPosition.z);

					// The scroll offset is only applied on axes where the cursor itself moves, and
					// it is scaled by the scroll delta from CheckMapScroll.
					if( mapCursol_moveX != 0 ) mapScroll_X_ofset = ((12000/mapCursol_moveSpeed*mapCursol_moveCount)/100) * mapScroll_moveX;
					if( mapCursol_moveY != 0 ) mapScroll_Y_ofset = ((12000/mapCursol_moveSpeed*mapCursol_moveCount)/100) * mapScroll_moveY;

					mapScreenOBJ.transform.localPosition = new Vector3( -(mapScroll_X+mapScroll_X_ofset),  mapScroll_Y+mapScroll_Y_ofset,  mapScreenOBJ.transform.localPosition.z);
					mapCursol_moveCount++;
				}
				break;
		}
	}

	public void LoadMap( string mapname ) {
		GameObject res;
		int cnt;

		if (mapGraphicOBJ != null) {
			Destroy(mapGraphicOBJ);
		}

		// ClassicMode 0 or 3 loads from "map/prefab/", and any other value loads from
		// "map_urushi/prefab/".
		if(StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 3) {
			res = (GameObject)Resources.Load("map/prefab/" + mapname);
		} else {
			res = (GameObject)Resources.Load("map_urushi/prefab/" + mapname);
		}
		mapGraphicOBJ = (GameObject)Instantiate(res);
		// Passing false keeps the prefab's local transform relative to the map screen.
		mapGraphicOBJ.transform.SetParent(mapScreenOBJ.transform,false);

		cnt = 32;
		// Effects are found by name, mapEff00 to mapEff31. GameObject.Find only returns active
		// objects, so they are looked up first and hidden afterwards. mapEffectOBJ must already
		// hold 32 slots.
		for( int i=0; i<cnt; i++ )
		{
			mapEffectOBJ[i] = GameObject.Find("mapEff"+i.ToString("D2"));
			if (mapEffectOBJ[i] == null) {
				continue;
			}
			mapEffectOBJ[i].SetActive(false);
		}

		// mapItemOBJ must hold at least 4 entries. Null slots are skipped.
		cnt = 4;
		for (int i = 0; i < cnt; i++) {
			if (mapItemOBJ[i] == null) {
				continue;
			}
			mapItemOBJ[i].SetActive(false);
		}

	}

	/// <summary>
	/// Hides and forgets the effect references before destroying the prefab that contains them.
	/// </summary>
	public void unLoadMap() {
		int eventCount;

		eventCount = 32;
		for( int i=0; i<eventCount; i++ )
		{
			if (mapEffectOBJ[i] == null) {
				continue;
			}
			
			mapEffectOBJ[i].SetActive(false);
			mapEffectOBJ[i] = null;

		}

		if (mapGraphicOBJ != null) {
			mapGraphicOBJ.SetActive(false);
			Destroy(mapGraphicOBJ);
			mapGraphicOBJ = null;
		}
	}

	public int SetMapObjectCount() {
		return mapEffectOBJ.Length;
	}

	/// <summary>
	/// Returns 1 only for an existing, active effect. Returns 0 for an index at or past the array
	/// length, for a null slot, and for an inactive effect.
	/// </summary>
	public int GetMapObjectActive(int index) {
		if( mapEffectOBJ.Length <= index )
		{
			return 0;
		}
		if (mapEffectOBJ[index] == null) {
			return 0;
		}
		if (!mapEffectOBJ[index].activeSelf) {
			return 0;
		}
		return 1;
	}

	public void SetMapObjectActive(int index, int flag ) {
		if( mapEffectOBJ.Length <= index )
		{
			return;
		}
		if (mapEffectOBJ[index] == null) {
			return;
		}
		if (flag == 0) {
			mapEffectOBJ[index].SetActive(false);
		} else {
			mapEffectOBJ[index].SetActive(true);
		}
	}

	public int GetItemObjectActive(int index) {
		if( 4 <= index )
		{
			return 0;
		}
		if (mapItemOBJ[index] == null) {
			return 0;
		}
		if (!mapItemOBJ[index].activeSelf) {
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Places the item at the centre of the cell: cell (2,1) becomes (300,-180), and the existing Z
	/// is kept.
	/// </summary>
	public void SetItemObjectPos(int index, int xpos, int ypos ) {
		if( 4 <= index )
		{
			return;
		}
		if (mapItemOBJ[index] == null) {
			return;
		}
		Vector3 pos = new Vector3((float)(xpos * 120 + 60), (float)(-ypos * 120 - 60),0);
		pos.z = mapItemOBJ[index].transform.localPosition.z;

		mapItemOBJ[index].transform.localPosition = pos;
	}

	public void SetItemObjectActive(int index, bool flag) {
		if( 4 <= index )
		{
			return;
		}
		if (mapItemOBJ[index] == null) {
			return;
		}
		mapItemOBJ[index].SetActive(flag);
	}

	/// <summary>
	/// The order here matters. The effect array is allocated before LoadMap fills it, and the 30×30
	/// size is set before ResetCursol and SetMapInfo, which both read it. FlagInitialized is set
	/// last, so myUpdate stays idle until setup is complete.
	/// </summary>
	public void Initialize( _SystemCTRL _sys, GameObject sspmaster, string mapname, int mapnumber ) {
		GameObject res;

		mapCursolInfoOBJ.SetActive(false);

		tileMapCTRL.Initialize();

		mapEffectOBJ = new GameObject[32];

		mapName = mapname;
		LoadMap(mapname);

		mapSize_X = 30; 
		mapSize_Y = 30; 

		mapScroll_X = 0;
		mapScroll_Y = 0;
		mapScroll_X_Grid = 0;
		mapScroll_Y_Grid = 0;
		mapScroll_mode = 0;
		mapScroll_X_ofset = 0;
		mapScroll_Y_ofset = 0;
		mapScroll_moveX = 0;
		mapScroll_moveY = 0;

		mapCursol_X = 0;
		mapCursol_Y = 0;
		mapCursol_mode = 0;
		mapCursol_X_old = 0;
		mapCursol_Y_old = 0;
		mapCursol_X_ofset = 0;
		mapCursol_Y_ofset = 0;
		mapCursol_moveX = 0;
		mapCursol_moveY = 0;
		mapCursol_moveSpeed = 0;
		mapCursol_moveCount = 0;

		res = (GameObject)Resources.Load("UI/Battle/GridCursor");
		gridCursorOBJ = (GameObject)Instantiate(res);
		gridCursorANIM = gridCursorOBJ.GetComponent<Animator>();
		gridCursorOBJ.transform.SetParent(mapCursolOBJ.transform,false);

		// The grid cursor's "Cursor" child is shifted half a cell so it sits centred in the cell,
		// not on its corner.
		res = gridCursorOBJ.transform.Find("Cursor").gameObject;
		res.transform.localPosition = new Vector3(60.0f, -60.0f, res.transform.localPosition.z);

		SetVisibleCursol( true );

		ResetCursol(mapCursol_X, mapCursol_Y);

		SetMapInfo( 0, StWork.mapTerrainData, StWork.mapHeightData, StWork.mapBGData, mapnumber );

		FlagInitialized = true;
	}

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

	/// <summary>
	/// Called from outside rather than by Unity, and skipped until Initialize has run.
	/// </summary>
	public void myUpdate() {
		if (FlagInitialized == false) {
			return;
		}

		Call_CursolMove();
	}
}
