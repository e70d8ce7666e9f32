/*
 * Keeps pools of battle effect instances keyed by prefab name. InitEffect starts a coroutine that
 * makes one hidden instance for each prefab under Resources "BattleEffect", one per fixed update.
 * OriginalEffects hands out an inactive instance, or a new one, and activates it. The caller
 * deactivates it to return it to the pool. Names not yet loaded give null, so calls before
 * preloading reaches a name get nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrestrainEffect : MonoBehaviour {
    public static PrestrainEffect mInstance;

    Dictionary<string, List<GameObject>> EffectPool;

	public GameObject Mcamera;

    /// <summary>
    /// The pool is rebuilt empty on every enable, so InitEffect must run again after a re-enable.
    /// </summary>
    void OnEnable() {
        mInstance = this;
        EffectPool = new Dictionary<string, List<GameObject>>();
    }

    public void InitEffect() {
        StartCoroutine(startPrestranin());
    }

    IEnumerator startPrestranin() {
        object[] effects = Resources.LoadAll("BattleEffect");
        for (int i = 0; i < effects.Length; ++i) {
            if (effects[i] != null) {
                GameObject effectobj = effects[i] as GameObject;
                string Effectname = effectobj.name;
                
                List<GameObject> effectobjs = new List<GameObject>();
				// The copies spawn at (233, 233, 233) and are deactivated right after, so they
				// stay out of view until used.
				GameObject effect = (GameObject)Instantiate((GameObject)effects[i], new Vector3(233, 233, 233), Quaternion.identity);
                effectobjs.Add(effect);
                // Add throws if two loaded assets share a name, which stops the coroutine.
                EffectPool.Add(Effectname, effectobjs);
                effect.SetActive(false);
                // Waiting one fixed update per effect spreads the cost of instantiation over many
                // frames.
                yield return new WaitForFixedUpdate();
            }
        }
    }


    /// <summary>
    /// Active instances count as in use, so the same one is not given out again until it is
    /// deactivated.
    /// </summary>
    public GameObject OriginalEffects(string effectname) {
        GameObject effect = null;
        if (EffectPool.ContainsKey(effectname)) {
            List<GameObject> effectobjs = EffectPool[effectname];
            for (int x = 0; x < effectobjs.Count; x++) {
                if (effectobjs[x] != null) {
                    if (!effectobjs[x].activeInHierarchy) {
                        effect = effectobjs[x];
                        break;
                    }
				} else {
                    effectobjs[x] = effectObj(effectname);
                    effect = effectobjs[x];
                    effectobjs.Add(effect);
                    break;
                }
            }

            // When every instance is active, the pool grows by one new instance.
            if (effect == null) {
                effect = effectObj(effectname);
                effectobjs.Add(effect);
            }
            

            effect.SetActive(true);
        }
        return effect;
    }


	public GameObject effectObj(string effectname){
		return  Instantiate(H.GetResource(effectname, "BattleEffect")) as GameObject;
	}


}
