/*
 * Shows a prize card's cost as text, or a free marker instead when the cost is zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
	public class PrizeCardBg : MonoBehaviour 
	{
		 public GameObject costbg;
		public GameObject costtext;
		public GameObject free;
		public Transform cardpos;
		public int costnum;

		public void UpdateCardCost(int num)
		{
			costnum = num;
			// Nonzero values, negatives included, are shown as text.
			if (num!=0)
			{
				free.SetActive(false);
				costtext.SetActive(true);
				costtext.GetComponent<Text>().text=costnum.ToString();
			}
			else
			{
				free.SetActive(true);
				costtext.SetActive(false);
			}

		}
	}
}
