namespace Teldatia.ProjExpand.VirtualServer
{
    /// <summary>
    /// Error codes of the training trip reply (TrainingTripResPacket.error_code, an sbyte).
    /// </summary>
    public static class ErrCode
    {
        public const sbyte Ok = 0;
        public const sbyte NotOntimeYet = 1;
        public const sbyte ECOINNOTENOUGH = 2;
        public const sbyte OtherFatalException = 3;
    }
}
