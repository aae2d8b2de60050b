// Stand-in for the eRTLS engine (the localization server, not held in this repository): it serves
// ErtlsPublicService over gRPC. Projects (ErtlsProject JSON, as 008 writes it) are kept as
// <folder>/projects/<Id>.json and plan files as <folder>/plans/<file name>. The localization results
// it streams are read from a positions file, one computed position a line:
//   nodeId;x;y;z
// (blank lines and lines starting with # skipped); only the nodes of the requested project are sent,
// in the file's order, and a last packet asks the client to close the stream.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using Ertls;
using AuthenticationServer;
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;

namespace ErtlsEngine
{
    public class ErtlsEngineStandIn : ErtlsPublicService.ErtlsPublicServiceBase
    {
        private const int CHUNK_SIZE = 65536;
        // The stand-in's own version (the assemblies of this solution carry no version).
        private const string ENGINE_VERSION = "1.0.0-stand-in";

        private readonly object m_lock = new object();
        private readonly string m_projectsFolder;
        private readonly string m_plansFolder;
        private readonly string m_positionsFile;

        public ErtlsEngineStandIn(string folder, string positionsFile)
        {
            m_projectsFolder = Directory.CreateDirectory(Path.Combine(folder, "projects")).FullName;
            m_plansFolder = Directory.CreateDirectory(Path.Combine(folder, "plans")).FullName;
            m_positionsFile = positionsFile;
        }

        /// <summary>
        /// Starts the stand-in on host:port, keeping its projects and plans in folder and streaming
        /// the positions of positionsFile, and returns the running server.
        /// </summary>
        public static Server Start(string host, int port, string folder, string positionsFile)
        {
            Server server = new Server
            {
                Services = { ErtlsPublicService.BindService(new ErtlsEngineStandIn(folder, positionsFile)) },
                Ports = { new ServerPort(host, port, ServerCredentials.Insecure) },
            };
            server.Start();
            return server;
        }

        // A name that stays inside its folder: no directory part, no invalid character.
        private static bool isPlainName(string name)
        {
            return !string.IsNullOrEmpty(name) && name == Path.GetFileName(name) && name != ".." && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        // The project's Id and the ids of its nodes, or null when the JSON is no project.
        private static (string id, HashSet<string> nodes)? readProject(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    JsonElement root = doc.RootElement;
                    if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("Id", out JsonElement id) || id.ValueKind != JsonValueKind.String) return null;
                    HashSet<string> nodes = new HashSet<string>();
                    if (root.TryGetProperty("Nodes", out JsonElement list) && list.ValueKind == JsonValueKind.Array)
                    {
                        foreach (JsonElement node in list.EnumerateArray())
                        {
                            if (node.TryGetProperty("Id", out JsonElement nodeId) && nodeId.ValueKind == JsonValueKind.String) nodes.Add(nodeId.GetString());
                        }
                    }
                    return (id.GetString(), nodes);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public override Task<ErtlsProjectsResponse> GetProjects(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            ErtlsProjectsResponse response = new ErtlsProjectsResponse { Error = StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request) };
            lock (m_lock)
            {
                foreach (string file in Directory.GetFiles(m_projectsFolder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
                {
                    response.ErtlsProjectJsonList.Add(File.ReadAllText(file));
                }
            }
            return Task.FromResult(response);
        }

        /// <summary>
        /// Adds the project, or replaces the one with the same Id.
        /// </summary>
        public override Task<JalnotorError> UploadProject(ErtlsProjectUploadRequest request, ServerCallContext context)
        {
            var project = readProject(request.ErtlsProjectJson);
            if (project == null || !isPlainName(project.Value.id))
            {
                return Task.FromResult(StandIn.Error(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION, request.Request));
            }
            lock (m_lock)
            {
                File.WriteAllText(Path.Combine(m_projectsFolder, project.Value.id + ".json"), request.ErtlsProjectJson);
            }
            return Task.FromResult(StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request.Request));
        }

        public override Task<JalnotorError> RemoveProject(ErtlsProjectRemoveRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                string file = Path.Combine(m_projectsFolder, request.ProjectId + ".json");
                if (!isPlainName(request.ProjectId) || !File.Exists(file))
                {
                    return Task.FromResult(StandIn.Error(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION, request.Request));
                }
                File.Delete(file);
            }
            return Task.FromResult(StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request.Request));
        }

