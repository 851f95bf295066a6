using System;

/// <summary>
/// Makes the stage modules that are started from data rather than by a command: the replay of a
/// recorded FuYing or WuYing fight (FuYingService.ReplayGame, WuYingService.ReplayGame).
/// </summary>
public static class StageFactory
{
    /// <summary>
    /// Adds a ReplayStageModule for the two teams of iReplayPacket and the decoded messages; its
    /// Start plays them on the following frames, and iOnEnd runs when the replay is over.
    /// </summary>
    public static ReplayStageModule CreateReplayStageModule(FuYingReplayResPacket iReplayPacket, MessageForPresentation[] iMessages, Action iOnEnd)
    {
        ReplayStageModule stage = TeldatiaModuleManager.Instance.AddModule<ReplayStageModule>() as ReplayStageModule;
        stage.packet = iReplayPacket;
        stage.messages = iMessages;
        stage.onEnd = iOnEnd;
        return stage;
    }
}
