using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// Holds only the card's type value.
    /// </summary>
    public class GameCardType : MonoBehaviour
    {

        //store the card type of the card
        public EGameObjType cardtype;
    }
}