        /// <summary>
        /// Receives the chunks of the plan named by the "file_name" header; the file is kept only when
        /// its length is the "file_size" header.
        /// </summary>
        public override async Task<JalnotorError> UploadPlan(IAsyncStreamReader<ErtlsFileChunk> requestStream, ServerCallContext context)
        {
            JalnotorInputBaseRequest baseRequest = null;
            byte[] header = context.RequestHeaders.GetValueBytes("base_request-bin");
            if (header != null) baseRequest = JalnotorInputBaseRequest.Parser.ParseFrom(header);
            string name = context.RequestHeaders.GetValue("file_name");
            if (!isPlainName(name) || !long.TryParse(context.RequestHeaders.GetValue("file_size"), out long size))
            {
                return StandIn.Error(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_FILE_PATH, baseRequest);
            }

            string file = Path.Combine(m_plansFolder, name);
            string partial = file + ".part";
            using (FileStream fs = File.Create(partial))
            {
                while (await requestStream.MoveNext())
                {
                    await fs.WriteAsync(requestStream.Current.Data.Memory);
                }
            }
            if (new FileInfo(partial).Length != size)
            {
                File.Delete(partial);
                return StandIn.Error(ErrorServiceHandlerBase.ERR_KO, baseRequest, $"Received {name} is not {size} bytes long");
            }
            File.Move(partial, file, true);
            return StandIn.Error(ErrorServiceHandlerBase.ERR_OK, baseRequest);
        }

        /// <summary>
        /// Sends the plan in chunks; a missing plan is answered with one chunk carrying the error.
        /// </summary>
        public override async Task DownloadPlan(ErtlsPlanRequest request, IServerStreamWriter<ErtlsFileChunk> responseStream, ServerCallContext context)
        {
            string file = Path.Combine(m_plansFolder, request.FileName ?? "");
            if (!isPlainName(request.FileName) || !File.Exists(file))
            {
                await responseStream.WriteAsync(new ErtlsFileChunk { Error = StandIn.Error(ErrorServiceHandlerClient.ERR_ERTLS_FILE_DOES_NOT_EXIST, request.Request) });
                return;
            }
            byte[] buffer = new byte[CHUNK_SIZE];
            using (FileStream fs = File.OpenRead(file))
            {
                for (int read = await fs.ReadAsync(buffer, 0, CHUNK_SIZE); read > 0; read = await fs.ReadAsync(buffer, 0, CHUNK_SIZE))
                {
                    await responseStream.WriteAsync(new ErtlsFileChunk { Data = ByteString.CopyFrom(buffer, 0, read) });
                }
            }
        }

        public override Task<JalnotorError> RemovePlan(ErtlsPlanRequest request, ServerCallContext context)
        {
            string file = Path.Combine(m_plansFolder, request.FileName ?? "");
            if (!isPlainName(request.FileName) || !File.Exists(file))
            {
                return Task.FromResult(StandIn.Error(ErrorServiceHandlerClient.ERR_ERTLS_FILE_DOES_NOT_EXIST, request.Request));
            }
            File.Delete(file);
            return Task.FromResult(StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request.Request));
        }

        /// <summary>
        /// Streams the positions of the project's nodes read from the positions file, then a packet
        /// asking the client to close the stream (with the error, if the project JSON was no project).
        /// </summary>
        public override async Task GetResults(ErtlsLocalizationRequest request, IServerStreamWriter<ErtlsDataPacket> responseStream, ServerCallContext context)
        {
            var project = readProject(request.LocalizationProjectJson);
            uint code = project == null ? ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION : ErrorServiceHandlerBase.ERR_OK;
            if (project != null)
            {
                foreach (string line in StandIn.ReadRecords(m_positionsFile))
                {
                    if (context.CancellationToken.IsCancellationRequested) return;
                    string[] fields = line.Split(';');
                    if (fields.Length != 4) throw new FormatException($"{m_positionsFile}: expected nodeId;x;y;z, got '{line}'");
                    if (!project.Value.nodes.Contains(fields[0].Trim())) continue;
                    await responseStream.WriteAsync(new ErtlsDataPacket
                    {
                        NodeId = fields[0].Trim(),
                        PosX = double.Parse(fields[1], CultureInfo.InvariantCulture),
                        PosY = double.Parse(fields[2], CultureInfo.InvariantCulture),
                        PosZ = double.Parse(fields[3], CultureInfo.InvariantCulture),
                    });
                }
            }
            await responseStream.WriteAsync(new ErtlsDataPacket
            {
                CloseStreamingRequest = new JalnotorCloseStreamingRequest { CloseSteamingRequiered = true, Error = StandIn.Error(code, request.Request) },
            });
        }

        /// <summary>
        /// The engine's version is the stand-in's own.
        /// </summary>
        public override Task<ErtlsEngineVersion> GetVersion(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            return Task.FromResult(new ErtlsEngineVersion
            {
                Error = StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request),
                EpeVersion = ENGINE_VERSION,
            });
        }
    }
}
