/*
 * A clickable battle entry that shows a battle name, a shadow copy of that name and a time. Start
 * binds the parts by child name, hides the selection effect and sets IsCreateOK. SetBattleData
 * waits for that flag and then writes the texts.
 */
using UnityEngine;
using System.Collections;

internal class FuYingWagerButtonSetting : EventHandlerBtnLogic
{
    #region 参数

    private GameObject mSelectEffect = null;

    private GameObject mTeamText = null;
    private GameObject mTeamTextShadow = null;
    // 时間
    private GameObject mTimeText = null;

    private bool IsCreateOK = false;
    #endregion

    #region 继承方法

    private void Awake()
    {
        IsCreateOK = false;
    }
    void Start()
    {
        TeldatiaBasePlane[] list = GetComponentsInChildren<TeldatiaBasePlane>(true);
        for (int i = 0; i < list.Length; i++)
        {
            switch (list[i].gameObject.name)
            {
                case "btndown":
                    mSelectEffect = list[i].gameObject;
                    break;
                // Either child name fills the same field, so the script works with layouts that
                // use either name.
                case "AteamText":
                case "stageText":
                    mTeamText = list[i].gameObject;
                    break;
                case "AteamShadowText":
                case "stageShadowText":
                    mTeamTextShadow = list[i].gameObject;
                    break;
                case "TiemText":
                    mTimeText = list[i].gameObject;
                    break;
                default:
                    break;
            }
        }

        mSelectEffect.SetActive(false);

        IsCreateOK = true;
    }

    void Update()
    { 
    }
    #endregion

    #region 设定数据
    public void SetBattleData(string iBattleName, string iTime)
    {
        StartCoroutine(SetBattleDataDelay(iBattleName, iTime));
    }

    private IEnumerator SetBattleDataDelay(string iBattleName, string iTime)
    {
        while (IsCreateOK == false)
        {
            yield return new WaitForSeconds(0.05f);
        }

        // If the entry is inactive in the hierarchy when the wait ends, none of the data is
        // written.
        if (gameObject.activeInHierarchy)
        {
            Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mTeamText, iBattleName);

            // StageText顯示會有tag..這邊只抓文字
            string _temp = iBattleName;

            // Removes each "<...>" span from the shadow copy only, leaving the visible text, while
            // the main text keeps its tags. For example, "<b>Stage 3</b>" becomes "Stage 3".
            while (_temp.Contains("<"))
            {
                int _start = _temp.IndexOf("<");
                int _end = _temp.IndexOf(">");

                _temp = _temp.Remove(_start, _end - _start + 1);
            }
            Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mTeamTextShadow, _temp);

            Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mTimeText, iTime);
        }
    }
    #endregion
}
