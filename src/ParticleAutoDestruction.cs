using UnityEngine;

public class ParticleAutoDestruction : MonoBehaviour {
	ParticleSystem[] particleSystems;
	// Use this for initialization
	void Start () {
		particleSystems = GetComponentsInChildren<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// With no child particle systems, this stays true and the object is destroyed on its first
		// Update.
		bool dead = true;
		foreach(ParticleSystem ps in particleSystems){
			if(!ps.isStopped){
				dead = false;
			}
		}
		if(dead){
			Destroy(gameObject);
		}
	}
}
