/*
 * Holds inspector references for the server list panel: titles, a server entry prefab, and the
 * containers that entries go into.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginServerListItems : MonoBehaviour
{
    public Text titleName;
    public Text myServerName;
    public Text allServerName;

    public GameObject serverObjPrefab;

    public RectTransform myServerPos;
    public RectTransform allServerGrid;


}
