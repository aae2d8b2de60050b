/*
 * Holds the configuration and state read from one sink and converts it to and from the Protocol
 * Buffers binary format through Google.Protobuf. Each field has a private backing value, a public
 * property and a field-number constant. WriteTo and CalculateSize emit and measure the same fields
 * in the same order, and CalculateSize must match WriteTo byte for byte. The two MergeFrom
 * overloads fill an instance from another instance or from a stream. Both keep tags they don't
 * recognise in _unknownFields so that writing the message back preserves them. Equals, GetHashCode
 * and the copy constructor cover every field plus the unknown set, so a new field has to be added
 * to all of them.
 */
using pb = global::Google.Protobuf;

namespace Synovio
{
    /// <summary>
    /// Equality is by value across all fields. Clone gives an independent deep copy, so changing a
    /// nested message on the copy leaves the source untouched.
    /// </summary>
    public sealed class SinkReadConfig : pb::IMessage<SinkReadConfig>, pb::IMessage, System.IEquatable<SinkReadConfig>, pb::IDeepCloneable<SinkReadConfig>
    {
        /// <summary>
        /// Starts as an empty string, not null, and the SinkId setter rejects null. That lets
        /// GetHashCode, WriteTo, CalculateSize and MergeFrom read SinkId.Length without a null
        /// test.
        /// </summary>
        private string sinkId_ = "";
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SinkReadConfig()
        {
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SinkReadConfig(SinkReadConfig other) : this()
        {
            sinkId_ = other.sinkId_;
            // A null source stays null, so "absent" is kept rather than turned into an empty
            // message.
            nodeRole_ = other.nodeRole_ != null ? other.nodeRole_.Clone() : null;
            nodeAddress_ = other.nodeAddress_;
            networkAddress_ = other.networkAddress_;
            networkChannel_ = other.networkChannel_;
            appConfig_ = other.appConfig_ != null ? other.appConfig_.Clone() : null;
            channelMap_ = other.channelMap_;
            areKeysSet_ = other.areKeysSet_;
            currentAcRange_ = other.currentAcRange_ != null ? other.currentAcRange_.Clone() : null;
            acLimits_ = other.acLimits_ != null ? other.acLimits_.Clone() : null;
            maxMtu_ = other.maxMtu_;
            channelLimits_ = other.channelLimits_ != null ? other.channelLimits_.Clone() : null;
            hwMagic_ = other.hwMagic_;
            stackProfile_ = other.stackProfile_;
            appConfigMaxSize_ = other.appConfigMaxSize_;
            firmwareVersion_ = other.firmwareVersion_ != null ? other.firmwareVersion_.Clone() : null;
            sinkState_ = other.sinkState_;
            // Deep-copies the preserved unknown fields. The UnknownFieldSet.Clone call is used so
            // that a null set on the source gives null here.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }
        /// <summary>
        /// The factory only makes an empty instance, and Parser then fills it through
        /// MergeFrom(CodedInputStream). A parsed message therefore starts from the same defaults as
        /// the parameterless constructor.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<SinkReadConfig> _parser = new Google.Protobuf.MessageParser<SinkReadConfig>(() =>
        {
            return new SinkReadConfig();
        });
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<SinkReadConfig> Parser { get { return _parser; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor { get { return Descriptor; } }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return global::Synovio.SynovioMessagesReflection.Descriptor.MessageTypes[14]; } }
        /// <summary>
        /// Stays null until MergeFrom meets a tag with no case of its own, or until another
        /// message's unknown fields are merged or cloned in.
        /// </summary>
        private Google.Protobuf.UnknownFieldSet _unknownFields;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SinkReadConfig Clone()
        {
            return new SinkReadConfig(this);
        }
        public const int SinkIdFieldNumber = 1;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string SinkId
        {
            get { return sinkId_; }
            set
            {
                // CheckNotNull throws ArgumentNullException for null. An empty string is the only
                // way to mean "no sink id", and an empty id is neither written nor hashed.
                sinkId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "node_role" field.</summary>
        public const int NodeRoleFieldNumber = 2;
        /// <summary>
        /// Null means the field is absent. WriteTo skips it and MergeFrom creates it on demand.
        /// </summary>
        private global::Synovio.NodeRole nodeRole_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Synovio.NodeRole NodeRole {
          get { return nodeRole_; }
          set {
            // Unlike SinkId, the message-typed setters accept null, which clears the field.
            nodeRole_ = value;
          }
        }

        /// <summary>Field number for the "node_address" field.</summary>
        public const int NodeAddressFieldNumber = 3;
        private uint nodeAddress_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint NodeAddress {
          get { return nodeAddress_; }
          set {
            nodeAddress_ = value;
          }
        }

        /// <summary>Field number for the "network_address" field.</summary>
        public const int NetworkAddressFieldNumber = 4;
        /// <summary>
        /// The only 64-bit field. It is written with WriteUInt64 and sized with ComputeUInt64Size,
        /// so a value above uint.MaxValue round-trips intact.
        /// </summary>
        private ulong networkAddress_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong NetworkAddress {
          get { return networkAddress_; }
          set {
            networkAddress_ = value;
          }
        }

        /// <summary>Field number for the "network_channel" field.</summary>
        public const int NetworkChannelFieldNumber = 5;
        private uint networkChannel_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint NetworkChannel {
          get { return networkChannel_; }
          set {
            networkChannel_ = value;
          }
        }

        /// <summary>Field number for the "app_config" field.</summary>
        public const int AppConfigFieldNumber = 6;
        private global::Synovio.AppConfigData appConfig_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Synovio.AppConfigData AppConfig {
          get { return appConfig_; }
          set {
            appConfig_ = value;
          }
        }

        /// <summary>Field number for the "channel_map" field.</summary>
        public const int ChannelMapFieldNumber = 7;
        private uint channelMap_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint ChannelMap {
          get { return channelMap_; }
          set {
            channelMap_ = value;
          }
        }

        /// <summary>Field number for the "are_keys_set" field.</summary>
        public const int AreKeysSetFieldNumber = 8;
        /// <summary>
        /// False is the default and is never written, so a stream cannot tell false apart from "not
        /// sent".
        /// </summary>
        private bool areKeysSet_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool AreKeysSet {
          get { return areKeysSet_; }
          set {
            areKeysSet_ = value;
          }
        }

        /// <summary>Field number for the "current_ac_range" field.</summary>
        public const int CurrentAcRangeFieldNumber = 9;
        /// <summary>
        /// CurrentAcRange and AcLimits share the AccessCycleRange type but are separate instances,
        /// cloned, merged and compared independently.
        /// </summary>
        private global::Synovio.AccessCycleRange currentAcRange_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Synovio.AccessCycleRange CurrentAcRange {
          get { return currentAcRange_; }
          set {
            currentAcRange_ = value;
          }
        }

        /// <summary>Field number for the "ac_limits" field.</summary>
        public const int AcLimitsFieldNumber = 10;
        private global::Synovio.AccessCycleRange acLimits_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Synovio.AccessCycleRange AcLimits {
          get { return acLimits_; }
          set {
            acLimits_ = value;
          }
        }

        /// <summary>Field number for the "max_mtu" field.</summary>
        public const int MaxMtuFieldNumber = 11;
        private uint maxMtu_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint MaxMtu {
          get { return maxMtu_; }
          set {
            maxMtu_ = value;
          }
        }

        /// <summary>Field number for the "channel_limits" field.</summary>
        public const int ChannelLimitsFieldNumber = 12;
        private global::Synovio.ChannelRange channelLimits_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Synovio.ChannelRange ChannelLimits {
          get { return channelLimits_; }
          set {
            channelLimits_ = value;
          }
        }

        /// <summary>Field number for the "hw_magic" field.</summary>
        public const int HwMagicFieldNumber = 13;
        private uint hwMagic_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint HwMagic {
          get { return hwMagic_; }
          set {
            hwMagic_ = value;
          }
        }

        /// <summary>Field number for the "stack_profile" field.</summary>
        public const int StackProfileFieldNumber = 14;
        private uint stackProfile_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint StackProfile {
          get { return stackProfile_; }
          set {
            stackProfile_ = value;
          }
        }

        /// <summary>Field number for the "app_config_max_size" field.</summary>
        public const int AppConfigMaxSizeFieldNumber = 15;
        private uint appConfigMaxSize_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint AppConfigMaxSize {
          get { return appConfigMaxSize_; }
          set {
            appConfigMaxSize_ = value;
          }
        }

        /// <summary>Field number for the "firmware_version" field.</summary>
        public const int FirmwareVersionFieldNumber = 16;
        private global::Synovio.FirmwareVersion firmwareVersion_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Synovio.FirmwareVersion FirmwareVersion {
          get { return firmwareVersion_; }
          set {
            firmwareVersion_ = value;
          }
        }

        /// <summary>Field number for the "sink_state" field.</summary>
        public const int SinkStateFieldNumber = 17;
        /// <summary>
        /// The default member has the numeric value 0. WriteTo, CalculateSize, GetHashCode and
        /// MergeFrom all test against 0, so that member is never put on the wire.
        /// </summary>
        private global::Synovio.OnOffState sinkState_;
              [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Synovio.OnOffState SinkState {
          get { return sinkState_; }
          set {
            sinkState_ = value;
          }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          // Casting with "as" turns a non-SinkReadConfig argument into null, which the typed
          // overload treats as unequal.
          return Equals(other as SinkReadConfig);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(SinkReadConfig other) {
          // A null argument is never equal, so x.Equals(null) returns false rather than throwing.
          if (ReferenceEquals(other, null)) {
            return false;
          }
          // The same reference is equal at once, without comparing each field.
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // String != compares by value, so two distinct string objects holding the same id are
          // equal.
          if (SinkId != other.SinkId) return false;
          // object.Equals handles null on either side. A null sub-message and an empty, non-null
          // one count as different.
          if (!object.Equals(NodeRole, other.NodeRole)) return false;
          if (NodeAddress != other.NodeAddress) return false;
          if (NetworkAddress != other.NetworkAddress) return false;
          if (NetworkChannel != other.NetworkChannel) return false;
          if (!object.Equals(AppConfig, other.AppConfig)) return false;
          if (ChannelMap != other.ChannelMap) return false;
          if (AreKeysSet != other.AreKeysSet) return false;
          if (!object.Equals(CurrentAcRange, other.CurrentAcRange)) return false;
          if (!object.Equals(AcLimits, other.AcLimits)) return false;
          if (MaxMtu != other.MaxMtu) return false;
          if (!object.Equals(ChannelLimits, other.ChannelLimits)) return false;
          if (HwMagic != other.HwMagic) return false;
          if (StackProfile != other.StackProfile) return false;
          if (AppConfigMaxSize != other.AppConfigMaxSize) return false;
          if (!object.Equals(FirmwareVersion, other.FirmwareVersion)) return false;
          if (SinkState != other.SinkState) return false;
          // Unknown fields take part in equality, so two messages with the same known fields but
          // different preserved extra tags are not equal.
          return Equals(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Each set field XORs its hash in. A field at its default adds nothing, so an instance
          // from the parameterless constructor hashes to 1.
          int hash = 1;
          if (SinkId.Length != 0) hash ^= SinkId.GetHashCode();
          if (nodeRole_ != null) hash ^= NodeRole.GetHashCode();
          if (NodeAddress != 0) hash ^= NodeAddress.GetHashCode();
          if (NetworkAddress != 0UL) hash ^= NetworkAddress.GetHashCode();
          if (NetworkChannel != 0) hash ^= NetworkChannel.GetHashCode();
          if (appConfig_ != null) hash ^= AppConfig.GetHashCode();
          if (ChannelMap != 0) hash ^= ChannelMap.GetHashCode();
          if (AreKeysSet != false) hash ^= AreKeysSet.GetHashCode();
          if (currentAcRange_ != null) hash ^= CurrentAcRange.GetHashCode();
          if (acLimits_ != null) hash ^= AcLimits.GetHashCode();
          if (MaxMtu != 0) hash ^= MaxMtu.GetHashCode();
          if (channelLimits_ != null) hash ^= ChannelLimits.GetHashCode();
          if (HwMagic != 0) hash ^= HwMagic.GetHashCode();
          if (StackProfile != 0) hash ^= StackProfile.GetHashCode();
          if (AppConfigMaxSize != 0) hash ^= AppConfigMaxSize.GetHashCode();
          if (firmwareVersion_ != null) hash ^= FirmwareVersion.GetHashCode();
          if (SinkState != 0) hash ^= SinkState.GetHashCode();
          // Unknown fields are mixed in too, keeping GetHashCode in line with Equals, which also
          // compares them.
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          // Produces a JSON rendering for debugging and logs. Fields at their defaults don't
          // appear in the text.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Fields go out in field-number order, and each is skipped while at its default. An
          // all-default message writes only its unknown fields, or no bytes at all.
          if (SinkId.Length != 0) {
            // The tag byte is (field number << 3) | wire type. Field 1 with wire type 2
            // (length-delimited) gives 8 + 2 = 10, followed by the length and the UTF-8 bytes.
            output.WriteRawTag(10);
            output.WriteString(SinkId);
          }
          if (nodeRole_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(NodeRole);
          }
          if (NodeAddress != 0) {
            // Field 3 with wire type 0 (varint) gives 3 << 3 = 24. The value follows as a varint,
            // so 300 takes two bytes.
            output.WriteRawTag(24);
            output.WriteUInt32(NodeAddress);
          }
          if (NetworkAddress != 0UL) {
            output.WriteRawTag(32);
            output.WriteUInt64(NetworkAddress);
          }
          if (NetworkChannel != 0) {
            output.WriteRawTag(40);
            output.WriteUInt32(NetworkChannel);
          }
          if (appConfig_ != null) {
            output.WriteRawTag(50);
            output.WriteMessage(AppConfig);
          }
          if (ChannelMap != 0) {
            output.WriteRawTag(56);
            output.WriteUInt32(ChannelMap);
          }
          if (AreKeysSet != false) {
            output.WriteRawTag(64);
            output.WriteBool(AreKeysSet);
          }
          if (currentAcRange_ != null) {
            output.WriteRawTag(74);
            output.WriteMessage(CurrentAcRange);
          }
          if (acLimits_ != null) {
            output.WriteRawTag(82);
            output.WriteMessage(AcLimits);
          }
          if (MaxMtu != 0) {
            output.WriteRawTag(88);
            output.WriteUInt32(MaxMtu);
          }
          if (channelLimits_ != null) {
            output.WriteRawTag(98);
            output.WriteMessage(ChannelLimits);
          }
          if (HwMagic != 0) {
            output.WriteRawTag(104);
            output.WriteUInt32(HwMagic);
          }
          if (StackProfile != 0) {
            output.WriteRawTag(112);
            output.WriteUInt32(StackProfile);
          }
          if (AppConfigMaxSize != 0) {
            output.WriteRawTag(120);
            output.WriteUInt32(AppConfigMaxSize);
          }
          if (firmwareVersion_ != null) {
            // Field 16 with wire type 2 gives 130, which does not fit in a one-byte varint. It is
            // therefore written as the two varint bytes 130 and 1, low seven bits first with the
            // continuation bit set.
            output.WriteRawTag(130, 1);
            output.WriteMessage(FirmwareVersion);
          }
          if (SinkState != 0) {
            output.WriteRawTag(136, 1);
            // Field 17 with wire type 0 gives 136, written as 136 and 1. The enum goes out as its
            // int value in varint form.
            output.WriteEnum((int) SinkState);
          }
          if (_unknownFields != null) {
            // Writes the preserved unknown tags last, after the known fields, so a message parsed
            // with extra fields reproduces them.
            _unknownFields.WriteTo(output);
          }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          // Must add exactly what WriteTo emits, field by field. Callers use it for length
          // prefixes, so a mismatch would corrupt the framing.
          int size = 0;
          if (SinkId.Length != 0) {
            // One byte for tag 10 plus the length varint plus the UTF-8 bytes. SinkId "ab" gives 1
            // + 1 + 2 = 4 bytes.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(SinkId);
          }
          if (nodeRole_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(NodeRole);
          }
          if (NodeAddress != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NodeAddress);
          }
          if (NetworkAddress != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(NetworkAddress);
          }
          if (NetworkChannel != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NetworkChannel);
          }
          if (appConfig_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(AppConfig);
          }
          if (ChannelMap != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ChannelMap);
          }
          if (AreKeysSet != false) {
            // One tag byte plus one varint byte, since a bool encodes as the single value 1 and
            // this branch only runs when the bool is true.
            size += 1 + 1;
          }
          if (currentAcRange_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentAcRange);
          }
          if (acLimits_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(AcLimits);
          }
          if (MaxMtu != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MaxMtu);
          }
          if (channelLimits_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChannelLimits);
          }
          if (HwMagic != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(HwMagic);
          }
          if (StackProfile != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(StackProfile);
          }
          if (AppConfigMaxSize != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(AppConfigMaxSize);
          }
          if (firmwareVersion_ != null) {
            // Two bytes for the two-byte tag 130, 1, plus the length prefix and body from
            // ComputeMessageSize.
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(FirmwareVersion);
          }
          if (SinkState != 0) {
            // Two tag bytes, then the enum's varint size. A negative int value would take ten
            // bytes there.
            size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) SinkState);
          }
          if (_unknownFields != null) {
            // Adds the bytes WriteTo will emit for the preserved unknown tags.
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(SinkReadConfig other) {
          // Merging from null is a no-op, not an error.
          if (other == null) {
            return;
          }
          // Scalars are copied only when the source holds a non-default value. Merging therefore
          // cannot reset a field to zero, false or empty; it can only overwrite with a set value.
          if (other.SinkId.Length != 0) {
            SinkId = other.SinkId;
          }
          if (other.nodeRole_ != null) {
            // A missing target sub-message is created empty first, so the merge below always has
            // an instance to fill.
            if (nodeRole_ == null) {
              NodeRole = new global::Synovio.NodeRole();
            }
            // Sub-messages merge recursively rather than being replaced. Fields already set here
            // survive unless the source sub-message sets them too.
            NodeRole.MergeFrom(other.NodeRole);
          }
          if (other.NodeAddress != 0) {
            NodeAddress = other.NodeAddress;
          }
          if (other.NetworkAddress != 0UL) {
            NetworkAddress = other.NetworkAddress;
          }
          if (other.NetworkChannel != 0) {
            NetworkChannel = other.NetworkChannel;
          }
          if (other.appConfig_ != null) {
            if (appConfig_ == null) {
              AppConfig = new global::Synovio.AppConfigData();
            }
            AppConfig.MergeFrom(other.AppConfig);
          }
          if (other.ChannelMap != 0) {
            ChannelMap = other.ChannelMap;
          }
          // Because only true is copied, a merge can turn AreKeysSet on but never back off.
          if (other.AreKeysSet != false) {
            AreKeysSet = other.AreKeysSet;
          }
          if (other.currentAcRange_ != null) {
            if (currentAcRange_ == null) {
              CurrentAcRange = new global::Synovio.AccessCycleRange();
            }
            CurrentAcRange.MergeFrom(other.CurrentAcRange);
          }
          if (other.acLimits_ != null) {
            if (acLimits_ == null) {
              AcLimits = new global::Synovio.AccessCycleRange();
            }
            AcLimits.MergeFrom(other.AcLimits);
          }
          if (other.MaxMtu != 0) {
            MaxMtu = other.MaxMtu;
          }
          if (other.channelLimits_ != null) {
            if (channelLimits_ == null) {
              ChannelLimits = new global::Synovio.ChannelRange();
            }
            ChannelLimits.MergeFrom(other.ChannelLimits);
          }
          if (other.HwMagic != 0) {
            HwMagic = other.HwMagic;
          }
          if (other.StackProfile != 0) {
            StackProfile = other.StackProfile;
          }
          if (other.AppConfigMaxSize != 0) {
            AppConfigMaxSize = other.AppConfigMaxSize;
          }
          if (other.firmwareVersion_ != null) {
            if (firmwareVersion_ == null) {
              FirmwareVersion = new global::Synovio.FirmwareVersion();
            }
            FirmwareVersion.MergeFrom(other.FirmwareVersion);
          }
          if (other.SinkState != 0) {
            SinkState = other.SinkState;
          }
          // Combines both unknown sets. With nothing on either side the result stays null.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 at the end of the input, which ends the loop. Each other value is
          // the full tag, field number and wire type together.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              // Any tag without its own case, including a known field number with an unexpected
              // wire type, is stored in _unknownFields instead of being rejected.
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                // A scalar seen more than once in the stream ends with its last value, because
                // each read overwrites the previous one.
                SinkId = input.ReadString();
                break;
              }
              case 18: {
                // An existing sub-message is reused, so repeated occurrences of tag 18 and any
                // value already present are merged rather than replaced.
                if (nodeRole_ == null) {
                  NodeRole = new global::Synovio.NodeRole();
                }
                // ReadMessage reads the length prefix and then merges exactly that many bytes into
                // NodeRole.
                input.ReadMessage(NodeRole);
                break;
              }
              case 24: {
                NodeAddress = input.ReadUInt32();
                break;
              }
              case 32: {
                NetworkAddress = input.ReadUInt64();
                break;
              }
              case 40: {
                NetworkChannel = input.ReadUInt32();
                break;
              }
              case 50: {
                if (appConfig_ == null) {
                  AppConfig = new global::Synovio.AppConfigData();
                }
                input.ReadMessage(AppConfig);
                break;
              }
              case 56: {
                ChannelMap = input.ReadUInt32();
                break;
              }
              case 64: {
                // A bool is read as a varint, and any non-zero value becomes true.
                AreKeysSet = input.ReadBool();
                break;
              }
              case 74: {
                if (currentAcRange_ == null) {
                  CurrentAcRange = new global::Synovio.AccessCycleRange();
                }
                input.ReadMessage(CurrentAcRange);
                break;
              }
              case 82: {
                if (acLimits_ == null) {
                  AcLimits = new global::Synovio.AccessCycleRange();
                }
                input.ReadMessage(AcLimits);
                break;
              }
              case 88: {
                MaxMtu = input.ReadUInt32();
                break;
              }
              case 98: {
                if (channelLimits_ == null) {
                  ChannelLimits = new global::Synovio.ChannelRange();
                }
                input.ReadMessage(ChannelLimits);
                break;
              }
              case 104: {
                HwMagic = input.ReadUInt32();
                break;
              }
              case 112: {
                StackProfile = input.ReadUInt32();
                break;
              }
              case 120: {
                AppConfigMaxSize = input.ReadUInt32();
                break;
              }
              // The switch matches the decoded tag value 130, not the first raw byte. The two wire
              // bytes 130, 1 decode to this one value.
              case 130: {
                if (firmwareVersion_ == null) {
                  FirmwareVersion = new global::Synovio.FirmwareVersion();
                }
                input.ReadMessage(FirmwareVersion);
                break;
              }
              case 136: {
                // ReadEnum returns an int that is cast with no range check. A number with no named
                // OnOffState member is kept as that number, and WriteTo writes it back unchanged.
                sinkState_ = (global::Synovio.OnOffState) input.ReadEnum();
                break;
              }
            }
          }
        }

    }
}
