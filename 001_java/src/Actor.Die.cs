using UnityEngine;
using System.Collections;

/// <summary>
/// The actor's death sequence, started by Die. It marks the actor dead (Director.isContinue and
/// the camera count only living actors), plays the die clip and sound, drops the chests the stage
/// gave this enemy, and at the end moves the body onto the "Die" layer, which Camera3DScript hides;
/// Alive puts it back on Default.
/// </summary>
public partial class Actor
{
    IEnumerator DieCoroutine(Actor killer)
    {
        IsDie = true;
        targetActor = null;
        animation.Stop(data.animGiddy);
        if (lifeBar != null) {
            lifeBar.gameObject.SetActive(false);
        }
        PlayAnimation(data.animDie);
        PlaySE(data.sndDie);

        if (director.stageModule.fightingType == FightingType.FUMO && team_id == 1) {
            director.stageModule.PlayCameraDieAnimation();
        }

        // Loot the stage put on this enemy (see PVEStageModule.DistributeChest) falls where it died;
        // LeaveChest sends the chests out after the round.
        AssetWork assetWork = director.stageModule.assetWork;
        foreach (ItemStruct item in itemStructs) {
            GameObject chest = assetWork.Instantiate(ConstantPool.Chest, director.stageModule.stageRoot, false);
            if (chest == null) {
                continue;
            }
            chest.transform.position = transform.position;
            ChestScript chestScript = chest.GetComponent<ChestScript>();
            chestScript.itemStruct = item;
            chestScript.In();
        }
        itemStructs.Clear();

        // In stages that reward soul stones, a fallen enemy leaves a stone that the killer absorbs.
        if (team_id == 1 && director.stageModule.isAbsorbSoulStone && killer != null) {
            GameObject stone = assetWork.Instantiate(ConstantPool.Stone, director.stageModule.stageRoot, false);
            if (stone != null) {
                stone.transform.position = transform.position;
                stone.AddComponent<AutoDestroy>().time = 1f;
            }
            StartCoroutine(PlaySoulSoundRoutine(0.5f));
        }

        var dieState = animation[data.animDie];
        yield return new WaitForSeconds(dieState == null ? 0f : dieState.length);

        // Revived meanwhile (PVEStageModule.Revive): stay visible.
        if (IsDie) {
            gameObject.SetLayerRecursively(LayerMask.NameToLayer("Die"));
        }
    }
}
