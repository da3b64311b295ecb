/*
 * Draws a score and a count as rows of digit sprites: each setter hides its whole row, then turns
 * on one object per decimal digit.
 */
using UnityEngine;

public class ScorePaint : MonoBehaviour {

	public GameObject[] ScoreOBJ;
	public SpriteRenderer[] ScoreSr;
	public Sprite[] ScoreNumber;

	public GameObject[] CountOBJ;
	public SpriteRenderer[] CountSr;
	public Sprite[] CountNumber;

	public void Initialize(){
		
		PaintOff();
	}

	public void PaintOff(){
		
		for(int i = 0 ; i < ScoreOBJ.Length ; ++i){

			ScoreOBJ[i].SetActive(false);
		}

		for(int i = 0 ; i < CountOBJ.Length ; ++i){
			
			CountOBJ[i].SetActive(false);
		}

		return;
	}

	public void SetScore(int score){

		for(int i = 0 ; i < ScoreOBJ.Length ; ++i){
			
			ScoreOBJ[i].SetActive(false);
		}

		int num = score;

		// Slot 0 holds the ones digit. For example, 305 sets slots 0, 1 and 2 to 5, 0 and 3. A
		// score of 0 still shows one digit, and digits beyond the slot count are dropped.
		for(int i = 0 ; i < ScoreOBJ.Length ; ++i){
			
			int su = num % 10;
			num /= 10;
			
			ScoreOBJ[i].SetActive(true);
			
			ScoreSr[i].sprite = ScoreNumber[su];

			if(num <= 0){
				
				break;
			}
		}

		return;
	}
	
	public void SetCount(int count){
		
		for(int i = 0 ; i < CountOBJ.Length ; ++i){
			
			CountOBJ[i].SetActive(false);
		}

		int num = count;

		// Same digit walk as SetScore, using the count sprites.
		for(int i = 0 ; i < CountOBJ.Length ; ++i){
			
			int su = num % 10;
			num /= 10;
			
			CountOBJ[i].SetActive(true);
			
			CountSr[i].sprite = CountNumber[su];
			
			if(num <= 0){
				
				break;
			}
		}


		return;
	}
}
