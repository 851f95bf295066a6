/*
 * Fills an equipment detail panel's text objects. Start binds named TeldatiaUIText children to
 * fields and then sets isStarted. Each public setter hands a coroutine to TeldatiaThread; the
 * coroutine waits for isStarted plus one more frame and then writes text through ChangeText.
 * SetStaticData writes the label objects (the "...Text" children), while SetEquipData writes the
 * name, main type and value objects, so those two setters touch separate fields. SetPropertyValue
 * rewrites a single stat value and shares those fields with SetEquipData, so whichever coroutine
 * runs later decides the text shown.
 */
using UnityEngine;
using System.Collections;

public class EquipDetailValueSetting : MonoBehaviour 
{
	/// <summary>
	/// These are the type codes SetPropertyValue accepts; any other iType value matches no case and
	/// leaves every field unchanged.
	/// </summary>
	const int HitType 		= 1;
	const int DodgeType 	= 2;
	const int BlockType 	= 3;
	const int CriticalType 	= 4;

	protected GameObject	EquipName = null ;
	
	protected GameObject	MainType = null ;
	
	protected GameObject	MainTypeValue = null ;
	
	protected GameObject	MakeLevel = null ;
	
	protected GameObject	MakeLevelValue = null ;
	
	protected GameObject	Hit = null ;
	
	protected GameObject	HitValue = null ;
	
	protected GameObject	Block = null ;
	
	protected GameObject	BlockValue = null ;
	
	protected GameObject	StrengthLevle = null ;
	
	protected GameObject	StrengthLevleValue = null ;
	
	protected GameObject	Dodge = null ;
	
	protected GameObject	DodgeValue = null ;
	
	protected GameObject	Critical = null ;
	
	protected GameObject	CriticalValue = null ;	

    /// <summary>
    /// This flag gates the queued coroutines. It is false from Awake until Start has finished
    /// binding, so a setter called earlier waits instead of writing into unbound fields.
    /// </summary>
    private bool isStarted = false;
	// Use this for initialization
	
	/** 遊戲物件建立時 */
	void Awake()
	{
		isStarted = false;
	}
	
	void Start () 
	{
        // Only TeldatiaUIText children with these exact names are bound; an unmatched name leaves
        // its field null.
        TeldatiaUIText[] temp = this.GetComponentsInChildren<TeldatiaUIText>(true);
        
        foreach( var one in temp)
        {
            switch (one.gameObject.name)
            {
            case "equipName":
                EquipName = one.gameObject;
            	break;
            case "equipText":
                MainType = one.gameObject;
            	break;
            case "equip":
                MainTypeValue = one.gameObject;
            	break;
            case "makeText":
                MakeLevel = one.gameObject;
            	break;
            case "make":
                MakeLevelValue = one.gameObject;
            	break;
            case "hitText":
                Hit = one.gameObject;
            	break;
            case "hit":
                HitValue = one.gameObject;
            	break;
            case "blockText":
                Block = one.gameObject;
            	break;
            case "block":
                BlockValue = one.gameObject;
            	break;
            case "strengText":
                StrengthLevle = one.gameObject;
            	break;
            case "streng":
                StrengthLevleValue = one.gameObject;
            	break;
            case "dodgeText":
                Dodge = one.gameObject;
            	break;
            case "dodge":
                DodgeValue = one.gameObject;
            	break;
            case "critText":
                Critical = one.gameObject;
            	break;
            case "crit":
                CriticalValue = one.gameObject;
            	break;
            }
        }
        
        // The flag is set only after the whole child scan, so a waiting coroutine sees every field
        // that can be bound.
        isStarted = true;
	}
	
	void Update () 
	{
	}
        
public void SetStaticData(string  iMake, string iHit, string  iBlock, string iStrengthen , string iDodge, string iCritical)
	{
		// Runs on TeldatiaThread rather than this object, so it can be queued before Start.
		TeldatiaThread.Start( EnumSetStaticData(iMake, iHit, iBlock, iStrengthen , iDodge, iCritical));
	}

	System.Collections.IEnumerator EnumSetStaticData(string  iMake, string iHit, string  iBlock, string iStrengthen , string iDodge, string iCritical)
	{
        // This polls once per frame. If Start never runs, for example while the object stays
        // inactive, the coroutine keeps waiting.
        while (!isStarted)
        {
            yield return null;
        }

        yield return null;
		            
		// Each argument goes to a label object, not a value object; for example, iHit lands on the
		// "hitText" child and leaves "hit" untouched.
		ChangeText(MakeLevel, iMake);
		
		ChangeText(Hit, iHit);
		
		ChangeText(Block, iBlock);
		
		ChangeText(StrengthLevle, iStrengthen);
        
        ChangeText(Dodge, iDodge);
        
        ChangeText(Critical, iCritical);
	}
	
	/// <summary>
	/// The stat values default to "0", so a caller that passes only the first five arguments shows
	/// 0 for hit, block, dodge and crit.
	/// </summary>
	public void SetEquipData(string iName, string iMainValueType, string 	iMainValue , string  iMakeValue, string  iStrengthenValue,  string iHitValue="0", string iBlockValue="0", string  iDodgeValue="0", string  iCriticalValue="0")
	{
		TeldatiaThread.Start( EnumSetEquipData(iName, iMainValueType, iMainValue , iMakeValue, iStrengthenValue,  iHitValue, iBlockValue, iDodgeValue, iCriticalValue));
	}
	
	System.Collections.IEnumerator EnumSetEquipData(string iName, string iMainValueType, string 	iMainValue , string  iMakeValue, string  iStrengthenValue,  string iHitValue="0", string iBlockValue="0", string  iDodgeValue="0", string  iCriticalValue="0")
	{	
        while (!isStarted)
        {
            yield return null;
        }
        
		yield return null;
		        
		ChangeText(EquipName, iName);
		
		ChangeText(MainType, iMainValueType);
		
		ChangeText(MainTypeValue, iMainValue);
		
		ChangeText(MakeLevelValue, iMakeValue);
		
		ChangeText(StrengthLevleValue, iStrengthenValue);
		
		ChangeText(HitValue, iHitValue);
		
		ChangeText(BlockValue, iBlockValue);
		
		ChangeText(DodgeValue, iDodgeValue);
		
		ChangeText(CriticalValue, iCriticalValue);
	}
	
	public void SetPropertyValue(int iType, string iValue)
	{
		TeldatiaThread.Start(EnumSetPropertyValue( iType,  iValue));
	}

	System.Collections.IEnumerator EnumSetPropertyValue(int  iType, string iValue)
	{
        while (!isStarted)
        {
            yield return null;
        }
        
        yield return null;
        
		// For example, iType 2 (DodgeType) writes iValue to the "dodge" child, while iType 0 or 5
		// matches no case and nothing is written.
		switch(iType)
		{
			case HitType:
				ChangeText(HitValue, iValue);
				break;
				
			case BlockType:
				ChangeText(BlockValue, iValue);
				break;
				
			case DodgeType:
				ChangeText(DodgeValue, iValue);
				break;
				
			case CriticalType:
				ChangeText(CriticalValue, iValue);
				break;	
				
		}
	}
			    	    
    /// <summary>
    /// Every write in this class passes through here to
    /// Evnenia_Base_Display.ChangeTextForGameObject. obj is null for any child name Start did not
    /// find.
    /// </summary>
    public void ChangeText(GameObject obj, string newText)
	{
		Evnenia_Base_Display.ChangeTextForGameObject(obj, newText);
	}
	
}
