/*
 * On Start, replaces the main texture on chosen material slots of the MeshRenderer with the CN or
 * EN textures for StrMgr.language.
 */
using UnityEngine;

public class AutoLanguageMeshRenderByTexture : MonoBehaviour {
	public int[] nIndex;
	public Texture[] cn_t;

	public Texture[] en_t;

	void Start () {
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		
		if(meshRenderer != null)
		{
			if(StrMgr.language == ELanType.ELT_CN)
			{
				// nIndex[i] names a material slot and cn_t[i] or en_t[i] its texture, so each
				// texture array needs at least as many entries as nIndex.
				for(int i = 0; i < nIndex.Length; i++)
				{
					meshRenderer.materials[nIndex[i]].mainTexture = cn_t[i];
				}
			}
			else if(StrMgr.language == ELanType.ELT_EN)
			{
				for(int i = 0; i < nIndex.Length; i++)
				{
					meshRenderer.materials[nIndex[i]].mainTexture = en_t[i];
				}
			}		
		}
	}
}
