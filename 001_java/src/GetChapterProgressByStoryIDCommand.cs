/*
 * Fetches chapter progress for one story: the story ID from iArgs[0] goes into the request. The
 * reply is passed on to the PacketResponseModule together with that request, so the receiver can
 * read which story was asked for.
 */
using System;

internal class GetChapterProgressByStoryIDCommand : LogicCommandBase
{
    public GetChapterProgressByStoryIDCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // storyID must arrive as a boxed int. A long or short in that slot fails the cast, and
            // the catch logs it.
            GetChapterProgressByStoryIDPacket lPacket = new GetChapterProgressByStoryIDPacket
            {
                storyID = (int)iArgs[0]
            };

            netManager.AddPacketHandler(PacketType.GetChapterProgressByStoryIDResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(lPacket);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
