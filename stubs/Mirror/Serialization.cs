// Stand-in for Mirror (networking library): the message serializers. Binary, little-endian; strings are
// UTF-8 with a length, byte arrays and strings keep null apart from empty, nullables carry a has-value flag,
// network objects travel as their netId.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Mirror
{
    public static class Writer<T> { public static Action<NetworkWriter, T> write; }

    public static class Reader<T> { public static Func<NetworkReader, T> read; }

    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        internal readonly BinaryWriter writer;

        public NetworkWriter() { writer = new BinaryWriter(stream); }

        public ArraySegment<byte> ToArraySegment() => new ArraySegment<byte>(stream.GetBuffer(), 0, (int)stream.Length);
    }

    public class NetworkReader
    {
        internal readonly BinaryReader reader;

        public NetworkReader(ArraySegment<byte> segment)
        {
            reader = new BinaryReader(new MemoryStream(segment.Array ?? Array.Empty<byte>(), segment.Offset, segment.Count, false));
        }
    }

    public static class NetworkWriterExtensions
    {
        public static void WriteByte(this NetworkWriter w, byte value) => w.writer.Write(value);
        public static void WriteSByte(this NetworkWriter w, sbyte value) => w.writer.Write(value);
        public static void WriteChar(this NetworkWriter w, char value) => w.writer.Write((ushort)value);
        public static void WriteBool(this NetworkWriter w, bool value) => w.writer.Write(value);
        public static void WriteUShort(this NetworkWriter w, ushort value) => w.writer.Write(value);
        public static void WriteShort(this NetworkWriter w, short value) => w.writer.Write(value);
        public static void WriteUInt(this NetworkWriter w, uint value) => w.writer.Write(value);
        public static void WriteInt(this NetworkWriter w, int value) => w.writer.Write(value);
        public static void WriteULong(this NetworkWriter w, ulong value) => w.writer.Write(value);
        public static void WriteLong(this NetworkWriter w, long value) => w.writer.Write(value);
        public static void WriteFloat(this NetworkWriter w, float value) => w.writer.Write(value);
        public static void WriteDouble(this NetworkWriter w, double value) => w.writer.Write(value);
        public static void WriteDecimal(this NetworkWriter w, decimal value) => w.writer.Write(value);

        // Length + 1 first, 0 for null.
        public static void WriteBytesAndSize(this NetworkWriter w, byte[] value)
        {
            if (value == null) { w.WriteUInt(0); return; }
            w.WriteBytesAndSizeSegment(new ArraySegment<byte>(value));
        }

        public static void WriteBytesAndSizeSegment(this NetworkWriter w, ArraySegment<byte> value)
        {
            if (value.Array == null) { w.WriteUInt(0); return; }
            w.WriteUInt((uint)value.Count + 1);
            w.writer.Write(value.Array, value.Offset, value.Count);
        }

        public static void WriteString(this NetworkWriter w, string value) =>
            w.WriteBytesAndSize(value == null ? null : Encoding.UTF8.GetBytes(value));

        public static void WriteUri(this NetworkWriter w, Uri value) => w.WriteString(value?.ToString());

        public static void WriteGuid(this NetworkWriter w, Guid value) => w.writer.Write(value.ToByteArray());

        public static void WriteVector2(this NetworkWriter w, Vector2 v) { w.WriteFloat(v.x); w.WriteFloat(v.y); }
        public static void WriteVector3(this NetworkWriter w, Vector3 v) { w.WriteFloat(v.x); w.WriteFloat(v.y); w.WriteFloat(v.z); }
        public static void WriteVector4(this NetworkWriter w, Vector4 v) { w.WriteFloat(v.x); w.WriteFloat(v.y); w.WriteFloat(v.z); w.WriteFloat(v.w); }
        public static void WriteVector2Int(this NetworkWriter w, Vector2Int v) { w.WriteInt(v.x); w.WriteInt(v.y); }
        public static void WriteVector3Int(this NetworkWriter w, Vector3Int v) { w.WriteInt(v.x); w.WriteInt(v.y); w.WriteInt(v.z); }
        public static void WriteColor(this NetworkWriter w, Color c) { w.WriteFloat(c.r); w.WriteFloat(c.g); w.WriteFloat(c.b); w.WriteFloat(c.a); }
        public static void WriteColor32(this NetworkWriter w, Color32 c) { w.WriteByte(c.r); w.WriteByte(c.g); w.WriteByte(c.b); w.WriteByte(c.a); }
        public static void WriteQuaternion(this NetworkWriter w, Quaternion q) { w.WriteFloat(q.x); w.WriteFloat(q.y); w.WriteFloat(q.z); w.WriteFloat(q.w); }
        public static void WriteRect(this NetworkWriter w, Rect r) { w.WriteFloat(r.x); w.WriteFloat(r.y); w.WriteFloat(r.width); w.WriteFloat(r.height); }
        public static void WritePlane(this NetworkWriter w, Plane p) { w.WriteVector3(p.normal); w.WriteFloat(p.distance); }
        public static void WriteRay(this NetworkWriter w, Ray r) { w.WriteVector3(r.origin); w.WriteVector3(r.direction); }

        public static void WriteMatrix4x4(this NetworkWriter w, Matrix4x4 m)
        {
            foreach (float f in new[] { m.m00, m.m01, m.m02, m.m03, m.m10, m.m11, m.m12, m.m13,
                                        m.m20, m.m21, m.m22, m.m23, m.m30, m.m31, m.m32, m.m33 })
                w.WriteFloat(f);
        }

        public static void WriteVector3Nullable(this NetworkWriter w, Vector3? v)
        {
            w.WriteBool(v.HasValue);
            if (v.HasValue) w.WriteVector3(v.Value);
        }

        public static void WriteQuaternionNullable(this NetworkWriter w, Quaternion? q)
        {
            w.WriteBool(q.HasValue);
            if (q.HasValue) w.WriteQuaternion(q.Value);
        }

        // Network objects: their identity's netId, 0 for none.
        public static void WriteNetworkIdentity(this NetworkWriter w, NetworkIdentity value) => w.WriteUInt(value == null ? 0 : value.netId);
        public static void WriteGameObject(this NetworkWriter w, GameObject value) =>
            w.WriteNetworkIdentity(value == null ? null : value.GetComponent<NetworkIdentity>());
        public static void WriteTransform(this NetworkWriter w, Transform value) =>
            w.WriteNetworkIdentity(value == null ? null : value.GetComponent<NetworkIdentity>());

        // netId, then the component's index among its identity's NetworkBehaviours.
        public static void WriteNetworkBehaviour(this NetworkWriter w, NetworkBehaviour value)
        {
            if (value == null || value.netIdentity == null) { w.WriteUInt(0); return; }
            w.WriteUInt(value.netId);
            w.WriteByte((byte)Array.IndexOf(value.netIdentity.NetworkBehaviours, value));
        }

        // Count first, -1 for null.
        public static void WriteList<T>(this NetworkWriter w, List<T> list)
        {
            w.WriteInt(list == null ? -1 : list.Count);
            if (list != null) foreach (T item in list) Writer<T>.write(w, item);
        }
    }

    public static class NetworkReaderExtensions
    {
        public static byte ReadByte(this NetworkReader r) => r.reader.ReadByte();
        public static sbyte ReadSByte(this NetworkReader r) => r.reader.ReadSByte();
        public static char ReadChar(this NetworkReader r) => (char)r.reader.ReadUInt16();
        public static bool ReadBool(this NetworkReader r) => r.reader.ReadBoolean();
        public static ushort ReadUShort(this NetworkReader r) => r.reader.ReadUInt16();
        public static short ReadShort(this NetworkReader r) => r.reader.ReadInt16();
        public static uint ReadUInt(this NetworkReader r) => r.reader.ReadUInt32();
        public static int ReadInt(this NetworkReader r) => r.reader.ReadInt32();
        public static ulong ReadULong(this NetworkReader r) => r.reader.ReadUInt64();
        public static long ReadLong(this NetworkReader r) => r.reader.ReadInt64();
        public static float ReadFloat(this NetworkReader r) => r.reader.ReadSingle();
        public static double ReadDouble(this NetworkReader r) => r.reader.ReadDouble();
        public static decimal ReadDecimal(this NetworkReader r) => r.reader.ReadDecimal();

        /// <summary>
        /// The bytes are copied into a new array of exactly count bytes, so the segment stays valid
        /// after the reader is gone; Mirror returns a segment of the reader's own buffer instead.
        /// </summary>
        public static ArraySegment<byte> ReadBytesAndSizeSegment(this NetworkReader r)
        {
            uint size = r.ReadUInt();
            if (size == 0) return default;
            int count = (int)size - 1;
            byte[] bytes = r.reader.ReadBytes(count);
            if (bytes.Length != count) throw new EndOfStreamException();
            return new ArraySegment<byte>(bytes);
        }

        public static byte[] ReadBytesAndSize(this NetworkReader r) => r.ReadBytesAndSizeSegment().Array;

        public static string ReadString(this NetworkReader r)
        {
            byte[] bytes = r.ReadBytesAndSize();
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public static Uri ReadUri(this NetworkReader r)
        {
            string s = r.ReadString();
            return s == null ? null : new Uri(s, UriKind.RelativeOrAbsolute);
        }

        public static Guid ReadGuid(this NetworkReader r) => new Guid(r.reader.ReadBytes(16));

        public static Vector2 ReadVector2(this NetworkReader r) => new Vector2(r.ReadFloat(), r.ReadFloat());
        public static Vector3 ReadVector3(this NetworkReader r) => new Vector3(r.ReadFloat(), r.ReadFloat(), r.ReadFloat());
        public static Vector4 ReadVector4(this NetworkReader r) => new Vector4(r.ReadFloat(), r.ReadFloat(), r.ReadFloat(), r.ReadFloat());
        public static Vector2Int ReadVector2Int(this NetworkReader r) => new Vector2Int(r.ReadInt(), r.ReadInt());
        public static Vector3Int ReadVector3Int(this NetworkReader r) => new Vector3Int(r.ReadInt(), r.ReadInt(), r.ReadInt());
        public static Color ReadColor(this NetworkReader r) => new Color(r.ReadFloat(), r.ReadFloat(), r.ReadFloat(), r.ReadFloat());
        public static Color32 ReadColor32(this NetworkReader r) => new Color32(r.ReadByte(), r.ReadByte(), r.ReadByte(), r.ReadByte());
        public static Quaternion ReadQuaternion(this NetworkReader r) => new Quaternion(r.ReadFloat(), r.ReadFloat(), r.ReadFloat(), r.ReadFloat());
        public static Rect ReadRect(this NetworkReader r) => new Rect(r.ReadFloat(), r.ReadFloat(), r.ReadFloat(), r.ReadFloat());
        public static Plane ReadPlane(this NetworkReader r) => new Plane(r.ReadVector3(), r.ReadFloat());
        public static Ray ReadRay(this NetworkReader r) => new Ray(r.ReadVector3(), r.ReadVector3());

        public static Matrix4x4 ReadMatrix4x4(this NetworkReader r) => new Matrix4x4
        {
            m00 = r.ReadFloat(), m01 = r.ReadFloat(), m02 = r.ReadFloat(), m03 = r.ReadFloat(),
            m10 = r.ReadFloat(), m11 = r.ReadFloat(), m12 = r.ReadFloat(), m13 = r.ReadFloat(),
            m20 = r.ReadFloat(), m21 = r.ReadFloat(), m22 = r.ReadFloat(), m23 = r.ReadFloat(),
            m30 = r.ReadFloat(), m31 = r.ReadFloat(), m32 = r.ReadFloat(), m33 = r.ReadFloat()
        };

        public static Vector3? ReadVector3Nullable(this NetworkReader r) => r.ReadBool() ? r.ReadVector3() : null;
        public static Quaternion? ReadQuaternionNullable(this NetworkReader r) => r.ReadBool() ? r.ReadQuaternion() : null;

        // Network objects: looked up among the spawned identities by netId.
        public static NetworkIdentity ReadNetworkIdentity(this NetworkReader r) =>
            NetworkServer.spawned.TryGetValue(r.ReadUInt(), out NetworkIdentity identity) ? identity : null;

        public static GameObject ReadGameObject(this NetworkReader r)
        {
            NetworkIdentity identity = r.ReadNetworkIdentity();
            return identity == null ? null : identity.gameObject;
        }

        public static Transform ReadTransform(this NetworkReader r)
        {
            NetworkIdentity identity = r.ReadNetworkIdentity();
            return identity == null ? null : identity.transform;
        }

        public static NetworkBehaviour ReadNetworkBehaviour(this NetworkReader r)
        {
            NetworkBehaviour.NetworkBehaviourSyncVar v = r.ReadNetworkBehaviourSyncVar();
            // Only NetworkServer.spawned is searched here, as in ReadNetworkIdentity; Mirror
            // searches the server's spawned objects while the server is active and otherwise
            // NetworkClient.spawned.
            if (!NetworkServer.spawned.TryGetValue(v.netId, out NetworkIdentity identity)) return null;
            NetworkBehaviour[] behaviours = identity.NetworkBehaviours;
            return v.componentIndex < behaviours.Length ? behaviours[v.componentIndex] : null;
        }

        // netId, then the component index (nothing more for netId 0)
        public static NetworkBehaviour.NetworkBehaviourSyncVar ReadNetworkBehaviourSyncVar(this NetworkReader r)
        {
            uint netId = r.ReadUInt();
            return netId == 0 ? default : new NetworkBehaviour.NetworkBehaviourSyncVar(netId, r.ReadByte());
        }

        public static List<T> ReadList<T>(this NetworkReader r)
        {
            int count = r.ReadInt();
            if (count < 0) return null;
            List<T> list = new List<T>(count);
            for (int i = 0; i < count; i++) list.Add(Reader<T>.read(r));
            return list;
        }
    }
}
