/*
 * Runs a TCP listener that accepts clients asynchronously, keeps each connected client in a
 * synchronized list, and sends raw byte buffers to one client or to all of them. One static timer,
 * shared by every instance, probes each client with a test packet and drops clients whose test
 * timestamp has gone stale. Socket errors with the disconnect codes also drop the client, and
 * other errors are rethrown. Received bytes reach ProcessIncomingData, which subclasses override
 * to parse their own framing. Open must run before clients can connect, and Close stops listening
 * and disconnects everyone.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Timers;

namespace Support
{
	public partial class IP
	{
		public class GenericServer
		{
			/// <summary>
			/// IPServer uses this encoding to turn its ASCII header, footer, server name and login
			/// strings into bytes.
			/// </summary>
			public static Encoding CyrillicEncoding = Encoding.GetEncoding(1251);
			/// <summary>
			/// Sends, tests, async completions and the OnError call in OnSocketException are
			/// reported only when this is Detailed; connection and server open or close events are
			/// raised at any level.
			/// </summary>
			public static IPLogVerbosity logVerbosity = IPLogVerbosity.Simple;
			/// <summary>
			/// Seconds between keep-alive tests. It is read when the shared timer is created (15
			/// gives a 15000 ms period) and again on every tick, where a client is dropped once its
			/// last test timestamp is older than twice this value. Zero or less means no timer is
			/// created.
			/// </summary>
			public static int connectionTestInterval = 15;

			public event IPEvent OnEvent = null;
			public event GenericReceive OnGenericReceive = null;
			public event OnSocketException OnError = null;

			public object Tag = null;

			public bool Opened
			{
				get { return _Opened; }
			}
			private bool _Opened = false;

			public int RemoteClientsCount
			{
				get { return remoteClients.Count; }
			}

			// private static list of servers
			private static ArrayList servers = new ArrayList();
			// timer for keep-alive checks
			private static System.Timers.Timer connectionsTimer = null;
			
			// other fields
			public string serverName = "";
			public int serverPort = 0;
			/// <summary>
			/// Null whenever the server is not listening; Open relies on that to do nothing when
			/// already open, and Close to return early.
			/// </summary>
			private Socket serverSocket = null;
			
			// clients currently connected
			protected ArrayList remoteClients = null;
			
			// construction and destruction
			public GenericServer(int Port, string Name)
			{
				// Registering in the static list lets the shared timer reach this server's
				// clients. The first instance built with a positive interval starts the timer, and
				// later instances reuse it.
				servers.Add(this);

				if (connectionTestInterval > 0)
				{
					if (connectionsTimer == null)
					{
						connectionsTimer = new System.Timers.Timer(connectionTestInterval * 1000);
						connectionsTimer.Elapsed += new System.Timers.ElapsedEventHandler(connectionsTimer_Elapsed);
						connectionsTimer.Enabled = true;
					}
				}

				serverName = Name;
				serverPort = Port;
				
				// Synchronized because socket async callbacks and System.Timers ticks run on
				// thread-pool threads and add or remove clients here.
				remoteClients = ArrayList.Synchronized(new ArrayList());
			}
			/// <summary>
			/// When the last registered server is finalized, the shared timer is closed and
			/// cleared, so a later constructor creates a fresh one.
			/// </summary>
			~GenericServer()
			{
				servers.Remove(this);

				if (servers.Count == 0)
				{
					if (connectionsTimer != null)
					{
						connectionsTimer.Close();
						connectionsTimer = null;
					}
				}

				if (serverSocket != null)
				{
					serverSocket.Close();
					serverSocket = null;
				}
			}

			/// <summary>
			/// Decides what a socket error means for one client. An error without a live client is
			/// ignored, the four disconnect codes drop the client and raise RemoteDisconnected, and
			/// every other code is rethrown to whoever made the socket call.
			/// </summary>
			internal void OnSocketException(SocketException exception, GenericRemoteClient remoteClient)
			{
				if (remoteClient == null) return;
				if (remoteClient.clientSocket == null) return;

				if (OnError != null && logVerbosity == IPLogVerbosity.Detailed)
				{
					OnError(exception);
				}

				switch (exception.ErrorCode)
				{
					case 10053:		// client normally closed
					case 10054:		// connection reset by host
					case 10057:		// connection do not exists
					case 10058:		// remote host shutdown
						DropRemoteClient(remoteClient);
						break;
					case 10055:		// no buffer space available
					case 10056:		// already connected
					default:
						// unrecoverable error
						throw exception;
				}
			}

			/// <summary>
			/// Runs on a thread-pool thread. For each server and client, a client whose
			/// lastTestTimestamp is set and older than twice the interval is dropped; otherwise a
			/// live socket gets the server's test packet. With interval 15, a client last tested 31
			/// seconds ago is dropped.
			/// </summary>
			private static void connectionsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
			{
				GenericServer server;
				GenericRemoteClient remoteClient;

				for (int serversIndex = 0; serversIndex < servers.Count; serversIndex++)
				{
					server = (GenericServer)servers[serversIndex];

					for (int remoteClientsIndex = 0; remoteClientsIndex < server.remoteClients.Count; remoteClientsIndex++)
					{
						remoteClient = (GenericRemoteClient)server.remoteClients[remoteClientsIndex];

						// MinValue means the client has no test timestamp yet, so it cannot time
						// out.
						if (remoteClient.lastTestTimestamp != DateTime.MinValue)
						{
							if (DateTime.Now > remoteClient.lastTestTimestamp.AddSeconds(connectionTestInterval * 2))
							{
								// drop
								server.DropRemoteClient(remoteClient);
								// After a drop the whole sweep ends for this tick, so the
								// remaining clients of this and later servers are handled on the
								// next tick.
								return;
							}
						}

						// A socket already cleared by DropRemoteClient is skipped rather than
						// probed.
						if (remoteClient.clientSocket == null)
						{
							continue;
						}

						try
						{
							remoteClient.clientSocket.Send(server.GetTestPacket());

							if (server.OnEvent != null && logVerbosity == IPLogVerbosity.Detailed)
							{
								server.OnEvent(server, remoteClient, IPEventType.Tested);
							}
						}
						catch (SocketException exception)
						{
							// A failed probe goes through the shared error rule, which may drop
							// the client or rethrow out of the tick.
							server.OnSocketException(exception, remoteClient);
						}
					}
				}
			}
			
			// generic routines
			protected void InternalSend(GenericRemoteClient remoteClient, byte[] Buffer, bool AsynchronousOperation)
			{
				// Both modes share the error rule in OnSocketException. For an asynchronous send,
				// only errors raised by BeginSend itself land here; completion errors are
				// swallowed in SendCallback.
				try
				{
					if (AsynchronousOperation)
					{
						remoteClient.clientSocket.BeginSend(Buffer, 0, Buffer.Length, SocketFlags.None, new AsyncCallback(SendCallback), remoteClient);

						if (OnEvent != null && logVerbosity == IPLogVerbosity.Detailed)
						{
							OnEvent(this, remoteClient, IPEventType.SendAsyncStarted);
						}
					}
					else
					{
						remoteClient.clientSocket.Send(Buffer);

						if (OnEvent != null && logVerbosity == IPLogVerbosity.Detailed)
						{
							OnEvent(this, remoteClient, IPEventType.SendSyncCompleted);
						}
					}
				}
				catch (SocketException exception)
				{
					OnSocketException(exception, remoteClient);
				}
			}

			// drop a client
			private void DropRemoteClient(GenericRemoteClient remoteClient)
			{
				// Shutdown and Close failures are ignored, so the client is still unlisted and
				// RemoteDisconnected still raised when its socket is already broken or null.
				try
				{
					remoteClient.clientSocket.Shutdown(SocketShutdown.Both);
				}
				catch { }
				try
				{
					remoteClient.clientSocket.Close();
				}
				catch { }
				remoteClient.clientSocket = null;

				remoteClients.Remove(remoteClient);

				if (OnEvent != null)
				{
					OnEvent(this, remoteClient, IPEventType.RemoteDisconnected);
				}
			}
			
			// socket async callbacks
			public void AcceptCallback(IAsyncResult asyncResult)
			{
				Socket listener = (Socket)asyncResult.AsyncState;

				Socket handler = null;
				try
				{
					handler = listener.EndAccept(asyncResult);
				}
				catch
				{
					// if server connection is closed during reception process
					// it is normal behavior causing EndAccpet to except throw
					return;
				}

				// The client is listed and its receive is started before remoteAddress and
				// remotePort are filled in and before RemoteConnected is raised.
				GenericRemoteClient newRemoteClient = new GenericRemoteClient();
				newRemoteClient.parentServer = this;
				newRemoteClient.clientSocket = handler;
				remoteClients.Add(newRemoteClient);

				handler.DontFragment = true;
				// Receives straight into the client's buffer with a count of 8 MiB, so that buffer
				// must be at least 8 * 1024 * 1024 bytes long or BeginReceive throws. The client's
				// ReceiveCallback takes over from here.
				handler.BeginReceive(newRemoteClient.buffer, 0, 8 * 1024 * 1024, SocketFlags.None, new AsyncCallback(newRemoteClient.ReceiveCallback), newRemoteClient);

				IPEndPoint endPoint = (IPEndPoint)handler.RemoteEndPoint;
				newRemoteClient.remoteAddress = endPoint.Address.ToString();
				newRemoteClient.remotePort = endPoint.Port;

				// Re-arming here keeps one accept pending at a time. When EndAccept fails above,
				// the method has already returned, and no further accepts are started.
				serverSocket.BeginAccept(new AsyncCallback(AcceptCallback), serverSocket);

				// user-defined process event handler
				if (OnEvent != null)
				{
					OnEvent(this, newRemoteClient, IPEventType.RemoteConnected);
				}
			}
			/// <summary>
			/// Completes an asynchronous send started by InternalSend. Any exception from EndSend
			/// is swallowed and reported only as SendAsyncFailed at Detailed verbosity.
			/// </summary>
			private void SendCallback(IAsyncResult asyncResult)
			{
				GenericRemoteClient endClient = (GenericRemoteClient)asyncResult.AsyncState;
				try
				{
					endClient.clientSocket.EndSend(asyncResult);

					if (OnEvent != null && logVerbosity == IPLogVerbosity.Detailed)
					{
						OnEvent(this, endClient, IPEventType.SendAsyncCompleted);
					}
				}
				catch
				{
					if (OnEvent != null && logVerbosity == IPLogVerbosity.Detailed)
					{
						OnEvent(this, endClient, IPEventType.SendAsyncFailed);
					}
				}
			}
			
			// simple usage of the class
			public void Open()
			{
				// exit if the server is yet running
				if (serverSocket != null) return;

				IPEndPoint thisEndPoint;
				
				// Listens at serverPort on every IPv4 interface; ExclusiveAddressUse keeps other
				// sockets from binding the same port.
				thisEndPoint = new IPEndPoint(IPAddress.Any, serverPort);
				serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				serverSocket.ExclusiveAddressUse = true;
				try
				{
					serverSocket.Bind(thisEndPoint);
				}
				catch (SocketException exception)
				{
					// With a null client, OnSocketException returns at once. A bind error is
					// therefore reported only through OnError below, at any verbosity, and the
					// server stays closed.
					this.OnSocketException(exception, null);
					try
					{
						serverSocket.Close();
					}
					catch { }
					serverSocket = null;
					if (OnError != null)
					{
						OnError(exception);
					}
					return;
				}
				if (!serverSocket.IsBound)
				{
					if (OnEvent != null)
					{
						OnEvent(this, null, IPEventType.ServerPortIsBusy);
					}
				}
				else
				{
					try
					{
						// Backlog of 100 pending connections. Errors from Listen or BeginAccept
						// are swallowed, and the server is still marked opened.
						serverSocket.Listen(100);

						serverSocket.BeginAccept(new AsyncCallback(AcceptCallback), serverSocket);
					}
					catch { }

					_Opened = true;

					if (OnEvent != null)
					{
						OnEvent(this, null, IPEventType.ServerOpened);
					}
				}
			}
			/// <summary>
			/// Raises ServerClosed while the listener still exists, then closes it, which ends the
			/// pending accept in AcceptCallback's catch, and finally disconnects every client.
			/// </summary>
			public void Close()
			{
				if (serverSocket == null) return;

				_Opened = false;

				if (OnEvent != null)
				{
					OnEvent(this, null, IPEventType.ServerClosed);
				}

				try
				{
					serverSocket.Close();
				}
				catch { }
				serverSocket = null;

				DropRemoteClients();
			}

			/// <summary>
			/// Always takes index 0 until the list is empty, raising RemoteDisconnected once per
			/// client at any verbosity.
			/// </summary>
			public void DropRemoteClients()
			{
				while (remoteClients.Count > 0)
				{
					GenericRemoteClient remoteClient = (GenericRemoteClient)remoteClients[0];
					try
					{
						remoteClient.clientSocket.Shutdown(SocketShutdown.Both);
					}
					catch { }
					try
					{
						remoteClient.clientSocket.Close();
					}
					catch { }
					remoteClient.clientSocket = null;

					remoteClients.RemoveAt(0);

					if (OnEvent != null)
					{
						OnEvent(this, remoteClient, IPEventType.RemoteDisconnected);
					}
				}
			}
			
			// send to one client or to all clients (through InternalSend)
			public void GenericSend(object RemoteClient, byte[] Data, bool AsynchronousOperation)
			{
				// A non-null client that is not in remoteClients is ignored without error; null
				// means send to every client.
				GenericRemoteClient endClient = null;

				// validate the client instance
				if (RemoteClient != null)
				{
					int endClientIndex = remoteClients.IndexOf(RemoteClient);
					if (endClientIndex == -1)
						return;

					endClient = (GenericRemoteClient)RemoteClient;
				}

				// addressed send
				if (RemoteClient != null)
				{
					InternalSend(endClient, Data, AsynchronousOperation);
				}
				else
				{
					// implicit send-to-all
					foreach (GenericRemoteClient currentClient in remoteClients.ToArray())
					{
						// The broadcast walks a ToArray snapshot, so a client dropped by a failing
						// send does not disturb the loop.
						InternalSend(currentClient, Data, AsynchronousOperation);
					}
				}
			}
			
			// built-in test packet method
			protected virtual byte[] GetTestPacket()
			{
				// Single-byte probe sent by the timer; subclasses override it with a packet in
				// their own framing.
				byte[] packet = new byte[1];
				
				packet[0] = 0xff;
				
				return packet;
			}

			// incoming data process
			internal virtual void ProcessIncomingData(GenericRemoteClient RemoteClient)
			{
				// user-defined event handler
				if (OnGenericReceive != null)
				{
					// Copies every accumulated byte from the start of the stream into one array,
					// then empties the stream. Without a subscriber, the stream is left as it is.
					byte[] byteArray = new byte[RemoteClient.dataStream.Length];
					RemoteClient.dataStream.Seek(0);
					RemoteClient.dataStream.ReadBytes(ref byteArray, RemoteClient.dataStream.Length);
					RemoteClient.dataStream.Clear();
					
					OnGenericReceive(RemoteClient, byteArray);
				}
			}
		}
	}
}
