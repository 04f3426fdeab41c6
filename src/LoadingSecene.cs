/*
 * Starts loading the GamePlay scene in the background on Start and holds its activation for three
 * seconds before allowing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingSecene : MonoBehaviour
{
	AsyncOperation aop;
	void Start()
	{
		//Load akan otomatis menuju GamePlay
		StartCoroutine(DelayLoadingGame());
	}

	IEnumerator DelayLoadingGame()
	{
		aop = Application.LoadLevelAsync("GamePlay");
		aop.allowSceneActivation = false;
		while (aop != null)
		{
			yield return new WaitForSeconds(3f);
			aop.allowSceneActivation = true;
			yield return null;
		}
	}
}
