/*
 * Draws a minimap: a background prefab chosen by language, map index and classic-mode setting,
 * with unit and cursor markers painted as single pixels into a small point-filtered texture shown
 * by a sprite. Initialize must run first, since it creates the shared MapTex that ReFresh paints
 * and sets InitFlag, without which LoadBG does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameMiniMapPaint : MonoBehaviour {

	public GameObject	LoadBgOBJ;//ローカル管理しているBG
	public GameObject	InstantiateBgOBJ;//実体のBG
	public GameObject	InstantiateBgChildOBJ;//実体の中間のBG
	public SpriteRenderer BgSr;
    
    public GameObject MapOBJ;
    public SpriteRenderer MapSr;
    public Sprite MapSp;
    public Texture2D MapTex;

	public int InitFlag;//初期化をしているかフラグ

    // リフレッシュ
    public void Initialize() {
		LoadBgOBJ = null;
		InstantiateBgOBJ = null;

        ResetPosition();

        MapOBJ = new GameObject();
        MapOBJ.transform.localPosition = new Vector3(-240, -240, 0);
        // The sprite is 32 units wide at one pixel per unit, so a scale of 16 makes it 512 local
        // units; its pivot is the lower-left corner, so this position places that corner.
        MapOBJ.transform.localScale = new Vector3(16, 16, 1);
        MapOBJ.name = "MiniMapSprite";
        MapOBJ.layer = LayerMask.NameToLayer("UI");
        MapOBJ.transform.SetParent(this.transform, false);

        MapSr = MapOBJ.AddComponent<SpriteRenderer>();
        // Only the lower-left 30x30 area is repainted by ReFresh; the rest stays transparent from
        // the fill below.
        MapTex = new Texture2D(32, 32, TextureFormat.ARGB32, false);        
        MapTex.filterMode = FilterMode.Point;
        Color color = new Color(0, 0, 0, 0);
        int Height = MapTex.height;
        int Width = MapTex.width;
        for (int y = 0; y < Height; y++) {
            for (int x = 0; x < Width; x++) {
                MapTex.SetPixel(x, y, color);
            }
        }
        MapTex.Apply();
        MapSp = Sprite.Create(MapTex, new Rect(0, 0, 32, 32), Vector2.zero, 1);        
        MapSr.sprite = MapSp;
        MapSr.sortingLayerName = "Effect0";
                
        MapOBJ.SetActive(true);

        // The whole minimap starts hidden until a caller passes true to SetActive.
        SetActive(false);

		InitFlag = 1;
	}

	// 位置の初期化
    public void ResetPosition() {        
        this.gameObject.transform.localPosition = new Vector3(790, 380, 0);
        this.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
    }

    // BGの読込
	public void LoadBG(int _LangVer, int _MapIndex) {
		if (InitFlag == 0) {
			return;
		}

        string PathHeader = "minimap/prefab/map101";

        // Modes 0 and 2 use the minimap folder, other values the minimap_urushi folder; for
        // example language 1 and map 5 give "minimap/prefab/map105".
        if (StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2) {
			PathHeader = "minimap/prefab/map" + _LangVer + _MapIndex.ToString("D2");
		} else {
			PathHeader = "minimap_urushi/prefab/map" + _LangVer + _MapIndex.ToString("D2");
		}
		
		LoadBgOBJ = Resources.Load<GameObject>(PathHeader);
		if (LoadBgOBJ != null) {
			// The old background is removed only after a load succeeds, so a missing prefab leaves
			// the current one shown.
			Destroy();
			InstantiateBgOBJ = Instantiate(LoadBgOBJ) as GameObject;
			InstantiateBgOBJ.transform.SetParent(this.transform, false);	//渡された親に配置
			// The prefab needs a child named "image"; without it Find returns null and this line
			// throws.
			InstantiateBgChildOBJ = InstantiateBgOBJ.transform.Find("image").gameObject;
			BgSr = InstantiateBgChildOBJ.GetComponent<SpriteRenderer>();
			BgSr.color = new Color(1, 1, 1, 0.75f);
		}
	}

    // 削除
    public void Destroy() {
        Destroy(InstantiateBgOBJ);
        InstantiateBgOBJ = null;
    }

    // リフレッシュ
    public void ReFresh(UnitManager _unitManager, MapViewCTRL _mapViewCTRL) {
        Color[] TempUnitCol = new Color[] {
        new Color(0, 0, 1, 0.8f),new Color(0, 1, 0, 0.8f), new Color(1, 0, 0, 0.8f), new Color(1, 0, 1, 0.8f),
        new Color(0, 0, 0.6f, 0.8f),new Color(0, 0.6f, 0, 0.8f), new Color(0.6f, 0, 0, 0.8f), new Color(0.6f, 0, 0.6f, 0.8f),
        };
        Color ColTr    = new Color(0, 0, 0, 0);
        Color ColCursol = new Color(1, 1, 0, 0.8f);

        int Height = MapTex.height;
        int Width = MapTex.width;
        int MapSizeX = 30;
        //描画をクリア
        for (int y = 0; y < 30; y++) {
            for (int x = 0; x < MapSizeX; x++) {
                MapTex.SetPixel(x, y, ColTr);
            }
        }
        
        // ユニットの位置
        int UnitMax = _unitManager.unitCTRL.Length;
        for (int i = 0; i < UnitMax; i++) {
            // Only units whose state is 1 get a marker.
            if (_unitManager.unitCTRL[i].GetState() != 1) {
                continue;
            }
            int posx = _unitManager.unitCTRL[i].GetMapPosX();
            int posy = _unitManager.unitCTRL[i].GetMapPosY();
            int index = _unitManager.unitCTRL[i].GetPlayerType();

            if (_unitManager.unitCTRL[i].GetUnitCategory() != 0) {
                // The offset selects the darker shade in the second row; for example player type 2
                // becomes index 6, colour (0.6, 0, 0).
                index = index + 4;  //敵orアイテムなら色を変える
            }

            if (posx < 0 || posy < 0 || posx > 29 || posy > 29) {
                continue;
            }
            // Texture rows count up from the bottom, so map row 0 lands on texture row 29.
            MapTex.SetPixel(posx, 29 - posy, TempUnitCol[index]);
        }

        // カーソルの位置
        int curposx = _mapViewCTRL.GetCursolPosX();
        int curposy = _mapViewCTRL.GetCursolPosY();
        // The cursor is painted after the units, so it covers a unit marker on the same cell.
        MapTex.SetPixel(curposx, 29 - curposy, ColCursol);

        // Apply uploads all the SetPixel changes to the GPU in one step.
        MapTex.Apply();
    }

    public void SetActive(bool _Flag) {
        this.gameObject.SetActive(_Flag);
    }
}
