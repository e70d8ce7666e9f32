/*
 * Moves pooled effects from one card to another. SaveEffect takes an instance from PrestrainEffect
 * and parks it at the source card under its name. LoadEffect then tweens it to the target card
 * over dt seconds. After that, removeformPool hides it, which hands it back to PrestrainEffect's
 * pool, and drops the name. Each name can be in flight only once, so SaveEffect must precede
 * LoadEffect for that name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectTransfer : MonoBehaviour {

    public static EffectTransfer mInstance;
    Dictionary<string,GameObject> effectpool;

    void Awake() {
        effectpool = new Dictionary<string,GameObject>();
        mInstance = this;
    }

    /// <summary>
    /// Dictionary.Add throws if effectname is already in flight, so a second save of the same name
    /// needs the earlier transfer to finish first.
    /// </summary>
    public void SaveEffect(string effectname,GameObject card,float dt) {
        GameObject effect = PrestrainEffect.mInstance.OriginalEffects(effectname);
        effectpool.Add(effectname,effect);
        effect.transform.position = card.transform.position;
        effect.transform.rotation = Quaternion.identity;
    }



    /// <summary>
    /// An unsaved name makes the dictionary lookup throw, and the catch only logs it.
    /// </summary>
    public void LoadEffect(string effectname,GameObject card,float dt) {
        try {
            GameObject effect = effectpool[effectname];
            iTween.MoveTo(effect,iTween.Hash("position",card.transform.position,"easetype",iTween.EaseType.linear,"time",dt));
            // The extra 0.05 seconds lets the dt-second move finish before the effect is hidden.
            StartCoroutine(removeformPool(effectname,dt+0.05f));
        }catch {
            Debug.Log("这里好像是出错了");
        }
    }

    public IEnumerator removeformPool(string effectname,float dt) {
        yield return new WaitForSeconds(dt);
        // Deactivating here lets PrestrainEffect.OriginalEffects reuse this instance.
        effectpool[effectname].SetActive(false);
        effectpool.Remove(effectname);
    }
}
