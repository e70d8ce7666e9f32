/*
 * Spawns floating numbers for HP, attack and contribution changes. Each public method filters the
 * value and starts the AddAndMove coroutine with a NumType. AddAndMove clones the matching prefab
 * at the given position and animates it with iTween. It then fades the clone and destroys it about
 * 0.9 seconds after it spawned. Contribution numbers go under ConParent with their own scale and
 * motion, and the other types float upward with a random sideways drift.
 */
using UnityEngine;
using System.Collections;

namespace Game
{

    public class ChangeNumEffect : MonoBehaviour
    {

        /// <summary>
        /// Chooses the prefab and the animation path that AddAndMove uses.
        /// </summary>
        public enum NumType
        {
            cuthp,
            addhp,
            addakt,
            addContribution,
			ReduceAtk
        }
        public GameObject CutHp;
        public GameObject AddHp;
        public GameObject AddAtk;
		public GameObject ReduceAtk;
        public GameObject contribution;


        public GameObject ConParent;
        /// <summary>
        /// Together with v, this sets the rise: the number moves -time*v along z over time seconds.
        /// </summary>
        public float time;//弹起的时间
        public float v;//瞬时速度
        //飘字创建的位置
        public void CutHpNum(int num, Vector3 pos)
        {
            if (0 != num)
            {
                StartCoroutine(AddAndMove(NumType.cuthp, num, pos));
            }
        }

        public void AddHpNum(int num, Vector3 pos)
        {
            if (0 != num)
            {
                StartCoroutine(AddAndMove(NumType.addhp, num, pos));
            }
        }

        /// <summary>
        /// Positive values use the AddAtk prefab and negative ones the ReduceAtk prefab, and zero
        /// shows nothing.
        /// </summary>
        public void AddAtkNum(int num, Vector3 pos)
        {
            if (num > 0)
            {
                StartCoroutine(AddAndMove(NumType.addakt, num, pos));
            }

			if (num < 0)
			{
				StartCoroutine(AddAndMove(NumType.ReduceAtk, num, pos));
			}

        }

        public void AddConTribution(int num, Vector3 pos)
        {
            if (0 != num)
            {
                StartCoroutine(AddAndMove(NumType.addContribution, num, pos));
            }
        }

        /// <summary>
        /// Every NumType has a case, so numeffect is always set before it is used.
        /// </summary>
        IEnumerator AddAndMove(NumType type, int num, Vector3 pos)
        {

            GameObject numeffect = null;
            switch (type)
            {
                case NumType.cuthp:
                    numeffect = UnityEngine.Object.Instantiate(CutHp, pos, Quaternion.identity) as GameObject;
                    break;
                case NumType.addhp:
                    numeffect = UnityEngine.Object.Instantiate(AddHp, pos, Quaternion.identity) as GameObject;
                    break;
                case NumType.addakt:
                    numeffect = UnityEngine.Object.Instantiate(AddAtk, pos, Quaternion.identity) as GameObject;
                    break;
                case NumType.addContribution:
                    numeffect = UnityEngine.Object.Instantiate(contribution, pos, Quaternion.identity) as GameObject;
                    break;
				case NumType.ReduceAtk:
					numeffect = UnityEngine.Object.Instantiate(ReduceAtk, pos, Quaternion.identity) as GameObject;
					break;
            }
            // These prefabs must carry a NumEffect component, and the contribution prefab must
            // carry a TextMesh.
            if (type != NumType.addContribution)
            {
                // It is turned 90° about x so the text faces the camera, since the comment notes
                // it would otherwise be out of view.
                numeffect.transform.eulerAngles = new Vector3(90, 0, 0);//角度调整  不调整的话会不在相机范围之内
                numeffect.transform.localScale = new Vector3(0.06f, 0.06f, 0.06f);
                numeffect.GetComponent<NumEffect>().SetNum(num);
                // The integer Random.Range excludes 5, so random is -5 to 4 and the sideways drift
                // randomf runs from -0.5 to 0.4.
                int random = Random.Range(-5, 5);
                float randomf = random / 10.0f;
                iTween.MoveBy(numeffect, new Vector3(randomf, 0, -time * v), time);
                iTween.ScaleBy(numeffect, new Vector3(2f, 2f, 2f), time);
            }
            else
            {
                numeffect.transform.SetParent(ConParent.transform);
                numeffect.transform.localScale = new Vector3(5f, 5f, 5f);
                numeffect.GetComponent<TextMesh>().text = num.ToString();
                iTween.MoveBy(numeffect, new Vector3(0f, 0.3125f, 0), 0.3f);
            }

           
            // The fade starts 0.4 s after spawn and runs for 1 s, but the object is destroyed 0.5
            // s later, before the fade ends.
            yield return new WaitForSeconds(0.4f);

            iTween.FadeTo(numeffect, 0.0f, 1.0f);
            yield return new WaitForSeconds(0.5f);
            Destroy(numeffect);
        }
    }
}
