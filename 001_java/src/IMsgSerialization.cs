/*
 * Serializes one Message into a stream, and deserializes a stream into a Message array.
 */
using System.IO;

public interface IMsgSerialization
{
    void Serialize(Message msg, Stream stream);

    Message[] Deserialize(Stream io);
}
