/*
 * Writes numName plus the number into this object's TextMesh and widens numBg to fit the text
 * length.
 */
using UnityEngine;

namespace Game
{
    public class NumEffect : MonoBehaviour
    {
        public GameObject numBg;
        public string numName;

        public void SetNum(int num)
        {
            string numstr = numName + num.ToString();
            int charlong = numstr.Length;
            // With an empty numName and num -12, numstr is "-12", so length 3 gives a scale of
            // (2+2*1.5, 2+1.5, 2) = (5, 3.5, 2). One-character strings keep the existing scale.
            if (charlong > 1)
            {
                numBg.GetComponent<Transform>().localScale = new Vector3(2 + (charlong - 1) * 1.5f, 2 + (charlong * 0.5f), 2f);
            }
            gameObject.GetComponent<TextMesh>().text = numstr;
        }
    }

}
