/*
 * Fills a card's visuals and switches them between display states. SetPic and setHerpPic load the
 * main card image from different Resources folders. SetCharacter sets the portrait and the edge
 * model's texture from a path built from the card type. The text setters and edge toggles skip
 * unassigned fields. The four colour methods act on every direct child MeshRenderer.
 */
using UnityEngine;
using System;


namespace Game
{
	public class CardPic : MonoBehaviour
    {
		public Renderer cardPicRenderer;

		public Renderer CardCharacter;//Pic包含的人物
		public Renderer CardEdgeCharacter;//士兵牌模型人物

		public GameObject UpDecsBg;
		public TextMesh SkillNameDecs;//魔法牌的牌名
		public TextMesh skillDecs;
		public GameObject CardEdge;//放大卡牌时显示的模式框

		
		public void SetPic(string picname){
			// Resources.Load returns null for a missing path, which would leave the material with
			// no texture.
			string path = "Images/CardImg/" + picname;
			Texture tex = (Texture)Resources.Load(path);
			cardPicRenderer.materials[0].mainTexture = tex;


		}
		public void setHerpPic(string picname){
			string path = "Images/Hero/" + picname;
			Texture tex = (Texture)Resources.Load(path);
			cardPicRenderer.materials[0].mainTexture = tex;
		}
		/// <summary>
		/// For picname "a" and cardtype Soldier with Pic "b", the edge texture path is
		/// "Character/Soldier/b/a". For another type it is "Character/&lt;type&gt;/a".
		/// </summary>
		public void SetCharacter(string picname,EGameObjType cardtype,string Pic=""){//传进类型和图片

			string fullUrl = "Character/"+picname;
			// An empty picname yields just "Character/", so the portrait texture is left
			// unchanged.
			if(fullUrl != "Character/"){
                Texture mTexture=(Texture)H.GetResource(fullUrl,String.Empty);
				CardCharacter.materials[0].mainTexture = mTexture;
			}

			string fullUrlCard="Character/"+cardtype.ToString()+"/";

			if(cardtype == EGameObjType.Hero || cardtype == EGameObjType.Soldier){
				fullUrlCard += Pic+"/"+picname;
			}else{
				fullUrlCard += picname;
			}
			Texture tex2 = (Texture)H.GetResource(fullUrlCard, String.Empty);

			// This one Soldier Pic value puts the texture on the second material slot, and every
			// other case uses the first.
			if(cardtype == EGameObjType.Soldier && Pic == "zhouxinglong"){
				CardEdgeCharacter.materials[1].mainTexture = tex2;
			}else{
				CardEdgeCharacter.materials[0].mainTexture = tex2;
			}
		}

        public void SetSkillName(string skillname)
        {
            if (SkillNameDecs != null)
            {
                SkillNameDecs.text = skillname;
            }
        }

		public void SetSkillDesc(string skilldecs){
			if(skillDecs != null){
				skillDecs.text = skilldecs;
			}
		}

		public void ShowSkillDesc(){
		}

		public void ReceiveSkillDesc(){
		}


		public void ShowCardEdge(){//显示卡牌边框
			if(CardEdge != null){
				CardEdge.SetActive(true);
			}

		}
		public void PackUpCardEdge(){//收起卡牌边框
			if(CardEdge != null){
				CardEdge.SetActive(false);
			}

		}


		/// <summary>
		/// Tints only direct children, not deeper descendants, to 30% grey; ChangeColorNormal sets
		/// the tint back to white.
		/// </summary>
		public void ChangeColorGrey(){//变灰
            for (int i = 0; i < transform.childCount;i++ )
            {
				MeshRenderer billboard = transform.GetChild(i).GetComponent<MeshRenderer>();
				if(billboard != null){
					billboard.material.color = new Color(0.3f,0.3f,0.3f,1);
				}
            }
		}

		public void ChangeColorNormal(){//恢复正常
			for (int i = 0; i < transform.childCount;i++ )
			{
				MeshRenderer billboard = transform.GetChild(i).GetComponent<MeshRenderer>();
				if(billboard != null){
					billboard.material.color = new Color(1,1,1,1);
				}
			}
		}

		/// <summary>
		/// Both shader methods switch to the same grey shader and differ only in its _grey value, 1
		/// here and 0 in ChangeShaderToNormal.
		/// </summary>
		public void ChangeShaderToGray(){
			for (int i = 0; i < transform.childCount;i++ )
			{
				MeshRenderer billboard = transform.GetChild(i).GetComponent<MeshRenderer>();
				if(billboard != null){
					billboard.material.shader = Shader.Find("Custom/Mesh-grey");
					billboard.material.SetFloat("_grey",1f);
				}
			}
		}

		public void ChangeShaderToNormal(){
			for (int i = 0; i < transform.childCount;i++ )
			{
				MeshRenderer billboard = transform.GetChild(i).GetComponent<MeshRenderer>();
				if(billboard != null){
					billboard.material.shader = Shader.Find("Custom/Mesh-grey");
					billboard.material.SetFloat("_grey",0f);
				}
			}
		}

        


    }
}
