using UnityEngine;
#if UNITY_PS4
using NpToolkit.Trophies;
#endif

public class PS4_Trophy : MonoBehaviour {

	public int[] GetTrophyData;

	public void RegisterTrophyPack(){

		GetTrophyData = new int[128];
		for(int i = 0 ; i < 128 ; ++i){
			GetTrophyData[i] = 0;
		}
		if(StDebug.bootOption != 100){
		}
	}

	public int GetTrophy(int _Id){ return GetTrophyData[_Id]; }

	public void SetScreenshot(){

		if(StDebug.bootOption != 100){
		}
	}

	public void UnlockTrophy(int _Id){

		if(StDebug.bootOption != 100){
			steam_.UnlockAchievement(_Id);
			Debug.Log("<color=red>UnlockTrophy" + _Id + "</color>");
		}
	}
	public void GetUnlockedTrophies(){

		if(StDebug.bootOption != 100){
		}
	}
}
