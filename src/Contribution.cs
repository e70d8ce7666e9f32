/*
 * Turns on the one entry in ContributionObjs whose index equals the numeric value of
 * StrMgr.language.
 */
using UnityEngine;
using System.Collections.Generic;

public class Contribution : MonoBehaviour {

	public List<GameObject> ContributionObjs;

	// Use this for initialization
	void Awake () {
		int lan = (int)StrMgr.language;
		ContributionObjs[lan].SetActive(true);
	}
	
}
