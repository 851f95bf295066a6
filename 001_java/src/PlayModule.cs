/// <summary>
/// Codes of the play (fight) modules' messages.
/// </summary>
public static class PlayModule
{
    /// <summary>
    /// Replies the stage modules read, under their eMsgCode numbers.
    /// </summary>
    public static class IO_MessageCore
    {
        /// <summary>The FuMo encounter reply, payload (FuMoEncounterResPacket) (FuMoResponseModule sends 106).</summary>
        public const int ENCOUNTER_FUMO_RESPONSE = (int)eMsgCode.FuMoEncounterFinish;
    }
}
