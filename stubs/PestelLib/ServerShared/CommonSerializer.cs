// Replacement of the maker's framework (PestelLib.ServerShared): the serializer of the protocol messages
// (protobuf-net), used on both sides of the client/server exchange.
using System.IO;
using ProtoBuf;

namespace PestelLib.ServerShared
{
    public static class CommonSerializer
    {
        public static byte[] Serialize<T>(T message)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, message);
                return stream.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }
    }
}
