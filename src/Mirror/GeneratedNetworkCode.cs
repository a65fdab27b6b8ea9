/*
 * Converts each network message type to and from bytes, one field after another in a fixed order,
 * and registers those converters at startup. Each message has a _Read…_Gen function and a matching
 * _Write…_Gen function. InitReadWriters stores them, along with the built-in primitive and Unity
 * type converters from NetworkWriterExtensions and NetworkReaderExtensions, in the per-type slots
 * Writer<T>.write and Reader<T>.read. No field names or tags are written, so a reader has to take
 * the same fields, in the same order and with the same widths, that its writer put down. Adding or
 * reordering a field on one side only shifts every later read out of place.
 */
namespace Mirror
{
    /// <summary>
    /// Holds no state of its own; the only state it touches is the Writer&lt;T&gt; and
    /// Reader&lt;T&gt; slots that InitReadWriters assigns.
    /// </summary>
    public static class GeneratedNetworkCode
    {
        // ReadyMessage
        public static ReadyMessage _ReadReadyMessage_Gen(NetworkReader reader)
        {
            // ReadyMessage has no fields, so this consumes nothing and leaves the reader at the
            // same position for whatever follows.
            return new ReadyMessage
            {
            };
        }

        /// <summary>
        /// Writes zero bytes, matching the reader above; if a field is ever added to ReadyMessage,
        /// both functions must gain it in the same position.
        /// </summary>
        public static void _WriteReadyMessage_Gen(NetworkWriter writer, ReadyMessage value)
        {
        }

        // NotReadyMessage
        public static NotReadyMessage _ReadNotReadyMessage_Gen(NetworkReader reader)
        {
            // NotReadyMessage is empty like ReadyMessage: nothing is read and the reader position
            // is unchanged.
            return new NotReadyMessage();
        }

        /// <summary>
        /// Writes nothing, mirroring _ReadNotReadyMessage_Gen.
        /// </summary>
        public static void _WriteNotReadyMessage_Gen(NetworkWriter writer, NotReadyMessage value)
        {
        }

        // AddPlayerMessage
        public static AddPlayerMessage _ReadAddPlayerMessage_Gen(NetworkReader reader)
        {
            // AddPlayerMessage carries no serialized fields, so the result is just a default
            // instance.
            return new AddPlayerMessage
            {
            };
        }

        /// <summary>
        /// Writes nothing, so the reader above has nothing to consume.
        /// </summary>
        public static void _WriteAddPlayerMessage_Gen(NetworkWriter writer, AddPlayerMessage value)
        {
        }

        // SceneMessage
        public static SceneMessage _ReadSceneMessage_Gen(NetworkReader reader)
        {
            // Reads the string, then one byte for the operation, then the bool, which is the same
            // order _WriteSceneMessage_Gen uses. Reading the bool before the operation byte would
            // misinterpret both.
            return new SceneMessage
            {
                sceneName = reader.ReadString(),
                sceneOperation = _ReadSceneOperation_Gen(reader),
                customHandling = reader.ReadBool()            
            };
        }

        // SceneOperation
        public static SceneOperation _ReadSceneOperation_Gen(NetworkReader reader)
        {
            // The operation travels as a single byte cast back to the enum. Only values 0 to 255
            // survive the round trip unchanged; for example, (SceneOperation)2 is sent as byte 2
            // and read back as (SceneOperation)2.
            return (SceneOperation)reader.ReadByte();
        }

        public static void _WriteSceneMessage_Gen(NetworkWriter writer, SceneMessage value)
        {
            // Field order here (name, operation, flag) defines the wire layout that
            // _ReadSceneMessage_Gen depends on.
            writer.WriteString(value.sceneName);
            // Delegates to the enum writer, so the operation takes exactly one byte, like the read
            // side.
            _WriteSceneOperation_Gen(writer, value.sceneOperation);
            // Written last because the reader takes customHandling after the operation byte.
            writer.WriteBool(value.customHandling);
        }

        public static void _WriteSceneOperation_Gen(NetworkWriter writer, SceneOperation value)
        {
            // Casts to byte, which keeps only the low eight bits of the enum value; this matches
            // the one-byte read in _ReadSceneOperation_Gen.
            writer.WriteByte((byte)value);
        }

