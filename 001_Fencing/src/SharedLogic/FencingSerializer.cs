using System.IO;
using ProtoBuf;

namespace PestelLib.FencingSerialization
{
    /// <summary>The game's protobuf-net (de)serialization of profiles and protocol messages.</summary>
    public static class FencingSerializer
    {
        public static byte[] Serialize<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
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

        /// <summary>A deep copy made by a serialization round trip.</summary>
        public static T Clone<T>(T value)
        {
            return Deserialize<T>(Serialize(value));
        }
    }
}
