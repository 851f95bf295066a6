/*
 * A toggle box for a bag entry: each press flips isChecked and shows or hides checkObject, CHECK
 * sets or reads the state without toggling, and PACK_ID writes pack_id, which stays -1 until set.
 * checkObject must be assigned or SetActive throws.
 */
using UnityEngine;


public class CheckSellEquipBtnLogic :  ButtonCustomLogic{

    public bool isChecked = false;
    public GameObject lightObject;

    public int pack_id = -1;

    public GameObject checkObject;
    


    public override void CustomLogic(params object[] iArgs)
    {
        this.isChecked = !this.isChecked;

        if (this.isChecked)
        {
            this.checkObject.SetActive(true);
        }
        else
        {
            this.checkObject.SetActive(false);
        }


    }

    public int PACK_ID
    {
        set
        {
            this.pack_id = value;
        }
    }
    public bool CHECK
    {
        set
        {
            this.isChecked = value;

            if (this.isChecked)
            {
                this.checkObject.SetActive(true);
            }
            else
            {
                this.checkObject.SetActive(false);
            }


        }
        get
        {
            return this.isChecked;
        }
    }


}
