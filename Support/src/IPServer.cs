/*
 * Implements a text-framed message protocol: each message is an ASCII header with a ten-digit
 * length and a signed ten-digit type, then the raw data, then a fixed footer. ParseQueue
 * resynchronises on malformed input by dropping one byte and searching again. It returns early to
 * wait for more bytes when a message is incomplete. One reserved type is answered internally with
 * the server's name, and the client sends its login on that type from ProcessConnection; all other
 * messages go to OnReceive with their type.
 */
using System;
using System.Net.Sockets;

namespace Support
{
	public partial class IP
	{
		public class IPServer : GenericServer
		{
			// packet and attachment sizes limits
			protected const int MAX_PACKET_SIZE = 1024 * 1024;

			// procedural fields
			public event IPReceive OnReceive = null;

			public IPServer(int Port, string Name)
				: base(Port, Name)
			{
			}

			// telnet-specific constants
			public const int TELNET_PORT = 23;
			public const string CRLF = "\r\n";

			// client server codec
			public static byte[] EncodeBuffer(int MessageType, byte[] Data)
			{
				string sign;
				if (MessageType < 0) { sign = ""; } else { sign = "+"; };
				// The prefix is always 28 characters and the suffix 9, which ParseQueue relies on.
				// Type 5 with 3 data bytes gives "<<<{0000000003}[+0000000005]", the data, then
				// "[0000]>>>": 40 bytes. A negative type gets its own minus sign in place of the
				// plus.
				string prefix = "<<<{" + Data.Length.ToString("0000000000") + "}[" + sign + MessageType.ToString("0000000000") + "]";
				string suffix = "[0000]>>>";

				byte[] buffer = new byte[prefix.Length + Data.Length + suffix.Length];
				// Every header character is ASCII, so each char becomes one byte and prefix.Length
				// is also its byte length.
				GenericServer.CyrillicEncoding.GetBytes(prefix).CopyTo(buffer, 0);
				Data.CopyTo(buffer, prefix.Length);
				GenericServer.CyrillicEncoding.GetBytes(suffix).CopyTo(buffer, prefix.Length + Data.Length);

				return buffer;
			}

			// socket processing section
			public void Send(object RemoteClient, int MessageType, byte[] Data, bool AsynchronousOperation)
			{
				GenericRemoteClient endClient = null;

				// validate the client instance
				if (RemoteClient != null)
				{
					// An unknown client is ignored. The buffer is encoded once and shared by all
					// recipients.
					int endClientIndex = remoteClients.IndexOf(RemoteClient);
					if (endClientIndex == -1)
						return;

					endClient = (GenericRemoteClient)RemoteClient;
				}

				// insert header and footer ... and encode
				byte[] buffer = EncodeBuffer(MessageType, Data);

				// addressed send
				if (RemoteClient != null)
				{
					InternalSend(endClient, buffer, AsynchronousOperation);
				}
				else
				{
					// implicit send-to-all
					foreach (GenericRemoteClient currentClient in remoteClients)
					{
						// Unlike GenericSend, this broadcast walks the live list rather than a
						// snapshot.
						InternalSend(currentClient, buffer, AsynchronousOperation);
					}
				}
			}
			
			// wrong format: just skip 1 character
			private static void SkipFirstByte(IPByteStream dataStream)
			{
				// Drops exactly one byte, usually the leading '<', so the next search starts one
				// byte further on.
				dataStream.Seek(1);
				dataStream.RemovePrecedingBytes();
			}

