/*
 * Requests section progress for one chapter of one story and routes the reply, with the request
 * carrying both IDs, to the PacketResponseModule.
 */
using System;

internal class GetSectionProgressByChapterIDCommand : LogicCommandBase
{
    public GetSectionProgressByChapterIDCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // Two boxed ints are expected, story ID first and chapter ID second; for example, (3,
            // 12) asks for chapter 12 of story 3. Swapping them still casts fine but asks for a
            // different chapter.
            GetSectionProgressByChapterIDPacket lPacket = new GetSectionProgressByChapterIDPacket
            {
                storyID = (int)iArgs[0],
                chapterID = (int)iArgs[1]
            };

            netManager.AddPacketHandler(PacketType.GetSectionProgressByChapterIDResPacket, (iPacket) =>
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
