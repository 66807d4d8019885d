#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Rentevia.Desktop.Locations.GoogleDrive {

[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public static partial class ContentEntryReflection {
  #region Descriptor
  /// <summary>
  /// Reading this property first runs the static constructor, so callers always get a descriptor
  /// that is already built.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  static ContentEntryReflection() {
    // The chunks are joined and decoded into serialized descriptor bytes, and these must match the
    // ContentEntry type registered below.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChRjb250ZW50X2VudHJ5LnByb3RvEhRidXN5Ym94LmRyaXZlLnByb3RvcyrL",
          "AwoMQ29udGVudEVudHJ5Eg8KB2VudHJ5X2lkGAEgASgJEhYKDmJhc2VfdmVy",
          "c2lvbl9pZBgCIAEoHhISCgppc19kaXJlY3RvchgDIAEoCBIxCgRraW5kGAQg",
          "ASgOMiMuYnVzeWJveC5kcml2ZS5wcm90b3MuRW50cnlLaW5kEhUKDWNhbl9y",
          "ZXRyaWV2ZRgFIAEoCBIWCg5sYXN0X21vZGlmaWVkEAYgASgDEhYKDmxhc3Rf",
          "bW9kaWZpZXIYByABKAkSDDoCKgAoAEICWAISEAoIY2hlY2tzdW0YCiABKAkS",
          "FgoOd3JvdGVfd2l0aF9kZXYYCyABKAgSGQoRZGV2aWNlX2FjY291bnRfaWQY",
          "DCABKAkSGwoTZGV2aWNlX2FjY291bnRfZW1haWwYDSABKAkSFAoMY29udGVu",
          "dF9zdGF0ZRgOIAEoCRIQCghzaXplX2J5dGUYDyABKAMqMQoJRW50cnlLaW5k",
          "EgoKBkZPTERFUhAAEggKBEZJTEUQARILCgdHT09HTEUQAg=="));
    // No dependency descriptors and no file-level enum types are given. The one message maps to
    // ContentEntry, and its property names are listed in field order. The null arguments mean the
    // message has no oneofs, nested enums or nested types.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Rentevia.Desktop.Locations.GoogleDrive.ContentEntry), global::Rentevia.Desktop.Locations.GoogleDrive.ContentEntry.Parser, new[]{ "EntryId", "BaseVersionId", "IsDirector", "Kind" }, null, null, null)
        }));
  }
  #endregion

}

}
#endregion Designer generated code
