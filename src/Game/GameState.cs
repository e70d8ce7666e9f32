/*
 * Counts frames and elapsed seconds from Start onward; gameState is only stored here and never
 * changed by this code.
 */
using UnityEngine;
using Protocol;
namespace Game
{
	public class GameState : MonoBehaviour
	{
		[HideInInspector]
		public long updatedTimes = 0;
		[HideInInspector]
		public double stateTime = 0;
		public EGameState gameState;
		
		void Start()
		{
			updatedTimes = 0;
			stateTime = 0;
		}
		void Update()
		{
			updatedTimes++;
			stateTime += Time.deltaTime;
		}
	}
}
