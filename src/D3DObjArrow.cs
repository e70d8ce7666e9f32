using UnityEngine;
using UnityEngine.UI;

public class D3DObjArrow : MonoBehaviour {

    public GameObject mObj;
    public static D3DObjArrow mInstance = null;
    void Awake()
    {
        // The last D3DObjArrow to wake owns mInstance.
        mInstance = this;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void mDestory()
    {
        // Only mObj is destroyed; this component and mInstance remain.
        Destroy(mObj);
    }
}
