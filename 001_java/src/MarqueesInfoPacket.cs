/*
 * Marquee messages, one string for each scrolling text.
 */
using TelnoRa.Framework;
using TelnoRa.Framework.Utility;

public class MarqueesInfoPacket : GamePacket
{
    public string[] texts;
}
