/*
 * Defines five protocol-buffer message classes that the Google.Protobuf runtime serializes: a
 * request carrying a master id, a reply with three text fields, two requests naming a master id
 * and a port index, and a reply holding a result code, a byte payload and a validity flag. Each
 * class follows the same path: a static parser creates an empty instance,
 * `MergeFrom(CodedInputStream)` fills it tag by tag, and `WriteTo` and `CalculateSize` emit the
 * same fields in field-number order. Fields left at their default of zero, empty or false are
 * never written. Tags the class does not recognize are kept in `_unknownFields`, re-emitted on
 * write, and counted in equality and hashing. Each class takes its reflection descriptor by
 * position from `IolReflection.Descriptor.MessageTypes`, so that list's order must match these
 * classes.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

/// <summary>
/// Request message with one int32 field under field number 1. Because zero is the default and is
/// not written, a request with `MasterId` 0 serializes to zero bytes and cannot be told apart from
/// one where the id was never set.
/// </summary>
public sealed class GetMasterInfoRequest : pb::IMessage<GetMasterInfoRequest>
    , global::System.IEquatable<GetMasterInfoRequest>
    , pb::IDeepCloneable<GetMasterInfoRequest>
 {
  /// <summary>
  /// Shared parser whose factory supplies a fresh empty instance. `Parser.ParseFrom` then fills
  /// that instance through `MergeFrom(CodedInputStream)`, so parsing never reuses or mutates an
  /// existing message.
  /// </summary>
  private static readonly pb::MessageParser<GetMasterInfoRequest> _parser = new pb::MessageParser<GetMasterInfoRequest>(() => new GetMasterInfoRequest());
  /// <summary>
  /// Stays null until an unrecognized tag is read or merged in. Every method that touches it checks
  /// for null first, so a message with no unknown data pays nothing for them.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<GetMasterInfoRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
      // Index 4 is this message's position in the file descriptor's message list. A wrong index
      // would bind reflection-based features, such as `ToString`'s JSON output, to another
      // message's field layout.
      get { return global::IolReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetMasterInfoRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetMasterInfoRequest(GetMasterInfoRequest other) : this() {
    // Copying the int is enough here; the unknown-field set is cloned, so later merges into the
    // copy do not change the original.
    masterId_ = other.masterId_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetMasterInfoRequest Clone() {
    return new GetMasterInfoRequest(this);
  }

  /// <summary>Field number for the "MasterId" field.</summary>
  public const int MasterIdFieldNumber = 1;
  private int masterId_;
  /// <summary>
  /// Id indetifikace propojovací jednotky
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int MasterId {
    get { return masterId_; }
    set {
      masterId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as GetMasterInfoRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(GetMasterInfoRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MasterId != other.MasterId) return false;
    // Unknown fields take part in equality, so two requests with the same `MasterId` still differ
    // if one was parsed from bytes that carried an extra unrecognized field.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Hashing starts at 1 and XORs in only non-default fields, which keeps it consistent with
    // `Equals`: an unset id and an explicit 0 compare equal and hash alike.
    if (MasterId != 0) hash ^= MasterId.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Produces JSON through the descriptor, so the output reflects the field names of the message
    // at descriptor index 4.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 8 is field number 1 shifted left by three bits with wire type 0 (varint). The field is
    // skipped when zero, matching the default omission that `CalculateSize` assumes.
    if (MasterId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(MasterId);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (MasterId != 0) {
      // One byte for the tag plus the varint length of the value. For example, `MasterId` 300
      // needs two varint bytes, giving 3; a negative id is sign-extended to ten varint bytes,
      // giving 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MasterId);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(GetMasterInfoRequest other) {
    if (other == null) {
      return;
    }
    // Only a non-zero id overwrites this one, so merging a message whose id is 0 cannot reset an
    // id that is already set here.
    if (other.MasterId != 0) {
      MasterId = other.MasterId;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // `ReadTag` returns 0 at the end of the input, which ends the loop. If the same field appears
    // twice, the later value replaces the earlier one.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag other than the ones handled below, including field 1 arriving with an
          // unexpected wire type, is stored raw so `WriteTo` can emit it again unchanged.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          MasterId = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Reply message with three string fields under numbers 1 to 3, each length-delimited on the wire.
/// A field holding the empty string is neither written nor counted in the size.
/// </summary>
public sealed class GetMasterInfoResponse : pb::IMessage<GetMasterInfoResponse>
    , global::System.IEquatable<GetMasterInfoResponse>
    , pb::IDeepCloneable<GetMasterInfoResponse>
 {
  private static readonly pb::MessageParser<GetMasterInfoResponse> _parser = new pb::MessageParser<GetMasterInfoResponse>(() => new GetMasterInfoResponse());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<GetMasterInfoResponse> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
      get { return global::IolReflection.Descriptor.MessageTypes[5]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetMasterInfoResponse() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetMasterInfoResponse(GetMasterInfoResponse other) : this() {
    // Strings are immutable, so sharing the references still gives the clone an independent value.
    name_ = other.name_;
    version_ = other.version_;
    serialNumber_ = other.serialNumber_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetMasterInfoResponse Clone() {
    return new GetMasterInfoResponse(this);
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 1;
  /// <summary>
  /// Starting from the empty string rather than null lets `WriteTo`, `CalculateSize` and
  /// `GetHashCode` read `.Length` without a null check.
  /// </summary>
  private string name_ = "";
  /// <summary>
  /// Jméno rozhraní
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string Name {
    get { return name_; }
    set {
      // `CheckNotNull` throws `ArgumentNullException` when given null. This keeps the field
      // non-null; to clear the field, assign the empty string.
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Version" field.</summary>
  public const int VersionFieldNumber = 2;
  private string version_ = "";
  /// <summary>
  /// Verze rozhraní
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string Version {
    get { return version_; }
    set {
      version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "SerialNumber" field.</summary>
  public const int SerialNumberFieldNumber = 3;
  private string serialNumber_ = "";
  /// <summary>
  /// Sériové číslo rozhraní
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string SerialNumber {
    get { return serialNumber_; }
    set {
      serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as GetMasterInfoResponse);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(GetMasterInfoResponse other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Name != other.Name) return false;
    if (Version != other.Version) return false;
    if (SerialNumber != other.SerialNumber) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Empty strings are left out of the hash, in the same way zero-valued fields are left out of
    // the other messages' hashes.
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (Version.Length != 0) hash ^= Version.GetHashCode();
    if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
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
    if (Name.Length != 0) {
      // Tag 10 is field 1 with wire type 2 (length-delimited); tags 18 and 26 below apply the same
      // rule to fields 2 and 3.
      output.WriteRawTag(10);
      output.WriteString(Name);
    }
    if (Version.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Version);
    }
    if (SerialNumber.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(SerialNumber);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Name.Length != 0) {
      // `ComputeStringSize` counts a varint length prefix plus the UTF-8 bytes. For example,
      // `Name` "abc" adds 1 tag byte, 1 length byte and 3 data bytes, which is 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (Version.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
    }
    if (SerialNumber.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(GetMasterInfoResponse other) {
    if (other == null) {
      return;
    }
    // Only non-empty strings replace the current values, so a partial reply that carries just
    // `Version` leaves `Name` and `SerialNumber` intact.
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.Version.Length != 0) {
      Version = other.Version;
    }
    if (other.SerialNumber.Length != 0) {
      SerialNumber = other.SerialNumber;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // `ReadString` decodes the length-prefixed UTF-8 bytes. The value goes through the
        // property setter, and therefore through the null check, like any assignment.
        case 10: {
          Name = input.ReadString();
          break;
        }
        case 18: {
          Version = input.ReadString();
          break;
        }
        case 26: {
          SerialNumber = input.ReadString();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Request message with two int32 fields, the master id under number 1 and the port index under
/// number 2. Each field is written only when non-zero, so port index 0 never appears on the wire.
/// </summary>
public sealed class GetProcessDataInRequest : pb::IMessage<GetProcessDataInRequest>
    , global::System.IEquatable<GetProcessDataInRequest>
    , pb::IDeepCloneable<GetProcessDataInRequest>
 {
  private static readonly pb::MessageParser<GetProcessDataInRequest> _parser = new pb::MessageParser<GetProcessDataInRequest>(() => new GetProcessDataInRequest());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<GetProcessDataInRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
      get { return global::IolReflection.Descriptor.MessageTypes[6]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataInRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataInRequest(GetProcessDataInRequest other) : this() {
    masterId_ = other.masterId_;
    // Both fields are plain ints, so copying them by value plus cloning the unknown set gives a
    // fully independent copy.
    portIndex_ = other.portIndex_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataInRequest Clone() {
    return new GetProcessDataInRequest(this);
  }

  /// <summary>Field number for the "MasterId" field.</summary>
  public const int MasterIdFieldNumber = 1;
  private int masterId_;
  /// <summary>
  /// Id indetifikace propojovací jednotky
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int MasterId {
    get { return masterId_; }
    set {
      masterId_ = value;
    }
  }

  /// <summary>Field number for the "PortIndex" field.</summary>
  public const int PortIndexFieldNumber = 2;
  private int portIndex_;
  /// <summary>
  /// Id portu master konektoru
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int PortIndex {
    get { return portIndex_; }
    set {
      portIndex_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as GetProcessDataInRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(GetProcessDataInRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MasterId != other.MasterId) return false;
    if (PortIndex != other.PortIndex) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (MasterId != 0) hash ^= MasterId.GetHashCode();
    // The two fields are XORed into the hash independently, so swapping `MasterId` and `PortIndex`
    // values yields the same hash while `Equals` still tells the two messages apart.
    if (PortIndex != 0) hash ^= PortIndex.GetHashCode();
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
    if (MasterId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(MasterId);
    }
    if (PortIndex != 0) {
      // Tag 16 is field 2 shifted left by three bits with wire type 0 (varint).
      output.WriteRawTag(16);
      output.WriteInt32(PortIndex);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (MasterId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MasterId);
    }
    if (PortIndex != 0) {
      // Each present field costs one tag byte plus its varint. For example, `MasterId` 1 and
      // `PortIndex` 2 give 2 + 2 = 4 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PortIndex);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(GetProcessDataInRequest other) {
    if (other == null) {
      return;
    }
    if (other.MasterId != 0) {
      MasterId = other.MasterId;
    }
    // Each field is merged on its own, so a source that carries only a port index keeps this
    // message's master id.
    if (other.PortIndex != 0) {
      PortIndex = other.PortIndex;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          MasterId = input.ReadInt32();
          break;
        }
        // Reading the port index as int32 means a negative value written by another sender is
        // accepted as it is; no range check happens here.
        case 16: {
          PortIndex = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Reply message with an int32 result code (1), a byte payload (2) and a bool flag (3). An
/// all-default reply (0, empty, false) serializes to zero bytes apart from any unknown fields.
/// </summary>
public sealed class GetProcessDataInResponse : pb::IMessage<GetProcessDataInResponse>
    , global::System.IEquatable<GetProcessDataInResponse>
    , pb::IDeepCloneable<GetProcessDataInResponse>
 {
  private static readonly pb::MessageParser<GetProcessDataInResponse> _parser = new pb::MessageParser<GetProcessDataInResponse>(() => new GetProcessDataInResponse());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<GetProcessDataInResponse> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
      get { return global::IolReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataInResponse() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataInResponse(GetProcessDataInResponse other) : this() {
    result_ = other.result_;
    // `ByteString` is immutable, so the clone can share the payload without the original's bytes
    // ever changing under it.
    processData_ = other.processData_;
    valid_ = other.valid_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataInResponse Clone() {
    return new GetProcessDataInResponse(this);
  }

  /// <summary>Field number for the "Result" field.</summary>
  public const int ResultFieldNumber = 1;
  private int result_;
  /// <summary>
  /// Výsledek
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  /// <summary>Field number for the "ProcessData" field.</summary>
  public const int ProcessDataFieldNumber = 2;
  /// <summary>
  /// Starts as the shared empty `ByteString`, so `.Length` checks work on a fresh message without
  /// any allocation.
  /// </summary>
  private pb::ByteString processData_ = pb::ByteString.Empty;
  /// <summary>
  /// Data ze vstupu
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pb::ByteString ProcessData {
    get { return processData_; }
    set {
      processData_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Valid" field.</summary>
  public const int ValidFieldNumber = 3;
  private bool valid_;
  /// <summary>
  /// Platnost dat v IODD
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Valid {
    get { return valid_; }
    set {
      valid_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as GetProcessDataInResponse);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(GetProcessDataInResponse other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Result != other.Result) return false;
    // `ByteString` overloads `!=` to compare contents, so two payloads with the same bytes in
    // separate buffers count as equal.
    if (ProcessData != other.ProcessData) return false;
    if (Valid != other.Valid) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (Result != 0) hash ^= Result.GetHashCode();
    if (ProcessData.Length != 0) hash ^= ProcessData.GetHashCode();
    // A false flag is left out of the hash, matching `WriteTo`, which never writes false.
    if (Valid != false) hash ^= Valid.GetHashCode();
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
    if (Result != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Result);
    }
    if (ProcessData.Length != 0) {
      // Tag 18 is field 2 with wire type 2. `WriteBytes` emits a length prefix followed by the raw
      // payload.
      output.WriteRawTag(18);
      output.WriteBytes(ProcessData);
    }
    if (Valid != false) {
      // Tag 24 is field 3 with wire type 0; the bool is written as the single varint byte 1.
      output.WriteRawTag(24);
      output.WriteBool(Valid);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Result != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
    }
    if (ProcessData.Length != 0) {
      // The payload costs one tag byte, a varint length and the data. For example, a 200-byte
      // payload adds 1 + 2 + 200 = 203 bytes.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(ProcessData);
    }
    if (Valid != false) {
      // One tag byte and one value byte, since a true bool always encodes as the single varint 1.
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(GetProcessDataInResponse other) {
    if (other == null) {
      return;
    }
    if (other.Result != 0) {
      Result = other.Result;
    }
    if (other.ProcessData.Length != 0) {
      ProcessData = other.ProcessData;
    }
    // A false `Valid` in the source cannot clear a true value here, because false is the default
    // and is treated as absent.
    if (other.Valid != false) {
      Valid = other.Valid;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Result = input.ReadInt32();
          break;
        }
        case 18: {
          ProcessData = input.ReadBytes();
          break;
        }
        // The flag is read as a varint, and any non-zero value counts as true.
        case 24: {
          Valid = input.ReadBool();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Same two-field layout and wire tags as the input-data request, but a separate type with its own
/// descriptor, so the two requests cannot be confused when parsed or dispatched by type.
/// </summary>
public sealed class GetProcessDataOutRequest : pb::IMessage<GetProcessDataOutRequest>
    , global::System.IEquatable<GetProcessDataOutRequest>
    , pb::IDeepCloneable<GetProcessDataOutRequest>
 {
  private static readonly pb::MessageParser<GetProcessDataOutRequest> _parser = new pb::MessageParser<GetProcessDataOutRequest>(() => new GetProcessDataOutRequest());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<GetProcessDataOutRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
      // Index 8 follows index 7 of the previous message and must match this message's place in the
      // descriptor's list.
      get { return global::IolReflection.Descriptor.MessageTypes[8]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataOutRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataOutRequest(GetProcessDataOutRequest other) : this() {
    // Same copying rule as the input-data request: the ints are copied by value and the
    // unknown-field set is cloned.
    masterId_ = other.masterId_;
    portIndex_ = other.portIndex_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetProcessDataOutRequest Clone() {
    return new GetProcessDataOutRequest(this);
  }

  /// <summary>Field number for the "MasterId" field.</summary>
  public const int MasterIdFieldNumber = 1;
  private int masterId_;
  /// <summary>
  /// Id indetifikace propojovací jednotky
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int MasterId {
    get { return masterId_; }
    set {
      masterId_ = value;
    }
  }

  /// <summary>Field number for the "PortIndex" field.</summary>
  public const int PortIndexFieldNumber = 2;
  private int portIndex_;
  /// <summary>
  /// Id portu master konektoru
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int PortIndex {
    get { return portIndex_; }
    set {
      portIndex_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as GetProcessDataOutRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(GetProcessDataOutRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MasterId != other.MasterId) return false;
    if (PortIndex != other.PortIndex) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (MasterId != 0) hash ^= MasterId.GetHashCode();
    if (PortIndex != 0) hash ^= PortIndex.GetHashCode();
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
    if (MasterId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(MasterId);
    }
    if (PortIndex != 0) {
      // Written after field 1, so the output stays in field-number order; readers accept either
      // order, but `CalculateSize` and this method must list the same fields.
      output.WriteRawTag(16);
      output.WriteInt32(PortIndex);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (MasterId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MasterId);
    }
    if (PortIndex != 0) {
      // Mirrors the check in `WriteTo`; if the two methods disagree on which fields are present,
      // the size computed before writing will not match the bytes actually written.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PortIndex);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(GetProcessDataOutRequest other) {
    if (other == null) {
      return;
    }
    if (other.MasterId != 0) {
      MasterId = other.MasterId;
    }
    if (other.PortIndex != 0) {
      // A port index of 0 in the source is treated as unset and leaves this message's index
      // unchanged.
      PortIndex = other.PortIndex;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // Tags 8 and 16 map to fields 1 and 2; any other tag, such as one for a field this class
          // lacks, falls to the default branch and is kept.
          MasterId = input.ReadInt32();
          break;
        }
        case 16: {
          PortIndex = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion

#endregion Designer generated code
