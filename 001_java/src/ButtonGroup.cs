using UnityEngine;
using System.Collections;

/// <summary>
/// Button group.
/// </summary>
public class ButtonGroup : MonoBehaviour {
    /// <summary>
    /// isSetSuccess stops setup from running twice; it becomes true only when every member has a
    /// TeldatiaBasePlane.
    /// </summary>
    public  bool isAutoSetting;
    public  bool isSetSuccess;	
	
	
	public EffectStatus OffStatus = EffectStatus.ButtonDown;		
	public EffectStatus OnStatus = EffectStatus.ButtonUp;		
    public int groupMemberCount=1;
    public  GroupMember[] groupMs = new GroupMember[]{new GroupMember()};
		
	/// <summary>
	/// Ons the enable.
	/// </summary>
	public void OnEnable(){	

		
		SetGroupObject();
	}
    /// <summary>
    /// Resets the member.
    /// </summary>
    public void ResetMember()
    {
        // Copies the members, then resizes to groupMemberCount, keeping existing entries and
        // filling new slots with empty members.
        GroupMember[] tempMs = new GroupMember[groupMs.Length];
        for(int i=0; i<tempMs.Length; i++)
        {
            tempMs[i] = groupMs[i];
        }

        groupMs = new GroupMember[groupMemberCount];
        for(int i=0; i<groupMs.Length; i++)
        {
            if(i<tempMs.Length)
            {
                groupMs[i] = tempMs[i];
            }
            else
            {
                groupMs[i] = new GroupMember();
            }
        }
    }

	/// <summary>
	/// Sets the group object.
	/// </summary>
	/// <param name='tempMs'>
	/// Temp ms.
	/// </param>
	public void SetGroupObject(GroupMember[] tempMs){
		groupMs = tempMs;
		isSetSuccess = false;
		SetGroupObject();
	}
	
	/// <summary>
	/// Sets the group object.
	/// </summary>
	public void SetGroupObject()
    {
        if (!isSetSuccess)
        {
            StartCoroutine("SettingGroupObject");
        }
    }
	
	/// <summary>
	/// Settings the group object.
	/// </summary>
	/// <returns>
	/// The group object.
	/// </returns>
	public IEnumerator SettingGroupObject(){
        isSetSuccess = false;
        while(true){
            // Polls about once a frame until TeldatiaGUIManager reports effects finished, since
            // members cannot be set up earlier.
            yield return new WaitForSeconds(Time.deltaTime);
		    if(TeldatiaGUIManager.Instance.IsEffectEnding()){
				if(groupMs!=null)
			    {
				    int nowCount = 0;
                    bool isError = false;

                    if(groupMs.Length > 0){

					    foreach(GroupMember tempM in groupMs)
					    {
                            if(tempM.groupObject!=null)
                            {
                                tempM.effectCenter = tempM.groupObject.GetComponent<TeldatiaBasePlane>();

                                if(tempM.effectCenter!=null)
					            {                            
                                    tempM.effectCenter.SetGroupEnable(true);
						            if(tempM.groupStatus)
						            {	
							            tempM.effectCenter.NoGroupEffectPlay(OnStatus);							
						            }

					                // Clears the handler before adding this group's, so a plane
					                // reports only to the last group that set it up.
					                tempM.effectCenter.returnStatus = null;
					                tempM.effectCenter.returnStatus+=ReturnGroupMessageHandler;


						            nowCount++;
					            }
					            else
					            {
                                    TeldatiaDebug.LogError(tempM.groupObject.name + "'s effectCenter = null!!!~~~~");
                                    isError = true;
                                    break;
					            }
                            }
                            else
                            {
                                TeldatiaDebug.LogError(name + "'s groupObject = null!!!~~~~");
                                isError = true;
                                break;
                            }
					    }
                    }


                    // One member without an object or plane ends setup for good; isSetSuccess
                    // stays false.
                    if (isError)
                    {
                        break;
                    }

					if(nowCount >= groupMs.Length)
					{
                        isSetSuccess = true;
						break;						
					}
				}
				else
				{
                    TeldatiaDebug.LogError("groupMs = null!!!~~~~");
                    break;
				}
			}
		}

        StopCoroutine("SettingGroupObject");
	}
	
	/// <summary>
	/// Sets the status of all group members.
	/// </summary>
	/// <param name='tempStatus'>
	/// The status to set.
	/// </param>
	public void SetAllGroupStatus(bool tempStatus){
		StartCoroutine(WaitSetAllGroupStatus(tempStatus));
	}
	
	private IEnumerator WaitSetAllGroupStatus(bool tempStatus)
	{		
		// Waits for setup to finish, because effectCenter is filled in only there.
		while(!isSetSuccess)
		{
			yield return null;
		}
		foreach(GroupMember tempM in groupMs)
		{	
			if(tempM.groupStatus != tempStatus)
			{
				tempM.groupStatus = tempStatus;
				if(!tempStatus)
				{
					tempM.effectCenter.NoGroupEffectPlay(OffStatus);
				}
				else
				{
					tempM.effectCenter.NoGroupEffectPlay(OnStatus);
				}
			}
		}
	}
	
	public void SetOneButtonStatus(int num,bool status = false)
	{
		StartCoroutine(WaitSetOneButtonStatus(num,status));
	}
	
	private IEnumerator WaitSetOneButtonStatus(int num,bool status = false)
	{		
		while(!isSetSuccess)
		{
			yield return null;
		}
		// num must be a valid index; selection runs through the same path as a real button
		// release.
		int targetObjectHashCode = groupMs[num].groupObject.transform.GetHashCode();

		ReturnGroupMessageHandler(targetObjectHashCode,EffectStatus.ButtonUp);
	}	
	
	/// <summary>
	/// Returns the group message handler.
	/// </summary>
	/// <param name='hashCode'>
	/// Hash code of the target object's transform.
	/// </param>
	/// <param name='status'>
	/// Status.
	/// </param>
	public void ReturnGroupMessageHandler(int hashCode, EffectStatus status)
	{		
		// Radio behaviour: the released member turns on and every other member turns off; each
		// effect plays only when its state changes.
		if(status == EffectStatus.ButtonUp)
		{	
			foreach(GroupMember tempM in groupMs)
			{
				if(tempM.groupObject.transform.GetHashCode() == hashCode)
				{
				  	if(!tempM.groupStatus)
				  	{
				  		tempM.groupStatus = true;
				  		tempM.effectCenter.NoGroupEffectPlay(OnStatus);							
				  	}
				}
				else
				{	
					if(tempM.groupStatus)
					{
						tempM.groupStatus = false;
				  		tempM.effectCenter.NoGroupEffectPlay(OffStatus);							
				  	}
				}			
			}
		}
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy(){
		// Unhooks this group's handler so planes that outlive the group do not call into it.
		foreach(GroupMember tempM in groupMs)
		{
			if(tempM != null)
                if (tempM.effectCenter != null)
                {
                    tempM.effectCenter.returnStatus -= ReturnGroupMessageHandler;
                } 
		}		
	}
}