			// process the dataQueue data
			public static void ParseQueue(object Client, IPByteStream dataStream, IPReceive onClientReceive)
			{
				dataStream.Seek(0);

				while (true)
				{
					int currentByte;
					int skippingIndex = -1;
					int skippingTimes = 0;

					// Each pass restarts at offset 0, because every finished pass has removed
					// bytes from the front.
					dataStream.Seek(0);

					// find the beginning
					while (dataStream.Position < dataStream.Length)
					{
						currentByte = dataStream.ReadByte();
						// Any three '<' bytes end the search, adjacent or not, and the start is
						// set three bytes before the cursor.
						if (currentByte == '<')
						{
							if (++skippingTimes == 3)
							{
								skippingIndex = dataStream.Position - 3;
								break;
							}
						}
					}

					// found fake signs, destroy whole queue
					if (skippingIndex == -1)
					{
						// The buffer is replaced by as many '<' bytes as were seen, so "ab<<"
						// becomes "<<".
						dataStream.Clear();

						if (skippingTimes > 0)
						{
							byte[] skippingBuffer = new byte[skippingTimes];
							for (int i = 0; i < skippingTimes; i++)
							{
								skippingBuffer[i] = (byte)'<';
							}
							dataStream.AddBytes(ref skippingBuffer, skippingTimes);
						}

						break;
					}

					// found skipping part, clear buffer
					if (skippingIndex > 0)
					{
						// Discards the bytes before the start; the cursor is then placed after the
						// three '<'.
						dataStream.Seek(skippingIndex);
						dataStream.RemovePrecedingBytes();
						dataStream.Seek(3);
					}

					// check for minimal packet length
					if (dataStream.Length < 15) return; // "<<<{0000000000}"

					// collect message length
					currentByte = dataStream.ReadByte();
					if (currentByte != '{')
					{
						SkipFirstByte(dataStream);
						continue;
					}

					string sizeString = "";
					// Ten length digits. Non-numeric text makes Convert.ToInt32 throw, and the
					// catches below handle that.
					for (int i = 0; i < 10; i++)
					{
						sizeString += (char)dataStream.ReadByte();
					}
					currentByte = dataStream.ReadByte();
					if (currentByte != '}')
					{
						SkipFirstByte(dataStream);
						continue;
					}
					
					int messageSize = 0;
					try
					{
						messageSize = Convert.ToInt32(sizeString);
					}
					catch (System.FormatException) { SkipFirstByte(dataStream); continue; }
					catch (System.OverflowException) { SkipFirstByte(dataStream); continue; }

					// Lengths above MAX_PACKET_SIZE (1 MiB) count as framing errors, which also
					// bounds the wait below to 28 + size + 9 bytes.
					if (messageSize < 0 || messageSize > MAX_PACKET_SIZE)
					{
						SkipFirstByte(dataStream);
						continue;
					}

					// check for enough length
					if (dataStream.Length < 28 + messageSize + 6 + 3) return;

					currentByte = dataStream.ReadByte();
					if (currentByte != '[')
					{
						SkipFirstByte(dataStream);
						continue;
					}

					sizeString = "";
					// Eleven characters: the sign and the ten digits written by EncodeBuffer.
					for (int i = 0; i < 11; i++)
					{
						sizeString += (char)dataStream.ReadByte();
					}
					currentByte = dataStream.ReadByte();
					if (currentByte != ']')
					{
						SkipFirstByte(dataStream);
						continue;
					}
					
					int messageType = 0;
					try
					{
						messageType = Convert.ToInt32(sizeString);
					}
					catch (System.FormatException) { SkipFirstByte(dataStream); continue; }
					catch (System.OverflowException) { SkipFirstByte(dataStream); continue; }

					// extract data
					byte[] dataBuffer = new byte[messageSize];
					// The length check above already guaranteed 28 + messageSize + 9 buffered
					// bytes, so these reads stay in range.
					dataStream.ReadBytes(ref dataBuffer, messageSize);

					// validate footer
					currentByte = dataStream.ReadByte();
					if (currentByte != '[')
					{
						SkipFirstByte(dataStream);
						continue;
					}

					sizeString = "";
					for (int i = 0; i < 4; i++)
					{
						sizeString += (char)dataStream.ReadByte();
					}
					currentByte = dataStream.ReadByte();
					if (currentByte != ']')
					{
						SkipFirstByte(dataStream);
						continue;
					}
					
					int zeroCode = 0;
					try
					{
						zeroCode = Convert.ToInt32(sizeString);
					}
					catch (System.FormatException) { SkipFirstByte(dataStream); continue; }
					catch (System.OverflowException) { SkipFirstByte(dataStream); continue; }

					// The footer digits must read as zero.
					if (zeroCode != 0)
					{
						SkipFirstByte(dataStream);
						continue;
					}

					bool footerValid = true;
					for (int i = 0; i < 3; i++)
					{
						currentByte = dataStream.ReadByte();
						if (currentByte != '>')
						{
							footerValid = false;
							break;
						}
					}
					if (!footerValid)
					{
						SkipFirstByte(dataStream);
						continue;
					}

					// process internal messages
					switch (messageType)
					{
						// internal message: name-based functions (-1900900857 == 0x90900907 == magic value)
						case -1900900857:
							// return function call
							if (Client is GenericRemoteClient)
							{
								GenericRemoteClient client = Client as GenericRemoteClient;
								IPServer parentServer = client.parentServer as IPServer;

								// A server answers the reserved type synchronously with
								// "ServerName=" plus serverName under the same type. On other
								// client objects the message is dropped, and in neither case does
								// it reach the subscriber.
								parentServer.Send(Client, -1900900857, GenericServer.CyrillicEncoding.GetBytes("ServerName=" + parentServer.serverName), false);
							}
							break;
						default:
							// notify subscriber
							if (onClientReceive != null)
							{
								onClientReceive(Client, messageType, dataBuffer);
							}
							break;
					}
					
					// remove section
					dataStream.RemovePrecedingBytes();
				}
			}

