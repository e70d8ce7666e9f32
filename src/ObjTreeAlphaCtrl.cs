/*
 * Sets one alpha value on the materials of an object and of each active descendant carrying this
 * component; a root instance applies initAlpha at Start.
 */
using UnityEngine;

// 平累父级物体树中所指定的Alpha属性
public class ObjTreeAlphaCtrl : MonoBehaviour
{
    public bool                     isRootObj               = false;
    protected Material              alphaMaterial           = null;

    [Tooltip("Property name of alpha defined in shader")]
    public string                   alphaPropertyName       = "_Alpha";
    public float                    initAlpha               = 1;
    protected float                 curAlpha                = 1;

    void Awake()
    {
        Renderer curRenderer = base.gameObject.GetComponent<Renderer>();
        // Only a material that has the property is cached; without one, this object is skipped by
        // every SetAlpha call.
        if (curRenderer != null && curRenderer.material != null && curRenderer.material.HasProperty(alphaPropertyName))
        {
            alphaMaterial = curRenderer.material;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (isRootObj)
        {
            SetAlpha(initAlpha);
        }
    }

    public void SetAlpha(float a)
    {
        // Includes this object itself. A child counts only after its own Awake has cached a
        // material.
        ObjTreeAlphaCtrl[] alphaCtrls = base.GetComponentsInChildren<ObjTreeAlphaCtrl>();
        foreach (ObjTreeAlphaCtrl ctrl in alphaCtrls)
        {
            if (ctrl.alphaMaterial != null)
            {
                ctrl.curAlpha = a;
                // The property name used is the caller's, not each child's own alphaPropertyName,
                // and GetComponentsInChildren returns no inactive children here.
                ctrl.alphaMaterial.SetFloat(alphaPropertyName, a);
            }
        }
    }
}
