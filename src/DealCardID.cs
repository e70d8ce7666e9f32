/*
 * Keeps three inspector-set card ID arrays and, when given an ID, points willDealCard at one of
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

public class DealCardID : MonoBehaviour 
{
    public static DealCardID mInstance;
    [HideInInspector]
    public int[] willDealCard;
	private List<int[]> cards ;
	public int[] zhouxinglong;
	public int[] shalin;
	public int[] sitan;

    void Awake()
    {
        mInstance = this;
        cards = new List<int[]>();
        cards.Add(zhouxinglong);
		cards.Add(shalin);
		cards.Add(sitan);
    }

    public void ChooseHeroCard(int Mid)
    {
		// An ID of 300000 picks the first array and 300002 the third; any other value indexes
		// outside the list.
		int i = Mid - 300000;
		willDealCard = cards[i];
    }
}
