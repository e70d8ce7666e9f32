/*
 * On Start, picks the MeshRenderer's material and this object's local scale to match the current
 * StrMgr.language.
 */
using UnityEngine;

public class AutoLanguageMeshRender : MonoBehaviour {
	public Material cnMaterial;
	public Vector3  cnScale;
	
	public Material enMaterial;
	public Vector3  enScale;

	void Start () {
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		
		if(meshRenderer != null)
		{
			if(StrMgr.language == ELanType.ELT_CN)
			{
				meshRenderer.material = cnMaterial;
				transform.localScale = (Vector3)cnScale;
			}
			else if(StrMgr.language == ELanType.ELT_EN)
			{
				// Languages other than CN and EN leave both untouched, and so does a missing
				// MeshRenderer.
				meshRenderer.material = enMaterial;
				transform.localScale = (Vector3)enScale;
			}
		}
	}
}
