/*
 * Cycles a sprite sheet loaded from Resources on a SpriteRenderer, with a TextMeshPro label next
 * to it. Initialize loads the frames and shows the first one, and Update then swaps frames at even
 * intervals.
 */
using UnityEngine;
using TMPro;

public class SimpleSpriteAnimeCTRL : MonoBehaviour
{
	public Sprite[] spriteImage;
	public SpriteRenderer animeSR;
	public GameObject animeOBJ;
	public TextMeshPro textMesh;

    public float animeTimer;
    public float totalTime;
    public int animeCount;
    public int spriteCount;


	public void SetText(string text)
	{
		textMesh.SetText(text);
	}

	public void Initialize(string spritefilename, float totaltime) {
		totalTime = totaltime;
        animeTimer = 0.0f;
        animeCount = 0;
        spriteImage = Resources.LoadAll<Sprite>(spritefilename);
		spriteCount = spriteImage.Length;
        animeSR.sprite = spriteImage[ animeCount ];
    }

    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if( spriteCount >= 1 )
        {
            // Each frame lasts totalTime divided by the number of sprites. For example, 1.0 second
            // over 4 sprites gives 0.25 seconds per frame.
            float prm = totalTime / spriteCount;
            
            animeTimer += Time.deltaTime;
            if( animeTimer >= prm ) {
                animeSR.sprite = spriteImage[ animeCount ];
                animeCount++;
                if( animeCount >= spriteCount ) {
                    animeCount = 0;
                }
                // The modulo keeps the leftover time, so frame timing does not drift when a frame
                // overshoots the interval.
                animeTimer = animeTimer % prm;
            }
        }        
    }
}
