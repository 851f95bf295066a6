/// <summary>
/// Item ids the formation room names (Evnenia_Data_Constant.ITEMID_*).
/// </summary>
public enum eItem
{
    Book = Evnenia_Data_Constant.ITEMID_FORMATION_STUDY_ITEM,  //陣法學習證明, what the teacher's study uses
}