        // CommandMessage
        public static CommandMessage _ReadCommandMessage_Gen(NetworkReader reader)
        {
            // Reads netId (uint), componentIndex (int), functionHash (int), then the size-prefixed
            // payload segment. The payload comes last, so its bytes end the message body.
            return new CommandMessage
            {
                netId = reader.ReadUInt(),
                componentIndex = reader.ReadInt(),
                functionHash = reader.ReadInt(),
                payload = reader.ReadBytesAndSizeSegment()
            };
        }

        public static void _WriteCommandMessage_Gen(NetworkWriter writer, CommandMessage value)
        {
            // The writer order is netId, componentIndex, functionHash, payload, which must stay
            // identical to _ReadCommandMessage_Gen.
            writer.WriteUInt(value.netId);
            writer.WriteInt(value.componentIndex);
            writer.WriteInt(value.functionHash);
            // The size-prefixed form lets the reader know how many payload bytes to take, even
            // when they are not the final bytes of a buffer.
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        // RpcMessage
        public static RpcMessage _ReadRpcMessage_Gen(NetworkReader reader)
        {
            // Same field types and order as CommandMessage, so the two messages have identical
            // byte layouts. Each type still has its own pair of functions, so changing one layout
            // does not change the other.
            return new RpcMessage
            {
                netId = reader.ReadUInt(),
                componentIndex = reader.ReadInt(),
                functionHash = reader.ReadInt(),
                payload = reader.ReadBytesAndSizeSegment()
            };
        }

        public static void _WriteRpcMessage_Gen(NetworkWriter writer, RpcMessage value)
        {
            // Must stay in step with _ReadRpcMessage_Gen field for field: uint, int, int, then the
            // payload segment.
            writer.WriteUInt(value.netId);
            writer.WriteInt(value.componentIndex);
            writer.WriteInt(value.functionHash);
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        // SpawnMessage
        public static SpawnMessage _ReadSpawnMessage_Gen(NetworkReader reader)
        {
            // Nine fields in fixed order: netId, isLocalPlayer, isOwner, sceneId, assetId,
            // position, rotation, scale, payload. The two bools sit next to each other, so
            // swapping them on only one side would not cause a read error but would silently
            // exchange their values.
            return new SpawnMessage
            {
                netId = reader.ReadUInt(),
                isLocalPlayer = reader.ReadBool(),
                isOwner = reader.ReadBool(),
                sceneId = reader.ReadULong(),
                assetId = reader.ReadGuid(),
                position = reader.ReadVector3(),
                rotation = reader.ReadQuaternion(),
                scale = reader.ReadVector3(),
                payload = reader.ReadBytesAndSizeSegment()
            };
        }

        public static void _WriteSpawnMessage_Gen(NetworkWriter writer, SpawnMessage value)
        {
            // Writes the nine fields in the same order that _ReadSpawnMessage_Gen reads them;
            // position and scale both use the Vector3 encoding, so their order is not checked by
            // type either.
            writer.WriteUInt(value.netId);
            writer.WriteBool(value.isLocalPlayer);
            writer.WriteBool(value.isOwner);
            writer.WriteULong(value.sceneId);
            writer.WriteGuid(value.assetId);
            writer.WriteVector3(value.position);
            writer.WriteQuaternion(value.rotation);
            writer.WriteVector3(value.scale);
            // The payload is last here too, matching the reader.
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        // ObjectSpawnStartedMessage
        public static ObjectSpawnStartedMessage _ReadObjectSpawnStartedMessage_Gen(NetworkReader reader)
        {
            // ObjectSpawnStartedMessage has no fields; nothing is read.
            return new ObjectSpawnStartedMessage();
        }

        /// <summary>
        /// Writes nothing, mirroring the reader.
        /// </summary>
        public static void _WriteObjectSpawnStartedMessage_Gen(NetworkWriter writer, ObjectSpawnStartedMessage value)
        {
        }

        // ObjectSpawnFinishedMessage
        public static ObjectSpawnFinishedMessage _ReadObjectSpawnFinishedMessage_Gen(NetworkReader reader)
        {
            // ObjectSpawnFinishedMessage is empty as well.
            return new ObjectSpawnFinishedMessage();
        }

        /// <summary>
        /// Writes nothing, mirroring _ReadObjectSpawnFinishedMessage_Gen.
        /// </summary>
        public static void _WriteObjectSpawnFinishedMessage_Gen(NetworkWriter writer, ObjectSpawnFinishedMessage value)
        {
        }

        // ObjectDestroyMessage
        public static ObjectDestroyMessage _ReadObjectDestroyMessage_Gen(NetworkReader reader)
        {
            // Only the uint netId is carried.
            return new ObjectDestroyMessage
            {
                netId = reader.ReadUInt()
            };
        }

        public static void _WriteObjectDestroyMessage_Gen(NetworkWriter writer, ObjectDestroyMessage value)
        {
            // A single uint, matching the reader.
            writer.WriteUInt(value.netId);
        }

        // ObjectHideMessage
        public static ObjectHideMessage _ReadObjectHideMessage_Gen(NetworkReader reader)
        {
            // Same one-uint layout as ObjectDestroyMessage; the two are distinguished only by
            // their separate registrations.
            return new ObjectHideMessage
            {
                netId = reader.ReadUInt()
            };
        }

        public static void _WriteObjectHideMessage_Gen(NetworkWriter writer, ObjectHideMessage value)
        {
            // Writes only netId, mirroring _ReadObjectHideMessage_Gen.
            writer.WriteUInt(value.netId);
        }

        // EntityStateMessage
        public static EntityStateMessage _ReadEntityStateMessage_Gen(NetworkReader reader)
        {
            // netId comes first, then the size-prefixed payload.
            return new EntityStateMessage
            {
                netId = reader.ReadUInt(),
                payload = reader.ReadBytesAndSizeSegment()
            };
        }

        public static void _WriteEntityStateMessage_Gen(NetworkWriter writer, EntityStateMessage value)
        {
            // netId is written before the payload so the reader can take the fixed-width id and
            // then the length-prefixed bytes.
            writer.WriteUInt(value.netId);
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        // NetworkPingMessage
        public static NetworkPingMessage _ReadNetworkPingMessage_Gen(NetworkReader reader)
        {
            // clientTime is a double, read with the same width the writer uses.
            return new NetworkPingMessage
            {
                clientTime = reader.ReadDouble()
            };
        }

        public static void _WriteNetworkPingMessage_Gen(NetworkWriter writer, NetworkPingMessage value)
        {
            // Writes the single double field.
            writer.WriteDouble(value.clientTime);
        }

        // NetworkPongMessage
        public static NetworkPongMessage _ReadNetworkPongMessage_Gen(NetworkReader reader)
        {
            // clientTime is read before serverTime. Both are doubles, so a mismatch in order would
            // swap the two times without raising any error.
            return new NetworkPongMessage
            {
                clientTime = reader.ReadDouble(),
                serverTime = reader.ReadDouble()
            };
        }

        public static void _WriteNetworkPongMessage_Gen(NetworkWriter writer, NetworkPongMessage value)
        {
            // The order clientTime then serverTime must match _ReadNetworkPongMessage_Gen exactly.
            writer.WriteDouble(value.clientTime);
            writer.WriteDouble(value.serverTime);
        }

        // LogonNetworkManager.CreatePlayerMessage
        public static LogonNetworkManager.CreatePlayerMessage _ReadLogonNetworkManagerCreatePlayerMessage_Gen(NetworkReader reader)
        {
            // Reads name first, then id, both as strings. Because the types are the same, an order
            // mismatch would go unnoticed: if the writer sends name "A" and id "B" and the reader
            // takes id first, the result has id "A" and name "B".
            return new LogonNetworkManager.CreatePlayerMessage
            {
                name = reader.ReadString(),
                id = reader.ReadString()
            };
        }

        public static void _WriteLogonNetworkManagerCreatePlayerMessage_Gen(NetworkWriter writer, LogonNetworkManager.CreatePlayerMessage value)
        {
            // name is written before id; keep this in step with the reader above.
            writer.WriteString(value.name);
            writer.WriteString(value.id);
        }

        // List<long>
        public static void _WriteListInt64_Gen(NetworkWriter writer, System.Collections.Generic.List<long> value)
        {
            // Encoding the list and its elements is left entirely to the generic WriteList.
            writer.WriteList(value);
        }

        // List<int>
        public static void _WriteListInt32_Gen(NetworkWriter writer, System.Collections.Generic.List<int> value)
        {
            // Same pattern as the List<long> writer, for int elements.
            writer.WriteList(value);
        }

        // List<long>
        public static System.Collections.Generic.List<long> _ReadListInt64_Gen(NetworkReader reader)
        {
            // The generic ReadList<long> must read back exactly what WriteList wrote for a
            // List<long>.
            return reader.ReadList<long>();
        }

        // List<int>
        public static System.Collections.Generic.List<int> _ReadListInt32_Gen(NetworkReader reader)
        {
            // Counterpart of _WriteListInt32_Gen.
            return reader.ReadList<int>();
        }

        // List<string>
        public static void _WriteListString_Gen(NetworkWriter writer, System.Collections.Generic.List<string> value)
        {
            // Strings go through the same generic list writer.
            writer.WriteList(value);
        }

        // List<string>
        public static System.Collections.Generic.List<string> _ReadListString_Gen(NetworkReader reader)
        {
            // Counterpart of _WriteListString_Gen.
            return reader.ReadList<string>();
        }

        /// <summary>
        /// The BeforeSceneLoad attribute makes Unity call this method automatically before the
        /// first scene loads, so the slots are filled before scene objects start running.
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void InitReadWriters()
        {
            // Each line only stores a method in the slot for one type and calls nothing, so the
            // order of these assignments has no effect. Assigning the same slot twice would keep
            // only the last delegate.
            Writer<byte>.write = NetworkWriterExtensions.WriteByte;
            Writer<sbyte>.write = NetworkWriterExtensions.WriteSByte;
            Writer<char>.write = NetworkWriterExtensions.WriteChar;
            Writer<bool>.write = NetworkWriterExtensions.WriteBool;
            Writer<ushort>.write = NetworkWriterExtensions.WriteUShort;
            Writer<short>.write = NetworkWriterExtensions.WriteShort;
            Writer<uint>.write = NetworkWriterExtensions.WriteUInt;
            Writer<int>.write = NetworkWriterExtensions.WriteInt;
            Writer<ulong>.write = NetworkWriterExtensions.WriteULong;
            Writer<long>.write = NetworkWriterExtensions.WriteLong;
            Writer<float>.write = NetworkWriterExtensions.WriteFloat;
            Writer<double>.write = NetworkWriterExtensions.WriteDouble;
            Writer<decimal>.write = NetworkWriterExtensions.WriteDecimal;
            Writer<string>.write = NetworkWriterExtensions.WriteString;
            // byte[] and ArraySegment<byte> get separate slots even though both are written with a
            // size prefix.
            Writer<byte[]>.write = NetworkWriterExtensions.WriteBytesAndSize;
            Writer<System.ArraySegment<byte>>.write = NetworkWriterExtensions.WriteBytesAndSizeSegment;
            Writer<UnityEngine.Vector2>.write = NetworkWriterExtensions.WriteVector2;
            Writer<UnityEngine.Vector3>.write = NetworkWriterExtensions.WriteVector3;
            // Nullable Vector3 and Quaternion have their own writers, separate from the
            // non-nullable ones on the neighbouring lines.
            Writer<UnityEngine.Vector3?>.write = NetworkWriterExtensions.WriteVector3Nullable;
            Writer<UnityEngine.Vector4>.write = NetworkWriterExtensions.WriteVector4;
            Writer<UnityEngine.Vector2Int>.write = NetworkWriterExtensions.WriteVector2Int;
            Writer<UnityEngine.Vector3Int>.write = NetworkWriterExtensions.WriteVector3Int;
            Writer<UnityEngine.Color>.write = NetworkWriterExtensions.WriteColor;
            Writer<UnityEngine.Color32>.write = NetworkWriterExtensions.WriteColor32;
            Writer<UnityEngine.Quaternion>.write = NetworkWriterExtensions.WriteQuaternion;
            Writer<UnityEngine.Quaternion?>.write = NetworkWriterExtensions.WriteQuaternionNullable;
            Writer<UnityEngine.Rect>.write = NetworkWriterExtensions.WriteRect;
            Writer<UnityEngine.Plane>.write = NetworkWriterExtensions.WritePlane;
            Writer<UnityEngine.Ray>.write = NetworkWriterExtensions.WriteRay;
            Writer<UnityEngine.Matrix4x4>.write = NetworkWriterExtensions.WriteMatrix4x4;
            Writer<System.Guid>.write = NetworkWriterExtensions.WriteGuid;
            // Object-reference types are written through their own extension writers instead of
            // being serialized field by field.
            Writer<NetworkIdentity>.write = NetworkWriterExtensions.WriteNetworkIdentity;
            Writer<NetworkBehaviour>.write = NetworkWriterExtensions.WriteNetworkBehaviour;
            Writer<UnityEngine.Transform>.write = NetworkWriterExtensions.WriteTransform;
            Writer<UnityEngine.GameObject>.write = NetworkWriterExtensions.WriteGameObject;
            Writer<System.Uri>.write = NetworkWriterExtensions.WriteUri;
            // From here on, the message slots point at the generated writers above. A message type
            // that is missing here has no writer delegate assigned by this method.
            Writer<ReadyMessage>.write = _WriteReadyMessage_Gen;
            Writer<NotReadyMessage>.write = _WriteNotReadyMessage_Gen;
            Writer<AddPlayerMessage>.write = _WriteAddPlayerMessage_Gen;
            Writer<SceneMessage>.write = _WriteSceneMessage_Gen;
            Writer<SceneOperation>.write = _WriteSceneOperation_Gen;
            Writer<CommandMessage>.write = _WriteCommandMessage_Gen;
            Writer<RpcMessage>.write = _WriteRpcMessage_Gen;
            Writer<SpawnMessage>.write = _WriteSpawnMessage_Gen;
            Writer<ObjectSpawnStartedMessage>.write = _WriteObjectSpawnStartedMessage_Gen;
            Writer<ObjectSpawnFinishedMessage>.write = _WriteObjectSpawnFinishedMessage_Gen;
            Writer<ObjectDestroyMessage>.write = _WriteObjectDestroyMessage_Gen;
            Writer<ObjectHideMessage>.write = _WriteObjectHideMessage_Gen;
            Writer<EntityStateMessage>.write = _WriteEntityStateMessage_Gen;
            Writer<NetworkPingMessage>.write = _WriteNetworkPingMessage_Gen;
            Writer<NetworkPongMessage>.write = _WriteNetworkPongMessage_Gen;
            Writer<LogonNetworkManager.CreatePlayerMessage>.write = _WriteLogonNetworkManagerCreatePlayerMessage_Gen;
            // List slots use the wrappers above, which forward to the generic WriteList.
            Writer<System.Collections.Generic.List<long>>.write = _WriteListInt64_Gen;
            Writer<System.Collections.Generic.List<int>>.write = _WriteListInt32_Gen;
            Writer<System.Collections.Generic.List<string>>.write = _WriteListString_Gen;

            // The reader registrations mirror the writers. Every type a writer is registered for
            // also needs a reader that takes the same bytes back.
            Reader<byte>.read = NetworkReaderExtensions.ReadByte;
            Reader<sbyte>.read = NetworkReaderExtensions.ReadSByte;
            Reader<char>.read = NetworkReaderExtensions.ReadChar;
            Reader<bool>.read = NetworkReaderExtensions.ReadBool;
            // short and ushort are listed in a different order than in the writer block; since
            // each line fills a separate slot, this has no effect.
            Reader<short>.read = NetworkReaderExtensions.ReadShort;
            Reader<ushort>.read = NetworkReaderExtensions.ReadUShort;
            Reader<int>.read = NetworkReaderExtensions.ReadInt;
            Reader<uint>.read = NetworkReaderExtensions.ReadUInt;
            Reader<long>.read = NetworkReaderExtensions.ReadLong;
            Reader<ulong>.read = NetworkReaderExtensions.ReadULong;
            Reader<float>.read = NetworkReaderExtensions.ReadFloat;
            Reader<double>.read = NetworkReaderExtensions.ReadDouble;
            Reader<decimal>.read = NetworkReaderExtensions.ReadDecimal;
            Reader<string>.read = NetworkReaderExtensions.ReadString;
            Reader<byte[]>.read = NetworkReaderExtensions.ReadBytesAndSize;
            Reader<System.ArraySegment<byte>>.read = NetworkReaderExtensions.ReadBytesAndSizeSegment;
            Reader<UnityEngine.Vector2>.read = NetworkReaderExtensions.ReadVector2;
            Reader<UnityEngine.Vector3>.read = NetworkReaderExtensions.ReadVector3;
            Reader<UnityEngine.Vector3?>.read = NetworkReaderExtensions.ReadVector3Nullable;
            Reader<UnityEngine.Vector4>.read = NetworkReaderExtensions.ReadVector4;
            Reader<UnityEngine.Vector2Int>.read = NetworkReaderExtensions.ReadVector2Int;
            Reader<UnityEngine.Vector3Int>.read = NetworkReaderExtensions.ReadVector3Int;
            Reader<UnityEngine.Color>.read = NetworkReaderExtensions.ReadColor;
            Reader<UnityEngine.Color32>.read = NetworkReaderExtensions.ReadColor32;
            Reader<UnityEngine.Quaternion>.read = NetworkReaderExtensions.ReadQuaternion;
            Reader<UnityEngine.Quaternion?>.read = NetworkReaderExtensions.ReadQuaternionNullable;
            Reader<UnityEngine.Rect>.read = NetworkReaderExtensions.ReadRect;
            Reader<UnityEngine.Plane>.read = NetworkReaderExtensions.ReadPlane;
            Reader<UnityEngine.Ray>.read = NetworkReaderExtensions.ReadRay;
            Reader<UnityEngine.Matrix4x4>.read = NetworkReaderExtensions.ReadMatrix4x4;
            Reader<System.Guid>.read = NetworkReaderExtensions.ReadGuid;
            Reader<UnityEngine.Transform>.read = NetworkReaderExtensions.ReadTransform;
            Reader<UnityEngine.GameObject>.read = NetworkReaderExtensions.ReadGameObject;
            Reader<NetworkIdentity>.read = NetworkReaderExtensions.ReadNetworkIdentity;
            Reader<NetworkBehaviour>.read = NetworkReaderExtensions.ReadNetworkBehaviour;
            // NetworkBehaviourSyncVar has a read slot here, and this method assigns no matching
            // write slot for it.
            Reader<NetworkBehaviour.NetworkBehaviourSyncVar>.read = NetworkReaderExtensions.ReadNetworkBehaviourSyncVar;
            Reader<System.Uri>.read = NetworkReaderExtensions.ReadUri;
            // Message readers are matched to the generated _Read…_Gen functions, each the mirror
            // of the writer registered above for the same type.
            Reader<ReadyMessage>.read = _ReadReadyMessage_Gen;
            Reader<NotReadyMessage>.read = _ReadNotReadyMessage_Gen;
            Reader<AddPlayerMessage>.read = _ReadAddPlayerMessage_Gen;
            Reader<SceneMessage>.read = _ReadSceneMessage_Gen;
            Reader<SceneOperation>.read = _ReadSceneOperation_Gen;
            Reader<CommandMessage>.read = _ReadCommandMessage_Gen;
            Reader<RpcMessage>.read = _ReadRpcMessage_Gen;
            Reader<SpawnMessage>.read = _ReadSpawnMessage_Gen;
            Reader<ObjectSpawnStartedMessage>.read = _ReadObjectSpawnStartedMessage_Gen;
            Reader<ObjectSpawnFinishedMessage>.read = _ReadObjectSpawnFinishedMessage_Gen;
            Reader<ObjectDestroyMessage>.read = _ReadObjectDestroyMessage_Gen;
            Reader<ObjectHideMessage>.read = _ReadObjectHideMessage_Gen;
            Reader<EntityStateMessage>.read = _ReadEntityStateMessage_Gen;
            Reader<NetworkPingMessage>.read = _ReadNetworkPingMessage_Gen;
            Reader<NetworkPongMessage>.read = _ReadNetworkPongMessage_Gen;
            Reader<LogonNetworkManager.CreatePlayerMessage>.read = _ReadLogonNetworkManagerCreatePlayerMessage_Gen;
            // List readers forward to the generic ReadList, matching the list writers registered
            // above.
            Reader<System.Collections.Generic.List<long>>.read = _ReadListInt64_Gen;
            Reader<System.Collections.Generic.List<int>>.read = _ReadListInt32_Gen;
            Reader<System.Collections.Generic.List<string>>.read = _ReadListString_Gen;
        }
    }
}
