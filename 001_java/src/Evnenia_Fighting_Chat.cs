/*
 * Drives the in-fight chat window. DoStart reads the front and back Z depths from the attention
 * data, adds a looping message sound and sends InChat. The first DoGetMethod call binds the
 * children, subscribes to the data module and sends StartChat. OnMessageHandler records the
 * requested portraits, speaker sides and faces in "new" fields, handles shake, sound, music and
 * background, and starts the typed text. Every DoGetMethod call then compares the requested
 * portraits with the loaded ones, replacing, hiding or re-layering each side. DoDestroy sends
 * OutChat and unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_Fighting_Chat : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum ObjectNameType
    {
        None = -1,
        V_Fighting_Chat_L,
        L_Fighting_Chat_L,
        V_Fighting_Chat_R,
        L_Fighting_Chat_R,
        characterName,
        content,
        L_Fighting_Chat_Bg,

        MAX
    }

    private GameObject[] ObjectList = new GameObject[(int)ObjectNameType.MAX];

    /// <summary>
    /// "1" brings the left side forward and shows the left name, and "2" does the same for the
    /// right. "3" brings both forward but leaves the name empty.
    /// </summary>
    private const string LeftSideTalk = "1"; // from chat_npc(Chat)
    private const string RightSideTalk = "2"; // from chat_npc(Chat)
    private const string BothSideTalk = "3"; // from chat_npc(Chat)
    /// <summary>
    /// "-1" means no portrait. The *Prefab fields hold the ID currently shown, the new*IconID
    /// fields hold the requested one, and DoGetMethod reconciles the two.
    /// </summary>
    private string LeftPrefab = "-1";
    private string RightPrefab = "-1";
    /// <summary>
    /// Face IDs are kept as strings and parsed with int.Parse only when a face is applied.
    /// </summary>
    private string LeftFaceID = "-1";
    private string RightFaceID = "-1";
    private string newLeftIconID = "-1";
    private string newRightIconID = "-1";
    private AutoTypeText chatDialog;
    private IDataForGUI dataModule;
    private GameObject EvneniaObject;
    private GameObject LeftIconObject;
    private GameObject RightIconObject;
    /// <summary>
    /// The current depth state of each side. The new* values come from the latest message and are
    /// applied by DoGetMethod.
    /// </summary>
    private bool isLeftFront;
    private bool isRightFront;
    private bool newIsLeftFront;
    private bool newIsRightFront;
    private bool isNeedShow;
    /// <summary>
    /// These flags are false only when AddIconWithParent failed. In that case *Prefab stays
    /// unchanged, so the next DoGetMethod retries the same ID.
    /// </summary>
    private bool isRightOk = false;
    private bool isLeftOk = false;
    /// <summary>
    /// Both depths are read in DoStart and stay 0 when their key is missing.
    /// </summary>
    private float frontZ;
    private float backZ;
    /// <summary>
    /// These scales are captured when the children are bound. They are restored before an old
    /// portrait is destroyed, so each replacement starts from the original container scale.
    /// </summary>
    private Vector3 localScaleIconL;
    private Vector3 localScaleIconR;
    
    private LoopingSound loopingSound;

    private static Dictionary<string, int> GetEnumFromStringCache;
	
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "V_Fighting_Chat_L": return (int)ObjectNameType.V_Fighting_Chat_L;
            case "L_Fighting_Chat_L": return (int)ObjectNameType.L_Fighting_Chat_L;
            case "V_Fighting_Chat_R": return (int)ObjectNameType.V_Fighting_Chat_R;
            case "L_Fighting_Chat_R": return (int)ObjectNameType.L_Fighting_Chat_R;
            case "characterName": return (int)ObjectNameType.characterName;
            // The content slot is bound to the child named "L_Fighting_Chat".
            case "L_Fighting_Chat": return (int)ObjectNameType.content;
            case "L_Fighting_Chat_Bg": return (int)ObjectNameType.L_Fighting_Chat_Bg;

            default: return (int)ObjectNameType.None;
        }
    }

    /// <summary>
    /// Sends ButtonDown to the portrait layer when the side is in front and ButtonUp otherwise. It
    /// then moves the side's view to frontZ or backZ, keeping x and y.
    /// </summary>
    private void SetIconState(bool isFront, ObjectNameType V_Fighting_Chat, ObjectNameType L_Fighting_Chat)
    {
        ObjectList[(int)L_Fighting_Chat].SendMessage(isFront ? EffectStatus.ButtonDown.ToString() : EffectStatus.ButtonUp.ToString());
        ObjectList[(int)V_Fighting_Chat].transform.localPosition = new Vector3(ObjectList[(int)V_Fighting_Chat].transform.localPosition.x, ObjectList[(int)V_Fighting_Chat].transform.localPosition.y, 
            isFront ? frontZ : backZ);
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        // Binding and subscription happen only on the first call, detected by the empty left view
        // slot.
        if (ObjectList[(int)ObjectNameType.V_Fighting_Chat_L] == null)
        {
            FindGameObject(ref ObjectList, targetObject);
            localScaleIconL = ObjectList[(int)ObjectNameType.L_Fighting_Chat_L].transform.localScale;
            localScaleIconR = ObjectList[(int)ObjectNameType.L_Fighting_Chat_R].transform.localScale;
            dataModule = (IDataForGUI)datacenter;
            // The handler is attached before StartChat is sent, so a reply raised during that send
            // still reaches OnMessageHandler.
            dataModule.OnMessageHandle += OnMessageHandler;
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)DataModule.MethodType.StartChat);

            EvneniaObject = targetObject;
            chatDialog = ObjectList[(int)ObjectNameType.content].GetComponentInChildren<AutoTypeText>();
            chatDialog.SetUIText();

            // The skip button is hidden here but already wired to OnSkipDialogue.
            ObjectList[(int)ObjectNameType.content].transform.FindChild("Btn_Skip").gameObject.SetActive(false);
    		OnButtonUpDelegateBtnLogic btnSkip = this.AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)ObjectNameType.content].transform.FindChild("Btn_Skip").gameObject);
    		btnSkip.OnButtonUpHandle +=()=>
    		{
    			OnSkipDialogue();
    		};
        }
        
        // Example: shown "-1" and requested "npc_a". Nothing is destroyed, the portrait is added,
        // LeftFaceID (already stored by the handler) is applied, and the depth is set. A later
        // message with the same ID only changes the face, in OnMessageHandler.
        if (LeftPrefab != newLeftIconID)
        {
            // A "-1" request hides the old portrait rather than destroying it. If a real ID is
            // requested later, the hidden object is destroyed first.
            if (newLeftIconID == "-1")
            {
                LeftPrefab = newLeftIconID;
                // LeftIconObject is null when no portrait exists yet.
                if (LeftIconObject != null) LeftIconObject.SetActive(false);
                isLeftOk = true;
            }
            else
            {
                if (LeftIconObject != null)
                {
                    ObjectList[(int)ObjectNameType.L_Fighting_Chat_L].transform.localScale = localScaleIconL;
                    GameObject.DestroyImmediate(LeftIconObject);
                    LeftIconObject = null;
                }

                if (AddIconWithParent(newLeftIconID, ObjectList[(int)ObjectNameType.L_Fighting_Chat_L], out LeftIconObject))
                {
                    SetUpFace(LeftIconObject, int.Parse(LeftFaceID));
                    SetIconState(newIsLeftFront, ObjectNameType.V_Fighting_Chat_L, ObjectNameType.L_Fighting_Chat_L);
                    isLeftFront = newIsLeftFront;
                    isLeftOk = true;
                    LeftPrefab = newLeftIconID;
                }
                else
                {
                    isLeftOk = false;
                }
            }
        }
        else
        {
            isLeftOk = true;

            // A portrait hidden by face 0 is not re-layered. isLeftFront keeps its old value, so
            // the change is applied on a later pass once the portrait is visible.
            if (LeftIconObject != null && LeftIconObject.activeInHierarchy
                && newIsLeftFront != isLeftFront)
            {
                isLeftFront = newIsLeftFront;
                SetIconState(isLeftFront, ObjectNameType.V_Fighting_Chat_L, ObjectNameType.L_Fighting_Chat_L);
            }
        }

        if (RightPrefab != newRightIconID)
        {
            if (newRightIconID == "-1")
            {
                RightPrefab = newRightIconID;
                if (RightIconObject != null) RightIconObject.SetActive(false);
                isRightOk = true;
            }
            else
            {
                if (RightIconObject != null)
                {
                    ObjectList[(int)ObjectNameType.L_Fighting_Chat_R].transform.localScale = localScaleIconR;
                    GameObject.DestroyImmediate(RightIconObject);
                    RightIconObject = null;
                }

                if (AddIconWithParent(newRightIconID, ObjectList[(int)ObjectNameType.L_Fighting_Chat_R], out RightIconObject))
                {
                    SetUpFace(RightIconObject, int.Parse(RightFaceID));
                    SetIconState(newIsRightFront, ObjectNameType.V_Fighting_Chat_R, ObjectNameType.L_Fighting_Chat_R);
                    isRightFront = newIsRightFront;
                    isRightOk = true;
                    RightPrefab = newRightIconID;
                }
                else
                {
                    isRightOk = false;
                }
            }
        }
        else
        {
            isRightOk = true;

            if (RightIconObject != null && RightIconObject.activeInHierarchy
                && newIsRightFront != isRightFront)
            {
                isRightFront = newIsRightFront;
                SetIconState(isRightFront, ObjectNameType.V_Fighting_Chat_R, ObjectNameType.L_Fighting_Chat_R);
            }
        }
    }

    /// <summary>
    /// Handles three message codes. The chat and result messages expect a Chat as iObject[0], and
    /// the sound message expects a bool.
    /// </summary>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)DataModule.MessageType.FromServer_StartChat)
        {
            Chat messageChat = (Chat)iObject[0];

            if (messageChat == null)
            {
                return;
            }

            //摇晃镜头
            if (messageChat.vibration == -1)
            {
            }
            else if (messageChat.vibration == -2)
            {
                //摄像机停止摇晃
                CameraShake pCameraShake = Camera.main.GetComponent<CameraShake>();
                pCameraShake.StopShakingTheCamera();
            }
            else if (messageChat.vibration > 0)
            {
                // A positive vibration value is the shake time, tilting between -3 and 3 degrees
                // on both X and Y. A value of -1 leaves any running shake alone.
                CameraShake pCameraShake = Camera.main.GetComponent<CameraShake>();
                pCameraShake.Shake_Time = messageChat.vibration;
                pCameraShake.Degree_Min = -3;
                pCameraShake.Degree_Max = 3;
                pCameraShake.ShakeTheCamera(CameraShake.Axis.X | CameraShake.Axis.Y);
            }

            if (TeldatiaAssetModule.IsValid(messageChat.se))
            {
                TeldatiaThread.Start(PlaySE(messageChat.se));
            }


            //BGM
            if (messageChat.bgm.Equals("-2"))
            {
                // "-2" stops the music and "-3" restores the stage's default music. Any other
                // valid asset ID is loaded and played.
                StopBGM();
            }
            else if (messageChat.bgm.Equals("-3"))
            {
                //关卡初始化时的背景音乐
                StageModule pStageModule = TeldatiaModuleManager.Instance.FindModule<StageModule>() as StageModule;
                pStageModule.PlaySceneDefaultBGM();
            }
            else if (TeldatiaAssetModule.IsValid(messageChat.bgm))
            {
                TeldatiaThread.Start(PlayBGM(messageChat.bgm));
            }

            //Background
            if (TeldatiaAssetModule.IsValid(messageChat.background))
            {
                TeldatiaThread.Start(ChangeBackground(messageChat.background));
            }

            // For example, chat_npc "3" sets both new flags true, so both sides move to front Z on
            // the next DoGetMethod.
            newIsLeftFront = (messageChat.chat_npc == LeftSideTalk || messageChat.chat_npc == BothSideTalk);
            newIsRightFront = (messageChat.chat_npc == RightSideTalk || messageChat.chat_npc == BothSideTalk);

            newLeftIconID = messageChat.left_npc_icon;
            newRightIconID = messageChat.right_npc_icon;
            string charactorName = string.Empty;
            if (messageChat.chat_npc == LeftSideTalk)
            {
                charactorName = messageChat.left_npc_name;
            }
            else if (messageChat.chat_npc == RightSideTalk)
            {
                charactorName = messageChat.right_npc_name;
            }

            chatDialog.SetTextContent(charactorName, messageChat.chat_content);
            chatDialog.StartAutoContent();

            // When the portrait ID is unchanged the new face is applied at once. When it changes,
            // the face is only stored so DoGetMethod can apply it after loading the new portrait.
            if (newLeftIconID == LeftPrefab)
            {
                if (LeftFaceID != messageChat.left_npc_brow)
                {
                    LeftFaceID = messageChat.left_npc_brow;
                    SetUpFace(LeftIconObject, int.Parse(LeftFaceID));
                }
            }
            else
            {
                LeftFaceID = messageChat.left_npc_brow;
            }

            if (newRightIconID == RightPrefab)
            {
                if (RightFaceID != messageChat.right_npc_brow)
                {
                    RightFaceID = messageChat.right_npc_brow;
                    SetUpFace(RightIconObject, int.Parse(RightFaceID));
                }
            }
            else
            {
                RightFaceID = messageChat.right_npc_brow;
            }
        }
        else if (iMsgCode == (int)DataModule.MessageType.FromServer_ShowFiveMinuteResult)
        {
            // The result message always shows "covergirl_chat" in front on the right with the left
            // side pushed back. The left icon ID and both face IDs are left unchanged.
            Chat messageChat = (Chat)iObject[0];
            if (messageChat == null)
            {
                return;
            }

            newIsLeftFront = false;
            newIsRightFront = true;

            newRightIconID = "covergirl_chat";
            string charactorName = string.Empty;
            if (messageChat.chat_npc == LeftSideTalk)
            {
                charactorName = messageChat.left_npc_name;
            }
            else if (messageChat.chat_npc == RightSideTalk)
            {
                charactorName = messageChat.right_npc_name;
            }
            chatDialog.SetTextContent(charactorName, messageChat.chat_content);
            chatDialog.StartAutoContent();
        }
        else if (iMsgCode == (int)DataModule.MessageType.FromChopper_PlayDialogSound)
        {
        	// The bool starts or stops the looping "se_ui_msg" sound added in DoStart.
        	if ((bool)iObject[0])
            {
                loopingSound.Play();
            }
            else
            {
                loopingSound.Stop();
            }
        }
    }

    /// <summary>
    /// Face 0 hides the whole portrait. Any other index shows it, hides every child, then enables
    /// the face-1 child as a base and, for an index above 1, that index's child too. For example,
    /// index 3 leaves children 1 and 3 active. A portrait with no children is just shown.
    /// </summary>
    private void SetUpFace(GameObject iconObject, int index)
    {
        if (iconObject == null)
        {
            return;
        }

        switch (index)
        {
            case 0:
                iconObject.SetActive(false);
                break;
            default:
                iconObject.SetActive(true);
                if (iconObject.transform.childCount == 0)
                {
                    break;
                }
                foreach (Transform tr in iconObject.transform)
                {
                    tr.gameObject.SetActive(false);
                }
                iconObject.transform.FindChild(DataModule.GetNPCFaceName(1)).gameObject.SetActive(true);
                if (index > 1)
                {
                    iconObject.transform.FindChild(DataModule.GetNPCFaceName(index)).gameObject.SetActive(true);
                }
                break;
        }
    }

    private void OnSkipDialogue()
    {
        // Skip is forwarded to DataModule as a Press_Any_Key call with true.
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)DataModule.MethodType.Press_Any_Key, true);
    }

    /// <summary>
    /// Polls once per frame until the list returned by LoadMany is empty, then plays the loaded
    /// clip taken from the asset module's indexer.
    /// </summary>
    private static IEnumerator PlaySE(string assetID)
    {
        ITeldatiaAssetModule assets = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
        IAudioModule audioModule = TeldatiaModuleManager.Instance.FindModule<AudioModule>() as IAudioModule;
        List<string> assetIDList = new List<string>();
        assetIDList.Add(assetID);
        List<TeldatiaAssetModule.TeldatiaWWW> waits = assets.LoadMany(assetIDList);
        while (waits.Count > 0)
        {
            yield return null;
        }
        audioModule.PlaySE(assets[assetID] as AudioClip);
    }
	
    private static IEnumerator PlayBGM(string assetID)
    {
		
        ITeldatiaAssetModule assets = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
        IAudioModule audioModule = TeldatiaModuleManager.Instance.FindModule<AudioModule>() as IAudioModule;
        List<string> assetIDList = new List<string>();
        assetIDList.Add(assetID);
        List<TeldatiaAssetModule.TeldatiaWWW> waits = assets.LoadMany(assetIDList);
        while (waits.Count > 0)
        {
            yield return null;
        }
        audioModule.PlayBGM(assets[assetID] as AudioClip);
    }

    /// <summary>
    /// Uses the same wait-for-load pattern, then puts the loaded image into the background slot.
    /// </summary>
    IEnumerator ChangeBackground(string assetID)
    {
        ITeldatiaAssetModule assets = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
        IAudioModule audioModule = TeldatiaModuleManager.Instance.FindModule<AudioModule>() as IAudioModule;
        List<string> assetIDList = new List<string>();
        assetIDList.Add(assetID);
        List<TeldatiaAssetModule.TeldatiaWWW> waits = assets.LoadMany(assetIDList);
        while (waits.Count > 0)
        {
            yield return null;
        }
        {
        	ChangeIcon(assetID, ref ObjectList[(int)ObjectNameType.L_Fighting_Chat_Bg]);
        }
    }
	
    /// <summary>
    /// Attention data holds '&amp;'-separated keys matched case-insensitively. For example,
    /// "front=-5&amp;Back=3" gives frontZ -5 and backZ 3.
    /// </summary>
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        string[] args = attentionData.Split('&');
        for (int index = 0; index < args.Length; ++index)
        {
            if (args[index].ToLower().StartsWith("front="))
            {
                frontZ = float.Parse(args[index].Substring("front=".Length));
            }
            else if (args[index].ToLower().StartsWith("back="))
            {
                backZ = float.Parse(args[index].Substring("back=".Length));
            }
        }
        
        loopingSound = targetObject.AddComponent<LoopingSound>();
        loopingSound.assetID = "se_ui_msg";
        
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)DataModule.MethodType.InChat);
    }

    /// <summary>
    /// Unsubscribes the handler that the first DoGetMethod attached.
    /// </summary>
    public void DoDestroy()
    {
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)DataModule.MethodType.OutChat);
        dataModule.OnMessageHandle -= OnMessageHandler;
    }
}
