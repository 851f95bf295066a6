/*
 * A lazily created singleton that forwards data lookups to the DataModule it finds during
 * construction. getDestroy clears the instance, so the next getInstance call builds a new one and
 * finds the module again.
 */
using System.Linq;

public class Settings
{

    private static Settings mDataUnit = null;
    private IDataForGUI dc;

    Settings()
    {
        // dc is null when the found module does not implement IDataForGUI, because the cast uses
        // "as".
        dc = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI;
    }

    public static Settings getInstance()
    {
        if (mDataUnit == null)
        {
            mDataUnit = new Settings();
        }
        return mDataUnit;
    }

    public static void getDestroy()
    {
        mDataUnit = null;
    }

    public PartnerData getPartnerData(int partnerID)
    {
        return dc.GetPartnerData(partnerID);
    }

    public SoulCardData getSoulCard(int soulCardID)
    {
        return dc.GetSoulCardFormSoureData(soulCardID);
    }

    public base_value getBaseValue(int basedataTable, int lv)
    {
        // Returns the first row matching both the table id and the level, or the default when no
        // row matches.
        return dc.LoadSourceData<base_value>().Where(x => x.table_id == basedataTable && x.level == lv).FirstOrDefault();
    }

    public EquipBaseData getEquipBaseData(int weaponID)
    {
        return dc.GetEquipSourceData(weaponID);
    }

    public ComboSkillData getComboSkillData(int comboSkillID)
    {
        return dc.GetComboSkillFormSoureData(comboSkillID);
    }

    public EnemyData getEnemyData(int enemyID)
    {
        // Returns the first row with this enemyID, or the default when none matches.
        return dc.LoadSourceData<EnemyData>().Where(x => x.enemyID == enemyID).FirstOrDefault();
    }

    public T[] getSourceData<T>() where T : class, new()
    {
        return dc.LoadSourceData<T>();
    }

}
