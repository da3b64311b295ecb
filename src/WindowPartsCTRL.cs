/*
 * Builds a window from a SpriteStudio animation. Initialize instantiates the animation object
 * under a screen object and creates TextMeshPro copies, then attaches each text to a named null
 * part of that animation. Other methods forward animation, part visibility and number display to
 * the SpriteStudio controller. The owner must call Initialize first and then call myUpdate each
 * frame to advance the animation.
 */
using UnityEngine;
using TMPro;

public class WindowPartsCTRL : MonoBehaviour
{
	private GameObject	spriteScreenOBJ;
	private GameObject	sspMasterOBJ;

	public GameObject		textMeshOBJ;
	public GameObject[]		textOBJ;
	public TextMeshPro[]	textCTRL;
	public int				textPartsCount;

	private GameObject	windowPartsOBJ;
	private SpriteStudioCTRL	windowPartsSSP;

	private GameObject[]	windowNullParts;
	private int				windowNullPartsCount;

	public string	fileDir;
	public string	animeName;
	public string	cellMapName;

	public string[] animeList;
	public string[] partsList;
	public string[] cellList;
	public string[] textPartsList;

	private int	windowMainStatus;

	public void SetParentObject(GameObject obj)
	{
		windowPartsOBJ.transform.SetParent( obj.transform, false );
	}

	public GameObject GetNullPartsObject(int index)
	{
		return	windowNullParts[ index ];
	}

	public void SetAnimation( int index, int loop )
	{
		windowPartsSSP.SSP_AnimePlay( index, loop );
	}

	public void ChangeTextParts( int index, string text )
	{
		textCTRL[ index ].text = text;
	}

	public void ChangeNumberParts( int partstop, int partscount, int celltop, int number )
	{
		windowPartsSSP.SSP_ChangeNumberParts( partstop, partscount, celltop, number );
	}

	public void SetPartsVisible( int index, bool flag )
	{
		windowPartsSSP.SSP_SetPartsVisible( index, flag );
	}

	public bool GetAnimeStatus()
	{
		return	windowPartsSSP.SSP_GetStatePlay();
	}

	public void SetWindowActive( bool flag )
	{
		// Activates the SpriteStudio controller in every case, then shows or hides the whole
		// window object.
		windowPartsSSP.SSP_SetActive( true );

		windowPartsOBJ.SetActive( flag );
	}

	public void Initialize( _SystemCTRL _sys, int zpos, GameObject sspmaster, SoundPlayerCTRL sound, GameObject screen, int textpartscount, int nullpartscount,
							string filepath, string animename, string[] animelist, string cellmapname, string[] partslist, string[] celllist, string[] textpartslist  )
	{
		sspMasterOBJ = sspmaster;

		spriteScreenOBJ = screen;

		fileDir = filepath;
		animeName = animename;
		cellMapName = cellmapname;
		animeList = animelist;
		partsList = partslist;
		cellList = celllist;
		textPartsList = textpartslist;

		textPartsCount = textpartscount;

		textOBJ = new GameObject[ textPartsCount ];
		textCTRL = new TextMeshPro[ textPartsCount ];
		for( int i=0; i<textPartsCount; i++ )
		{
			// Each text copy is first parented here and then moved under its null part once the
			// animation exists.
			textOBJ[i] = Instantiate( textMeshOBJ );
			textOBJ[i].transform.SetParent(this.transform, false );
			textOBJ[i].transform.localPosition = new Vector3( 0, 0, -1 );

			textCTRL[i] = textOBJ[i].GetComponent<TextMeshPro>();
		}

		windowPartsOBJ = Instantiate( sspMasterOBJ );
		windowPartsSSP = windowPartsOBJ.GetComponent< SpriteStudioCTRL >();
		// The animation file path is fileDir joined directly to animeName, with no separator
		// added.
		windowPartsSSP.Initialize( fileDir + animeName, animeList, animeList.Length, 1 );
		windowPartsOBJ.transform.SetParent(spriteScreenOBJ.transform, false );
		windowPartsOBJ.transform.localPosition = new Vector3( 0, 0, zpos );
		windowPartsOBJ.name = windowPartsSSP.SSP_GetName() + "_Root";
		windowPartsSSP.SSP_AnimationDataCache( cellMapName, partsList, cellList );

		windowNullPartsCount = nullpartscount;
		windowNullParts = new GameObject[ windowNullPartsCount ];
		for( int i=0; i<windowNullPartsCount; i++ )
		{
			// Transform.Find with a name that has no slash only searches direct children of the
			// root. The part name is the controller name followed by the list entry, so
			// nullpartscount must not exceed textPartsList.
			windowNullParts[i] = windowPartsOBJ.transform.Find( windowPartsSSP.SSP_GetName() + textPartsList[i] ).gameObject;
		}

		// Text object i goes under null part i, so textpartscount must not exceed nullpartscount;
		// each text sits 40 units below its part.
		for( int i=0; i<textPartsCount; i++ )
		{
			textOBJ[i].transform.SetParent( windowNullParts[ i ].transform, false );
			textOBJ[i].transform.localPosition = new Vector3( 0.0f, -40, 0 );
		}

		windowMainStatus = 1;
	}

	void Awake()
    {
    }

	void Start()
	{
	}

    /// <summary>
    /// Does nothing until Initialize sets windowMainStatus. It is not a Unity callback, so the
    /// owner must call it.
    /// </summary>
    public void myUpdate()
    {
		if( windowMainStatus <= 0 )
		{
			return;
		}

		windowPartsSSP.SSP_myLateUpdate();
    }
}
