/*
 * Streams anchor data from the anchor gRPC service to subscribers of evAnchorDataReceived on a
 * dedicated thread. StartAnchorDataFlow installs a fresh CancellationTokenSource in
 * m_DataFlowCancellation, cancels any earlier one and starts StreamAnchorDataFlow with the request
 * and that source. StopAnchorDataFlow cancels whichever source the field holds. The shared field
 * is swapped with Interlocked, so a stream that ends never clears a newer stream's source.
 */
using System;
using System.Threading;

using Grpc.Core;

using JalnotorSoftwareCommon.Error;
using JalnotorCommon;
using daldeTra.Core.PositioningAnchor.Single.Interfaces;

using PositioningAnchor;

namespace daldeTra.Core.PositioningAnchor.Single.Client
{
    public class JalnotorPositioningAnchorBase : JalnotorGrpcClientBase, IPositioningAnchorBase
    {
        #region Properties
        private AnchorDataService.AnchorDataServiceClient AnchorClient
        {
            get { return m_GrpcClient as AnchorDataService.AnchorDataServiceClient; }
        }
        // To start the AnchorDataFlow request we use a thread and the events
        public event AnchorDataReceivedEventHandler evAnchorDataReceived = null;
        // To stop the stream we use a CancellationTokenSource 
        private CancellationTokenSource m_DataFlowCancellation = null;
        #endregion

        #region Implementation
        protected override void CreateGrpcClient(uint channelTestResult)
        {
            if (channelTestResult == ErrorServiceHandlerBase.ERR_OK)
                m_GrpcClient = new AnchorDataService.AnchorDataServiceClient(m_Channel);
            else
                m_GrpcClient = null;
        }
        #endregion

        #region AnchorDataFlow
        /// <summary>
        /// Runs on the thread started by StartAnchorDataFlow and reads the server stream until it
        /// ends or the token is cancelled, raising evAnchorDataReceived once per non-null packet.
        /// Any exception thrown while opening or reading the stream is only recorded in
        /// m_strLastErrorMessage.
        /// </summary>
        private async void StreamAnchorDataFlow(object data)
        {
            var args = data as Tuple<JalnotorInputBaseRequest, CancellationTokenSource>;
            CancellationTokenSource tokenSource = args?.Item2;
            try
            {
                JalnotorInputBaseRequest request = args?.Item1;
                // A missing request skips the stream entirely.
                if (request != null)
                {
                    using (var serverStream = AnchorClient.StartAnchorDataFlow(request))
                    {
                        while (await serverStream.ResponseStream.MoveNext(tokenSource.Token))
                        {
                            var dataPacket = serverStream.ResponseStream.Current;
                            // New data received for the anchor
                            if (dataPacket != null)
                            {
                                // Handlers run inline in this loop, so a slow handler delays the
                                // next read, as does the 10 ms pause after each packet.
                                evAnchorDataReceived?.Invoke(this, dataPacket);
                            }
                            // Wait some time
                            Thread.Sleep(10);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_strLastErrorMessage = ex.Message;
            }
            finally
            {
                // Clearing the field once the stream is over, if it still holds this stream's
                // source, makes a later StopAnchorDataFlow find null and skip Cancel.
                if (tokenSource != null)
                {
                    Interlocked.CompareExchange(ref m_DataFlowCancellation, null, tokenSource);
                    tokenSource.Dispose();
                }
            }
        }

        public uint StartAnchorDataFlow()
        {
            try
            {
                // Check for Microservice connection
                if (AnchorClient == null)
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                JalnotorInputBaseRequest baseRequest = new JalnotorInputBaseRequest();
                baseRequest = GetBaseRequest();
                // The source must exist before the thread starts, because the read loop takes
                // its Token.
                CancellationTokenSource tokenSource = new CancellationTokenSource();
                // Exchange installs the new source and returns the old one in one step, so a
                // second Start cancels the stream already running rather than leaving it
                // unstoppable.
                CancellationTokenSource previous = Interlocked.Exchange(ref m_DataFlowCancellation, tokenSource);
                if (previous != null)
                {
                    // The earlier stream's thread may already have disposed its source, which
                    // makes Cancel throw ObjectDisposedException. That case is ignored.
                    try { previous.Cancel(); }
                    catch (ObjectDisposedException) { }
                }
                // Use a parametrized thread to start the process
                Thread serverThread = new Thread(new ParameterizedThreadStart(StreamAnchorDataFlow));
                serverThread.Start(Tuple.Create(baseRequest, tokenSource));

                // ERR_OK means only that the thread started. Errors opening or reading the stream
                // later appear just in m_strLastErrorMessage.
                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }
        public uint StopAnchorDataFlow()
        {
            try
            {
                // Check for Microservice connection
                if (AnchorClient == null)
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                // Cancel the running stream
                CancellationTokenSource tokenSource = m_DataFlowCancellation;
                // With no stream running the field is null and Stop still returns ERR_OK.
                if (tokenSource != null)
                    tokenSource.Cancel();

                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }

        }
        #endregion

    }
}
