/*
 * Holds one game message with a status, a message category, an error text and an opaque byte
 * payload, and converts it to and from the protobuf wire format. WriteTo and CalculateSize must
 * agree on which fields they emit, so both skip any field at its default value.
 * MergeFrom(CodedInputStream) is the inverse: it reads tags until the input ends and keeps
 * unrecognized fields so that WriteTo can emit them again. Equals, GetHashCode and the copy
 * constructor cover the same four fields plus those unknown fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GameProtobuf {

  /// <summary>
  /// 游戏核心消息
  /// </summary>
  public sealed class GameMsg : pb::IMessage<GameMsg>
  {
    /// <summary>
    /// Shared parser; each parse starts from a fresh empty GameMsg created by this factory.
    /// </summary>
    private static readonly pb::MessageParser<GameMsg> _parser = new pb::MessageParser<GameMsg>(() => new GameMsg());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GameMsg> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 9 picks this message from the message types of the generated reflection descriptor,
      // so it depends on their declaration order.
      get { return global::GameProtobuf.GameProtobufReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GameMsg() {
    }

    /// <summary>
    /// ByteString is immutable, so sharing other.data_ is enough; only the unknown-field set is
    /// cloned.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GameMsg(GameMsg other) : this() {
      status_ = other.status_;
      type_ = other.type_;
      err_ = other.err_;
      data_ = other.data_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GameMsg Clone() {
      return new GameMsg(this);
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 1;
    /// <summary>
    /// Success is the default; a message left at Success writes no bytes for this field.
    /// </summary>
    private global::GameProtobuf.GameStatus status_ = global::GameProtobuf.GameStatus.Success;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::GameProtobuf.GameStatus Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 2;
    private global::GameProtobuf.GameMsg.Types.GameType type_ = global::GameProtobuf.GameMsg.Types.GameType.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::GameProtobuf.GameMsg.Types.GameType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "err" field.</summary>
    public const int ErrFieldNumber = 3;
    private string err_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Err {
      get { return err_; }
      set {
        // Null is rejected, so Err is never null and Err.Length is safe to read elsewhere.
        err_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "data" field.</summary>
    public const int DataFieldNumber = 4;
    private pb::ByteString data_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pb::ByteString Data {
      get { return data_; }
      set {
        data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GameMsg);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GameMsg other) {
      // Null never equals a message, even an all-default one.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Status != other.Status) return false;
      if (Type != other.Type) return false;
      if (Err != other.Err) return false;
      if (Data != other.Data) return false;
      // Messages with equal known fields still differ if their preserved unknown fields differ.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Default-valued fields are left out of the hash, so a message built with explicit default
      // values hashes like a fresh one.
      if (Status != global::GameProtobuf.GameStatus.Success) hash ^= Status.GetHashCode();
      if (Type != global::GameProtobuf.GameMsg.Types.GameType.None) hash ^= Type.GetHashCode();
      if (Err.Length != 0) hash ^= Err.GetHashCode();
      if (Data.Length != 0) hash ^= Data.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Status != global::GameProtobuf.GameStatus.Success) {
        // Tag 8 is field 1 with varint wire type (1 << 3 | 0); likewise 16 is field 2, and 26 and
        // 34 are fields 3 and 4 with length-delimited type (3 << 3 | 2 = 26).
        output.WriteRawTag(8);
        output.WriteEnum((int) Status);
      }
      if (Type != global::GameProtobuf.GameMsg.Types.GameType.None) {
        output.WriteRawTag(16);
        output.WriteEnum((int) Type);
      }
      if (Err.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Err);
      }
      if (Data.Length != 0) {
        output.WriteRawTag(34);
        output.WriteBytes(Data);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after the known ones.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Status != global::GameProtobuf.GameStatus.Success) {
        // The 1 counts the single tag byte, which is enough because all field numbers are below
        // 16; a status with value 3 therefore costs 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (Type != global::GameProtobuf.GameMsg.Types.GameType.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (Err.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Err);
      }
      if (Data.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Data);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GameMsg other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging cannot reset a field back to its default.
      if (other.Status != global::GameProtobuf.GameStatus.Success) {
        Status = other.Status;
      }
      if (other.Type != global::GameProtobuf.GameMsg.Types.GameType.None) {
        Type = other.Type;
      }
      if (other.Err.Length != 0) {
        Err = other.Err;
      }
      if (other.Data.Length != 0) {
        Data = other.Data;
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a repeated tag overwrites
      // the earlier value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not handled below is stored and kept rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The enum value is cast without a range check, so numbers with no named member are
            // kept as they are.
            status_ = (global::GameProtobuf.GameStatus) input.ReadEnum();
            break;
          }
          case 16: {
            type_ = (global::GameProtobuf.GameMsg.Types.GameType) input.ReadEnum();
            break;
          }
          case 26: {
            // Strings and bytes go through the setters, whose null checks keep Err and Data
            // non-null.
            Err = input.ReadString();
            break;
          }
          case 34: {
            Data = input.ReadBytes();
            break;
          }
        }
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// 消息类型
      /// </summary>
      public enum GameType {
        [pbr::OriginalName("NONE")]
        None = 0,
        /// <summary>
        /// 玩家消息
        /// </summary>
        [pbr::OriginalName("PLAYER")]
        Player = 1,
        /// <summary>
        /// 世界消息
        /// </summary>
        [pbr::OriginalName("WORLD")]
        World = 2,
        /// <summary>
        /// 集合消息
        /// </summary>
        [pbr::OriginalName("COLLECTION")]
        Collection = 3,
        /// <summary>
        /// 包裹消息
        /// </summary>
        [pbr::OriginalName("PACKAGE")]
        Package = 4,
      }
    }

  }

}

#endregion Designer generated code
