/*
 * Defines a protocol buffer message with a required byte-string identifier and a repeated list of
 * byte-string payloads, plus a builder that creates, edits and parses it. Finished messages are
 * frozen and share a single read-only default instance. The builder shares a read-only message
 * until its first edit, then copies it into a private mutable one. Parsing always goes through a
 * fresh builder: merge the bytes, then build. Serialized size is computed once and cached, and
 * WriteTo uses that cached size.
 */
namespace barrage_protos {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SendBroadcastPkg : pb::GeneratedMessage<SendBroadcastPkg, SendBroadcastPkg.Builder> {
    private SendBroadcastPkg() { }
    /// <summary>
    /// The empty default instance is frozen at type load, so builders and merges can hand it out or
    /// compare against it by reference.
    /// </summary>
    private static readonly SendBroadcastPkg defaultInstance = new SendBroadcastPkg().MakeReadOnly();
    /// <summary>
    /// Kept in ordinal sorted order ("broadcast_msg" before "uuid") because the stream parser
    /// binary-searches it; _sendBroadcastPkgFieldTags must stay index-aligned with it.
    /// </summary>
    private static readonly string[] _sendBroadcastPkgFieldNames = new string[] { "broadcast_msg", "uuid" };
    /// <summary>
    /// Wire tags are field number shifted left three bits, ORed with wire type 2
    /// (length-delimited): field 2 gives 18 and field 1 gives 10.
    /// </summary>
    private static readonly uint[] _sendBroadcastPkgFieldTags = new uint[] { 18, 10 };

