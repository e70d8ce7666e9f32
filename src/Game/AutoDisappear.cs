/*
 * Each time the object is enabled, it waits DisappearTime seconds, then waits for any AudioSource
 * on it to finish playing, and then deactivates the object.
 */
using UnityEngine;
using System.Collections;

namespace Game
{
public class AutoDisappear : MonoBehaviour
{

    public float DisappearTime;
    private bool isstop;
    private void OnEnable()
    {
        isstop = false;
        StartCoroutine(Disappear());
    }
    private void OnDisable()
    {
        isstop = true;
    }
    public IEnumerator Disappear()
    {
        yield return new WaitForSeconds(DisappearTime);
        if(gameObject.GetComponent<AudioSource>() != null)
        {
            // The loop checks once per fixed update and ends when the sound stops or OnDisable
            // sets isstop.
            while (!isstop)
            {
                if (!gameObject.GetComponent<AudioSource>().isPlaying)
                {
                    isstop = true;
                }
                yield return new WaitForFixedUpdate();
            }
        }    
        this.gameObject.SetActive(false);

    }

    
}
}
