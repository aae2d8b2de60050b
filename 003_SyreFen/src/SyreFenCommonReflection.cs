#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SyreFen {

  /// <summary>
  /// Static, so it has no instances and no per-call state. Its only job is to own the file-level
  /// descriptor, and the whole class is just that descriptor field plus its initializer. Anything
  /// that needs schema metadata for this namespace goes through the Descriptor property below, so
  /// code that walks message or enum descriptors depends on this class being initialized
  /// successfully.
  /// </summary>
  public static class SyreFenCommonReflection {

    #region Descriptor
    /// <summary>
    /// Returns the single FileDescriptor built by the static constructor; repeated reads give the
    /// same object, not a rebuilt copy. Through the library's FileDescriptor API, callers can list
    /// message and enum descriptors from the returned object in declaration order. They can also
    /// reach the imported JalnotorCommon descriptor through its Dependencies. There is no setter,
    /// so nothing outside this class can replace the schema once it is built.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Written exactly once, inside the static constructor, and never reassigned anywhere else in
    /// this class. The runtime finishes the type initializer before any other thread can read the
    /// Descriptor property. Readers therefore never see a half-built value, and no locking is
    /// needed around it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, just before the first access to any static member of this class; because an
    /// explicit static constructor is declared, the runtime does not start it any earlier. It can
    /// throw in several ways: the base64 text is malformed, the type table disagrees with the
    /// descriptor bytes, or the dependency's own initializer fails. In any of these cases the
    /// runtime does not retry. Every later read of Descriptor then throws
    /// TypeInitializationException, which also breaks every message type that relies on this
    /// descriptor.
    /// </summary>
    static SyreFenCommonReflection() {
      // The quoted chunks are joined with no separator into a single base64 text, so the chunk
      // boundaries carry no meaning and only the characters themselves count. FromBase64String
      // turns that text into the serialized descriptor bytes and throws FormatException on invalid
      // characters or bad length. Changing any chunk changes the schema the library sees. The
      // names, field order and type counts in the GeneratedClrTypeInfo table below must then still
      // match it, or the FromGeneratedCode call fails. Every SyreFenMicroservice message and
      // SyreFenFileChunk lists LastError as its first property name, which that table must keep in
      // step with the bytes.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiNQcm90b3MvVGFnc2V0L0VsYVRhZ3NldENvbW1vbi5wcm90bxIJRWxhVGFn",
            "c2V0Gh1Qcm90b3MvQ29tbW9uL0VsYUNvbW1vbi5wcm90byI+ChZDb25maWd1",
            "cmF0aW9uVmFyaWFibGVzEhQKDHZhcmlhYmxlbmFtZRgBIAEoCRIOCgZ2YWx1",
            "ZXMYAiADKAkiNAoNVmFyaWFibGVWYWxpZBIUCgx2YXJpYWJsZW5hbWUYASAB",
            "KAkSDQoFdmFsaWQYAiABKAgiNwoSQ29uZmlndXJhdGlvblZhbGlkEg0KBXZh",
            "bGlkGAEgASgIEhIKCnBhcmFtZXRlcnMYAiADKAkidQoUU3RpY2tlckNvbmZp",
            "Z3VyYXRpb24SFAoMY3VzdG9tRmllbGRzGAEgAygJEhQKDGltYWdlc0ZpZWxk",
            "cxgCIAMoCRIMCgRsb2dvGAMgASgJEhIKCmRhdGFtYXRyaXgYBCABKAkSDwoH",
            "bGFibmFtZRgFIAEoCSJiCh9FbGFUYWdzZXRGaXJtd2FyZVZlcnNpb25SZXF1",
            "ZXN0Ei8KB3JlcXVlc3QYASABKAsyHi5FbGFDb21tb24uRWxhSW5wdXRCYXNl",
            "UmVxdWVzdBIOCgZ0ZWNobm8YAiABKAkibgoeRWxhVGFnc2V0RmlybXdhcmVG",
            "b3JtYXRSZXF1ZXN0EjsKB3JlcXVlc3QYASABKAsyKi5FbGFUYWdzZXQuRWxh",
            "VGFnc2V0RmlybXdhcmVWZXJzaW9uUmVxdWVzdBIPCgd2ZXJzaW9uGAIgASgJ",
            "Im4KHkVsYVRhZ3NldEhhcmR3YXJlRm9ybWF0UmVxdWVzdBI6CgdyZXF1ZXN0",
            "GAEgASgLMikuRWxhVGFnc2V0LkVsYVRhZ3NldEZpcm13YXJlRm9ybWF0UmVx",
            "dWVzdBIQCghmb3JtYXRmdxgCIAEoCSJpChlFbGFUYWdzZXRUYWdGb3JtYXRS",
            "ZXF1ZXN0EjoKB3JlcXVlc3QYASABKAsyKS5FbGFUYWdzZXQuRWxhVGFnc2V0",
            "SGFyZHdhcmVGb3JtYXRSZXF1ZXN0EhAKCGZvcm1hdGh3GAIgASgJImwKIUVs",
            "YVRhZ3NldFRhZ0Zvcm1hdFF1YW50aXR5UmVxdWVzdBI1CgdyZXF1ZXN0GAEg",
            "ASgLMiQuRWxhVGFnc2V0LkVsYVRhZ3NldFRhZ0Zvcm1hdFJlcXVlc3QSEAoI",
            "cXVhbnRpdHkYAiABKA0iagoYRWxhVGFnc2V0Q29uc3RhbnRSZXF1ZXN0Ei4K",
            "B3JlcXVlc3QYASABKAsyHS5FbGFDb21tb24uRWxhRmlsZVBhdGhSZXF1ZXN0",
            "EhAKCGNvbnN0YW50GAIgASgJEgwKBHBhdGgYAyABKAkioQEKGUVsYVRhZ3Nl",
            "dFZhcmlhYmxlc1JlcXVlc3QSLgoHcmVxdWVzdBgBIAEoCzIdLkVsYUNvbW1v",
            "bi5FbGFGaWxlUGF0aFJlcXVlc3QSNAoJdmFyaWFibGVzGAIgAygLMiEuRWxh",
            "VGFnc2V0LkNvbmZpZ3VyYXRpb25WYXJpYWJsZXMSEAoIcXVhbnRpdHkYAyAB",
            "KA0SDAoEcGF0aBgEIAEoCSJvCh9FbGFUYWdzZXRUYWdDb25maXVyYXRpb25S",
            "ZXF1ZXN0EjUKB3JlcXVlc3QYASABKAsyJC5FbGFUYWdzZXQuRWxhVGFnc2V0",
            "VmFyaWFibGVzUmVxdWVzdBIVCg1jb25maWd1cmF0aW9uGAIgASgJIl0KGEVs",
            "YVRhZ3NldFF1YW50aXR5UmVxdWVzdBIvCgdyZXF1ZXN0GAEgASgLMh4uRWxh",
            "Q29tbW9uLkVsYUlucHV0QmFzZVJlcXVlc3QSEAoIcXVhbnRpdHkYAiABKA0i",
            "tQMKHkVsYVRhZ3NldFByb2R1Y3Rpb25GaWxlUmVxdWVzdBI1CgdyZXF1ZXN0",
            "GAEgASgLMiQuRWxhVGFnc2V0LkVsYVRhZ3NldFRhZ0Zvcm1hdFJlcXVlc3QS",
            "EAoIY3VzdG9tZXIYAiABKAkSEAoIb3JkZXJudW0YAyABKA0SDQoFb2ZudW0Y",
            "BCABKA0SDAoEbGluZRgFIAEoCRILCgNpZGYYBiABKAkSEwoLZGVzaWduYXRp",
            "b24YByABKAkSFgoOZ2xvYmFscXVhbnRpdHkYCCABKA0SFQoNYmF0Y2hxdWFu",
            "dGl0eRgJIAEoDRIVCg1jb25maWd1cmF0aW9uGAogASgJEjQKCXZhcmlhYmxl",
            "cxgLIAMoCzIhLkVsYVRhZ3NldC5Db25maWd1cmF0aW9uVmFyaWFibGVzEhQK",
            "DG91dHB1dGZpZWxkcxgMIAMoCRIwCgdzdGlja2VyGA0gASgLMh8uRWxhVGFn",
            "c2V0LlN0aWNrZXJDb25maWd1cmF0aW9uEicKB2NvbW1hbmQYDiABKA4yFi5F",
            "bGFUYWdzZXQuQ29tbWFuZFR5cGUSDAoEcGF0aBgPIAEoCSLFAwobRWxhVGFn",
            "c2V0TWljcm9zZXJ2aWNlU3RhdHVzEicKCmxhc3RfZXJyb3IYASABKAsyEy5F",
            "bGFDb21tb24uRWxhRXJyb3ISQwoGc3RhdHVzGAIgASgOMjMuRWxhVGFnc2V0",
            "LkVsYVRhZ3NldE1pY3Jvc2VydmljZVN0YXR1cy5UYWdzZXRTdGF0dXMSOwoS",
            "bWljcm9zZXJ2aWNlX2luZm9zGAMgASgLMh8uRWxhQ29tbW9uLkVsYU1pY3Jv",
            "c2VydmljZUluZm9zEjkKEXVzZXJfaW5mb3JtYXRpb25zGAQgASgLMh4uRWxh",
            "Q29tbW9uLlNlcnZpY2VJbmZvcm1hdGlvbnMSPwoRc3RhdGlzdGljc1N1bW1h",
            "cnkYBSABKAsyJC5FbGFDb21tb24uRWxhTWljcm9zZXJ2aWNlU3RhdGlzdGlj",
            "cyJ/CgxUYWdzZXRTdGF0dXMSCwoHVW5rbm93bhAAEgsKB1BlbmRpbmcQARIa",
            "ChZEYXRhYmFzZV9Db21tdW5pY2F0aW5nEAISGAoUQ3JlYXRpbmdfVGFnc2V0",
            "X0ZpbGUQAxIfChtNYW5hZ2luZ19JbnRlcm1lZGlhdGVfRmlsZXMQBCJcCh5F",
            "bGFUYWdzZXRNaWNyb3NlcnZpY2VDdXN0b21lcnMSJwoKbGFzdF9lcnJvchgB",
            "IAEoCzITLkVsYUNvbW1vbi5FbGFFcnJvchIRCgljdXN0b21lcnMYAiADKAki",
            "WAocRWxhVGFnc2V0TWljcm9zZXJ2aWNlVGVjaG5vcxInCgpsYXN0X2Vycm9y",
            "GAEgASgLMhMuRWxhQ29tbW9uLkVsYUVycm9yEg8KB3RlY2hub3MYAiADKAki",
            "YgolRWxhVGFnc2V0TWljcm9zZXJ2aWNlRmlybXdhcmVWZXJzaW9ucxInCgps",
            "YXN0X2Vycm9yGAEgASgLMhMuRWxhQ29tbW9uLkVsYUVycm9yEhAKCHZlcnNp",
            "b25zGAIgAygJImIKJEVsYVRhZ3NldE1pY3Jvc2VydmljZUZpcm13YXJlRm9y",
            "bWF0cxInCgpsYXN0X2Vycm9yGAEgASgLMhMuRWxhQ29tbW9uLkVsYUVycm9y",
            "EhEKCWZvcm1hdHNmdxgCIAMoCSJiCiRFbGFUYWdzZXRNaWNyb3NlcnZpY2VI",
            "YXJkd2FyZUZvcm1hdHMSJwoKbGFzdF9lcnJvchgBIAEoCzITLkVsYUNvbW1v",
            "bi5FbGFFcnJvchIRCglmb3JtYXRzaHcYAiADKAkiYAolRWxhVGFnc2V0TWlj",
            "cm9zZXJ2aWNlVGFnQ29uZmlndXJhdGlvbhInCgpsYXN0X2Vycm9yGAEgASgL",
            "MhMuRWxhQ29tbW9uLkVsYUVycm9yEg4KBmNvbmZpZxgCIAEoCSJcCiFFbGFU",
            "YWdzZXRNaWNyb3NlcnZpY2VPdXRwdXRGaWVsZHMSJwoKbGFzdF9lcnJvchgB",
            "IAEoCzITLkVsYUNvbW1vbi5FbGFFcnJvchIOCgZmaWVsZHMYAiADKAkifwoe",
            "RWxhVGFnc2V0TWljcm9zZXJ2aWNlVmFyaWFibGVzEicKCmxhc3RfZXJyb3IY",
            "ASABKAsyEy5FbGFDb21tb24uRWxhRXJyb3ISNAoJdmFyaWFibGVzGAIgAygL",
            "MiEuRWxhVGFnc2V0LkNvbmZpZ3VyYXRpb25WYXJpYWJsZXMibwojRWxhVGFn",
            "c2V0TWljcm9zZXJ2aWNlQ29uc3RhbnRJbXBvcnQSJwoKbGFzdF9lcnJvchgB",
            "IAEoCzITLkVsYUNvbW1vbi5FbGFFcnJvchIQCghjb25zdGFudBgCIAEoCRIN",
            "CgV2YWxpZBgDIAEoCCKwAQojRWxhVGFnc2V0TWljcm9zZXJ2aWNlVmFyaWFi",
            "bGVJbXBvcnQSJwoKbGFzdF9lcnJvchgBIAEoCzITLkVsYUNvbW1vbi5FbGFF",
            "cnJvchI0Cgl2YXJpYWJsZXMYAiADKAsyIS5FbGFUYWdzZXQuQ29uZmlndXJh",
            "dGlvblZhcmlhYmxlcxIqCgh2YWxpZGl0eRgDIAMoCzIYLkVsYVRhZ3NldC5W",
            "YXJpYWJsZVZhbGlkIoMBCidFbGFUYWdzZXRNaWNyb3NlcnZpY2VDb25maWd1",
            "cmF0aW9uVmFsaWQSJwoKbGFzdF9lcnJvchgBIAEoCzITLkVsYUNvbW1vbi5F",
            "bGFFcnJvchIvCgh2YWxpZGl0eRgCIAEoCzIdLkVsYVRhZ3NldC5Db25maWd1",
            "cmF0aW9uVmFsaWQiXgojRWxhVGFnc2V0TWljcm9zZXJ2aWNlVmFyaWFibGVW",
            "YWx1ZXMSJwoKbGFzdF9lcnJvchgBIAEoCzITLkVsYUNvbW1vbi5FbGFFcnJv",
            "chIOCgZ2YWx1ZXMYAiADKAkiRAoeRWxhVGFnc2V0QXV0aGVudGljYXRpb25S",
            "ZXF1ZXN0EhAKCHVzZXJuYW1lGAEgASgJEhAKCHBhc3N3b3JkGAIgASgJImoK",
            "K0VsYVRhZ3NldE1pY3Jvc2VydmljZUF1dGhlbnRpY2F0aW9uUmVzcG9uc2US",
            "JwoKbGFzdF9lcnJvchgBIAEoCzITLkVsYUNvbW1vbi5FbGFFcnJvchISCgph",
            "dXRob3JpemVkGAIgASgIIksKEkVsYVRhZ3NldEZpbGVDaHVuaxInCgpsYXN0",
            "X2Vycm9yGAEgASgLMhMuRWxhQ29tbW9uLkVsYUVycm9yEgwKBGRhdGEYAiAB",
            "KAwqRwoLQ29tbWFuZFR5cGUSCAoETk9ORRAAEgoKBlNUQVRVUxABEgoKBkNP",
            "TkZJRxACEgoKBlJFSkVDVBADEgoKBkNVU1RPTRAEYgZwcm90bzM="));
      // The library matches each entry here to the descriptor bytes by position, so order matters
      // in all three arguments. The dependency array holds the imported file's descriptor; reading
      // it forces JalnotorCommonReflection to initialize first, so that file's message types can
      // be resolved as field types here. The enum array lists the top-level enum CommandType. The
      // message array needs exactly one entry per message, in the order the messages are declared
      // in the descriptor bytes, and each name array must list the C# property names in field
      // order. Inserting, dropping or reordering an entry attaches accessors to the wrong fields
      // or fails initialization. The three trailing arguments of each entry are oneof names,
      // nested enums and nested messages; only SyreFenMicroserviceStatus supplies a nested enum,
      // TagsetStatus.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::JalnotorCommon.JalnotorCommonReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::SyreFen.CommandType), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.ConfigurationVariables), global::SyreFen.ConfigurationVariables.Parser, new[]{ "Variablename", "Values" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.VariableValid), global::SyreFen.VariableValid.Parser, new[]{ "Variablename", "Valid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.ConfigurationValid), global::SyreFen.ConfigurationValid.Parser, new[]{ "Valid", "Parameters" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.StickerConfiguration), global::SyreFen.StickerConfiguration.Parser, new[]{ "CustomFields", "ImagesFields", "Logo", "Datamatrix", "Labname" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenFirmwareVersionRequest), global::SyreFen.SyreFenFirmwareVersionRequest.Parser, new[]{ "Request", "Techno" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenFirmwareFormatRequest), global::SyreFen.SyreFenFirmwareFormatRequest.Parser, new[]{ "Request", "Version" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenHardwareFormatRequest), global::SyreFen.SyreFenHardwareFormatRequest.Parser, new[]{ "Request", "Formatfw" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenTagFormatRequest), global::SyreFen.SyreFenTagFormatRequest.Parser, new[]{ "Request", "Formathw" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenTagFormatQuantityRequest), global::SyreFen.SyreFenTagFormatQuantityRequest.Parser, new[]{ "Request", "Quantity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenConstantRequest), global::SyreFen.SyreFenConstantRequest.Parser, new[]{ "Request", "Constant", "Path" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenVariablesRequest), global::SyreFen.SyreFenVariablesRequest.Parser, new[]{ "Request", "Variables", "Quantity", "Path" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenTagConfiurationRequest), global::SyreFen.SyreFenTagConfiurationRequest.Parser, new[]{ "Request", "Configuration" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenQuantityRequest), global::SyreFen.SyreFenQuantityRequest.Parser, new[]{ "Request", "Quantity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenProductionFileRequest), global::SyreFen.SyreFenProductionFileRequest.Parser, new[]{ "Request", "Customer", "Ordernum", "Ofnum", "Line", "Idf", "Designation", "Globalquantity", "Batchquantity", "Configuration", "Variables", "Outputfields", "Sticker", "Command", "Path" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceStatus), global::SyreFen.SyreFenMicroserviceStatus.Parser, new[]{ "LastError", "Status", "MicroserviceInfos", "UserInformations", "StatisticsSummary" }, null, new[]{ typeof(global::SyreFen.SyreFenMicroserviceStatus.Types.TagsetStatus) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceCustomers), global::SyreFen.SyreFenMicroserviceCustomers.Parser, new[]{ "LastError", "Customers" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceTechnos), global::SyreFen.SyreFenMicroserviceTechnos.Parser, new[]{ "LastError", "Technos" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceFirmwareVersions), global::SyreFen.SyreFenMicroserviceFirmwareVersions.Parser, new[]{ "LastError", "Versions" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceFirmwareFormats), global::SyreFen.SyreFenMicroserviceFirmwareFormats.Parser, new[]{ "LastError", "Formatsfw" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceHardwareFormats), global::SyreFen.SyreFenMicroserviceHardwareFormats.Parser, new[]{ "LastError", "Formatshw" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceTagConfiguration), global::SyreFen.SyreFenMicroserviceTagConfiguration.Parser, new[]{ "LastError", "Config" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceOutputFields), global::SyreFen.SyreFenMicroserviceOutputFields.Parser, new[]{ "LastError", "Fields" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceVariables), global::SyreFen.SyreFenMicroserviceVariables.Parser, new[]{ "LastError", "Variables" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceConstantImport), global::SyreFen.SyreFenMicroserviceConstantImport.Parser, new[]{ "LastError", "Constant", "Valid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceVariableImport), global::SyreFen.SyreFenMicroserviceVariableImport.Parser, new[]{ "LastError", "Variables", "Validity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceConfigurationValid), global::SyreFen.SyreFenMicroserviceConfigurationValid.Parser, new[]{ "LastError", "Validity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceVariableValues), global::SyreFen.SyreFenMicroserviceVariableValues.Parser, new[]{ "LastError", "Values" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenAuthenticationRequest), global::SyreFen.SyreFenAuthenticationRequest.Parser, new[]{ "Username", "Password" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenMicroserviceAuthenticationResponse), global::SyreFen.SyreFenMicroserviceAuthenticationResponse.Parser, new[]{ "LastError", "Authorized" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SyreFen.SyreFenFileChunk), global::SyreFen.SyreFenFileChunk.Parser, new[]{ "LastError", "Data" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