			// virtual methods implementation (redirect calls from lowlevel stuff to local methods)
			internal override void ProcessIncomingData(GenericRemoteClient remoteClient)
			{
				// Parses the client's dataStream with the parent IPServer's OnReceive, so the
				// parent must be an IPServer.
				ParseQueue(remoteClient, remoteClient.dataStream, ((IPServer)remoteClient.parentServer).OnReceive);
			}
			protected override byte[] GetTestPacket()
			{
				// The probe byte is not '<', so the receiver's ParseQueue discards it while
				// searching for a header.
				byte[] packet = new byte[1];
				
				packet[0] = 0x2d;
				
				return packet;
			}
		}

		public class IPRemoteClient : GenericRemoteClient
		{
			public IPRemoteClient()
			{
			}
		}

		public class IPLocalClient : GenericLocalClient
		{
			public event IPReceive OnReceive = null;

			// client side auto-authentication
			private string AuthenticationLogin = "";
			private string AuthenticationPassword = "";
			public string remoteServerName = "";

			public IPLocalClient(string Address, int Port, string Login, string Password)
				: base(Address, Port)
			{
				AuthenticationLogin = Login;
				AuthenticationPassword = Password;
			}
			
			/// <summary>
			/// Writes to clientSocket directly instead of going through GenericSend; socket errors
			/// go to GenericLocalClient.OnSocketException.
			/// </summary>
			public void Send(int MessageType, byte[] Data, bool AsynchronousOperation)
			{
				byte[] buffer = IPServer.EncodeBuffer(MessageType, Data);

				try
				{
					if (AsynchronousOperation)
					{
						clientSocket.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(SendCallback), clientSocket);
						if (GenericServer.logVerbosity == IPLogVerbosity.Detailed)
						{
							CallEventHandler(IPEventType.SendAsyncStarted);
						}
					}
					else
					{
						clientSocket.Send(buffer);
						if (GenericServer.logVerbosity == IPLogVerbosity.Detailed)
						{
							CallEventHandler(IPEventType.SendSyncCompleted);
						}
					}
				}
				catch (SocketException e)
				{
					GenericLocalClient.OnSocketException(e, this);
				}
			}
			
			// overrides
			protected override void ProcessIncomingData()
			{
				IPServer.ParseQueue(this, dataStream, this.OnReceive);
			}
			protected override void ProcessConnection()
			{
				// Sends the login and password as "Login=...;Password=..." text on the reserved
				// type, synchronously, in the header encoding.
				Send(-1900900857, GenericServer.CyrillicEncoding.GetBytes("Login=" + AuthenticationLogin + ";Password=" + AuthenticationPassword), false);
			}
			protected override byte[] GetTestPacket()
			{
				byte[] packet = new byte[1];
				
				packet[0] = 0x2d;
				
				return packet;
			}
		}
	}
}
