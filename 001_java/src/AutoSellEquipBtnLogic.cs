/*
 * Toggles isChecked on each press and shows or hides autoButtonTrue to match; CHECK sets the flag
 * and the indicator directly, without toggling, and reads the flag back.
 */
using UnityEngine;


public class AutoSellEquipBtnLogic : ButtonCustomLogic {

    public bool isChecked = false;

    public GameObject autoButtonTrue;

    public override void CustomLogic(params object[] iArgs)
    {
        this.isChecked = !this.isChecked;

        if(this.isChecked)
        {
            this.autoButtonTrue.SetActive(true);
        }
        else
        {
            this.autoButtonTrue.SetActive(false);
        }
    }

    /**
     *  使用存储 
     * */

    public bool CHECK
    {
        set
        {

            // Unlike CustomLogic, assigning here does not flip the state, so setting the same
            // value twice leaves the indicator unchanged; autoButtonTrue must be assigned or
            // SetActive throws.
            this.isChecked = value;

            if (this.isChecked)
            {
                this.autoButtonTrue.SetActive(true);
            }
            else
            {
                this.autoButtonTrue.SetActive(false);
            }
            

        }
        get
        {
            return this.isChecked;
        }
    }


}