    public const int UuidFieldNumber = 1;
    private bool hasUuid;
    private pb::ByteString uuid_ = pb::ByteString.Empty;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::barrage_protos.Barrage.internal__static_barrage_protos_SendBroadcastPkg__Descriptor; }
    }
    
    protected override pb::FieldAccess.FieldAccessorTable<SendBroadcastPkg, SendBroadcastPkg.Builder> InternalFieldAccessors {
      get { return global::barrage_protos.Barrage.internal__static_barrage_protos_SendBroadcastPkg__FieldAccessorTable; }
    }
    
    public const int BroadcastMsgFieldNumber = 2;
    private pbc::PopsicleList<pb::ByteString> broadcastMsg_ = new pbc::PopsicleList<pb::ByteString>();
    
    /// <summary>
    /// Holds -1 until the size is first computed; afterwards the cached value is returned as is.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public static SendBroadcastPkg DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SendBroadcastPkg DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override SendBroadcastPkg ThisMessage {
      get { return this; }
    }
    
    public bool HasUuid {
      get { return hasUuid; }
    }
    public pb::ByteString Uuid {
      get { return uuid_; }
    }
    
    public scg::IList<pb::ByteString> BroadcastMsgList {
      // Callers get a read-only wrapper, so the message's list cannot be changed through this
      // property.
      get { return pbc::Lists.AsReadOnly(broadcastMsg_); }
    }
    public int BroadcastMsgCount {
      get { return broadcastMsg_.Count; }
    }
    public pb::ByteString GetBroadcastMsg(int index) {
      return broadcastMsg_[index];
    }
    
    /// <summary>
    /// Only the identifier is required; a message with no payloads still counts as complete.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasUuid) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      // Reading SerializedSize here fills the size cache before writing, even though the local is
      // never read again.
      int size = SerializedSize;
      string[] field_names = _sendBroadcastPkgFieldNames;
      if (hasUuid) {
        // field_names index 1 is "uuid" because of the sorted name order, not the field number.
        output.WriteBytes(1, field_names[1], Uuid);
      }
      if (broadcastMsg_.Count > 0) {
        output.WriteBytesArray(2, field_names[0], broadcastMsg_);
      }
      UnknownFields.WriteTo(output);
    }
    
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Each payload costs its length prefix plus its bytes, plus one tag byte, because tag 18 fits
    /// in one varint byte. Example: payloads of 3 and 200 bytes give (1+3) + (2+200) + 2 = 208.
    /// </summary>
    private int CalcSerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasUuid) {
        size += pb::CodedOutputStream.ComputeBytesSize(1, Uuid);
      }
      {
        int dataSize = 0;
      foreach (pb::ByteString element in BroadcastMsgList) {
          dataSize += pb::CodedOutputStream.ComputeBytesSizeNoTag(element);
        }
        size += dataSize;
        // Adds one tag byte per element, which is correct only while the tag value stays below
        // 128.
        size += broadcastMsg_.Count;
      }
      size += UnknownFields.SerializedSize;
      memoizedSerializedSize = size;
      return size;
    }
    
    public static SendBroadcastPkg ParseFrom(pb::ByteString data) {
      // Every ParseFrom overload merges into a fresh builder and then finishes with BuildParsed,
      // so the result is frozen.
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static SendBroadcastPkg ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static SendBroadcastPkg ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static SendBroadcastPkg ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static SendBroadcastPkg ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static SendBroadcastPkg ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static SendBroadcastPkg ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static SendBroadcastPkg ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static SendBroadcastPkg ParseFrom(pb::ICodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static SendBroadcastPkg ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    
    /// <summary>
    /// Freezes the payload list so that later changes to it fail; used for the default instance and
    /// when a builder finishes.
    /// </summary>
    private SendBroadcastPkg MakeReadOnly() {
      broadcastMsg_.MakeReadOnly();
      return this;
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(SendBroadcastPkg prototype) {
      return new Builder(prototype);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class Builder : pb::GeneratedBuilder<SendBroadcastPkg, Builder> {
      
      /// <summary>
      /// When true, result may be shared (the default instance or a built message), and it must be
      /// copied before any edit.
      /// </summary>
      private bool resultIsReadOnly;
      private SendBroadcastPkg result;
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      public Builder() {
        result = DefaultInstance;
        resultIsReadOnly = true;
      }
      
      internal Builder(SendBroadcastPkg cloneFrom) {
        result = cloneFrom;
        resultIsReadOnly = true;
      }
      
      /// <summary>
      /// Copy-on-write step: the flag is cleared before MergeFrom(original), because MergeFrom
      /// calls PrepareBuilder again and would otherwise loop forever.
      /// </summary>
      private SendBroadcastPkg PrepareBuilder() {
        if (resultIsReadOnly) {
          SendBroadcastPkg original = result;
          result = new SendBroadcastPkg();
          resultIsReadOnly = false;
          MergeFrom(original);
        }
        return result;
      }
      
      public override bool IsInitialized {
        get { return result.IsInitialized; }
      }
      
      protected override SendBroadcastPkg MessageBeingBuilt {
        get { return PrepareBuilder(); }
      }
      
      /// <summary>
      /// Goes back to the shared default instance instead of clearing fields, so the next edit
      /// starts again from a fresh copy.
      /// </summary>
      public override Builder Clear() {
        result = DefaultInstance;
        resultIsReadOnly = true;
        return this;
      }
      
      /// <summary>
      /// A read-only result can be shared by both builders; a mutable one must be copied so the two
      /// builders stay independent.
      /// </summary>
      public override Builder Clone() {
        if (resultIsReadOnly) {
          return new Builder(result);
        } else {
          return new Builder().MergeFrom(result);
        }
      }
      
      public override pbd::MessageDescriptor DescriptorForType {
        get { return global::barrage_protos.SendBroadcastPkg.Descriptor; }
      }
      
      public override SendBroadcastPkg DefaultInstanceForType {
        get { return global::barrage_protos.SendBroadcastPkg.DefaultInstance; }
      }
      
      /// <summary>
      /// Does not check IsInitialized. It freezes the result and marks it read-only, so a later
      /// edit on this builder copies it instead of changing the returned message.
      /// </summary>
      public override SendBroadcastPkg BuildPartial() {
        if (resultIsReadOnly) {
          return result;
        }
        resultIsReadOnly = true;
        return result.MakeReadOnly();
      }
      
      public override Builder MergeFrom(pb::IMessage other) {
        if (other is SendBroadcastPkg) {
          return MergeFrom((SendBroadcastPkg) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(SendBroadcastPkg other) {
        // Merging the default instance would change nothing, so it returns early by reference and
        // avoids a copy.
        if (other == global::barrage_protos.SendBroadcastPkg.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasUuid) {
          // A set identifier replaces the current one, while payloads are appended, not replaced.
          Uuid = other.Uuid;
        }
        if (other.broadcastMsg_.Count != 0) {
          result.broadcastMsg_.Add(other.broadcastMsg_);
        }
        this.MergeUnknownFields(other.UnknownFields);
        return this;
      }
      
      public override Builder MergeFrom(pb::ICodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Tags that match neither field go into an unknown-field set, which is created only when
      /// first needed from the existing unknown fields.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          // A zero tag with a name means the input identifies fields by name; the name is mapped
          // to its wire tag, or stored as unknown if no field has that name.
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_sendBroadcastPkgFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0)
              tag = _sendBroadcastPkgFieldTags[field_ordinal];
            else {
              if (unknownFields == null) {
                unknownFields = pb::UnknownFieldSet.CreateBuilder(UnknownFields);
              }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: {
              // A real zero tag is never valid on the wire, so parsing stops with an error.
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag ends this message when it is nested as a group; any unknown
              // fields gathered so far are kept before returning.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                if (unknownFields != null) {
                  this.UnknownFields = unknownFields.Build();
                }
                return this;
              }
              if (unknownFields == null) {
                unknownFields = pb::UnknownFieldSet.CreateBuilder(UnknownFields);
              }
              ParseUnknownField(input, unknownFields, extensionRegistry, tag, field_name);
              break;
            }
            case 10: {
              // hasUuid takes the read's result, so it is set only when a value was actually read.
              result.hasUuid = input.ReadBytes(ref result.uuid_);
              break;
            }
            case 18: {
              // Appends to any payloads already present, so repeated occurrences in the input add
              // up.
              input.ReadBytesArray(tag, field_name, result.broadcastMsg_);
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
      public Builder SetUuid(pb::ByteString value) {
        // Null is rejected; to unset the identifier use ClearUuid, which resets it to the empty
        // byte string.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasUuid = true;
        result.uuid_ = value;
        return this;
      }
      public Builder ClearUuid() {
        PrepareBuilder();
        result.hasUuid = false;
        result.uuid_ = pb::ByteString.Empty;
        return this;
      }
      
      public pbc::IPopsicleList<pb::ByteString> BroadcastMsgList {
        // Forces the copy-on-write step and returns the live list, so changes through it go
        // straight into the message being built.
        get { return PrepareBuilder().broadcastMsg_; }
      }
      public int BroadcastMsgCount {
        get { return result.BroadcastMsgCount; }
      }
      public pb::ByteString GetBroadcastMsg(int index) {
        return result.GetBroadcastMsg(index);
      }
      public Builder SetBroadcastMsg(int index, pb::ByteString value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        // The index must already exist; this replaces an element and does not grow the list.
        result.broadcastMsg_[index] = value;
        return this;
      }
      public Builder AddBroadcastMsg(pb::ByteString value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.broadcastMsg_.Add(value);
        return this;
      }
      public Builder AddRangeBroadcastMsg(scg::IEnumerable<pb::ByteString> values) {
        PrepareBuilder();
        result.broadcastMsg_.Add(values);
        return this;
      }
      public Builder ClearBroadcastMsg() {
        PrepareBuilder();
        result.broadcastMsg_.Clear();
        return this;
      }
    }
    /// <summary>
    /// Reading the Barrage descriptor forces that class's static setup, so the descriptor and
    /// accessor tables used above exist before this type is used.
    /// </summary>
    static SendBroadcastPkg() {
      object.ReferenceEquals(global::barrage_protos.Barrage.Descriptor, null);
    }
  }
  
}
