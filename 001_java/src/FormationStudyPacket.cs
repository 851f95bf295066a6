/** 法陣鍛鍊 **/
internal class FormationStudyPacket : GamePacket
{
}
