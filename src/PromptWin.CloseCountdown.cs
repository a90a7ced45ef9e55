using UnityEngine;
using System.Collections;

public delegate void Prompt_Cancel_Delegate();
public delegate void Prompt_Confirm_Delegate();
public delegate void Prompt_Ok_Delegate();

public partial class PromptWin : MonoBehaviour {
	/// <summary>
	/// Hides the window once the open clip has had time to finish.
	/// </summary>
	IEnumerator ShowWinCloseCountor() {
		yield return new WaitForSeconds(m_WindAnimation[m_OpenWindAnimName].length);
		m_WinObj.SetActive(false);
	}
}
