/*
 * Runs a story stage as a chain of scripted dialogue nodes and, through its battle coroutine,
 * per-round PVE fights, then reports the result to the server. InitData pulls the request and
 * response packets from dataCenter and resolves the section, whose scene, music, enemy groups and
 * chat ID drive the rest. Coroutines hand off through the shared state bit field: messages
 * arriving in MessageHandle set bits that WaitForSignal polls once per frame. roundNum selects the
 * cached enemy set, the item list, the boss music and the post-battle dialogue node, so it has to
 * match the round being played.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;


public class DialogueModule : StageModule {
    public StoryRequestPacket storyRequestPacket;
    public StoryResponsePacket storyResponsePacket;
    SectionData sectionData;
	/// <summary>
	/// Dialogue returns at once while this is true; InitData sets it to false, so dialogue plays
	/// once the module is initialised.
	/// </summary>
	public bool isSkipDialogue = true;
    /// <summary>
    /// Round counter for rounds 1 to 4; round 4 gets the boss music and slow motion, and is the one
    /// round that skips the full heal.
    /// </summary>
    int roundNum = 1;

    /// <summary>
    /// Typed overload that forwards the enum code as an int to the base ModuleMessage.
    /// </summary>
    void ModuleMessage( eMsgCode iMsgCode, params object[] iObject ) {
        ModuleMessage( ( int )iMsgCode, iObject );
    }

    protected override void InitData() {
        fightingType = FightingType.PVE;
        UNIT = 2f;
        storyRequestPacket = dataCenter.storyRequestPacket;
        storyResponsePacket = dataCenter.storyResponsePacket;
        // Resolved from the request's sectionID; the response packet's item lists and battleID are
        // used together with it.
        sectionData = dataCenter.GetSectionData( storyRequestPacket.sectionID );
        sceneData = sectionData.sceneID;
		isSkipDialogue = false;
    }

    protected override IEnumerator LoadStageRes() {
        yield return StartCoroutine( base.LoadStageRes() );
    }

    protected override void CreateMap() {
        // Instantiates the section's scene under stageRoot and zeroes its local offset, so actors
        // placed in stageRoot coordinates line up with the map.
        map = assetWork.Instantiate( sectionData.sceneID.assetScene, stageRoot, false );
        map.transform.localPosition = Vector3.zero;
    }

    protected override void CreateCamera3D() {
        base.CreateCamera3D();
        // Passes the director to the camera script once the base call has created camera3D.
        camera3D.GetComponent<Camera3DScript>().director = director;
    }

    protected override IEnumerator Run() {
        camera3D.GetComponent<Camera3DScript>().SetOffset( true );
        SetLoading( false );
        PlayBGM( sceneData.sndBGM, false );
        {
			// Nodes 0 to 8 play strictly one after another; a node with no chat rows returns
			// immediately, so absent nodes add no delay.
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 0 ) );
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 1 ) );
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 2 ) );
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 3 ) );
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 4 ) );
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 5 ) );
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 6 ) );
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 7 ) );
			yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, 8 ) );
		}
		// Run reports a victory once the last node has ended.
		Report( true );
    }

    /// <summary>
    /// winlose is 0 for a win and 1 for a loss. The reply handler stores the packet in dataCenter,
    /// opens the result UI and removes this module, which ends the stage.
    /// </summary>
    void Report( bool isVictory ) {
        // The loading overlay stays up until the reply arrives, where the handler turns it off.
        SetLoading( true );
        var request = new StoryResultRequestPacket {
            battleID = storyResponsePacket.battleID,
            winlose = ( byte )( isVictory ? 0 : 1 )
        };
        TeldatiaDebug.LogWarning( TeldatiaDebug.ToString( request ) );
        networkModule.SendPacket( request );
        networkModule.AddPacketHandler( PacketType.StoryResultRequestResPacket, ( iPacket ) => {
            TeldatiaDebug.LogWarning( TeldatiaDebug.ToString( iPacket ) );
            SetLoading( false );
            var packet = ( StoryResultRequestResPacket )iPacket;
            dataCenter.storyResultRequestResPacket = packet;
            commandSystem.Execute( typeof( UI_TianMing_Result ).ToString() );
            TeldatiaModuleManager.Instance.RemoveModule<DialogueModule>();
        }, 1 );
    }

    /// <summary>
    /// Returns every player actor to an idle pose facing +X (90 degrees about Y) and brings the
    /// dead back. Returns true only if at least one was dead, which Battle uses to decide whether
    /// to play the revive sound and pause.
    /// </summary>
    bool Revive() {
        bool ret = false;
        foreach( Actor actor in director.FindActors( Team.Player ) ) {
            if( actor.IsDie ) {
                actor.Alive();
                PlaySE( actor.data.sndRevive );
                ret = true;
                // Addresses the hero to the HUD by team id and weight, the same pair used for
                // slow-motion messages.
                ModuleMessage( eMsgCode.StageHUDSetHeroDie, actor.memberData.getTeam_id(), actor.memberData.getWeight() );
            }
            actor.ClearFloatTextQueue();
            actor.IsDie = false;
            actor.gameObject.transform.rotation = Quaternion.Euler( 0, 90, 0 );
            actor.PlayAnimation( actor.data.animIdle );
        }
        return ret;
    }

    /// <summary>
    /// Calls Out on every ChestScript in the scene and plays the pickup sound once if at least one
    /// was found.
    /// </summary>
    void LeaveChest() {
        var chests = FindObjectsOfType( typeof( ChestScript ) ) as ChestScript[];
        foreach( var chest in chests ) {
            chest.Out();
        }
        if( chests.Length > 0 ) {
            PlaySE( "se_ui_pickup" );
        }
    }

    /// <summary>
    /// Maps rounds 1 to 4 onto the section's four enemy group fields; any other value yields 0.
    /// </summary>
    int GetEnemyGroup( int i ) {
        switch( i ) {
        case 1:
            return sectionData.enemyGroupID1.enemyGroupID;
        case 2:
            return sectionData.enemyGroupID2.enemyGroupID;
        case 3:
            return sectionData.enemyGroupID3.enemyGroupID;
        case 4:
            return sectionData.enemyGroupID4.enemyGroupID;
        default:
            return 0;
        }
    }

    /// <summary>
    /// Plays one fight round: places the cached enemies, hands out loot, runs the director frame by
    /// frame until it stops, then, on a player win, plays the round's dialogue, clears enemies,
    /// revives and heals.
    /// </summary>
    protected IEnumerator Battle() {
        // Boss music replaces the scene music only on round 4 and only when the section has a
        // valid asset.
        if( TeldatiaAssetModule.IsValid( sectionData.sndBossBGM ) && roundNum == 4 ) {
            StopBGM();
            PlayBGM( sectionData.sndBossBGM, false );
        }
        Actor[] enemyActors = cache[roundNum];
        // Null slots are kept so index i still lines up with enemyActors[i] after setOpponents.
        MemberData[] enemies = new MemberData[enemyActors.Length];
        for( int i = 0; i < enemies.Length; i++ ) {
            enemies[i] = enemyActors[i] == null ? null : enemyActors[i].memberData;
        }
        director.fp.setOpponents( enemies );
        director.reset();
        int x0 = ( int )director.FindActors( Team.Player ).First().X;
        int xr0 = director.fp.players[0].getPos();
        // Loops over fp.opponents but indexes enemyActors, so both arrays must hold the same slots
        // in the same order.
        for( int i = 0; i < director.fp.opponents.Length; i++ ) {
            if( enemyActors[i] == null ) {
                continue;
            }
            // Converts fight-logic positions into scene units relative to the first player.
            // Example with UNIT 2: x0 0, xr0 1 and an opponent at 4 give 0 + floor(3 * 2) + 3 = 9.
            int x = x0 + Mathf.FloorToInt( ( director.fp.opponents[i].getPos() - xr0 ) * UNIT ) + 3;
            // Spreads enemies over depth lanes: slot 0 in the centre, even slots at z +1.5, odd
            // slots at z -1.5.
            int y = i == 0 ? 0 : ( i % 2 == 0 ? 1 : -1 );
            Actor actor = cache[roundNum][i];
            actor.transform.parent = stageRoot;
            // Team 0 faces +X and any other team faces -X, so the two sides face each other.
            actor.transform.rotation = Quaternion.Euler( 0, actor.team_id == 0 ? 90 : -90, 0 );
            actor.transform.localPosition = new Vector3( x, 0, y * 1.5f );
            director.AddActor( actor );
        }
        // Runs after setOpponents because it reads fp.opponents to choose who carries the loot.
        DistributeChest();
        foreach( Actor actor in director.actors ) {
            actor.lifeBar.gameObject.SetActive( true );
        }
        ModuleMessage( eMsgCode.StageHUDInitPlayerLifeBar, director.fp.players.Where( x => x != null ).ToArray() );
        ModuleMessage( eMsgCode.StageHUDInitEnemyLifeBar, director.actors.Where( x => x != null ).Select( x => x.memberData ).ToArray() );
        director.Play();
        // Advances the director by the frame's delta each frame until it reports the fight is
        // over.
        while( director.isContinue() ) {
            director.Update( Time.deltaTime );
            yield return null;
        }
        // Stops giddy animations, pending darts and slow motion on every actor before any dialogue
        // or healing.
        foreach( Actor actor in director.actors ) {
            actor.animation.Stop( actor.data.animGiddy );
            actor.ClearDartQueue();
            TeldatiaModuleManager.Instance.SendMessage( GetType().Name, ( int )eMsgCode.StageStopSlowMotion, actor.memberData.getTeam_id(), actor.memberData.getWeight() );
        }
        if( director.fp.getWinTeam() == Team.Player ) {
            // Round n plays node n * 2 after a win, so round 1 uses node 2 and round 4 uses node
            // 8, after which Dialogue does not resume the fight.
            yield return StartCoroutine( Dialogue( storyRequestPacket.chapterID, storyRequestPacket.sectionID, roundNum * 2 ) );
            var Opponents = director.FindActors( Team.Opponent );
            foreach( var act in Opponents ) {
                director.RemoveActor( act );
            }
            // The 1.5 second pause happens only when someone was actually revived.
            if( Revive() ) {
                PlaySE( "se_revive" );
                yield return new WaitForSeconds( 1.5f );
            }
            // Full heal between rounds but not after round 4. Example: max 1000 and current 640
            // adds 360 and shows 360 as heal text.
            if( roundNum < 4 ) {
                foreach( Actor player in director.FindActors( Team.Player ) ) {
                    int hp = player.memberData.getMaxBlood() - player.memberData.getBlood();
                    player.memberData.addBlood( hp );
                    player.ShowFloatText( FloatText.eType.WeHeal, hp );
                }
            }
            LeaveChest();
        }
        // Life bars are hidden whether the round was won or lost.
        foreach( Actor actor in director.actors ) {
            actor.lifeBar.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Picks the round's item list from the response (empty outside rounds 1 to 4), shuffles the
    /// non-null opponents with five random swaps, then deals the items round-robin.
    /// </summary>
    void DistributeChest() {
        ItemStruct[] itemStruct = new ItemStruct[]{};
        switch( roundNum ) {
        case 1:
            itemStruct = storyResponsePacket.battle1_items;
            break;
        case 2:
            itemStruct = storyResponsePacket.battle2_items;
            break;
        case 3:
            itemStruct = storyResponsePacket.battle3_items;
            break;
        case 4:
            itemStruct = storyResponsePacket.battle4_items;
            break;
        }
        var enemies = director.fp.opponents.Where( x => x != null ).ToArray();
        {
            // Integer Random.Range excludes its upper bound, so r0 and r1 are valid indices; a
            // swap where r0 equals r1 leaves the order unchanged.
            for( int i = 0; enemies.Length > 0 && i < 5; i++ ) {
                int r0 = UnityEngine.Random.Range( 0, enemies.Length );
                int r1 = UnityEngine.Random.Range( 0, enemies.Length );
                var tmp = enemies[r0];
                enemies[r0] = enemies[r1];
                enemies[r1] = tmp;
            }
        }
        // Item i goes to enemies[i % count]; 7 items over 3 enemies gives them 3, 2 and 2. Nothing
        // is dealt when there are no opponents.
        for( int i = 0; enemies.Length > 0 && i < itemStruct.Length; i++ ) {
            director.FindActor( enemies[i % enemies.Length] ).itemStructs.Add( itemStruct[i] );
        }
    }

	/// <summary>
	/// Plays every chat row of one node of the section's chat script, stopping the fight and
	/// waiting for a UI signal between rows.
	/// </summary>
	public IEnumerator Dialogue( int chapterID, int sectionID, int nodeID ) {
		if (isSkipDialogue) {
			yield break;
		}
        // The chat script is chosen by sectionID through the section data.
        int chat_id = dataCenter.GetSectionData( sectionID ).chatID;
        var chats = from x in dataCenter.LoadSourceData<Chat>()
                    where x.chat_id == chat_id
                    && x.node_id == nodeID
                    select x;
        // A node without rows returns before touching the time scale or the UI.
        if( chats.Count() == 0 ) {
            yield break;
        }
        yield return StartCoroutine( Idle( 0f ) );
        // Saves the current time scale so any slow motion in force is restored afterwards, while
        // the chat itself runs at normal speed.
        float timeScale = UnityEngine.Time.timeScale;
        dataCenter.SetTimeScale( 1f );
        ModuleMessage( eMsgCode.StageFight, false );
        commandSystem.Execute( UI_CommandEnum.UI_Fighting_StoryApporach.ToString() );
        // Waits for the story UI to report ready before the first line is sent.
        yield return StartCoroutine( WaitForSignal( eState.ChatReady ) );
        for( int i = 0; i < chats.Count(); i++ ) {
            ModuleMessage( eMsgCode.StageStoryChat, chats.ElementAt( i ) );
            // Each row waits for its own StageStoryNext signal, so lines advance one at a time.
            yield return StartCoroutine( WaitForSignal( eState.StageStoryNext ) );
        }
        commandSystem.Execute( UI_CommandEnum.UI_Fighting_StoryExit.ToString() );
        // For node 8 the fight is not resumed.
        if( nodeID < 8 ) {
            ModuleMessage( eMsgCode.StageFight, true );
        }
        dataCenter.SetTimeScale( timeScale );
        yield return null;
    }

    /// <summary>
    /// Turns UI and stage messages into state bits or battle settings; WaitForSignal and
    /// RequestInitStage poll these bits.
    /// </summary>
    public override void MessageHandle( int iMsgCode, string iSender, params object[] iObject ) {
        switch( ( eMsgCode )iMsgCode ) {
        case eMsgCode.StagePlayerInitEnd:
            state |= eState.StagePlayerInit;
            break;
        case eMsgCode.StageOpponentInitEnd:
            state |= eState.StageOpponentInit;
            break;
        case eMsgCode.FightingChatNext:
            state |= eState.StageStoryNext;
            break;
        case eMsgCode.FightingChatReady:
            state |= eState.ChatReady;
            break;
        case eMsgCode.FightingManual:
            dataCenter.battleService.isManual = ( bool )iObject[0];
            // Auto mode is set to the opposite of manual mode.
            director.fp.isAuto = !dataCenter.battleService.isManual;
            break;
        case eMsgCode.FightingType:
            if( ( bool )iObject[0] ) {
                // Started by name so that the matching StopCoroutine by name can cancel it.
                StartCoroutine( "StartSE", ( object )"se_ui_msg" );
            }
            else {
                StopCoroutine( "StartSE" );
            }
            break;
        case eMsgCode.FightingEnergyFull:
            break;
        }
    }

    /// <summary>
    /// Clears all stage bits, asks the HUD to set up the player life bars, then loops each frame
    /// while the player-init bit is set.
    /// </summary>
    protected IEnumerator RequestInitStage() {
        state &= ~eState.StageAll;
        Actor[] team = director[Team.Player];
        ModuleMessage( eMsgCode.StageHUDInitPlayerLifeBar, team, 0 );
        while( ( state & eState.StagePlayerInit ) == eState.StagePlayerInit ) {
            yield return null;
        }
    }

    /// <summary>
    /// Clears the bit first so a signal received before the wait began is ignored, polls each frame
    /// until MessageHandle sets it, then leaves it set.
    /// </summary>
    IEnumerator WaitForSignal( eState bit ) {
        state &= ~bit;
        while( ( state & bit ) != bit) {
            yield return null;
        }
        state |= bit;
    }

    protected void ShowTitle() {
        ModuleMessage( eMsgCode.StageTitle, sectionData.chapterID.name, sectionData.sectionName );
    }

    /// <summary>
    /// Sets time scale 0.4 only for the player team in round 4; any other call leaves the time
    /// scale alone.
    /// </summary>
    public override void SlowMotion( Team team ) {
        if( roundNum == 4 && team == Team.Player ) {
			dataCenter.SetTimeScale( 0.4f );
		}
    }

    protected void OnDestroy() {
        base.OnDestroy();
    }
}
