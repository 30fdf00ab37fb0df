/*
 * Implements a marker-framed binary protocol. Payload bytes 253 to 255 are escaped so they never
 * appear inside a packet, payloads are wrapped between begin and end markers, and ParseQueue
 * splits them back out of a receive buffer. Packets that decode as name/type/value parameter lists
 * with a Command parameter are handled as internal commands, such as the ping exchange and the
 * file-transfer acknowledgements, and all other packets go to the OnReceive subscriber. Server
 * reuses LocalClient's static codec methods, and IPByteStream is a growable byte buffer with a
 * read cursor.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace Support
{
	public partial class IP
	{
		/// <summary>
		/// Byte buffer that grows by reallocation on every append and reads forward from a cursor;
		/// RemovePrecedingBytes discards what has been consumed. Reads past the end throw
		/// IndexOutOfRangeException.
		/// </summary>
		public class IPByteStream
		{
			int position;
			public int Position
			{
				get { return position; }
			}
			
			byte[] data;
			public int Length
			{
				get { return data.Length; }
			}
			
			public IPByteStream()
			{
				position = 0;
				data = new byte[0];
			}
			~IPByteStream()
			{
				data = null;
			}
			
			/// <summary>
			/// Appends the first Count bytes of ByteArray by copying the old contents into a new
			/// array, so each call costs the full current length. The cursor does not move.
			/// </summary>
			public void AddBytes(ref byte[] ByteArray, int Count)
			{
				byte[] buffer = new byte[Length + Count];
				
				if (Length > 0)
				{
					data.CopyTo(buffer, 0);
				}
				
				for(int i=0; i<Count; i++)
				{
					buffer[Length + i] = ByteArray[i];
				}
				
				data = buffer;
			}
			
			/// <summary>
			/// Copies Count bytes from the cursor into the start of ByteArray, which must already
			/// hold at least Count bytes, then advances the cursor.
			/// </summary>
			public void ReadBytes(ref byte[] ByteArray, int Count)
			{
				if (Position < 0) throw new IndexOutOfRangeException();
				if (Position + Count > Length) throw new IndexOutOfRangeException();
				
				for(int i=0; i<Count; i++)
				{
					ByteArray[i] = data[Position + i];
				}
				
				position += Count;
			}
			/// <summary>
			/// Reading past the end throws from the array access itself, before the cursor is
			/// advanced.
			/// </summary>
			public byte[] GetBytes(int Count)
			{
				byte[] result = new byte[Count];
				
				for(int i=0; i<Count; i++)
				{
					result[i] = data[Position + i];
				}
				
				position += Count;
				
				return result;
			}
			
			/// <summary>
			/// Position may equal Length, which places the cursor just past the last byte.
			/// </summary>
			public void Seek(int Position)
			{
				if (Position < 0) throw new IndexOutOfRangeException();
				if (Position > Length) throw new IndexOutOfRangeException();
				
				this.position = Position;
			}
			
			public byte ReadByte()
			{
				if (position < 0) throw new IndexOutOfRangeException();
				if (position + 1 > Length) throw new IndexOutOfRangeException();
				
				return data[position++];
			}
			/// <summary>
			/// Reads four bytes in host byte order via BitConverter.
			/// </summary>
			public UInt32 ReadUInt32()
			{
				if (position < 0) throw new IndexOutOfRangeException();
				if (position + 4 > Length) throw new IndexOutOfRangeException();

				UInt32 result = BitConverter.ToUInt32(data, position);

				position += 4;

				return result;
			}

			/// <summary>
			/// Drops every byte before the cursor and resets the cursor to 0. For example, Length
			/// 10 with the cursor at 4 keeps the last 6 bytes.
			/// </summary>
			public void RemovePrecedingBytes()
			{
				if (position < 0) throw new IndexOutOfRangeException();
				if (position > Length) throw new IndexOutOfRangeException();

				if (position == Length)
				{
					position = 0;
					data = new byte[0];
				}
				else
				{
					byte[] newData = new byte[Length - position];
					
					for(int i=0; i<Length-position; i++)
					{
						newData[i] = data[position + i];
					}
					
					data = newData;
					position = 0;
				}
			}
			
			public void Clear()
			{
				position = 0;
				data = new byte[0];
			}
		}

		/// <summary>
		/// Server side of the marker framing: sends wrap payloads with LocalClient.GetPacket, and
		/// received data is split by LocalClient.ParseQueue, which hands non-command packets to
		/// this server's OnReceive.
		/// </summary>
		public class Server : GenericServer
		{
			/// <summary>
			/// Structural bytes. Payload bytes at or above EXTENDED_CODE_MARKER are escaped, so
			/// inside a packet these three values mark structure only.
			/// </summary>
			internal const byte PACKET_BEGIN_MARKER = 255;
			internal const byte PACKET_END_MARKER = 254;
			internal const byte EXTENDED_CODE_MARKER = 253;

			public event GenericReceive OnReceive = null;
			
			public Server(int Port, string Name)
				: base(Port, Name)
			{
			}
			
			protected void SendPacket(GenericRemoteClient RemoteClient, byte[] Data, bool AsynchronousOperation)
			{
				GenericSend(RemoteClient, LocalClient.GetPacket(Data), AsynchronousOperation);
			}
			
			internal override void ProcessIncomingData(GenericRemoteClient remoteClient)
			{
				// Reaches OnReceive through a cast of the parent, so the client's parent must be a
				// Server.
				LocalClient.ParseQueue(remoteClient, ((Server)remoteClient.parentServer).OnReceive);
			}
			
			protected override byte[] GetTestPacket()
			{
				// Begin marker, one zero payload byte, end marker. The one-byte payload makes
				// ProcessInternalCommands return false, so each probe reaches the receiving side's
				// OnReceive as the array {0}.
				byte[] packet = new byte[3];
				
				packet[0] = PACKET_BEGIN_MARKER;
				packet[2] = PACKET_END_MARKER;
				
				return packet;
			}
			
			public void SendMessage(GenericRemoteClient RemoteClient, byte[] Data, bool AsynchronousOperation)
			{
				SendPacket(RemoteClient, Data, AsynchronousOperation);
			}

			public void SendMessageWithParams(GenericRemoteClient RemoteClient, List<MessageParam> Params, bool AsynchronousOperation)
			{
				byte[] data = LocalClient.EncodeMessageParams(Params);
				SendPacket(RemoteClient, data, AsynchronousOperation);
			}
		}
		
		/// <summary>
		/// Client side of the marker framing. It also holds the static codec used by Server and
		/// keeps the ping statistics in pingProperties.
		/// </summary>
		public class LocalClient : GenericLocalClient
		{
			/// <summary>
			/// Minimum, maximum, count and total of ping delays; PingStart resets them, and each
			/// ping confirmation updates them.
			/// </summary>
			internal PingFrom pingProperties;
			
			public event Ping OnPing = null;
			public event GenericReceive OnReceive = null;
			
			public LocalClient(string Address, int Port)
				: base(Address, Port)
			{
				pingProperties = new PingFrom();
			}
			~LocalClient()
			{
				pingProperties = null;
			}

			protected void SendPacket(byte[] Data, bool AsynchronousOperation)
			{
				GenericSend(GetPacket(Data), AsynchronousOperation);
			}
			
			protected override void ProcessIncomingData()
			{
				ParseQueue(this, this.OnReceive);
			}
			
			protected override byte[] GetTestPacket()
			{
				byte[] packet = new byte[3];
				
				packet[0] = Server.PACKET_BEGIN_MARKER;
				packet[2] = Server.PACKET_END_MARKER;
				
				return packet;
			}
			
			internal void CallPingEventHandler(int MinDelay, int AverageDelay, int MaxDelay)
			{
				if (OnPing != null)
				{
					OnPing(MinDelay, AverageDelay, MaxDelay);
				}
			}
			
			// message codec utilities
			protected static void EncodeDataToStream(MemoryStream Stream, byte[] Data)
			{
				// Bytes below 253 are copied as they are. 253, 254 and 255 become 253 followed by
				// their complement, so 255 is written as 253 0, 254 as 253 1 and 253 as 253 2.
				byte b;
				foreach(byte currentByte in Data)
				{
					b = currentByte;
					if (b < Server.EXTENDED_CODE_MARKER)
					{
						Stream.WriteByte(b);
					}
					else 
					{
						Stream.WriteByte(Server.EXTENDED_CODE_MARKER);
						Stream.WriteByte((byte)~b);
					}
				}
			}
			/// <summary>
			/// Reverses the escaping from the stream's current position until it reaches
			/// ToPosition, complementing the byte that follows each 253.
			/// </summary>
			protected static byte[] DecodeDataFromStream(MemoryStream Stream, long ToPosition)
			{
				MemoryStream decodedStream = new MemoryStream();
				
				while(Stream.Position < ToPosition)
				{
					byte b = (byte)Stream.ReadByte();
					if (b == Server.EXTENDED_CODE_MARKER)
					{
						b = (byte)Stream.ReadByte();
						decodedStream.WriteByte((byte)~b);
					}
					else
					{
						decodedStream.WriteByte(b);
					}
				}
				
				byte[] result = decodedStream.ToArray();
				
				decodedStream.Close();
				decodedStream.Dispose();
				
				return result;
			}
			/// <summary>
			/// Example: payload {1, 255} becomes {255, 1, 253, 0, 254}.
			/// </summary>
			internal static byte[] GetPacket(byte[] Data)
			{
				MemoryStream packetBuilder = new MemoryStream();
				
				packetBuilder.WriteByte(Server.PACKET_BEGIN_MARKER);
				EncodeDataToStream(packetBuilder, Data);
				packetBuilder.WriteByte(Server.PACKET_END_MARKER);
				
				byte[] result = packetBuilder.ToArray();
				
				packetBuilder.Close();
				packetBuilder.Dispose();
				
				return result;
			}

			/// <summary>
			/// Each parameter is written as its type byte, the AnsiString type byte, a one-byte
			/// name length and the ASCII name, followed by a value laid out by type. For example,
			/// Command = "ping" as AnsiString gives 4, 4, 7, the 7 name bytes, a four-byte length 4
			/// and the 4 value bytes: 18 bytes in all.
			/// </summary>
			internal static byte[] EncodeMessageParams(List<MessageParam> Params)
			{
				MemoryStream encodedParamsStream = new MemoryStream();
				BinaryWriter encodedParamsWriter = new BinaryWriter(encodedParamsStream);

				foreach (MessageParam param in Params)
				{
					encodedParamsWriter.Write((byte)param.type);

					byte[] paramName = Encoding.ASCII.GetBytes(param.name);
					encodedParamsWriter.Write(Convert.ToByte(MessageParamType.AnsiString));
					// Convert.ToByte throws OverflowException for names longer than 255 ASCII
					// bytes.
					encodedParamsWriter.Write(Convert.ToByte(paramName.Length));
					encodedParamsWriter.Write(paramName);

					// store value
					switch (param.type)
					{
						// value must hold a boxed value of exactly the cast type, or unboxing
						// throws InvalidCastException. Byte values are widened to two bytes, and
						// types with no case here, such as UInt32 and Int64, get no value bytes.
						case MessageParamType.Byte:
							encodedParamsWriter.Write(BitConverter.GetBytes((short)((byte)param.value)));
							break;
						case MessageParamType.Int32:
							encodedParamsWriter.Write(BitConverter.GetBytes((Int32)param.value));
							break;
						case MessageParamType.AnsiString:
							paramName = Encoding.ASCII.GetBytes((string)param.value);
							encodedParamsWriter.Write(paramName.Length);
							encodedParamsWriter.Write(paramName);
							break;
						// An Int32 character count, then BinaryWriter's own length-prefixed UTF-8
						// string. The decoder skips the count and relies on that prefix.
						case MessageParamType.UnicodeString:
							encodedParamsWriter.Write(((string)param.value).Length);
							encodedParamsWriter.Write((string)param.value);
							break;
						case MessageParamType.ByteArray:
							encodedParamsWriter.Write(((byte[])param.value).Length);
							encodedParamsWriter.Write((byte[])param.value);
							break;
						// Eight bytes from ToBinary, so FromBinary on the decoding side restores
						// the Kind as well as the ticks.
						case MessageParamType.DateTime:
							encodedParamsWriter.Write(BitConverter.GetBytes(((DateTime)param.value).ToBinary()));
							break;
					}
				}

				byte[] result = encodedParamsStream.ToArray();

				encodedParamsWriter.Close();
				encodedParamsStream.Dispose();

				return result;
			}
			/// <summary>
			/// Walks Data in the layout written by EncodeMessageParams. It returns null, not a
			/// partial list, as soon as a length check or the name marker fails; an empty array
			/// gives an empty list.
			/// </summary>
			public static List<MessageParam> DecodeMessageParams(byte[] Data)
			{
				List<MessageParam> result = new List<MessageParam>();

				int current = 0;
				while (current < Data.Length)
				{
					// Three bytes is the smallest descriptor: type, name marker and name length.
					if (Data.Length - current < 3)
						return null; // corrupt packet

					// parameter descriptor
					MessageParamType paramType = (MessageParamType)Data[current++];

					// parameter name (ansi string)
					if (Data[current++] != (byte)MessageParamType.AnsiString)
						return null; // corrupt packet

					int paramNameLength = Data[current++];
					if (paramNameLength > Data.Length - current)
						return null; // corrupt packet
					byte[] paramName = new byte[paramNameLength];
					for (int i = 0; i < paramNameLength; i++)
					{
						paramName[i] = Data[current++];
					}
					string paramNameString = Encoding.ASCII.GetString(paramName);

					// parameter value
					switch(paramType)
					{
						// Types with no case here, such as UInt32 and Int64, add nothing and leave
						// current just after the name. Byte keeps the low byte of the two-byte
						// value.
						case MessageParamType.Byte:
							if (Data.Length - current < 2)
								return null; // corrupt packet
							result.Add(new MessageParam(paramNameString, MessageParamType.Byte, (byte)BitConverter.ToInt16(Data, current)));
							current += 2;
							break;

						case MessageParamType.UnicodeString:
							if (Data.Length - current < 4)
								return null; // corrupt packet
							// Skips the Int32 character count. BinaryReader then reads the length
							// prefix and UTF-8 bytes from a view that starts at current, and its
							// final position gives the number of bytes consumed.
							current += 4; // character count
							BinaryReader unicodeReader = new BinaryReader(new MemoryStream(Data, current, Data.Length - current), Encoding.UTF8);
							string unicodeValue;
							try
							{
								unicodeValue = unicodeReader.ReadString();
							}
							catch (IOException)
							{
								return null; // corrupt packet
							}
							catch (FormatException)
							{
								return null; // corrupt packet
							}
							current += (int)unicodeReader.BaseStream.Position;
							result.Add(new MessageParam(paramNameString, MessageParamType.UnicodeString, unicodeValue));
							break;

						case MessageParamType.Int32:
							if (Data.Length - current < 4)
								return null; // corrupt packet
							result.Add(new MessageParam(paramNameString, MessageParamType.Int32, BitConverter.ToInt32(Data, current)));
							current += 4;
							break;

						case MessageParamType.AnsiString:
							if (Data.Length - current < 4)
								return null; // corrupt packet
							int paramValueLength = BitConverter.ToInt32(Data, current);
							current += 4;
							// Negative or oversized lengths are rejected before anything is
							// allocated.
							if (paramValueLength < 0 || paramValueLength > Data.Length - current)
								return null; // corrupt packet
							byte[] paramValue = new byte[paramValueLength];

							for (int i = 0; i < paramValueLength; i++)
							{
								paramValue[i] = Data[current++];
							}
							result.Add(new MessageParam(paramNameString, MessageParamType.AnsiString, Encoding.ASCII.GetString(paramValue)));
							break;
						case MessageParamType.ByteArray:
							if (Data.Length - current < 4)
								return null; // corrupt packet
							paramValueLength = BitConverter.ToInt32(Data, current);
							current += 4;
							if (paramValueLength < 0 || paramValueLength > Data.Length - current)
								return null; // corrupt packet
							paramValue = new byte[paramValueLength];
							for (int i = 0; i < paramValueLength; i++)
							{
								paramValue[i] = Data[current++];
							}
							result.Add(new MessageParam(paramNameString, MessageParamType.ByteArray, paramValue));
							break;
						case MessageParamType.DateTime:
							if (Data.Length - current < 8)
								return null; // corrupt packet
							result.Add(new MessageParam(paramNameString, MessageParamType.DateTime, DateTime.FromBinary(BitConverter.ToInt64(Data, current))));
							current += 8;
							break;
					}
				}

				return result;
			}
			
			// receive encoded packet from a byte IP.stream
			protected static bool FetchByteFromEncodedStream(IPByteStream dataStream, out byte Code)
			{
				// Returns false when no byte is left, and also when a 253 escape is the last byte;
				// in that case Code holds 253 and the cursor has moved past it.
				Code = 0;
				
				if (dataStream.Position >= dataStream.Length) return false;
				
				Code = dataStream.ReadByte();
				if (Code == Server.EXTENDED_CODE_MARKER)
				{
					if (dataStream.Position >= dataStream.Length) return false;
					
					Code = dataStream.ReadByte();
					Code = (byte)~Code;
					
					return true;
				}
				
				return true;
			}
			
			/// <summary>
			/// Returns true when a packet was a recognised command that must not reach the
			/// OnReceive subscriber. Confirmations are handled as the client side (Client as
			/// LocalClient), and the other commands as the server side (Client as
			/// GenericRemoteClient), most of them answered with a confirmation that names the
			/// command.
			/// </summary>
			private static bool ProcessInternalCommands(GenericClient Client, byte[] Data)
			{
				List<MessageParam> decodedParams;
				MessageParam param;

				// A one-byte payload, such as the zero byte of a test packet, is too short to be a
				// parameter list.
				if (Data.Length == 1)
				{
					// client fot not (yet?) subscribes to new message-based API

					return false;
				}
				else
				{
					decodedParams = DecodeMessageParams(Data);
					if (decodedParams == null) return false;

					// GetParamFromList matches names while ignoring case.
					param = MessageParam.GetParamFromList(decodedParams, "Command");
					if (param == null) return false;

					LocalClient localClient = Client as LocalClient;
					GenericRemoteClient remoteClient = Client as GenericRemoteClient;

					// confirmations
					if (param.value.ToString() == "confirmation")
					{
						param = MessageParam.GetParamFromList(decodedParams, "ToCommand");
						switch (param.value.ToString())
						{
							// receive confirmation for the "ping" command
							case "ping":
								param = MessageParam.GetParamFromList(decodedParams, "Timestamp");
								DateTime emitTime = (DateTime)param.value;
								DateTime receiveTime = DateTime.Now;

								// Half the round trip in milliseconds, measured from the timestamp
								// this client put into its own ping: 40 ms between emitting and
								// receiving gives 20.
								int pingTime = Convert.ToInt32((receiveTime - emitTime).TotalMilliseconds / 2);

								if (pingTime < localClient.pingProperties.MinPingDelay) localClient.pingProperties.MinPingDelay = pingTime;
								if (pingTime > localClient.pingProperties.MaxPingDelay) localClient.pingProperties.MaxPingDelay = pingTime;
								localClient.pingProperties.PingsCount++;
								localClient.pingProperties.PingsTotalMilliseconds += pingTime;

								// The average uses integer division of total by count; delays of
								// 20, 21 and 22 give 63 / 3 = 21.
								localClient.CallPingEventHandler(
									localClient.pingProperties.MinPingDelay,
									localClient.pingProperties.PingsTotalMilliseconds / localClient.pingProperties.PingsCount,
									localClient.pingProperties.MaxPingDelay);

								// Each confirmation immediately sends the next ping with a fresh
								// timestamp, so pinging continues until the server stops answering
								// after "ping end".
								decodedParams.Clear();
								decodedParams.Add(new MessageParam("Command", MessageParamType.AnsiString, "ping"));
								decodedParams.Add(new MessageParam("Timestamp", MessageParamType.DateTime, DateTime.Now));
								(Client as LocalClient).SendMessageWithParams(decodedParams, true);

								// command processed
								return true;
							case "transfer file":
							case "transfer file block":
							case "transfer file abort":
								// command processed by the higher level
								return true;
							default:
								// command not recognized
								return false;
						}
					}

					// commands for servers running in clients
					if (param.value.ToString() == "ping begin")
					{
						// Starting the series sets the flag that lets later "ping" commands be
						// answered, and it also answers this first one, echoing the sender's
						// timestamp.
						remoteClient.pingProperties.IsPerformingPing = true;

						param = MessageParam.GetParamFromList(decodedParams, "Timestamp");

						decodedParams.Clear();
						decodedParams.Add(new MessageParam("Command", MessageParamType.AnsiString, "confirmation"));
						decodedParams.Add(new MessageParam("ToCommand", MessageParamType.AnsiString, "ping"));
						decodedParams.Add(new MessageParam("Timestamp", MessageParamType.DateTime, param.value));
						(remoteClient.parentServer as Server).SendMessageWithParams(remoteClient, decodedParams, true);

						return true;
					}

					if (param.value.ToString() == "ping")
					{
						// Without the flag, the ping is still consumed but not answered, which
						// ends the client's ping loop.
						if (remoteClient.pingProperties.IsPerformingPing)
						{
							param = MessageParam.GetParamFromList(decodedParams, "Timestamp");

							decodedParams.Clear();
							decodedParams.Add(new MessageParam("Command", MessageParamType.AnsiString, "confirmation"));
							decodedParams.Add(new MessageParam("ToCommand", MessageParamType.AnsiString, "ping"));
							decodedParams.Add(new MessageParam("Timestamp", MessageParamType.DateTime, param.value));
							(remoteClient.parentServer as Server).SendMessageWithParams(remoteClient, decodedParams, true);
						}

						return true;
					}

					if (param.value.ToString() == "ping end")
					{
						remoteClient.pingProperties.IsPerformingPing = false;

						return true;
					}

					if (param.value.ToString() == "transfer file")
					{
						decodedParams.Clear();
						decodedParams.Add(new MessageParam("Command", MessageParamType.AnsiString, "confirmation"));
						decodedParams.Add(new MessageParam("ToCommand", MessageParamType.AnsiString, "transfer file"));
						(remoteClient.parentServer as Server).SendMessageWithParams(remoteClient, decodedParams, true);

						return true;
					}
					if (param.value.ToString() == "transfer file block")
					{
						param = MessageParam.GetParamFromList(decodedParams, "FileBlockID");
						decodedParams.Clear();
						decodedParams.Add(new MessageParam("Command", MessageParamType.AnsiString, "confirmation"));
						decodedParams.Add(new MessageParam("ToCommand", MessageParamType.AnsiString, "transfer file block"));
						// The block id is echoed as Int32, so the received value must be a boxed
						// int for the encoder.
						decodedParams.Add(new MessageParam("FileBlockID", MessageParamType.Int32, param.value));
						(remoteClient.parentServer as Server).SendMessageWithParams(remoteClient, decodedParams, true);

						return true;
					}
					if (param.value.ToString() == "transfer file abort")
					{
						decodedParams.Clear();
						decodedParams.Add(new MessageParam("Command", MessageParamType.AnsiString, "confirmation"));
						decodedParams.Add(new MessageParam("ToCommand", MessageParamType.AnsiString, "transfer file abort"));
						(remoteClient.parentServer as Server).SendMessageWithParams(remoteClient, decodedParams, true);

						return true;
					}
				}

				return false;
			}

			// process the dataQueue data
			public static void ParseQueue(GenericClient Client, GenericReceive onReceive)
			{
				// Scans the whole buffer from the start on each call. A begin marker starts or
				// restarts a packet, an end marker after a begin decodes and dispatches the
				// packet, and bytes outside a packet are passed over. A second begin marker before
				// an end discards the earlier partial packet.
				Client.dataMemoryStream.Seek(0, SeekOrigin.Begin);

				long packetStartPosition = -1;

				while (Client.dataMemoryStream.Position < Client.dataMemoryStream.Length)
				{
					switch ((byte)Client.dataMemoryStream.ReadByte())
					{
						case Server.PACKET_BEGIN_MARKER:
							packetStartPosition = Client.dataMemoryStream.Position;
							break;

						case Server.PACKET_END_MARKER:
							// An end marker with no begin marker before it is ignored.
							if (packetStartPosition == -1)
							{
								break;
							}

							// currentPosition is the end marker's own offset, so decoding stops
							// just before it, and the ReadByte below steps over it.
							long currentPosition = Client.dataMemoryStream.Position - 1;
							Client.dataMemoryStream.Seek(packetStartPosition, SeekOrigin.Begin);

							byte[] decodedData = DecodeDataFromStream(Client.dataMemoryStream, currentPosition);
							if (!ProcessInternalCommands(Client, decodedData))
							{
								// this is a generic-type packet
								if (onReceive != null)
								{
									onReceive(Client, decodedData);
								}
							}

							packetStartPosition = -1;

							Client.dataMemoryStream.ReadByte(); // skip packet end marker

							break;
					}
				}

				// Only the unfinished packet survives, starting at its begin marker. For the
				// buffer 255 'a' 254 255 'b', 'a' is dispatched, packetStartPosition becomes 4,
				// and the 2 bytes 255 'b' are kept for the next call.
				if (packetStartPosition == -1)
				{
					Client.dataMemoryStream.SetLength(0);
				}
				else
				{
					// keep only the unfinished packet
					byte[] pendingData = new byte[Client.dataMemoryStream.Length - (packetStartPosition - 1)];
					Client.dataMemoryStream.Seek(packetStartPosition - 1, SeekOrigin.Begin);
					Client.dataMemoryStream.Read(pendingData, 0, pendingData.Length);
					Client.dataMemoryStream.SetLength(0);
					Client.dataMemoryStream.Write(pendingData, 0, pendingData.Length);
				}
			}
			
			// public methods
			public void SendMessage(byte[] Data, bool AsynchronousOperation)
			{
				SendPacket(Data, AsynchronousOperation);
			}
			public void SendMessageWithParams(List<MessageParam> Params, bool AsynchronousOperation)
			{
				byte[] data = EncodeMessageParams(Params);

				SendPacket(data, AsynchronousOperation);
			}

			/// <summary>
			/// min starts at int.MaxValue and max at int.MinValue, so the first delay sets both.
			/// The "ping begin" sent here gets a confirmation that drives the loop in
			/// ProcessInternalCommands until PingStop sends "ping end".
			/// </summary>
			public void PingStart(bool AsynchronousOperation)
			{
				pingProperties.PingsCount = 0;
				pingProperties.PingsTotalMilliseconds = 0;
				pingProperties.MinPingDelay = int.MaxValue;
				pingProperties.MaxPingDelay = int.MinValue;

				List<MessageParam> messageParams = new List<MessageParam>();
				messageParams.Add(new MessageParam("Command", MessageParamType.AnsiString, "ping begin"));
				messageParams.Add(new MessageParam("Timestamp", MessageParamType.DateTime, DateTime.Now));

				byte[] data = EncodeMessageParams(messageParams);

				SendPacket(data, AsynchronousOperation);
			}
			public void PingStop(bool AsynchronousOperation)
			{
				List<MessageParam> messageParams = new List<MessageParam>();
				messageParams.Add(new MessageParam("Command", MessageParamType.AnsiString, "ping end"));

				byte[] data = EncodeMessageParams(messageParams);

				SendPacket(data, AsynchronousOperation);
			}
		}

		internal class PingTo
		{
			internal bool IsPerformingPing = false;
		}

		/// <summary>
		/// Running delay statistics; the extreme starting values mean no sample has arrived yet.
		/// </summary>
		internal class PingFrom
		{
			internal int PingsCount = 0;
			internal int PingsTotalMilliseconds = 0;

			internal int MinPingDelay = int.MaxValue;
			internal int MaxPingDelay = int.MinValue;
		}

		internal class FileTransferFrom
		{
			private DateTime TransferStartTime;
			private int BytesSent = 0;
			private bool IsSendingFile = false;
		}
	}
}
