/*
 * Manages an array of Unity tilemap layers, addressed by layer index with cells given as x and a
 * downward-growing y, which each call negates into tilemap coordinates. Initialize must run first:
 * it records the layer count used by the upper-bound checks, caches each layer's GameObject for
 * the position and visibility calls, and loads the numbered attribute tiles. Attribute lookups map
 * a cell's tile name back to its number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileMapCTRL : MonoBehaviour
{
    public Tilemap[] grid;
    public TileBase[] tile;

    public List<TileBase> attributeTile;

    /// <summary>
    /// One entry per layer, null where the layer slot is null; only SetVisible checks for that.
    /// </summary>
    GameObject[] tilemapOBJ;
    
    
    int tileMapCount;
    int initFlag=0;

    public void ClearTiles(int BGnumber){
        if(BGnumber>=tileMapCount)return;
        grid[BGnumber].ClearAllTiles();
    }
    public void TileMap_ClearAllTiles(){
        for(int loop=0;loop<grid.Length;loop++){
            if(grid[loop]==null)continue;
            ClearTiles(loop);
        }
    }
    /// <summary>
    /// Returns "none" for an out-of-range layer or an empty cell; for example x=3, y=2 reads
    /// tilemap cell (3,-2).
    /// </summary>
    public string TileMap_GetTileName(int BGnumber,int x,int y){
        if(BGnumber>=tileMapCount)return "none";
        TileBase RT = grid[BGnumber].GetTile(new Vector3Int(x,-y,0));
        if(RT==null)return "none";
        return RT.name;
    }
    /// <summary>
    /// Returns the index whose "mapattribute_" name matches the tile name, so a tile named
    /// mapattribute_7 gives 7; a "none" result or no match gives -1.
    /// </summary>
    public int TileMap_GetTileNumber(int BGnumber,int x,int y){
        int loop;
        int tileNumber=-1;
        string tileName = TileMap_GetTileName(BGnumber,x,y);
        for(loop=0;loop<attributeTile.Count;loop++){
            if(tileName=="mapattribute_"+loop){
                tileNumber=loop;
                break;
            }
        }
        return tileNumber;
    }
    public void SetTile(int BGnumber,int tileindex,int x,int y){
        if(BGnumber>=tileMapCount)return;
        grid[BGnumber].SetTile(new Vector3Int(x,-y,0),tile[tileindex]);
        return;
    }
    public void SetAttributeTile(int BGnumber,int tileindex,int x,int y){
        // Rejects tile indexes outside the loaded list, but the layer index is not range-checked
        // here.
        if(attributeTile.Count<=tileindex||-1>=tileindex)return;
        grid[BGnumber].SetTile(new Vector3Int(x,-y,0),attributeTile[tileindex]);
        return;

    }
    /// <summary>
    /// The map is indexed [y,x], and only nonzero cells are set; unless clearflag is 1, existing
    /// tiles stay.
    /// </summary>
    public void SetTileFromFlagMap(int BGnumber,int tileindex,int sizex,int sizey,int[,] fmap,int clearflag){
        int x,y;
        if(BGnumber>=tileMapCount)return;
        if(clearflag==1)ClearTiles(BGnumber);

        for(y=0;y<sizey;y++){
            for(x=0;x<sizex;x++){
                if(fmap[y,x]==0)continue;
                grid[BGnumber].SetTile(new Vector3Int(x,-y,0),tile[tileindex]);
            }
        }
    }
    public void TileMap_SetTileBoxFill(int BGnumber,int tileindex,int xs,int ys,int xe,int ye){
        if(BGnumber>=tileMapCount)return;
        // Bounds span x from xs to xe and tilemap y from -ye to -ys, so ys=1, ye=3 covers rows -3
        // to -1.
        grid[BGnumber].BoxFill(new Vector3Int(xs,-ys,0),tile[tileindex],xs,-ye,xe,-ys);
        return;
    }
    public void TileMap_SetColor(int BGnumber,int x,int y,Color color){
        if(BGnumber>=tileMapCount)return;
        grid[BGnumber].SetColor(new Vector3Int(x,-y,0),color);
    }
    public void TileMap_SetColoredTile(int BGnumber,int tileindex,int x,int y,Color color){
        SetTile(BGnumber,tileindex,x,y);
        TileMap_SetColor(BGnumber,x,y,color);
    }

    public void ClearAllTiles(int BGnumber){
        if(BGnumber>=tileMapCount)return;
        grid[BGnumber].ClearAllTiles();
    } 
    /// <summary>
    /// No range or null check, unlike SetVisible; x and y are kept.
    /// </summary>
    public void SetZpos(int BGnumber,float zpos){
        Vector3 tilePos;
        tilePos = new Vector3();
        tilePos = tilemapOBJ[BGnumber].transform.localPosition;
        tilePos.z = zpos;
        tilemapOBJ[BGnumber].transform.localPosition = tilePos;
    }

    public void SetXYpos(int BGnumber,float xpos,float ypos){
        Vector3 tilePos;
        tilePos = new Vector3();
        tilePos = tilemapOBJ[BGnumber].transform.localPosition;
        tilePos.x = xpos;
        tilePos.y = ypos;
        tilemapOBJ[BGnumber].transform.localPosition = tilePos;
    }
    public void SetVisible(int BGnumber,bool flag){
        if(BGnumber>=tileMapCount)return;
        if(tilemapOBJ[BGnumber]==null)return;
        tilemapOBJ[BGnumber].SetActive(flag);
    }
    /// <summary>
    /// Passes -l1 as y, which SetTile negates again, so rows 0 to 7 upward get tile 0.
    /// </summary>
    public void TileMap_test(){
        for(int l1=0;l1<8;l1++){
            for(int l2=0;l2<16;l2++){
                SetTile(0,0,l2,-l1);
            }
        }
    }

    public void Initialize(){
        tileMapCount = grid.Length;
        tilemapOBJ = new GameObject[tileMapCount];
        for(int loop=0;loop<tileMapCount;loop++){
            if(grid[loop]==null)tilemapOBJ[loop]=null;
            else tilemapOBJ[loop] = grid[loop].gameObject;
        }
        attributeTile = new List<TileBase>();
        // A failed load adds null, so each list position still matches the number in its name.
        for(int loop=0;loop<100;loop++){
            attributeTile.Add((TileBase)Resources.Load("system_texture/mapattribute/mapattribute_"+loop));
        }
    }

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }
    void myUpdate()
    {
    }
}
