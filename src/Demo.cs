/*
 * Shows a toolbar of effect prefabs and spawns the chosen one at this object's position whenever
 * the selection changes. The first effect is spawned at start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Demo : MonoBehaviour {
	public GameObject[] effects;
	int selected = 0;
	GameObject instance;

	private bool loopedEffect;

	// Use this for initialization
	void Start () {
		OnSwitch();
	}

	void OnGUI(){
		List<string> names = new List<string>();
		foreach(GameObject g in effects)
			names.Add(g.name);
		int last = selected;
		selected = GUILayout.Toolbar(selected, names.ToArray());
		if(selected != last){
			OnSwitch();
		}
	}

	void OnSwitch(){
		// Only looped effects are destroyed on a switch; ones carrying ParticleAutoDestruction
		// remove themselves.
		if(loopedEffect && instance != null){
			Destroy(instance);
		}
		instance = (GameObject)Instantiate(effects[selected], transform.position, Quaternion.identity);
		//see if this is the style with auto detection
		if(instance.GetComponent<ParticleAutoDestruction>() != null){
			loopedEffect = false;
		}else{
			loopedEffect = true;
		}
	}
}
