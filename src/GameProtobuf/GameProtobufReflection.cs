/*
 * Registers the protobuf schema for the game's messages: a static constructor decodes an embedded
 * serialized file descriptor and binds each message type to its C# class, parser and property
 * names. GameMsg is the envelope that carries a GameStatus, a nested GameType, an Err string and
 * raw Data bytes. PlayerPackage groups PlayerData, WorldItems and Collections. The descriptor is
 * built once, before the class is first used, and Descriptor returns that same instance on every
 * later access.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GameProtobuf {

  /// <summary>Holder for reflection information generated from gameProtobuf.proto</summary>
  public static class GameProtobufReflection {
    #region Descriptor
    /// <summary>
    /// Returns the descriptor built by the static constructor; the runtime ensures that constructor
    /// has finished before this getter can run.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, in the static constructor, and never changed afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per application domain before the class is first used. If the embedded data cannot
    /// be decoded or parsed, the failure surfaces as a TypeInitializationException, and the type
    /// stays unusable for the rest of the run.
    /// </summary>
    static GameProtobufReflection() {
      // The serialized schema is stored as Base64 split into chunks, which are joined before
      // decoding. Its message and field layout must agree with the type list registered below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChJnYW1lUHJvdG9idWYucHJvdG8SDGdhbWVQcm90b2J1ZiJ4CgpDb2xsZWN0",
            "aW9uEgwKBFR5cGUYASABKAQSDwoHQW1tb3VudBgCIAEoBBINCgVUb3RhbBgD",
            "IAEoBBIMCgRGbGFnGAQgASgJEg4KBkRpYWxvZxgFIAEoCRIPCgdFbmFibGVk",
            "GAYgASgIEg0KBUxldmVsGAcgASgJIjsKCFF1ZXN0aW9uEg4KBkRpYWxvZxgB",
            "IAEoCRIPCgdDaG9pY2VzGAIgAygJEg4KBkFuc3dlchgDIAEoCSInCglEaWFs",
            "b2dNYXASCwoDS2V5GAEgASgJEg0KBVZhbHVlGAIgASgJIpcCCglXb3JsZEl0",
            "ZW0SDAoEVHlwZRgBIAEoBBIPCgdFbmFibGVkGAIgASgIEgwKBE5hbWUYAyAB",
            "KAkSFAoMSXNDb2xsZWN0aW9uGAQgASgIEgwKBEZsYWcYBSABKAkSKgoJVHJh",
            "bnNmb3JtGAYgASgLMhcuZ2FtZVByb3RvYnVmLlRyYW5zZm9ybRISCgpUYXJn",
            "ZXROYW1lGAcgASgJEhEKCUhhc0Nvb3JkcxgIIAEoCBInCgZEaWFsb2cYCSAD",
            "KAsyFy5nYW1lUHJvdG9idWYuRGlhbG9nTWFwEhMKC0lzTWFsaWNpb3VzGAog",
            "ASgIEigKCFF1ZXN0aW9uGAsgASgLMhYuZ2FtZVByb3RvYnVmLlF1ZXN0aW9u",
            "IkoKCVRyYW5zZm9ybRIQCghQb3NpdGlvbhgBIAMoARIUCgxDdXJyZW50U2Nl",
            "bmUYAiABKAkSFQoNUHJldmlvdXNTY2VuZRgDIAEoCSLMAQoKUGxheWVyRGF0",
            "YRIKCgJJZBgBIAEoCRIMCgROYW1lGAIgASgJEhEKCVRpbWVzdGFtcBgDIAEo",
            "BBIMCgRTZWVkGAQgASgEEioKCVRyYW5zZm9ybRgFIAEoCzIXLmdhbWVQcm90",
            "b2J1Zi5UcmFuc2Zvcm0SDQoFRmxhZ3MYBiADKAkSEQoJSW52ZW50b3J5GAcg",
            "AygDEhcKD1Bhc3N3b3JkTWFuYWdlchgIIAMoCRIOCgZQcmVmYWIYCSABKAQS",
            "DAoEU2tpbhgKIAEoBCIzCgpXb3JsZEl0ZW1zEiUKBExpc3QYASADKAsyFy5n",
            "YW1lUHJvdG9idWYuV29ybGRJdGVtIjUKC0NvbGxlY3Rpb25zEiYKBExpc3QY",
            "ASADKAsyGC5nYW1lUHJvdG9idWYuQ29sbGVjdGlvbiKbAQoNUGxheWVyUGFj",
            "a2FnZRIsCgpQbGF5ZXJEYXRhGAEgASgLMhguZ2FtZVByb3RvYnVmLlBsYXll",
            "ckRhdGESLAoKV29ybGRJdGVtcxgCIAEoCzIYLmdhbWVQcm90b2J1Zi5Xb3Js",
            "ZEl0ZW1zEi4KC0NvbGxlY3Rpb25zGAMgASgLMhkuZ2FtZVByb3RvYnVmLkNv",
            "bGxlY3Rpb25zIsYBCgdHYW1lTXNnEigKBlN0YXR1cxgBIAEoDjIYLmdhbWVQ",
            "cm90b2J1Zi5HYW1lU3RhdHVzEiwKBFR5cGUYAiABKA4yHi5nYW1lUHJvdG9i",
            "dWYuR2FtZU1zZy5HYW1lVHlwZRILCgNFcnIYAyABKAkSDAoERGF0YRgEIAEo",
            "DCJICghHYW1lVHlwZRIICgROT05FEAASCgoGUExBWUVSEAESCQoFV09STEQQ",
            "AhIOCgpDT0xMRUNUSU9OEAMSCwoHUEFDS0FHRRAEKnsKCkdhbWVTdGF0dXMS",
            "CwoHU1VDQ0VTUxAAEgkKBUVSUk9SEAESCgoGRVhJU1RTEAISCwoHVElNRU9V",
            "VBADEgcKA1NRTBAEEg4KCkNPTk5FQ1RJT04QBRILCgdNQVJTSEFMEAYSCwoH",
            "Q09SUlVQVBAHEgkKBUVNUFRZEAhCSlpIZ2l0aHViLmNvbS9tYWx3YXJlLXVu",
            "aWNvcm4vSGFja3RvYmVyLUFkdmVudHVyZS1HYW1lMi9zZXJ2ZXIvZ2FtZVBy",
            "b3RvYnVmYgZwcm90bzM="));
      // The empty array means the schema imports no other files. The outer type info lists the
      // top-level enum GameStatus. The nested entries are matched to the schema's messages by
      // position, and each name array gives the C# property names in field order. Only GameMsg
      // passes a nested enum, GameType, in its enum slot, and no message here has nested messages
      // or oneofs.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::GameProtobuf.GameStatus), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.Collection), global::GameProtobuf.Collection.Parser, new[]{ "Type", "Ammount", "Total", "Flag", "Dialog", "Enabled", "Level" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.Question), global::GameProtobuf.Question.Parser, new[]{ "Dialog", "Choices", "Answer" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.DialogMap), global::GameProtobuf.DialogMap.Parser, new[]{ "Key", "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.WorldItem), global::GameProtobuf.WorldItem.Parser, new[]{ "Type", "Enabled", "Name", "IsCollection", "Flag", "Transform", "TargetName", "HasCoords", "Dialog", "IsMalicious", "Question" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.Transform), global::GameProtobuf.Transform.Parser, new[]{ "Position", "CurrentScene", "PreviousScene" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.PlayerData), global::GameProtobuf.PlayerData.Parser, new[]{ "Id", "Name", "Timestamp", "Seed", "Transform", "Flags", "Inventory", "PasswordManager", "Prefab", "Skin" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.WorldItems), global::GameProtobuf.WorldItems.Parser, new[]{ "List" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.Collections), global::GameProtobuf.Collections.Parser, new[]{ "List" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.PlayerPackage), global::GameProtobuf.PlayerPackage.Parser, new[]{ "PlayerData", "WorldItems", "Collections" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::GameProtobuf.GameMsg), global::GameProtobuf.GameMsg.Parser, new[]{ "Status", "Type", "Err", "Data" }, null, new[]{ typeof(global::GameProtobuf.GameMsg.Types.GameType) }, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
