/*
 * Waits two seconds, then hides the task prompt label and logs.
 */
using UnityEngine;
using System.Collections;


public partial class SceneWin : MonoBehaviour {
	IEnumerator ScenehowWinCloseCountor() {
		yield return new WaitForSeconds (2.0f);
		m_nTaskPromptLable.gameObject.SetActive (false);
		Debug.Log ("关闭");
	}
}
