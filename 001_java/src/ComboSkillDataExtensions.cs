/*
 * Works out how far a combo skill has been collected, using the up to three soul card slots it
 * lists. GetCollectionCount counts the non-null slots whose card IsExist finds in a card list, and
 * defaults to the data module's soulCards when no list is given. GetRequestCardCount counts the
 * non-null slots. GetState compares the two counts, and CanUsed accepts only Finish.
 */
using System.Collections.Generic;

internal static class ComboSkillDataExtensions
{

    public static bool CanUsed(this ComboSkillData CSD, SoulCard[] iCardList = null)
    {
        return CSD.GetState(iCardList) == eComboSkillState.Finish;
    }

    public static eComboSkillState GetState(this ComboSkillData CSD, SoulCard[] iCardList = null)
    {
        int _NowCount = CSD.GetCollectionCount(iCardList);

        // This check comes before the Finish test, so a skill with no card slots (0 required, 0
        // owned) reports Non. With two slots and one owned card, 1 ≠ 2 gives Collection.
        if (_NowCount == 0)
        {
            return eComboSkillState.Non;
        }

        if (_NowCount == CSD.GetRequestCardCount())
        {
            return eComboSkillState.Finish;
        }

        return eComboSkillState.Collection;
    }

    public static int GetCollectionCount(this ComboSkillData CSD, SoulCard[] iCardList = null)
    {
        List<SoulCardData> _ComboCardList = new List<SoulCardData>();
        _ComboCardList.Add(CSD.soulCardID1);
        _ComboCardList.Add(CSD.soulCardID2);
        _ComboCardList.Add(CSD.soulCardID3);

        var _DataModule = (TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic);
        iCardList = iCardList == null ? _DataModule.soulCards : iCardList;

        int _CollectionCount = 0;
        foreach (var _Card in _ComboCardList)
        {
            if (_Card == null) continue;

            if (_Card.IsExist(iCardList))
            {
                _CollectionCount++;
            }
        }
        return _CollectionCount;
    }

    public static int GetRequestCardCount(this ComboSkillData CSD)
    {
        var _ReqCount = 0;

        if (CSD.soulCardID1 != null)
            _ReqCount += 1;

        if (CSD.soulCardID2 != null)
            _ReqCount += 1;

        if (CSD.soulCardID3 != null)
            _ReqCount += 1;

        return _ReqCount;
    }

}
