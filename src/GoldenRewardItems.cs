/*
 * Holds inspector-assigned references to one reward entry's name text, currency icons, small
 * sprites, effect objects and button images. It has no behaviour of its own, so other code reads
 * and sets these fields directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldenRewardItems : MonoBehaviour
{
	[HideInInspector]
	public GoldenRewardItems instance;
	public Text goldenName;//金手指名字
	public GameObject image_Coin;//金币图标
	public GameObject image_Diamond;//钻石图标
	public GameObject image_Matiral;//材料图标
	public Text speed_Gold;//左下角金币产量倍数
	public Text speed_Other;//右下角其他产量倍数
	public Transform icon; 
	public Transform icon_2;
	public GameObject obj_gold;
	public GameObject obj_diamond;
	public GameObject obj_lianjin;
	public Sprite sprite_little_gold;
	public Sprite sprite_little_diamond;
	public Sprite sprite_little_lianjin_cn;
	public Sprite sprite_little_lianjin_en;
	public GameObject texiao_gold;
	public GameObject texiao_diamond;
	public Image icon_little;//左上角图标
	public Text count;
	public Image icon_litter_2;//右上角图标
	public Text count_2;
	public Image button_mine;
	public GameObject unlock;
	public Image full;
}
