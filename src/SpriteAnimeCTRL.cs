/*
 * Shows and plays sprite clips on an Animator: Awake hashes each clip name and hides the object,
 * Play_SpriteAnime reveals it and starts a clip by index, and pause or resume toggle the Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimeCTRL : MonoBehaviour {

	[SerializeField]
	public Animator animator;

	public AnimationClip[] clip;
	public int[] hashState;

	public void Play_SpriteAnime(int number){

		animator.enabled = true;
		this.gameObject.SetActive(true);

		// The Animator needs a state named like the clip.
		animator.Play (clip[number].name);
	}

	public void Stop_SpriteAnime(){
	}

	public void Pause_SpriteAnime(){

		animator.enabled = false;

	}

	public void Resume_SpriteAnime(){

		animator.enabled = true;

	}

	public void Set_Active(bool data){

		this.gameObject.SetActive(data);

	}


	public int Get_AnimeState(){

		// Layer 0's normalizedTime reaches 1 after one full pass, so 0 means finished and 1 still
		// playing.
		if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
		{
			return 0;
		}

		return 1;


	}


	public void Initialize() {

		int i;

		int l = clip.Length;
		hashState = new int[l];

		for(i = 0; i < l; ++i)
		{
			hashState[i] = Animator.StringToHash(clip[i].name);
		}

		Set_Active (false);


	}


	void Awake () {


		Initialize ();


	}



	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
