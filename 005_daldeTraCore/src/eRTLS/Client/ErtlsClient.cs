using Ertls;
using Google.Protobuf;
using Grpc.Core;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using lanlaZa.Model.eRTLS;
using System.Text.Json;
using JalnotorSoftwareCommon.Error;
using JalnotorCommon;

namespace daldeTra.Core.eRTLS.Client
{
  /// <summary>
  /// Represents a gRPC client for the microservice "eRTLS" localization calculation.
  /// </summary>
  public class ErtlsClient : JalnotorGrpcClientBase
  {
    /// <summary>
    /// Null whenever the channel test in CreateGrpcClient failed, so every public call checks it
    /// before use.
    /// </summary>
    private ErtlsPublicService.ErtlsPublicServiceClient ErtlsGrpcClient => m_GrpcClient as ErtlsPublicService.ErtlsPublicServiceClient;
    /// <summary>
    /// Replaced on each start of streaming and disposed and set to null when the stream ends, so it
    /// may be null or disposed when read.
    /// </summary>
    private CancellationTokenSource CancellationToken = new CancellationTokenSource();

    /// <summary>
    /// Event raised when a new data packet has been received. 
    /// </summary>
    public event ErtlsPacketReceivedEventHandler evErtlsPacketReceived;

    /// <summary>
    /// Only an ERR_OK channel test yields a service client; any other result leaves
    /// m_GrpcClient null and makes later calls report ERR_CLIENT_NOT_CONNECTED.
    /// </summary>
    protected override void CreateGrpcClient(uint channelTestResult)
    {
      if (channelTestResult == ErrorServiceHandlerBase.ERR_OK)
        m_GrpcClient = new ErtlsPublicService.ErtlsPublicServiceClient(m_Channel);
      else
        m_GrpcClient = null;
    }

    /// <summary>
    /// Asynchronously retrieves the eRTLS projects for a user.
    /// </summary>
    /// <param name="username">The username to retrieve the projects for.</param>
    /// <returns>A list with the eRTLS projects of a user. In case of any error the list is empty.</returns>
    public async Task<List<ErtlsProject>> GetProjectsAsync(string username)
    {
      // Created before the try so that every failure path still returns an empty list rather than
      // null.
      List<ErtlsProject> projects = new List<ErtlsProject>();

      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
        if (string.IsNullOrEmpty(username))
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);

        ErtlsProjectsResponse response = await ErtlsGrpcClient.GetProjectsAsync(base.GetBaseRequest());
        if (response.Error.Error != ErrorServiceHandlerBase.ERR_OK)
          throw new JalnotorSoftwareCommonException(response.Error.Error);

        // Each entry is parsed on its own; an entry that fails to parse is skipped and the rest
        // are still returned.
        foreach (string projectJson in response.ErtlsProjectJsonList)
        {
          try
          {
            ErtlsProject project = new ErtlsProject();
            project.fromJson(projectJson);

            projects.Add(project);
          }
          catch
          {
          }
        }
      }
      catch (Exception ex)
      {
        HandleClientException(ex);
      }

