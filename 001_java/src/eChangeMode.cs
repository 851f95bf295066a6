public enum eChangeMode
{

    ChangeEquip = 0,//裝備置換
    ChangeSoldCard = 1//解出卡片(有拿到的魂卡)
}
