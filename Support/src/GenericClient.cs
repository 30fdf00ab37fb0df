/*
 * Runs TCP client connections on top of System.Net.Sockets asynchronous calls. The abstract base
 * gives every client a socket, an 8 MiB receive buffer and one accumulation stream, chosen by the
 * static USE_MEMORY_STREAM flag. The server-side client hands buffered bytes to its parent server,
 * while the local client connects on its own, reconnects, and passes buffered bytes to
 * OnGenericReceive. Both receive loops append each read to the stream, process once the socket has
 * nothing more waiting, then re-arm. One static timer, shared by all local clients, sends test
 * packets and drops clients whose last receive is older than two test intervals.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Support
{
	public partial class IP
	{
		public abstract class GenericClient
		{
			/// <summary>
			/// Read in the constructor and again in every receive path, so it must not change once
			/// a client exists, since only the stream chosen at construction is created.
			/// </summary>
			public static bool USE_MEMORY_STREAM = true;

			public bool Connected
			{
				get { return clientSocket != null && clientSocket.Connected; }
			}
			
			public Socket clientSocket = null;

			// internal buffers/streams/objects
			public const int bufferSize = 8 * 1024 * 1024;
			/// <summary>
			/// 8 * 1024 * 1024 = 8,388,608 bytes per client, and every BeginReceive asks for the
			/// whole buffer.
			/// </summary>
			public byte[] buffer = new byte[bufferSize];
			/// <summary>
			/// Exactly one of these two streams is non-null, as picked by USE_MEMORY_STREAM in the
			/// constructor.
			/// </summary>
			public IPByteStream dataStream = null;
			public MemoryStream dataMemoryStream = null;

			public string remoteAddress = "";
			public int remotePort = 0;

			// keep-alive test timestamp
			internal DateTime lastTestTimestamp = DateTime.MinValue;
			
			// construction and destruction
			public GenericClient()
			{
				if (USE_MEMORY_STREAM)
				{
					dataMemoryStream = new MemoryStream();
				}
				else
				{
					dataStream = new IPByteStream();
				}
			}
			~GenericClient()
			{
				if (clientSocket != null)
				{
					clientSocket.Close();
					clientSocket = null;
				}
				
				if (dataStream != null)
				{
					dataStream = null;
				}

				if (dataMemoryStream != null)
				{
					dataMemoryStream.Close();
					dataMemoryStream.Dispose();
					dataMemoryStream = null;
				}
			}
			
			// virtual routines
			protected virtual void ProcessIncomingData()
			{
			}
		}

		public class GenericRemoteClient : GenericClient
		{
			/// <summary>
			/// Must be assigned before the first receive completes, because the callback
			/// dereferences it without a null check.
			/// </summary>
			public GenericServer parentServer = null;
			internal PingTo pingProperties;

			public GenericRemoteClient()
			{
				pingProperties = new PingTo();
			}
			~GenericRemoteClient()
			{
				pingProperties = null;
			}

			public void ReceiveCallback(IAsyncResult asyncResult)
			{
				if (clientSocket == null) return;

				int bytesReceived = 0;
				try
				{
					bytesReceived = clientSocket.EndReceive(asyncResult);
				}
				catch (SocketException e)
				{
					// Both catches leave bytesReceived at 0, so the else branch below also reports
					// a 10058 exception to the server.
					parentServer.OnSocketException(e, this);
				}
				catch { }
				
				// read available bytes
				if (bytesReceived > 0)
				{
					// move data to stream
					if (GenericClient.USE_MEMORY_STREAM)
					{
						dataMemoryStream.Write(buffer, 0, bytesReceived);
					}
					else
					{
						dataStream.AddBytes(ref buffer, bytesReceived);
					}

					// read more packets from stream until no bytes are readable on socket to save a thread jump
					bool stopParsing = clientSocket.Available != 0;
					if (!stopParsing)
					{
						if (IP.GenericServer.connectionTestInterval > 0)
						{
							// Receiving data is what keeps the connection alive, and only when
							// keep-alive testing is enabled.
							lastTestTimestamp = System.DateTime.Now;
						}
						parentServer.ProcessIncomingData(this);
					}
					
					// start next read cycle
					try
					{
						// Re-arms the same callback, so one receive is outstanding at a time per
						// client.
						clientSocket.BeginReceive(buffer, 0, bufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback), this);
					}
					catch (SocketException exc)
					{
						parentServer.OnSocketException(exc, this);
					}
					catch { }
				}
				else
				{
					// connection unexpecteadly lost
					parentServer.OnSocketException(new SocketException(10058), this);
				}
			}
		}
		
		public class GenericLocalClient : GenericClient
		{
			public event IPEvent OnEvent = null;
			public event GenericReceive OnGenericReceive = null;
			public event OnSocketException OnError = null;

			public object Tag = null;

			// private static list of clients, held weakly so that a dropped client is finalized
			private static ArrayList localClients = new ArrayList();
			/// <summary>
			/// A weak entry keeps the static list from holding the client alive, so the finalizer
			/// below can run and remove it.
			/// </summary>
			private readonly WeakReference localClientsEntry;
			// timer for keep-alive checks
			private static System.Timers.Timer connectionsTimer = null;

			private bool DisconnectEventTriggered = false;
			public bool DisconnectPending = false;
			public bool AutoReconnect = true;
			
			// construction and destruction
			public GenericLocalClient(string Address, int Port)
			{
				localClientsEntry = new WeakReference(this);
				localClients.Add(localClientsEntry);

				if (GenericServer.connectionTestInterval > 0)
				{
					// Created lazily by the first client built while the interval is positive. The
					// interval is in seconds, so 30 gives a 30,000 ms timer.
					if (connectionsTimer == null)
					{
						connectionsTimer = new System.Timers.Timer(GenericServer.connectionTestInterval * 1000);
						connectionsTimer.Elapsed += new System.Timers.ElapsedEventHandler(connectionsTimer_Elapsed);
						connectionsTimer.Enabled = true;
					}
				}

				remoteAddress = Address;
				remotePort = Port;
			}
			~GenericLocalClient()
			{
				// When the last entry leaves the list, the shared timer is closed, and a later
				// constructor creates a new one.
				localClients.Remove(localClientsEntry);

				if (localClients.Count == 0)
				{
					if (connectionsTimer != null)
					{
						connectionsTimer.Close();
						connectionsTimer = null;
					}
				}
			}

			protected static void OnSocketException(SocketException exception, GenericLocalClient localClient)
			{
				// Ignored once the socket is gone or a disconnect event has already been raised,
				// so repeated errors from one drop fire one event.
				if (localClient.clientSocket == null) return;
				if (localClient.DisconnectEventTriggered) return;

				if (localClient.OnError != null && GenericServer.logVerbosity == IPLogVerbosity.Detailed)
				{
					localClient.OnError(exception);
				}

				switch (exception.ErrorCode)
				{
					case 10053:		// client normally closed
					case 10054:		// connection reset by host
					case 10057:		// connection do not exists
					case 10058:		// remote host shutdown
						// Passing false keeps Disconnect from raising its own LocalDisconnected.
						// It is raised below instead, and the flag is set only when a handler is
						// attached.
						localClient.Disconnect(false);

						if (localClient.OnEvent != null)
						{
							localClient.OnEvent(null, localClient, IPEventType.LocalDisconnected);
							localClient.DisconnectEventTriggered = true;
						}

						// Disconnect cleared the socket, so Connect builds a new one.
						if (localClient.AutoReconnect) localClient.Connect();
						
						break;
					case 10055:		// no buffer space available
					case 10056:		// already connected
					// Other codes are rethrown to whichever caller reached this method, including
					// socket callbacks and the timer.
					default:
						// unrecoverable error
						throw exception;
				}
			}

			private static void connectionsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
			{
				GenericLocalClient localClient;

				for (int localClientsIndex = 0; localClientsIndex < localClients.Count; localClientsIndex++)
				{
					localClient = (GenericLocalClient)((WeakReference)localClients[localClientsIndex]).Target;
					if (localClient == null)
					{
						continue;
					}

					if (localClient.lastTestTimestamp != DateTime.MinValue)
					{
						// With an interval of 30, a client last stamped at T is dropped on the
						// first tick after T plus 60 seconds. The return ends this pass, so later
						// clients wait for the next tick.
						if (DateTime.Now > localClient.lastTestTimestamp.AddSeconds(GenericServer.connectionTestInterval * 2))
						{
							// drop
							localClient.Disconnect(true);
							if (localClient.AutoReconnect) localClient.Connect();
							return;
						}
					}
					
					if (localClient.clientSocket == null)
					{
						continue;
					}

					if (!localClient.clientSocket.Connected)
						continue;

					try
					{
						// Sent synchronously on the timer thread. Sending does not refresh the
						// timestamp; only received data does.
						localClient.clientSocket.Send(localClient.GetTestPacket());

						if (localClient.OnEvent != null && GenericServer.logVerbosity == IPLogVerbosity.Detailed)
						{
							localClient.OnEvent(null, localClient, IPEventType.Tested);
						}
					}
					catch (SocketException exception)
					{
						OnSocketException(exception, localClient);
					}
				}
			}
			
			// generic routines
			protected void CallEventHandler(IPEventType EventType)
			{
				if (OnEvent != null)
				{
					OnEvent(null, this, EventType);
				}
			}
			private void ConnectCallback(IAsyncResult asyncResult)
			{
				// The state object is the socket that Connect passed to BeginConnect.
				Socket client = (Socket)asyncResult.AsyncState;
				try
				{
					client.EndConnect(asyncResult);

					client.BeginReceive(buffer, 0, bufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback), this);

					IPEndPoint endPoint = (IPEndPoint)client.RemoteEndPoint;
					remoteAddress = endPoint.Address.ToString();
					remotePort = endPoint.Port;

					if (OnEvent != null)
					{
						// The timestamp and the disconnect flag are reset only when an OnEvent
						// handler is attached.
						lastTestTimestamp = System.DateTime.Now;
						OnEvent(null, this, IPEventType.LocalConnected);
						DisconnectEventTriggered = false;
					}

					ProcessConnection();
				}
				catch
				{
					if (OnEvent != null && GenericServer.logVerbosity != IPLogVerbosity.Simple)
					{
						OnEvent(null, this, IPEventType.RemoteHostUnavailable);
					}

					// A failed attempt retries at once with the same socket object.
					if (AutoReconnect) Connect();
				}
			}
			protected void SendCallback(IAsyncResult asyncResult)
			{
				Socket client = (Socket)asyncResult.AsyncState;
				try
				{
					client.EndSend(asyncResult);
					if (OnEvent != null && GenericServer.logVerbosity == IPLogVerbosity.Detailed)
					{
						OnEvent(null, this, IPEventType.SendAsyncCompleted);
					}
				}
				catch
				{
					if (OnEvent != null && GenericServer.logVerbosity == IPLogVerbosity.Detailed)
					{
						OnEvent(null, this, IPEventType.SendAsyncFailed);
					}
				}
			}
			private void ReceiveCallback(IAsyncResult asyncResult)
			{
				if (clientSocket == null) return;

				int bytesReceived = 0;
				try
				{
					bytesReceived = clientSocket.EndReceive(asyncResult);
				}
				catch (SocketException e)
				{
					// Unlike the server-side version, a failed EndReceive returns here and does
					// not also report a 10058.
					OnSocketException(e, this);
					return;
				}
				catch
				{
					return;
				}

				// read available bytes
				if (bytesReceived > 0)
				{
					// move data to stream
					if (GenericClient.USE_MEMORY_STREAM)
					{
						dataMemoryStream.Write(buffer, 0, bytesReceived);
					}
					else
					{
						dataStream.AddBytes(ref buffer, bytesReceived);
					}

					// read more packets from stream until no bytes are readable on socket to save a thread jump
					bool stopParsing = clientSocket.Available != 0;
					if (!stopParsing)
					{
						if (GenericServer.connectionTestInterval > 0)
						{
							lastTestTimestamp = System.DateTime.Now;
						}
						ProcessIncomingData();
					}

					// start next read cycle
					try
					{
						clientSocket.BeginReceive(buffer, 0, bufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback), this);
					}
					catch (SocketException exc)
					{
						OnSocketException(exc, this);
					}
					catch { }

					// Lets a handler called from ProcessIncomingData ask for a disconnect after
					// the current data is processed. The check runs after the next receive is
					// armed.
					if (DisconnectPending)
					{
						Disconnect(true);
					}
				}
				else
				{
					OnSocketException(new SocketException(10058), this);
				}
			}
			
			// simple usage of the class
			public void Connect()
			{
				if (clientSocket == null)
				{
					clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

					clientSocket.DontFragment = true;
				}
				
				// Parse runs outside the try, so a remoteAddress that is not an IP literal throws
				// to the caller. The socket is InterNetwork, so an IPv4 address is expected.
				IPEndPoint ep = new IPEndPoint(IPAddress.Parse(remoteAddress), remotePort);
				try
				{
					clientSocket.BeginConnect(ep, new AsyncCallback(ConnectCallback), clientSocket);

					if (OnEvent != null && GenericServer.logVerbosity != IPLogVerbosity.Simple)
					{
						OnEvent(null, this, IPEventType.LocalConnecting);
					}
				}
				catch
				{
					if (OnEvent != null && GenericServer.logVerbosity != IPLogVerbosity.Simple)
					{
						OnEvent(null, this, IPEventType.RemoteHostConnectionError);
					}
				}
			}
			public void Disconnect(bool LogThisEvent)
			{
				if (clientSocket == null)
					return;

				// Resetting to MinValue stops timer checks for this client until the next
				// connection stamps it.
				lastTestTimestamp = DateTime.MinValue;

				try
				{
					clientSocket.Shutdown(SocketShutdown.Both);
				}
				catch { }
				// Shutdown and Close errors are ignored, so the socket is cleared in every case.
				try
				{
					clientSocket.Close();
				}
				catch { }
				clientSocket = null;
				DisconnectPending = false;

				if (OnEvent != null && LogThisEvent)
				{
					OnEvent(null, this, IPEventType.LocalDisconnected);
				}
			}
			
			/// <summary>
			/// Requires a socket created by Connect. The asynchronous path passes the socket as
			/// state for SendCallback, and only SocketException is handled here.
			/// </summary>
			public void GenericSend(byte[] Data, bool AsynchronousOperation)
			{
				try
				{
					if (AsynchronousOperation)
					{
						clientSocket.BeginSend(Data, 0, Data.Length, SocketFlags.None, new AsyncCallback(SendCallback), clientSocket);
						if (OnEvent != null && GenericServer.logVerbosity == IPLogVerbosity.Detailed)
						{
							OnEvent(null, this, IPEventType.SendAsyncStarted);
						}
					}
					else
					{
						clientSocket.Send(Data);
						if (OnEvent != null && GenericServer.logVerbosity == IPLogVerbosity.Detailed)
						{
							OnEvent(null, this, IPEventType.SendSyncCompleted);
						}
					}
				}
				catch (SocketException e)
				{
					OnSocketException(e, this);
				}
			}
			
			// incoming data process
			protected virtual void ProcessIncomingData()
			{
				// user-defined event handler
				if (OnGenericReceive != null && GenericClient.USE_MEMORY_STREAM)
				{
					// ToArray copies everything buffered since the last call, and SetLength(0)
					// empties the stream so the next read starts fresh.
					byte[] byteArray = dataMemoryStream.ToArray();

					OnGenericReceive(this, byteArray);
					dataMemoryStream.SetLength(0);
				}
				else if (OnGenericReceive != null)
				{
					// Copies the whole byte stream from position 0 into an exact-size array, then
					// clears it.
					byte[] byteArray = new byte[dataStream.Length];
					dataStream.Seek(0);
					dataStream.ReadBytes(ref byteArray, dataStream.Length);
					
					OnGenericReceive(this, byteArray);
					dataStream.Clear();
				}
			}
			
			// overridable methods
			protected virtual void ProcessConnection()
			{
			}
			/// <summary>
			/// Sent by the keep-alive timer. Subclasses override it to send their own test packet.
			/// </summary>
			protected virtual byte[] GetTestPacket()
			{
				byte[] packet = new byte[1];
				
				packet[0] = 0xff;
				
				return packet;
			}
		}
	}
}
