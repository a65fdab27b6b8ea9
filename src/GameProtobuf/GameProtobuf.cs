/*
 * Defines two protobuf message classes, WorldItem and Transform, that hold game-world object state
 * and convert it to and from the protobuf binary wire format. WorldItem carries scalar fields, an
 * optional nested Transform, a repeated list of DialogMap messages and an optional nested
 * Question. Transform carries a repeated list of doubles and two scene strings. In each class,
 * CalculateSize predicts the exact byte count that WriteTo emits, and MergeFrom(CodedInputStream)
 * reads tags until the stream ends, keeping unrecognized tags in an UnknownFieldSet so they are
 * written back out. Fields at their default value (zero, false, empty string, null message, empty
 * list) are not written, so on the wire they look the same as unset fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GameProtobuf {

#region Messages
/// <summary>
/// Message for one world object; its nested Transform and Question are held by reference and are
/// absent when null, while Dialog is a list that always exists and may be empty.
/// </summary>
public sealed class WorldItem : pb::IMessage<WorldItem> {
  /// <summary>
  /// Shared parser whose factory makes an empty WorldItem; parsing then fills it through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<WorldItem> _parser = new pb::MessageParser<WorldItem>(() => new WorldItem());
  /// <summary>
  /// Stays null until a tag with no matching case is read; Equals, GetHashCode, WriteTo and
  /// CalculateSize all allow for the null case.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<WorldItem> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 3 selects this message from the file descriptor's message list, so it must agree with
    // the order in which the reflection descriptor declares its messages.
    get { return global::GameProtobuf.GameProtobufReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WorldItem() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WorldItem(WorldItem other) : this() {
    // Value fields and strings are assigned directly because strings are immutable; nested
    // messages and the dialog list are cloned so the copy doesn't share mutable state with other.
    type_ = other.type_;
    enabled_ = other.enabled_;
    name_ = other.name_;
    isCollection_ = other.isCollection_;
    flag_ = other.flag_;
    transform_ = other.transform_ != null ? other.transform_.Clone() : null;
    targetName_ = other.targetName_;
    hasCoords_ = other.hasCoords_;
    dialog_ = other.dialog_.Clone();
    isMalicious_ = other.isMalicious_;
    question_ = other.question_ != null ? other.question_.Clone() : null;
    // Unknown fields are copied too, so a clone re-serializes the same unrecognized data as the
    // source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WorldItem Clone() {
    return new WorldItem(this);
  }

  /// <summary>Field number for the "type" field.</summary>
  public const int TypeFieldNumber = 1;
  private ulong type_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  /// <summary>Field number for the "enabled" field.</summary>
  public const int EnabledFieldNumber = 2;
  private bool enabled_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Enabled {
    get { return enabled_; }
    set {
      enabled_ = value;
    }
  }

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 3;
  private string name_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Name {
    get { return name_; }
    set {
      // CheckNotNull throws on null, keeping the invariant that every string field is non-null;
      // GetHashCode, WriteTo and CalculateSize read Name.Length without a null check.
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "is_collection" field.</summary>
  public const int IsCollectionFieldNumber = 4;
  private bool isCollection_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsCollection {
    get { return isCollection_; }
    set {
      isCollection_ = value;
    }
  }

  /// <summary>Field number for the "flag" field.</summary>
  public const int FlagFieldNumber = 5;
  private string flag_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Flag {
    get { return flag_; }
    set {
      flag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "transform" field.</summary>
  public const int TransformFieldNumber = 6;
  private global::GameProtobuf.Transform transform_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::GameProtobuf.Transform Transform {
    get { return transform_; }
    set {
      // Accepts null, which clears the field; WriteTo and CalculateSize then skip tag 50 entirely.
      transform_ = value;
    }
  }

  /// <summary>Field number for the "target_name" field.</summary>
  public const int TargetNameFieldNumber = 7;
  private string targetName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string TargetName {
    get { return targetName_; }
    set {
      targetName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "has_coords" field.</summary>
  public const int HasCoordsFieldNumber = 8;
  private bool hasCoords_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasCoords {
    get { return hasCoords_; }
    set {
      hasCoords_ = value;
    }
  }

  /// <summary>Field number for the "dialog" field.</summary>
  public const int DialogFieldNumber = 9;
  /// <summary>
  /// Tag 74 is field 9 shifted left three bits with wire type 2 (length-delimited), so each
  /// DialogMap is written as its own tagged, length-prefixed record.
  /// </summary>
  private static readonly pb::FieldCodec<global::GameProtobuf.DialogMap> _repeated_dialog_codec
      = pb::FieldCodec.ForMessage(74, global::GameProtobuf.DialogMap.Parser);
  /// <summary>
  /// Read-only with no setter; callers change dialogs by editing this list, never by replacing it.
  /// </summary>
  private readonly pbc::RepeatedField<global::GameProtobuf.DialogMap> dialog_ = new pbc::RepeatedField<global::GameProtobuf.DialogMap>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::GameProtobuf.DialogMap> Dialog {
    get { return dialog_; }
  }

  /// <summary>Field number for the "is_malicious" field.</summary>
  public const int IsMaliciousFieldNumber = 10;
  private bool isMalicious_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsMalicious {
    get { return isMalicious_; }
    set {
      isMalicious_ = value;
    }
  }

  /// <summary>Field number for the "question" field.</summary>
  public const int QuestionFieldNumber = 11;
  private global::GameProtobuf.Question question_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::GameProtobuf.Question Question {
    get { return question_; }
    set {
      question_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as WorldItem);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(WorldItem other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares every field in declaration order and stops at the first difference; object.Equals
    // on the nested messages treats two nulls as equal and null versus non-null as unequal.
    if (Type != other.Type) return false;
    if (Enabled != other.Enabled) return false;
    if (Name != other.Name) return false;
    if (IsCollection != other.IsCollection) return false;
    if (Flag != other.Flag) return false;
    if (!object.Equals(Transform, other.Transform)) return false;
    if (TargetName != other.TargetName) return false;
    if (HasCoords != other.HasCoords) return false;
    if(!dialog_.Equals(other.dialog_)) return false;
    if (IsMalicious != other.IsMalicious) return false;
    if (!object.Equals(Question, other.Question)) return false;
    // Unknown fields count toward equality, so two items that differ only in unrecognized data are
    // unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, which keeps it consistent with Equals
    // because default fields compare equal anyway. Example: Enabled and IsCollection both true
    // each contribute true.GetHashCode(), which is 1, and the two XORs cancel, leaving the same
    // hash as when both are false.
    int hash = 1;
    if (Type != 0UL) hash ^= Type.GetHashCode();
    if (Enabled != false) hash ^= Enabled.GetHashCode();
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (IsCollection != false) hash ^= IsCollection.GetHashCode();
    if (Flag.Length != 0) hash ^= Flag.GetHashCode();
    if (transform_ != null) hash ^= Transform.GetHashCode();
    if (TargetName.Length != 0) hash ^= TargetName.GetHashCode();
    if (HasCoords != false) hash ^= HasCoords.GetHashCode();
    // The list's hash is always mixed in, even when the list is empty.
    hash ^= dialog_.GetHashCode();
    if (IsMalicious != false) hash ^= IsMalicious.GetHashCode();
    if (question_ != null) hash ^= Question.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in field-number order with one-byte tags built as field number times 8
    // plus wire type: 8 is field 1 as a varint, 16 is field 2, 26 is field 3 length-delimited, and
    // so on up to 90 for field 11.
    if (Type != 0UL) {
      output.WriteRawTag(8);
      output.WriteUInt64(Type);
    }
    if (Enabled != false) {
      output.WriteRawTag(16);
      output.WriteBool(Enabled);
    }
    if (Name.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(Name);
    }
    if (IsCollection != false) {
      output.WriteRawTag(32);
      output.WriteBool(IsCollection);
    }
    if (Flag.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(Flag);
    }
    if (transform_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Transform);
    }
    if (TargetName.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(TargetName);
    }
    if (HasCoords != false) {
      output.WriteRawTag(64);
      output.WriteBool(HasCoords);
    }
    // Writes one tag-74 record per DialogMap in list order and nothing when the list is empty,
    // sitting between fields 8 and 10 to keep field order.
    dialog_.WriteTo(output, _repeated_dialog_codec);
    if (IsMalicious != false) {
      output.WriteRawTag(80);
      output.WriteBool(IsMalicious);
    }
    if (question_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(Question);
    }
    // Unrecognized fields kept from parsing are appended after all known fields.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must apply the same skip conditions as WriteTo field by field, because a parent message uses
    // this value as the length prefix of this one; any mismatch corrupts that prefix.
    int size = 0;
    if (Type != 0UL) {
      // Every field number here is at most 15, so each tag costs exactly one byte. Example: Type =
      // 300 encodes as a two-byte varint, adding 1 + 2 = 3.
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Type);
    }
    if (Enabled != false) {
      // A bool is a one-byte varint, so a true value costs the tag byte plus one.
      size += 1 + 1;
    }
    if (Name.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (IsCollection != false) {
      size += 1 + 1;
    }
    if (Flag.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Flag);
    }
    if (transform_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Transform);
    }
    if (TargetName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetName);
    }
    if (HasCoords != false) {
      size += 1 + 1;
    }
    // Adds the tag, length prefix and body size for every DialogMap element.
    size += dialog_.CalculateSize(_repeated_dialog_codec);
    if (IsMalicious != false) {
      size += 1 + 1;
    }
    if (question_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Question);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(WorldItem other) {
    // A null source is ignored rather than treated as an error.
    if (other == null) {
      return;
    }
    // Scalars and strings overwrite only when the source value is non-default, so merging can
    // never reset a field to zero, false or empty.
    if (other.Type != 0UL) {
      Type = other.Type;
    }
    if (other.Enabled != false) {
      Enabled = other.Enabled;
    }
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.IsCollection != false) {
      IsCollection = other.IsCollection;
    }
    if (other.Flag.Length != 0) {
      Flag = other.Flag;
    }
    // A nested message is merged recursively rather than replaced, creating an empty target first
    // so fields already set here survive unless the source overrides them.
    if (other.transform_ != null) {
      if (transform_ == null) {
        Transform = new global::GameProtobuf.Transform();
      }
      Transform.MergeFrom(other.Transform);
    }
    if (other.TargetName.Length != 0) {
      TargetName = other.TargetName;
    }
    if (other.HasCoords != false) {
      HasCoords = other.HasCoords;
    }
    // Dialogs are appended, not replaced. Example: merging a source with 2 dialogs into an item
    // with 3 leaves 5.
    dialog_.Add(other.dialog_);
    if (other.IsMalicious != false) {
      IsMalicious = other.IsMalicious;
    }
    if (other.question_ != null) {
      if (question_ == null) {
        Question = new global::GameProtobuf.Question();
      }
      Question.MergeFrom(other.Question);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or at the end of a nested message's length limit,
    // which ends the loop. If a scalar tag appears more than once, the last value wins.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag without a case, including a known field number sent with an unexpected wire
          // type, is stored as unknown rather than rejected.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Type = input.ReadUInt64();
          break;
        }
        case 16: {
          Enabled = input.ReadBool();
          break;
        }
        case 26: {
          Name = input.ReadString();
          break;
        }
        case 32: {
          IsCollection = input.ReadBool();
          break;
        }
        case 42: {
          Flag = input.ReadString();
          break;
        }
        case 50: {
          // The Transform is created only when missing, so a repeated tag 50 merges into the
          // existing message instead of discarding it.
          if (transform_ == null) {
            Transform = new global::GameProtobuf.Transform();
          }
          input.ReadMessage(Transform);
          break;
        }
        case 58: {
          TargetName = input.ReadString();
          break;
        }
        case 64: {
          HasCoords = input.ReadBool();
          break;
        }
        case 74: {
          // Each tag-74 record parses one DialogMap with the codec and appends it to the list.
          dialog_.AddEntriesFrom(input, _repeated_dialog_codec);
          break;
        }
        case 80: {
          IsMalicious = input.ReadBool();
          break;
        }
        case 90: {
          // As with Transform, a repeated tag 90 merges into the existing Question.
          if (question_ == null) {
            Question = new global::GameProtobuf.Question();
          }
          input.ReadMessage(Question);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Message holding a list of doubles plus current and previous scene names; WorldItem embeds it as
/// field 6.
/// </summary>
public sealed class Transform : pb::IMessage<Transform> {
  private static readonly pb::MessageParser<Transform> _parser = new pb::MessageParser<Transform>(() => new Transform());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<Transform> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 4 selects this message from the same file descriptor that WorldItem reads at index 3.
    get { return global::GameProtobuf.GameProtobufReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Transform() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Transform(Transform other) : this() {
    // Clones the position list so the two instances never share it; the strings are immutable and
    // assigned directly.
    position_ = other.position_.Clone();
    currentScene_ = other.currentScene_;
    previousScene_ = other.previousScene_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Transform Clone() {
    return new Transform(this);
  }

  /// <summary>Field number for the "position" field.</summary>
  public const int PositionFieldNumber = 1;
  /// <summary>
  /// Tag 10 is field 1 with wire type 2, so positions are written packed: one tag, one length, then
  /// 8 bytes per double.
  /// </summary>
  private static readonly pb::FieldCodec<double> _repeated_position_codec
      = pb::FieldCodec.ForDouble(10);
  private readonly pbc::RepeatedField<double> position_ = new pbc::RepeatedField<double>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<double> Position {
    get { return position_; }
  }

  /// <summary>Field number for the "current_scene" field.</summary>
  public const int CurrentSceneFieldNumber = 2;
  private string currentScene_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string CurrentScene {
    get { return currentScene_; }
    set {
      // Same non-null rule as WorldItem's strings; CalculateSize and WriteTo read
      // CurrentScene.Length directly.
      currentScene_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "previous_scene" field.</summary>
  public const int PreviousSceneFieldNumber = 3;
  private string previousScene_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PreviousScene {
    get { return previousScene_; }
    set {
      previousScene_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as Transform);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(Transform other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Lists are equal only when they have the same count and the same values in the same order.
    if(!position_.Equals(other.position_)) return false;
    if (CurrentScene != other.CurrentScene) return false;
    if (PreviousScene != other.PreviousScene) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Always mixed in, like WorldItem's dialog list, so an empty list still contributes its own
    // hash.
    hash ^= position_.GetHashCode();
    if (CurrentScene.Length != 0) hash ^= CurrentScene.GetHashCode();
    if (PreviousScene.Length != 0) hash ^= PreviousScene.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Packed form writes nothing for an empty list. Example: three doubles take 1 tag byte, 1
    // length byte and 24 data bytes, 26 in all.
    position_.WriteTo(output, _repeated_position_codec);
    if (CurrentScene.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(CurrentScene);
    }
    if (PreviousScene.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(PreviousScene);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Uses the same codec as WriteTo, so the packed length prefix and payload are counted the same
    // way they are written.
    size += position_.CalculateSize(_repeated_position_codec);
    if (CurrentScene.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(CurrentScene);
    }
    if (PreviousScene.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PreviousScene);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Transform other) {
    if (other == null) {
      return;
    }
    // Positions from the source are appended after the existing ones, so merging a 3-value list
    // into a 3-value list gives 6 values.
    position_.Add(other.position_);
    if (other.CurrentScene.Length != 0) {
      CurrentScene = other.CurrentScene;
    }
    if (other.PreviousScene.Length != 0) {
      PreviousScene = other.PreviousScene;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Accepts both encodings of field 1: tag 10 is the packed form and tag 9 is wire type 1, a
        // single unpacked 8-byte double. AddEntriesFrom reads whichever form the tag announces and
        // appends to the list.
        case 10:
        case 9: {
          position_.AddEntriesFrom(input, _repeated_position_codec);
          break;
        }
        // Tag 18 is field 2 length-delimited; a later occurrence replaces an earlier one.
        case 18: {
          CurrentScene = input.ReadString();
          break;
        }
        // Tag 26 is field 3 length-delimited, handled the same way as CurrentScene.
        case 26: {
          PreviousScene = input.ReadString();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
