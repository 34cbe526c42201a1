/*
 * Holds one room viewer's record and moves it to and from the protocol buffer binary format. A
 * message is never changed after it is built; all changes go through the nested Builder, which
 * shares a message until its first write and then copies it. Parsing creates a Builder, fills it
 * field by field from a coded stream and builds the result. Writing and size counting both walk
 * the six fields in field-number order and emit only those whose has flag is set, followed by any
 * unknown fields kept from parsing.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using System;
using System.IO;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace barrage_protos {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RoomUserInfo : pb::GeneratedMessage<RoomUserInfo, RoomUserInfo.Builder> {
    private RoomUserInfo() { }
    /// <summary>
    /// Shared empty message with every has flag false; builders start from it and MergeFrom skips
    /// it by reference.
    /// </summary>
    private static readonly RoomUserInfo defaultInstance = new RoomUserInfo().MakeReadOnly();

    public static RoomUserInfo DefaultInstance {
      get { return defaultInstance; }
    }

    public override RoomUserInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    protected override RoomUserInfo ThisMessage {
      get { return this; }
    }

    public static pbd::MessageDescriptor Descriptor {
      get { return global::barrage_protos.Barrage.internal__static_barrage_protos_RoomUserInfo__Descriptor; }
    }

    protected override pb::FieldAccess.FieldAccessorTable<RoomUserInfo, RoomUserInfo.Builder> InternalFieldAccessors {
      get { return global::barrage_protos.Barrage.internal__static_barrage_protos_RoomUserInfo__FieldAccessorTable; }
    }

    /// <summary>
    /// Each field number combines with its wire type into the tag seen on the wire, as number times
    /// eight plus type: Uuid is 1 with length-delimited type 2, giving tag 10.
    /// </summary>
    public const int UuidFieldNumber = 1;
    /// <summary>
    /// The has flag separates a field that was never set from one set to its default, so an empty
    /// Uuid can still be sent when the flag is true.
    /// </summary>
    private bool hasUuid;
    private pb::ByteString uuid_ = pb::ByteString.Empty;
    public bool HasUuid {
      get { return hasUuid; }
    }
    public pb::ByteString Uuid {
      get { return uuid_; }
    }

    public const int NickFieldNumber = 2;
    private bool hasNick;
    private pb::ByteString nick_ = pb::ByteString.Empty;
    public bool HasNick {
      get { return hasNick; }
    }
    public pb::ByteString Nick {
      get { return nick_; }
    }

    /// <summary>
    /// WeekConsume is field 3 with varint type 0, giving tag 24 in the parser below.
    /// </summary>
    public const int WeekConsumeFieldNumber = 3;
    private bool hasWeekConsume;
    private uint weekConsume_;
    public bool HasWeekConsume {
      get { return hasWeekConsume; }
    }
    [global::System.CLSCompliant(false)]
    public uint WeekConsume {
      get { return weekConsume_; }
    }

    public const int TotalConsumeFieldNumber = 4;
    private bool hasTotalConsume;
    private uint totalConsume_;
    public bool HasTotalConsume {
      get { return hasTotalConsume; }
    }
    [global::System.CLSCompliant(false)]
    public uint TotalConsume {
      get { return totalConsume_; }
    }

    public const int VipIdFieldNumber = 5;
    private bool hasVipId;
    private uint vipId_;
    public bool HasVipId {
      get { return hasVipId; }
    }
    [global::System.CLSCompliant(false)]
    public uint VipId {
      get { return vipId_; }
    }

    public const int AuthorityFieldNumber = 6;
    private bool hasAuthority;
    private uint authority_;
    public bool HasAuthority {
      get { return hasAuthority; }
    }
    [global::System.CLSCompliant(false)]
    public uint Authority {
      get { return authority_; }
    }

    /// <summary>
    /// Always true, so building or parsing never fails a required-field check.
    /// </summary>
    public override bool IsInitialized {
      get {
        return true;
      }
    }
    
    /// <summary>
    /// The names come from the sorted name array, so the indices follow alphabetical order rather
    /// than field order: uuid sits at index 3 and authority at index 0.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _roomUserInfoFieldNames;
      if (hasUuid) {
        output.WriteBytes(1, field_names[3], Uuid);
      }
      if (hasNick) {
        output.WriteBytes(2, field_names[1], Nick);
      }
      if (hasWeekConsume) {
        output.WriteUInt32(3, field_names[5], WeekConsume);
      }
      if (hasTotalConsume) {
        output.WriteUInt32(4, field_names[2], TotalConsume);
      }
      if (hasVipId) {
        output.WriteUInt32(5, field_names[4], VipId);
      }
      if (hasAuthority) {
        output.WriteUInt32(6, field_names[0], Authority);
      }
      // Unknown fields kept from parsing are written last, so data from fields this type does not
      // know survives a read and write round trip.
      UnknownFields.WriteTo(output);
    }
    
    /// <summary>
    /// Minus one marks the size as not yet counted; because a built message never changes, the
    /// count is taken once and reused.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// A 16-byte Uuid costs 18 bytes (one tag byte, one length byte, sixteen data bytes); a
    /// WeekConsume of 300 costs 3 bytes, one for the tag and two for the varint, since 300 is above
    /// 127.
    /// </summary>
    private int CalcSerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasUuid) {
        size += pb::CodedOutputStream.ComputeBytesSize(1, Uuid);
      }
      if (hasNick) {
        size += pb::CodedOutputStream.ComputeBytesSize(2, Nick);
      }
      if (hasWeekConsume) {
        size += pb::CodedOutputStream.ComputeUInt32Size(3, WeekConsume);
      }
      if (hasTotalConsume) {
        size += pb::CodedOutputStream.ComputeUInt32Size(4, TotalConsume);
      }
      if (hasVipId) {
        size += pb::CodedOutputStream.ComputeUInt32Size(5, VipId);
      }
      if (hasAuthority) {
        size += pb::CodedOutputStream.ComputeUInt32Size(6, Authority);
      }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size;
    }
    /// <summary>
    /// Every ParseFrom overload follows the same path: a fresh Builder merges the input and then
    /// builds the message.
    /// </summary>
    public static RoomUserInfo ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static RoomUserInfo ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static RoomUserInfo ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static RoomUserInfo ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static RoomUserInfo ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static RoomUserInfo ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Reads a varint length prefix first and then only that many bytes, so several messages can
    /// follow one another on one stream.
    /// </summary>
    public static RoomUserInfo ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static RoomUserInfo ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static RoomUserInfo ParseFrom(pb::ICodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static RoomUserInfo ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Nothing needs freezing, so the message is returned as it is; read-only status is kept by the
    /// Builder's flag instead.
    /// </summary>
    private RoomUserInfo MakeReadOnly() {
      return this;
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(RoomUserInfo prototype) {
      return new Builder(prototype);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class Builder : pb::GeneratedBuilder<RoomUserInfo, Builder> {
      private bool resultIsReadOnly;
      private RoomUserInfo result;

      protected override Builder ThisBuilder {
        get { return this; }
      }

      /// <summary>
      /// Starts by sharing the empty default message; the first setter or merge makes a private
      /// copy.
      /// </summary>
      public Builder() {
        result = DefaultInstance;
        resultIsReadOnly = true;
      }

      /// <summary>
      /// Shares the given message without copying; it is only copied if this builder later writes
      /// to it.
      /// </summary>
      internal Builder(RoomUserInfo cloneFrom) {
        result = cloneFrom;
        resultIsReadOnly = true;
      }

      /// <summary>
      /// The flag is cleared before the merge because MergeFrom calls PrepareBuilder again; with
      /// the flag still set this would recurse without end.
      /// </summary>
      private RoomUserInfo PrepareBuilder() {
        if (resultIsReadOnly) {
          RoomUserInfo original = result;
          result = new RoomUserInfo();
          resultIsReadOnly = false;
          // When the original is the default instance, MergeFrom returns at once and the fresh
          // empty message is left as it is.
          MergeFrom(original);
        }
        return result;
      }

      public override bool IsInitialized {
        get {
          return result.IsInitialized;
        }
      }

      protected override RoomUserInfo MessageBeingBuilt {
        get { return PrepareBuilder(); }
      }

      /// <summary>
      /// Points back at the shared default message instead of resetting fields, so a message built
      /// earlier from this builder is not touched.
      /// </summary>
      public override Builder Clear() {
        result = DefaultInstance;
        resultIsReadOnly = true;
        return this;
      }

      /// <summary>
      /// A shared result can be shared again, but a result this builder is still writing to is
      /// copied through a merge so the two builders don't change each other.
      /// </summary>
      public override Builder Clone() {
        if (resultIsReadOnly) {
          return new Builder(result);
        } else {
          return new Builder().MergeFrom(result);
        }
      }

      public override pbd::MessageDescriptor DescriptorForType {
        get { return global::barrage_protos.RoomUserInfo.Descriptor; }
      }

      public override RoomUserInfo DefaultInstanceForType {
        get { return global::barrage_protos.RoomUserInfo.DefaultInstance; }
      }

      /// <summary>
      /// Marking the result read-only here means any later setter on this builder copies first, so
      /// the returned message never changes.
      /// </summary>
      public override RoomUserInfo BuildPartial() {
        if (resultIsReadOnly) {
          return result;
        }
        resultIsReadOnly = true;
        return result.MakeReadOnly();
      }

      /// <summary>
      /// Messages of any other type go through the base merge; a RoomUserInfo takes the faster
      /// typed overload.
      /// </summary>
      public override Builder MergeFrom(pb::IMessage other) {
        if (other is RoomUserInfo) {
          return MergeFrom((RoomUserInfo) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      /// <summary>
      /// Only fields set on other overwrite this builder, and numbers are replaced, not added: with
      /// WeekConsume 5 here and 7 in other, the result is 7; if other has no WeekConsume, 5 stays.
      /// </summary>
      public override Builder MergeFrom(RoomUserInfo other) {
        if (other == global::barrage_protos.RoomUserInfo.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasUuid) {
          Uuid = other.Uuid;
        }
        if (other.HasNick) {
          Nick = other.Nick;
        }
        if (other.HasWeekConsume) {
          WeekConsume = other.WeekConsume;
        }
        if (other.HasTotalConsume) {
          TotalConsume = other.TotalConsume;
        }
        if (other.HasVipId) {
          VipId = other.VipId;
        }
        if (other.HasAuthority) {
          Authority = other.Authority;
        }
        this.MergeUnknownFields(other.UnknownFields);
        return this;
      }

      public override Builder MergeFrom(pb::ICodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until the stream ends or an end-group tag closes the message, storing each
      /// known field directly in result and every other field in a builder for unknown fields.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        // Made only when the first unknown field appears and seeded from the current
        // UnknownFields, so unknown fields kept earlier are not lost.
        UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          // A zero tag with a name comes from input that identifies fields by name; the name is
          // looked up in the sorted name array and swapped for its binary tag.
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_roomUserInfoFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0)
              tag = _roomUserInfoFieldTags[field_ordinal];
            else {
              if (unknownFields == null) {
                unknownFields = UnknownFieldSet.CreateBuilder(this.UnknownFields);
              }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            // A zero tag without a name is not a valid tag, so parsing stops with an exception.
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag closes this message when it sits inside a group, so control
              // returns to the caller instead of reading on.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                if (unknownFields != null) {
                  this.UnknownFields = unknownFields.Build();
                }
                return this;
              }
              if (unknownFields == null) {
                unknownFields = UnknownFieldSet.CreateBuilder(this.UnknownFields);
              }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break;
            }
            case 10: {
              // ReadBytes reports whether a value was read, and that result becomes the has flag.
              result.hasUuid = input.ReadBytes(ref result.uuid_);
              break;
            }
            case 18: {
              result.hasNick = input.ReadBytes(ref result.nick_);
              break;
            }
            case 24: {
              result.hasWeekConsume = input.ReadUInt32(ref result.weekConsume_);
              break;
            }
            case 32: {
              result.hasTotalConsume = input.ReadUInt32(ref result.totalConsume_);
              break;
            }
            case 40: {
              result.hasVipId = input.ReadUInt32(ref result.vipId_);
              break;
            }
            case 48: {
              result.hasAuthority = input.ReadUInt32(ref result.authority_);
              break;
            }
          }
        }
        
        if (unknownFields != null) {
          this.UnknownFields = unknownFields.Build();
        }
        return this;
      }


      public bool HasUuid {
        get { return result.hasUuid; }
      }
      public pb::ByteString Uuid {
        get { return result.Uuid; }
        set { SetUuid(value); }
      }
      /// <summary>
      /// Null is rejected before PrepareBuilder, so a failed call leaves the builder unchanged.
      /// </summary>
      public Builder SetUuid(pb::ByteString value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasUuid = true;
        result.uuid_ = value;
        return this;
      }
      /// <summary>
      /// Clearing resets both flag and value, so the field is left out of the next write and size
      /// count.
      /// </summary>
      public Builder ClearUuid() {
        PrepareBuilder();
        result.hasUuid = false;
        result.uuid_ = pb::ByteString.Empty;
        return this;
      }

      public bool HasNick {
        get { return result.hasNick; }
      }
      public pb::ByteString Nick {
        get { return result.Nick; }
        set { SetNick(value); }
      }
      public Builder SetNick(pb::ByteString value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasNick = true;
        result.nick_ = value;
        return this;
      }
      public Builder ClearNick() {
        PrepareBuilder();
        result.hasNick = false;
        result.nick_ = pb::ByteString.Empty;
        return this;
      }

      public bool HasWeekConsume {
        get { return result.hasWeekConsume; }
      }
      [global::System.CLSCompliant(false)]
      public uint WeekConsume {
        get { return result.WeekConsume; }
        set { SetWeekConsume(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetWeekConsume(uint value) {
        // PrepareBuilder runs before any write so that a message shared with callers is copied
        // instead of changed.
        PrepareBuilder();
        result.hasWeekConsume = true;
        result.weekConsume_ = value;
        return this;
      }
      /// <summary>
      /// Zero with the flag cleared is the same state as a field that was never set.
      /// </summary>
      public Builder ClearWeekConsume() {
        PrepareBuilder();
        result.hasWeekConsume = false;
        result.weekConsume_ = 0;
        return this;
      }

      public bool HasTotalConsume {
        get { return result.hasTotalConsume; }
      }
      [global::System.CLSCompliant(false)]
      public uint TotalConsume {
        get { return result.TotalConsume; }
        set { SetTotalConsume(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetTotalConsume(uint value) {
        // Same copy-before-write order as the other setters; a uint value is written as it is,
        // with no range check.
        PrepareBuilder();
        result.hasTotalConsume = true;
        result.totalConsume_ = value;
        return this;
      }
      public Builder ClearTotalConsume() {
        PrepareBuilder();
        result.hasTotalConsume = false;
        result.totalConsume_ = 0;
        return this;
      }

      public bool HasVipId {
        get { return result.hasVipId; }
      }
      [global::System.CLSCompliant(false)]
      public uint VipId {
        get { return result.VipId; }
        set { SetVipId(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetVipId(uint value) {
        // Each setter returns the builder, so calls can be chained.
        PrepareBuilder();
        result.hasVipId = true;
        result.vipId_ = value;
        return this;
      }
      public Builder ClearVipId() {
        PrepareBuilder();
        result.hasVipId = false;
        result.vipId_ = 0;
        return this;
      }

      public bool HasAuthority {
        get { return result.hasAuthority; }
      }
      [global::System.CLSCompliant(false)]
      public uint Authority {
        get { return result.Authority; }
        set { SetAuthority(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetAuthority(uint value) {
        // Any uint is accepted; on the wire it is a varint of one to five bytes.
        PrepareBuilder();
        result.hasAuthority = true;
        result.authority_ = value;
        return this;
      }
      /// <summary>
      /// After this, HasAuthority is false and Authority reads zero.
      /// </summary>
      public Builder ClearAuthority() {
        PrepareBuilder();
        result.hasAuthority = false;
        result.authority_ = 0;
        return this;
      }
    }
    /// <summary>
    /// Reading Barrage.Descriptor runs the Barrage type's static initialization before this type
    /// uses its descriptor or accessor table; the comparison result itself is thrown away.
    /// </summary>
    static RoomUserInfo() {
      object.ReferenceEquals(global::barrage_protos.Barrage.Descriptor, null);
    }
    /// <summary>
    /// Kept in ordinal sort order because MergeFrom looks names up with BinarySearch; the tag array
    /// runs in parallel, so authority maps to 48 (field 6, varint) and nick to 18 (field 2,
    /// length-delimited).
    /// </summary>
    private static readonly string[] _roomUserInfoFieldNames = new string[] { "authority", "nick", "total_consume", "uuid", "vip_id", "week_consume" };
    private static readonly uint[] _roomUserInfoFieldTags = new uint[] { 48, 18, 32, 10, 40, 24 };
  }
  
  #endregion
  
}
