/*
 * On Start, sets this object's MeshFilter mesh to cnMesh when StrMgr.language is ELT_CN, and to
 * enMesh for any other language.
 */
using UnityEngine;

public class AutoLanguageMesh : MonoBehaviour {

	public Mesh cnMesh;
	public Mesh enMesh;
	
	
	void Start () {
		
		bool isChinese = false;
		
		if(StrMgr.language == ELanType.ELT_CN)
		{
			isChinese = true;
		}
		
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		
		if(meshFilter != null)
		{
			if(isChinese)
			{
				meshFilter.mesh = cnMesh;
			}
			else
			{
				meshFilter.mesh = enMesh;	
			}
		}
	}
}
