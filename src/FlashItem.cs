/*
 * Makes a material float property or a light's intensity pulse between minValue and maxValue.
 * Start picks the target component for the chosen type and seeds the current value from it. Update
 * then moves the value linearly each frame, reverses at either bound, and writes the value to that
 * target.
 */
using UnityEngine;

public class FlashItem : MonoBehaviour {
    public enum EType
    {
        Material,
        LightIntensity
    }

    [Tooltip("Time of each flash cycle")]
    public float                flashCycleTime          = 1;

    [Tooltip("Property name of the value in the shader")]
    public string               propertyName            = string.Empty;

    [Tooltip("Max value of the property")]
    public float                maxValue                = 1;

    [Tooltip("Min value of the property")]
    public float                minValue                = 1;

    [Tooltip("Is the flashing function stopped")]
    public bool                 stopped                 = false;

    [Tooltip("Type")]
    public EType                type                    = EType.Material;

    private Renderer            curRenderer             = null;
    private Light               curLight                = null;
    private float               curValue                = 1;
    private float               curSpeed                = 1;

	// Use this for initialization
	void Start () {

        // Speed per second is range / cycle / 2, so one sweep takes two cycle times: min 0, max 1
        // and cycle 1 give 0.5 per second, which is 2 s up and 2 s down. With the default min =
        // max = 1 the speed is 0 and the value never moves.
        curSpeed = (maxValue - minValue) / flashCycleTime / 2;

        if (type == EType.Material)
        {
            curRenderer = gameObject.GetComponent<MeshRenderer>();
            if (curRenderer == null)
            {
                // Falls back to a skinned renderer; if neither exists, curRenderer stays null and
                // the updates write nothing.
                curRenderer = gameObject.GetComponent<SkinnedMeshRenderer>();
            }
            if (curRenderer != null)
            {
                curValue = curRenderer.material.GetFloat(propertyName);
            }
        }
        else if (type == EType.LightIntensity)
        {
            curLight = gameObject.GetComponent<Light>();
            if (curLight != null)
            {
                curValue = curLight.intensity;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (stopped)
        {
            return;
        }

        curValue += curSpeed * Time.deltaTime;
        // Clamping and setting the sign with Mathf.Abs keep the direction right even when the
        // starting value lay outside the range.
        if (curValue >= maxValue)
        {
            curValue = maxValue;
            curSpeed = -Mathf.Abs(curSpeed);
        }
        else if (curValue <= minValue)
        {
            curValue = minValue;
            curSpeed = Mathf.Abs(curSpeed);
        }

        if (type == EType.Material)
        {
            UpdateMaterialProperty();
        }
        else if(type == EType.LightIntensity)
        {
            UpdateLightIntensity();
        }
	}

    void UpdateMaterialProperty()
    {
        if (curRenderer != null)
        {
            curRenderer.material.SetFloat(propertyName, curValue);
        }
    }

    void UpdateLightIntensity()
    {
        if (curLight != null)
        {
            curLight.intensity = curValue;
        }
    }
}