      return projects;
    }

    /// <summary>
    /// Asynchronously uploads an eRTLS project.
    /// </summary>
    /// <param name="updatedProject">The project to upload.</param>
    /// <returns>Returns <see cref="ErrorServiceHandlerBase.ERR_OK"/> on success, otherwise see the list of error codes.</returns>
    public async Task<uint> UploadProjectAsync(ErtlsProject updatedProject)
    {
      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
        if (updatedProject == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION);

        ErtlsProjectUploadRequest updateRequest = new ErtlsProjectUploadRequest()
        {
          Request = base.GetBaseRequest(),
          ErtlsProjectJson = updatedProject.toJson()
        };

        JalnotorCommon.JalnotorError response = await ErtlsGrpcClient.UploadProjectAsync(updateRequest);
        if (response.Error != ErrorServiceHandlerBase.ERR_OK)
          throw new JalnotorSoftwareCommonException(response.Error);

        // Always ERR_OK here, since any other code has already been thrown and mapped by
        // HandleClientException.
        return response.Error;
      }
      catch (Exception ex)
      {
        return HandleClientException(ex);
      }
    }

    /// <summary>
    /// Asynchronously removes an eRTLS project.
    /// </summary>
    /// <param name="projectId">The project ID of the project to remove.</param>
    /// <returns>Returns <see cref="ErrorServiceHandlerBase.ERR_OK"/> on success, otherwise see the list of error codes.</returns>
    public async Task<uint> RemoveProjectAsync(string projectId)
    {
      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
        if (string.IsNullOrEmpty(projectId))
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION);

        ErtlsProjectRemoveRequest removeRequest = new ErtlsProjectRemoveRequest()
        {
          Request = base.GetBaseRequest(),
          ProjectId = projectId
        };

        JalnotorCommon.JalnotorError response = await ErtlsGrpcClient.RemoveProjectAsync(removeRequest);
        if (response.Error != ErrorServiceHandlerBase.ERR_OK)
          throw new JalnotorSoftwareCommonException(response.Error);

        return response.Error;
      }
      catch (Exception ex)
      {
        return HandleClientException(ex);
      }
    }

    /// <summary>
    /// Asynchroniously uploads a eRTLS positioning plan.
    /// </summary>
    /// <param name="planPath">The local path of the plan file to upload.</param>
    /// <returns>Returns <see cref="ErrorServiceHandlerBase.ERR_OK"/> on success, otherwise see the list of error codes.</returns>
    public async Task<uint> UploadPlanAsync(string planPath)
    {
      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
        if (string.IsNullOrEmpty(planPath))
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_FILE_PATH);
        if (!File.Exists(planPath))
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_ERTLS_FILE_DOES_NOT_EXIST);

        // Files are sent as 64 KiB chunks; a 150000-byte file goes as 65536, 65536 and 18928
        // bytes.
        int fileChunkSize = 65536;
        byte[] buffer = new byte[fileChunkSize];

        JalnotorError response = new JalnotorError();
        Metadata headers = new Metadata();
        headers.Add(new Metadata.Entry("file_name", Path.GetFileName(planPath)));
        headers.Add(new Metadata.Entry("file_size", new FileInfo(planPath).Length.ToString()));
        // Name, size and base request travel as call headers because the stream carries only
        // chunks; the "-bin" suffix marks the value as binary in gRPC metadata.
        headers.Add(new Metadata.Entry("base_request-bin", this.GetBaseRequest().ToByteArray()));
        // Uses the streaming token when one exists, so StopLocalizing also cancels an upload
        // running at the same time.
        using (AsyncClientStreamingCall<ErtlsFileChunk, JalnotorError> call = ErtlsGrpcClient.UploadPlan(headers, null, CancellationToken?.Token ?? System.Threading.CancellationToken.None))
        {
          using (FileStream fs = File.Open(planPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            for (var bytesRead = await fs.ReadAsync(buffer, 0, fileChunkSize); bytesRead > 0; bytesRead = await fs.ReadAsync(buffer, 0, fileChunkSize))
            {
              // Only bytesRead bytes are copied, so the shorter last chunk carries no stale bytes
              // from the previous read.
              var fileChunk = new ErtlsFileChunk() { Data = ByteString.CopyFrom(buffer, 0, bytesRead) };
              await call.RequestStream.WriteAsync(fileChunk);
            }
          // Completing the request stream tells the server the file is finished; awaiting the call
          // before this would never return.
          await call.RequestStream.CompleteAsync();

          response = await call;
        }

        // A server error is not thrown here; its code is returned directly and its messages are
        // kept as the last error message.
        if (response.Error != ErrorServiceHandlerBase.ERR_OK)
          this.m_strLastErrorMessage = response.LastErrorMessage + " " + response.LastExceptionMessage;
        return response.Error;
      }
      catch (Exception ex)
      {
        return base.HandleClientException(ex);
      }
    }

    /// <summary>
    /// Asynchroniously downloads a eRTLS positioning plan.
    /// </summary>
    /// <param name="planName">The name of the plan to download.</param>
    /// <param name="localPath">The path where to store the received plan.</param>
    /// <returns>Returns <see cref="ErrorServiceHandlerBase.ERR_OK"/> on success, otherwise see the list of error codes.</returns>
    public async Task<uint> DownloadPlanAsync(string planName, string localPath)
    {
      bool bFileOpened = false;
      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
        if (string.IsNullOrEmpty(planName))
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_FILE_PATH);
        if (string.IsNullOrEmpty(localPath))
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_FILE_PATH);

        ErtlsPlanRequest downloadRequest = new ErtlsPlanRequest()
        {
          FileName = planName,
          Request = base.GetBaseRequest()
        };

        // FileMode.Create truncates an existing file at localPath before the first chunk arrives.
        using (AsyncServerStreamingCall<ErtlsFileChunk> serverStream = ErtlsGrpcClient.DownloadPlan(downloadRequest))
          using (FileStream fs = File.Open(localPath, FileMode.Create))
          {
            bFileOpened = true;
            while (await serverStream.ResponseStream.MoveNext(CancellationToken?.Token ?? System.Threading.CancellationToken.None))
            {
              ErtlsFileChunk fileChunk = serverStream.ResponseStream.Current;
              // A chunk carrying an Error aborts the download; the catch then deletes the partly
              // written file.
              if (fileChunk.Error == null)
                await fs.WriteAsync(fileChunk.Data.ToByteArray(), 0, fileChunk.Data.Length);
              else
                throw new JalnotorSoftwareCommonException(fileChunk.Error.Error);
            }
          }

        return ErrorServiceHandlerBase.ERR_OK;
      }
      catch (Exception ex)
      {
        // Removes the incomplete local file on any failure after it was opened, including a
        // server error or cancellation mid-stream. A file the download never opened is kept.
        if (bFileOpened && File.Exists(localPath))
          File.Delete(localPath);
        return HandleClientException(ex);
      }
    }

    /// <summary>
    /// Asynchroniously removes a eRTLS positioning plan.
    /// </summary>
    /// <param name="planName">The name of the plan to remove.</param>
    /// <returns>Returns <see cref="ErrorServiceHandlerBase.ERR_OK"/> on success, otherwise see the list of error codes.</returns>
    public async Task<uint> RemovePlanAsync(string planName)
    {
      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
        if (string.IsNullOrEmpty(planName))
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION);

        ErtlsPlanRequest removePlanRequest = new ErtlsPlanRequest()
        {
          Request = base.GetBaseRequest(),
          FileName = planName
        };
        var response = await ErtlsGrpcClient.RemovePlanAsync(removePlanRequest);
        if (response.Error != ErrorServiceHandlerBase.ERR_OK)
          throw new JalnotorSoftwareCommonException(response.Error);

        return response.Error;
      }
      catch (Exception ex)
      {
        return HandleClientException(ex);
      }
    }

    /// <summary>
    /// Starts the streaming of calculated eRTLS positions. Calculated positions are raised by the evErtlsPacketReceived event handler
    /// </summary>
    /// <param name="project">The project to stream the results for.</param>
    /// <returns>Returns <see cref="ErrorServiceHandlerBase.ERR_OK"/> on success, otherwise see the list of error codes.</returns>
    public uint StartLocalizationResultsStreaming(ErtlsProject project)
    {
      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
        if (project == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION);

        ErtlsLocalizationRequest data = new ErtlsLocalizationRequest()
        {
          Request = GetBaseRequest(),
          LocalizationProjectJson = JsonSerializer.Serialize(project)
        };

        // A new source per start, since the streaming thread disposes the previous one when its
        // stream ends.
        CancellationToken = new CancellationTokenSource();
        CancellationTokenSource source = CancellationToken;
        // The stream runs on its own thread, so this method returns ERR_OK before any result
        // or server error is seen.
        Thread streamingThread = new Thread(() => StreamLocalizationResults(data, source));
        streamingThread.Start();

        return ErrorServiceHandlerBase.ERR_OK;
      }
      catch (Exception ex)
      {
        return HandleClientException(ex);
      }
    }

    /// <summary>
    /// async void on a thread start: the thread ends at the first await, and exceptions are handled
    /// only by the catches below.
    /// </summary>
    private async void StreamLocalizationResults(object data, CancellationTokenSource source)
    {
      try
      {
        ErtlsLocalizationRequest request = data as ErtlsLocalizationRequest;

        if (request != null)
        {
          // Reads results until the token is cancelled or the server closes the stream.
          using (AsyncServerStreamingCall<ErtlsDataPacket> serverStream = ErtlsGrpcClient.GetResults(request))
            while (await serverStream.ResponseStream.MoveNext(CancellationToken.Token))
            {
              ErtlsDataPacket dataPacket = serverStream.ResponseStream.Current;
              if (dataPacket != null)
              {
                evErtlsPacketReceived?.Invoke(this, dataPacket);

                // The server may ask to close; the stream stops after this packet has been passed
                // to listeners.
                if (dataPacket.CloseStreamingRequest != null && dataPacket.CloseStreamingRequest.CloseSteamingRequiered == true)
                  StopLocalizing();
              }

              System.Threading.Thread.Sleep(10);
            }
        }
      }
      catch (RpcException)
      {
      }
      catch (Exception ex)
      {
        HandleClientException(ex);
      }
      finally
      {
        // Disposes this stream's own token source once streaming ends, and clears the shared
        // field only while it still holds that source, so a newer start keeps its own.
        source.Dispose();
        if (CancellationToken == source)
        {
          CancellationToken = null;
        }
      }

    }

    /// <summary>
    /// Stops the streaming of calculated eRTLS positions.
    /// </summary>
    public uint StopLocalizing()
    {
      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

        // Throws if no stream was ever started or the last one already finished and cleared the
        // source; the catch turns this into an error code.
        CancellationToken.Cancel();

        return ErrorServiceHandlerBase.ERR_OK;
      }
      catch (Exception ex)
      {
        return HandleClientException(ex);
      }
    }

    /// <summary>
    /// Returns the engine version string, or null on any error after the error is recorded.
    /// </summary>
    public async Task<string> GetVersionAsync()
    {
      try
      {
        if (ErtlsGrpcClient == null)
          throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

        ErtlsEngineVersion response = await ErtlsGrpcClient.GetVersionAsync(base.GetBaseRequest());
        if (response.Error.Error != ErrorServiceHandlerBase.ERR_OK)
          throw new JalnotorSoftwareCommonException(response.Error.Error);

        return response.EpeVersion;
      }
      catch (Exception ex)
      {
        HandleClientException(ex);
        return null;
      }
    }
  }
}
