/*
 * Builds the protobuf file descriptor for the Synovio message set from an embedded Base64 blob,
 * and defines GenericMessage, a wrapper that holds one optional SynovioMessage. The static
 * constructor of SynovioMessagesReflection runs once, on first use, and ties each listed CLR type
 * to its parser and property names. GenericMessage.Descriptor then indexes into that descriptor,
 * so GenericMessage's place in the registration list matters. GenericMessage is read from a
 * CodedInputStream by MergeFrom and written by WriteTo, and CalculateSize predicts the exact byte
 * count WriteTo will emit. Fields it does not recognise are kept in _unknownFields and written
 * back out, so a parse-then-write round trip preserves them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Synovio {

  /// <summary>Holder for reflection information generated from Protos/SynovioMessages.proto</summary>
  public static class SynovioMessagesReflection {
    /// <summary>
    /// Set only by the static constructor below; the public Descriptor property returns it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first access to any static member of this class, so the descriptor is
    /// fully built before any caller reads Descriptor.
    /// </summary>
    static SynovioMessagesReflection() {
      // If the concatenated text were malformed Base64, FromBase64String would throw a
      // FormatException. That exception escapes the static constructor as a
      // TypeInitializationException and leaves the class unusable for the rest of the process.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChxQcm90b3MvV2lyZXBhc01lc3NhZ2VzLnByb3RvEgdXaXJlcGFzIjoKDkdl",
            "bmVyaWNNZXNzYWdlEigKB3dpcmVwYXMYASABKAsyFy5XaXJlcGFzLldpcmVw",
            "YXNNZXNzYWdlIo0ECg5XaXJlcGFzTWVzc2FnZRIqCgxzdGF0dXNfZXZlbnQY",
            "ASABKAsyFC5XaXJlcGFzLlN0YXR1c0V2ZW50Ei8KD2dldF9jb25maWdzX3Jl",
            "cRgCIAEoCzIWLldpcmVwYXMuR2V0Q29uZmlnc1JlcRIxChBnZXRfY29uZmln",
            "c19yZXNwGAMgASgLMhcuV2lyZXBhcy5HZXRDb25maWdzUmVzcBItCg5zZXRf",
            "Y29uZmlnX3JlcRgEIAEoCzIVLldpcmVwYXMuU2V0Q29uZmlnUmVxEi8KD3Nl",
                "dF9jb25maWdfcmVzcBgFIAEoCzIWLldpcmVwYXMuU2V0Q29uZmlnUmVzcBIv",
                "Cg9zZW5kX3BhY2tldF9yZXEYBiABKAsyFi5XaXJlcGFzLlNlbmRQYWNrZXRS",
                "ZXESMQoQc2VuZF9wYWNrZXRfcmVzcBgHIAEoCzIXLldpcmVwYXMuU2VuZFBh",
                "Y2tldFJlc3ASOwoVcGFja2V0X3JlY2VpdmVkX2V2ZW50GAggASgLMhwuV2ly",
                "ZXBhcy5QYWNrZXRSZWNlaXZlZEV2ZW50EjMKFGdldF9nYXRld2F5X2luZm9f",
                "cmVxGA8gASgLMhUuV2lyZXBhcy5HZXRHd0luZm9SZXESNQoVZ2V0X2dhdGV3",
                "YXlfaW5mb19yZXNwGBAgASgLMhYuV2lyZXBhcy5HZXRHd0luZm9SZXNwIvAB",
                "Cg1TZW5kUGFja2V0UmVxEiYKBmhlYWRlchgBIAEoCzIWLldpcmVwYXMuUmVx",
                "dWVzdEhlYWRlchIbChNkZXN0aW5hdGlvbl9hZGRyZXNzGAIgASgNEhcKD3Nv",
                "dXJjZV9lbmRwb2ludBgDIAEoDRIcChRkZXN0aW5hdGlvbl9lbmRwb2ludBgE",
                "IAEoDRILCgNxb3MYBSABKA0SDwoHcGF5bG9hZBgGIAEoDBIYChBpbml0aWFs",
                "X2RlbGF5X21zGAcgASgNEhgKEGlzX3VuYWNrX2NzbWFfY2EYCCABKAgSEQoJ",
                "aG9wX2xpbWl0GAkgASgNIjkKDlNlbmRQYWNrZXRSZXNwEicKBmhlYWRlchgB",
                "IAEoCzIXLldpcmVwYXMuUmVzcG9uc2VIZWFkZXIioAIKE1BhY2tldFJlY2Vp",
                "dmVkRXZlbnQSJAoGaGVhZGVyGAEgASgLMhQuV2lyZXBhcy5FdmVudEhlYWRl",
                "chIWCg5zb3VyY2VfYWRkcmVzcxgCIAEoDRIbChNkZXN0aW5hdGlvbl9hZGRy",
                "ZXNzGAMgASgNEhcKD3NvdXJjZV9lbmRwb2ludBgEIAEoDRIcChRkZXN0aW5h",
                "dGlvbl9lbmRwb2ludBgFIAEoDRIWCg50cmF2ZWxfdGltZV9tcxgGIAEoDRIY",
                "ChByeF90aW1lX21zX2Vwb2NoGAcgASgEEgsKA3FvcxgIIAEoDRIPCgdwYXls",
                "b2FkGAkgASgMEhQKDHBheWxvYWRfc2l6ZRgKIAEoDRIRCglob3BfY291bnQY",
                "CyABKA0iMAoNUmVxdWVzdEhlYWRlchIOCgZyZXFfaWQYASABKAQSDwoHc2lu",
                "a19pZBgCIAEoCSI/CgtFdmVudEhlYWRlchINCgVnd19pZBgBIAEoCRIPCgdz",
                "aW5rX2lkGAIgASgJEhAKCGV2ZW50X2lkGAMgASgEImEKDlJlc3BvbnNlSGVh",
                "ZGVyEg4KBnJlcV9pZBgBIAEoBBINCgVnd19pZBgCIAEoCRIPCgdzaW5rX2lk",
                "GAMgASgJEh8KA3JlcxgEIAEoDjISLldpcmVwYXMuRXJyb3JDb2RlIksKD0Zp",
                "cm13YXJlVmVyc2lvbhINCgVtYWpvchgBIAEoDRINCgVtaW5vchgCIAEoDRIN",
                "CgVtYWludBgDIAEoDRILCgNkZXYYBCABKA0ivgEKCE5vZGVSb2xlEigKBHJv",
                "bGUYASABKA4yGi5XaXJlcGFzLk5vZGVSb2xlLkJhc2VSb2xlEioKBWZsYWdz",
                "GAIgAygOMhsuV2lyZXBhcy5Ob2RlUm9sZS5Sb2xlRmxhZ3MiMAoIQmFzZVJv",
                "bGUSCAoEU0lOSxAAEgoKBlJPVVRFUhABEg4KCk5PTl9ST1VURVIQAiIqCglS",
                "b2xlRmxhZ3MSDwoLTE9XX0xBVEVOQ1kQABIMCghBVVRPUk9MRRABIjIKEEFj",
                "Y2Vzc0N5Y2xlUmFuZ2USDgoGbWluX21zGAEgASgNEg4KBm1heF9tcxgCIAEo",
                "DSI4CgxDaGFubmVsUmFuZ2USEwoLbWluX2NoYW5uZWwYASABKA0SEwoLbWF4",
                "X2NoYW5uZWwYAiABKA0iTgoNQXBwQ29uZmlnRGF0YRIXCg9kaWFnX2ludGVy",
                "dmFsX3MYASABKA0SFwoPYXBwX2NvbmZpZ19kYXRhGAIgASgMEgsKA3NlcRgD",
                "IAEoDSI1CgtOZXR3b3JrS2V5cxIOCgZjaXBoZXIYASABKAwSFgoOYXV0aGVu",
                "dGljYXRpb24YAiABKAwirAQKDlNpbmtSZWFkQ29uZmlnEg8KB3NpbmtfaWQY",
                "ASABKAkSJAoJbm9kZV9yb2xlGAIgASgLMhEuV2lyZXBhcy5Ob2RlUm9sZRIU",
                "Cgxub2RlX2FkZHJlc3MYAyABKA0SFwoPbmV0d29ya19hZGRyZXNzGAQgASgE",
                "EhcKD25ldHdvcmtfY2hhbm5lbBgFIAEoDRIqCgphcHBfY29uZmlnGAYgASgL",
                "MhYuV2lyZXBhcy5BcHBDb25maWdEYXRhEhMKC2NoYW5uZWxfbWFwGAcgASgN",
                "EhQKDGFyZV9rZXlzX3NldBgIIAEoCBIzChBjdXJyZW50X2FjX3JhbmdlGAkg",
                "ASgLMhkuV2lyZXBhcy5BY2Nlc3NDeWNsZVJhbmdlEiwKCWFjX2xpbWl0cxgK",
                "IAEoCzIZLldpcmVwYXMuQWNjZXNzQ3ljbGVSYW5nZRIPCgdtYXhfbXR1GAsg",
                "ASgNEi0KDmNoYW5uZWxfbGltaXRzGAwgASgLMhUuV2lyZXBhcy5DaGFubmVs",
                "UmFuZ2USEAoIaHdfbWFnaWMYDSABKA0SFQoNc3RhY2tfcHJvZmlsZRgOIAEo",
                "DRIbChNhcHBfY29uZmlnX21heF9zaXplGA8gASgNEjIKEGZpcm13YXJlX3Zl",
                "cnNpb24YECABKAsyGC5XaXJlcGFzLkZpcm13YXJlVmVyc2lvbhInCgpzaW5r",
                "X3N0YXRlGBEgASgOMhMuV2lyZXBhcy5Pbk9mZlN0YXRlItECCg1TaW5rTmV3",
                "Q29uZmlnEg8KB3NpbmtfaWQYASABKAkSJAoJbm9kZV9yb2xlGAIgASgLMhEu",
                "V2lyZXBhcy5Ob2RlUm9sZRIUCgxub2RlX2FkZHJlc3MYAyABKA0SFwoPbmV0",
                "d29ya19hZGRyZXNzGAQgASgEEhcKD25ldHdvcmtfY2hhbm5lbBgFIAEoDRIq",
                "CgphcHBfY29uZmlnGAYgASgLMhYuV2lyZXBhcy5BcHBDb25maWdEYXRhEhMK",
                "C2NoYW5uZWxfbWFwGAcgASgNEiIKBGtleXMYCCABKAsyFC5XaXJlcGFzLk5l",
                "dHdvcmtLZXlzEjMKEGN1cnJlbnRfYWNfcmFuZ2UYCSABKAsyGS5XaXJlcGFz",
                "LkFjY2Vzc0N5Y2xlUmFuZ2USJwoKc2lua19zdGF0ZRgKIAEoDjITLldpcmVw",
                "YXMuT25PZmZTdGF0ZSJyCgtHYXRld2F5SW5mbxIcChRjdXJyZW50X3RpbWVf",
                "c19lcG9jaBgBIAEoBBIQCghnd19tb2RlbBgCIAEoCRISCgpnd192ZXJzaW9u",
                "GAMgASgJEh8KF2ltcGxlbWVudGVkX2FwaV92ZXJzaW9uGAQgASgNImgKC1N0",
                "YXR1c0V2ZW50EiQKBmhlYWRlchgBIAEoCzIULldpcmVwYXMuRXZlbnRIZWFk",
                "ZXISDwoHdmVyc2lvbhgCIAEoDRIiCgVzdGF0ZRgDIAEoDjITLldpcmVwYXMu",
                "T25PZmZTdGF0ZSI3Cg1HZXRDb25maWdzUmVxEiYKBmhlYWRlchgBIAEoCzIW",
                "LldpcmVwYXMuUmVxdWVzdEhlYWRlciJjCg5HZXRDb25maWdzUmVzcBInCgZo",
                "ZWFkZXIYASABKAsyFy5XaXJlcGFzLlJlc3BvbnNlSGVhZGVyEigKB2NvbmZp",
                "Z3MYAiADKAsyFy5XaXJlcGFzLlNpbmtSZWFkQ29uZmlnIl4KDFNldENvbmZp",
                "Z1JlcRImCgZoZWFkZXIYASABKAsyFi5XaXJlcGFzLlJlcXVlc3RIZWFkZXIS",
                "JgoGY29uZmlnGAIgASgLMhYuV2lyZXBhcy5TaW5rTmV3Q29uZmlnImEKDVNl",
                "dENvbmZpZ1Jlc3ASJwoGaGVhZGVyGAEgASgLMhcuV2lyZXBhcy5SZXNwb25z",
                "ZUhlYWRlchInCgZjb25maWcYAiABKAsyFy5XaXJlcGFzLlNpbmtSZWFkQ29u",
                "ZmlnIjYKDEdldEd3SW5mb1JlcRImCgZoZWFkZXIYASABKAsyFi5XaXJlcGFz",
                "LlJlcXVlc3RIZWFkZXIiXAoNR2V0R3dJbmZvUmVzcBInCgZoZWFkZXIYASAB",
                "KAsyFy5XaXJlcGFzLlJlc3BvbnNlSGVhZGVyEiIKBGluZm8YAiABKAsyFC5X",
                "aXJlcGFzLkdhdGV3YXlJbmZvKh0KCk9uT2ZmU3RhdGUSBgoCT04QABIHCgNP",
                "RkYQASr5BAoJRXJyb3JDb2RlEgYKAk9LEAASEgoOSU5URVJOQUxfRVJST1IQ",
                "ARITCg9JTlZBTElEX1NJTktfSUQQAhIQCgxJTlZBTElEX1JPTEUQAxIbChdJ",
                "TlZBTElEX05FVFdPUktfQUREUkVTUxAEEhsKF0lOVkFMSURfTkVUV09SS19D",
                "SEFOTkVMEAUSFwoTSU5WQUxJRF9DSEFOTkVMX01BUBAGEhgKFElOVkFMSURf",
                "TkVUV09SS19LRVlTEAcSFAoQSU5WQUxJRF9BQ19SQU5HRRAIEhYKEklOVkFM",
                "SURfU0lOS19TVEFURRAJEhgKFElOVkFMSURfREVTVF9BRERSRVNTEAoSGQoV",
                "SU5WQUxJRF9ERVNUX0VORFBPSU5UEAsSGAoUSU5WQUxJRF9TUkNfRU5EUE9J",
                "TlQQDBIPCgtJTlZBTElEX1FPUxANEhgKFElOVkFMSURfREFUQV9QQVlMT0FE",
                "EA4SFgoSSU5WQUxJRF9TQ1JBVENIUEFEEA8SGwoXSU5WQUxJRF9TQ1JBVENI",
                "UEFEX1NJWkUQEBIbChdJTlZMQUlEX1NFUVVFTkNFX05VTUJFUhAREhgKFElO",
                "VkFMSURfUkVCT09UX0RFTEFZEBISGQoVSU5WQUxJRF9ESUFHX0lOVEVSVkFM",
                "EBMSFgoSSU5WQUxJRF9BUFBfQ09ORklHEBQSEQoNSU5WQUxJRF9QQVJBTRAV",
                "EhkKFU5PX1NDUkFUQ0hQQURfUFJFU0VOVBAWEhEKDUFDQ0VTU19ERU5JRUQQ",
                "FxIZChVSRVFVRVNUX05FRURTX1NJTktfSUQQGBIZChVJTlZBTElEX01BWF9I",
                "T1BfQ09VTlQQGWIGcHJvdG8z"));
      // The empty dependency array means the descriptor is built with no imported files. The first
      // GeneratedClrTypeInfo argument lists the top-level enums; the second has one entry per
      // message, giving its CLR type, parser and property names. The protobuf runtime matches
      // these entries to the descriptor's message types and fields by position, so reordering
      // either list breaks reflection.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Synovio.OnOffState), typeof(global::Synovio.ErrorCode), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.GenericMessage), global::Synovio.GenericMessage.Parser, new[]{ "Synovio" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.SynovioMessage), global::Synovio.SynovioMessage.Parser, new[]{ "StatusEvent", "GetConfigsReq", "GetConfigsResp", "SetConfigReq", "SetConfigResp", "SendPacketReq", "SendPacketResp", "PacketReceivedEvent", "GetGatewayInfoReq", "GetGatewayInfoResp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.SendPacketReq), global::Synovio.SendPacketReq.Parser, new[]{ "Header", "DestinationAddress", "SourceEndpoint", "DestinationEndpoint", "Qos", "Payload", "InitialDelayMs", "IsUnackCsmaCa", "HopLimit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.SendPacketResp), global::Synovio.SendPacketResp.Parser, new[]{ "Header" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.PacketReceivedEvent), global::Synovio.PacketReceivedEvent.Parser, new[]{ "Header", "SourceAddress", "DestinationAddress", "SourceEndpoint", "DestinationEndpoint", "TravelTimeMs", "RxTimeMsEpoch", "Qos", "Payload", "PayloadSize", "HopCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.RequestHeader), global::Synovio.RequestHeader.Parser, new[]{ "ReqId", "SinkId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.EventHeader), global::Synovio.EventHeader.Parser, new[]{ "GwId", "SinkId", "EventId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.ResponseHeader), global::Synovio.ResponseHeader.Parser, new[]{ "ReqId", "GwId", "SinkId", "Res" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.FirmwareVersion), global::Synovio.FirmwareVersion.Parser, new[]{ "Major", "Minor", "Maint", "Dev" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.NodeRole), global::Synovio.NodeRole.Parser, new[]{ "Role", "Flags" }, null, new[]{ typeof(global::Synovio.NodeRole.Types.BaseRole), typeof(global::Synovio.NodeRole.Types.RoleFlags) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.AccessCycleRange), global::Synovio.AccessCycleRange.Parser, new[]{ "MinMs", "MaxMs" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.ChannelRange), global::Synovio.ChannelRange.Parser, new[]{ "MinChannel", "MaxChannel" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.AppConfigData), global::Synovio.AppConfigData.Parser, new[]{ "DiagIntervalS", "AppConfigData_", "Seq" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.NetworkKeys), global::Synovio.NetworkKeys.Parser, new[]{ "Cipher", "Authentication" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.SinkReadConfig), global::Synovio.SinkReadConfig.Parser, new[]{ "SinkId", "NodeRole", "NodeAddress", "NetworkAddress", "NetworkChannel", "AppConfig", "ChannelMap", "AreKeysSet", "CurrentAcRange", "AcLimits", "MaxMtu", "ChannelLimits", "HwMagic", "StackProfile", "AppConfigMaxSize", "FirmwareVersion", "SinkState" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.SinkNewConfig), global::Synovio.SinkNewConfig.Parser, new[]{ "SinkId", "NodeRole", "NodeAddress", "NetworkAddress", "NetworkChannel", "AppConfig", "ChannelMap", "Keys", "CurrentAcRange", "SinkState" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.GatewayInfo), global::Synovio.GatewayInfo.Parser, new[]{ "CurrentTimeSEpoch", "GwModel", "GwVersion", "ImplementedApiVersion" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.StatusEvent), global::Synovio.StatusEvent.Parser, new[]{ "Header", "Version", "State" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.GetConfigsReq), global::Synovio.GetConfigsReq.Parser, new[]{ "Header" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.GetConfigsResp), global::Synovio.GetConfigsResp.Parser, new[]{ "Header", "Configs" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.SetConfigReq), global::Synovio.SetConfigReq.Parser, new[]{ "Header", "Config" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.SetConfigResp), global::Synovio.SetConfigResp.Parser, new[]{ "Header", "Config" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.GetGwInfoReq), global::Synovio.GetGwInfoReq.Parser, new[]{ "Header" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Synovio.GetGwInfoResp), global::Synovio.GetGwInfoResp.Parser, new[]{ "Header", "Info" }, null, null, null)
          }));
    }
    #region Descriptor
    /// <summary>
    /// Returns the descriptor built in the static constructor; reading it triggers that constructor
    /// if it has not run yet.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion
  }
  #region Messages
  /// <summary>
  ///Upper level generic message
  /// </summary>
  public sealed class GenericMessage : pb::IMessage<GenericMessage> {
    /// <summary>
    /// Shared by all callers; the factory lambda gives each parse a fresh, empty GenericMessage,
    /// which the parser then fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<GenericMessage> _parser = new pb::MessageParser<GenericMessage>(() => new GenericMessage());
    /// <summary>
    /// Stays null until the input holds a tag this class does not handle, or until a merge brings
    /// unknown fields in; the null checks in WriteTo, CalculateSize and GetHashCode rely on that.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GenericMessage> Parser { get { return _parser; } }

    /// <summary>
    /// Index 0 must match GenericMessage's position as the first message entry registered in the
    /// reflection constructor; moving that entry without changing this index would return another
    /// message's descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Synovio.SynovioMessagesReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves both Synovio and _unknownFields null, which is the empty message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GenericMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GenericMessage(GenericMessage other) : this() {
      // This is a deep copy. The nested message is cloned, so editing the copy's Synovio leaves
      // the original untouched.
      synovio_ = other.synovio_ != null ? other.synovio_.Clone() : null;
      // Unknown fields are carried over through UnknownFieldSet.Clone, so the copy writes out the
      // same unrecognised fields as the original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GenericMessage Clone() {
      // Delegates to the copy constructor, so Clone() and new GenericMessage(x) give the same
      // result.
      return new GenericMessage(this);
    }

    /// <summary>Field number for the "synovio" field.</summary>
    public const int SynovioFieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent; WriteTo, CalculateSize and GetHashCode then skip it instead of
    /// treating it as an empty nested message.
    /// </summary>
    private global::Synovio.SynovioMessage synovio_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Synovio.SynovioMessage Synovio {
      get { return synovio_; }
      // Stores the reference as given, so later edits to the passed SynovioMessage show through
      // this message; assigning null clears the field.
      set {
        synovio_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // An argument that is not a GenericMessage becomes null through the as cast, so the typed
      // overload returns false for it.
      return Equals(other as GenericMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(GenericMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The static object.Equals treats two null Synovio values as equal and one null as unequal;
      // otherwise it defers to SynovioMessage's own Equals.
      if (!object.Equals(Synovio, other.Synovio)) return false;
      // This two-argument call resolves to the static object.Equals. Two messages with no unknown
      // fields therefore compare equal, and one with unknown fields never equals one without.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each present part, so an empty message hashes to 1. Equal messages
      // hash alike because Equals compares the same two parts.
      int hash = 1;
      if (synovio_ != null) hash ^= Synovio.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Gives the JSON diagnostic rendering for logs and debugging; it is not the binary wire form
      // that WriteTo produces.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A null Synovio writes nothing at all, so an empty GenericMessage serialises to zero bytes
      // plus any unknown fields.
      if (synovio_ != null) {
        // Tag 10 is field number 1 shifted left three bits (8), ORed with wire type 2 for
        // length-delimited data: 8 | 2 = 10.
        output.WriteRawTag(10);
        // WriteMessage emits a varint length before the nested bytes; CalculateSize counts that
        // same prefix.
        output.WriteMessage(Synovio);
      }
      if (_unknownFields != null) {
        // Unknown fields always go out after field 1, so a round trip keeps them but may move them
        // relative to the known field.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (synovio_ != null) {
        // One byte for tag 10, plus ComputeMessageSize, which counts the length prefix and the
        // body. For example, a 5-byte nested message costs 1 + (1 + 5) = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Synovio);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      // Must equal exactly what WriteTo produces; a caller that sizes a buffer from it would
      // otherwise get truncated or padded output.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(GenericMessage other) {
      // Merging from null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // If other has no Synovio, this message's value is left untouched. If other has one, it is
      // merged field by field into the existing instance, or into a new one when this side was
      // empty.
      if (other.synovio_ != null) {
        if (synovio_ == null) {
          Synovio = new global::Synovio.SynovioMessage();
        }
        Synovio.MergeFrom(other.Synovio);
      }
      // Unknown fields from both sides are combined; neither set replaces the other.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is used up, or once the length limit set by an enclosing
      // ReadMessage is reached, and that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag other than 10 is stored rather than rejected, including tag 8, which is
            // field 1 sent as a varint. Stored tags are written back out by WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // When field 1 appears more than once in the input, later occurrences merge into the
            // existing SynovioMessage instead of replacing it. This follows the protobuf rule for
            // repeated embedded-message fields.
            if (synovio_ == null) {
              Synovio = new global::Synovio.SynovioMessage();
            }
            // ReadMessage reads the length prefix and limits parsing of the nested message to
            // exactly that many bytes.
            input.ReadMessage(Synovio);
            break;
          }
        }
      }
    }

  }
  #endregion
}

#endregion Designer generated code
