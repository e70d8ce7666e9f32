/*
 * Holds one skill-tree slot: its icon, quality frame, equipped mark, highlight and the data
 * UISkill writes; a click passes the slot to UISkill.ShowSkillCardDetail.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg.DataDef;
using Mono.Xml;
using UnityEngine.SceneManagement;

public class SkillItems : MonoBehaviour
{
    public Image mSkillIcon;

    public Image mSkillQ;

    public GameObject mIsEquip;

    public GameObject mChoose;

    [HideInInspector]
    public SkillCardData mSkillData;

    [HideInInspector]
    public bool mIsOwn;

    [HideInInspector]
    public bool mIsEquiping;



    public void ShowDetail()
    {
        UISkill.Instance.ShowSkillCardDetail(this);
    }

    public void Choose(bool isOn)
    {
        mChoose.SetActive(isOn);
    }
}
