using UnityEngine;
#if UNITY_PS4
using NpToolkit;
#endif

public class PS4_NetworkSub : MonoBehaviour {

	public PS4_Trophy MyPS4_Trophy;

	public int m_nMyErrCode;

	public int GetMyErrCode(){ return m_nMyErrCode; }
	public void SetMyErrCode(int number){ m_nMyErrCode = number; }

	//PSNで使用するライブラリを初期化する.
	public void InitialiseNpToolkit()
	{
    }
}
