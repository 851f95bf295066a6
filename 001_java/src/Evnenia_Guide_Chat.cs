/*
 * Runs the guide's opening chat. When guide progress is 1, it loads the rows for chat 1014, node
 * 0, and hands out one row per FightingChatNext or FightingChatReady message. When the rows run
 * out, it sets progress to 2 and opens the guide naming view. The other branch of the handler
 * opens the fighting view and adds GuideStageModule2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class Evnenia_Guide_Chat : Evnenia_0 {

    public enum OPState
    {
        OP1,
        OP2
    }

    private List<Chat> chats;
    private OPState state;

    public override void Awake()
    {
        // Progress 1 selects OP1. Any other value selects OP2, which neither loads chats nor
        // subscribes to messages here.
        state = dc.guideService.progress == 1 ? OPState.OP1 : OPState.OP2;
        if(state == OPState.OP1)
        {
            chats = dc.LoadSourceData<Chat>().Where(x => x.chat_id == 1014 && x.node_id == 0).ToList();
            this.OnMessageEvent += messageHandler;
            BeginLoadRes();
        }
    }

    protected override System.Collections.IEnumerator LoadRes()
    {
		var fileList = new List<string> ();
        // The file list stays empty unless the state is OP2.
        if(state == OPState.OP2) fileList.Add("story_root_01");

		var waits = assets.LoadMany(fileList);
		// Polls once a frame until the collection returned by LoadMany is empty, then calls
		// EndLoadRes.
		while (waits.Count > 0) {
			yield return null;
		}
		
		EndLoadRes();
    }
	
	protected override void Start()
	{
	
	}
	
	protected override void Update()
	{
		
	}

    void messageHandler(eMsgCode msgCode, params object[] iObject)
    {
        switch(msgCode)
        {
            case eMsgCode.FightingChatNext:
            case eMsgCode.FightingChatReady:

                // A null or empty list means the chat has ended.
                if(chats == null || chats.Count == 0)
                {
                    if(state == OPState.OP1)
                    {
                        dc.guideService.progress = 2;

                        TeldatiaGUIManager.Instance.ChangeView(
                            "TGUI",
                            string.Empty,
                            string.Empty,
                            "Guide",
                            "V_Guide_Name_TGUI",
                            false,
                            false);



                    } else
                    {
                        TeldatiaGUIManager.Instance.ChangeView(
                            "TAll",
                            string.Empty,
                            string.Empty,
                            "Fighting",
                            "V_Fighting_TAll",
                            false,
                            false);

                        StageModule module = TeldatiaModuleManager.Instance.AddModule<GuideStageModule2>();
                    }
                }else
                {
                    // Takes the first remaining row and broadcasts it as a TianMingChat message,
                    // so rows play in loaded order.
                    var chat = chats.ElementAt(0);
                    chats.RemoveAt(0);
                    TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eMsgCode.TianMingChat, chat);
                }

                break;
        }
    }
}
