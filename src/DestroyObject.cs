/*
 * Deactivates its GameObject timeOff seconds after every enable, and restarts the wait each time
 * the object is reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
	[SerializeField]
	public float timeOff;


	private void OnEnable()
	{
		StartCoroutine(DellayOff(timeOff));
	}
	IEnumerator DellayOff(float time)
	{
		yield return new WaitForSeconds(time);
		this.gameObject.SetActive(false);
	}
}
