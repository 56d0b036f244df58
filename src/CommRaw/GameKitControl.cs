/*
 * Wraps a native GameKit plugin in a framed protocol for two to four players. It covers a
 * one-to-one friend-data exchange, parent/child role negotiation through the picker, a lobby where
 * the parent gathers child records and broadcasts the list, stage selection, and a lock-step touch
 * exchange. Every frame is a four-byte little-endian CRC32, then a CommHeaderID byte at offset 4,
 * then the payload. Receivers recompute the CRC from offset 4 and answer mismatches with retry
 * requests, giving up after five. All state is static, so CommOpenRoom or CommSearchParent must
 * run first to allocate the tables, and the poll methods run repeatedly from a frame loop.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

//  iPhone GameKit network control scripts.

namespace CommRaw
{
    public class GameKitControl
    {
		/// <summary>
		/// Role codes passed as int to the picker calls and carried as the byte at offset 5 of a
		/// PARENTCHILD frame; CommOpenPeer passes FRIENDEX for the friend-data exchange.
		/// </summary>
		public enum CommMode
		{
			FRIENDEX = 0,
			MBSPARENT,
			MBSCHILD,
		};

		/// <summary>
		/// Values compared with the result of _getBufferStatus for a peer slot: BUFFER_READY means
		/// a received frame is waiting to be read and then released with _bufferReaded, and
		/// BUFFER_NULL is treated as connected with nothing to read.
		/// </summary>
		public enum CommState
		{
			DISCONNECTED = 0,
			NOT_USED,
			BUFFER_NULL,
			BUFFER_READY,
		};

		/// <summary>
		/// Frame type stored as one byte at offset 4 of every frame, right after the CRC; the
		/// numeric order is part of the wire format, so inserting or reordering members changes
		/// what peers decode.
		/// </summary>
		public enum CommHeaderID
		{
			PLAYERLIST = 0,
			GAMECANCEL,
			STAGESEL_I,
			STAGESEL,
			GAMESTART,
			KEYDATA_PARENT,
			KEYDATA_CHILD,
			ENDINGSEL,
			GAMECONTINUE,
			GAMEEXIT,
			RETRYREQ,
			FRIENDDATA,
			DATA_ACK,
			DATA_NACK,
			PARENTCHILD,
		};

		/// <summary>
		/// Results of CheckPickerKindParent and CheckPickerKindChild; NOTMATCH also stands for
		/// nothing decided yet, so callers keep polling until another value appears.
		/// </summary>
		public enum PlayerKind
		{
			NOTMATCH = 0,
			PARENT,
			CHILD,
			PARENTREQ,
			CHILDREQ,
			CONCLUTION,
			PARENTFIX,
			CHILDFIX,
			DISCONNECTED,
			OTHERPACKET,
		};

		public const bool UsePicker = true;

		//////////////////
		//  GameKitlib  //
		//////////////////
		//  Picker
		[DllImport ("__Internal")]
		public static extern void
			_searchPeer( int mode, string name );

		//  Open Peer Picker
		[DllImport ("__Internal")]
		public static extern void
			_openPicker( int mode, string name );

		
		//  Check Open Peer Picker result
		//    return : result sate
		//    0:operate
		//    1:Connected
		//    2:Cancel
		[DllImport ("__Internal")]
		public static extern int
			_getPickerStatus();

		//  Send1
		//  Parent to all players;	_sendDataParent( byte[] data, int length )
		//  Child to Parent;		_sendDataChild( byte[] data, int length );
		[DllImport ("__Internal")]
		public static extern void
			_sendDataParent( byte[] data, int length );
		[DllImport ("__Internal")]
		public static extern void
			_sendDataChild( byte[] data, int length );

		//  Finalize
		[DllImport ("__Internal")]
		public static extern void
			_finalizeComm();

		//  Receive
		//  Check receive data state
		[DllImport ("__Internal")]
		public static extern int
			_getBufferStatus( int player );

		//  Reset Receive buffer
		[DllImport ("__Internal")]
		public static extern void
			_bufferReaded( int player );

		//  Receive
		//  The plugin fills the caller's array in place (a ref array would come back one element long).
		public static int
			_getReceiveBuffer( int player, ref byte[] data ) { return _getReceiveBufferInto( player, data ); }
		/// <summary>
		/// Bound to the same native entry point as _getReceiveBuffer; every caller takes the
		/// returned int as the number of valid bytes, which can be smaller than the array when a
		/// fixed 64-byte buffer is passed.
		/// </summary>
		[DllImport ("__Internal", EntryPoint = "_getReceiveBuffer")]
		static extern int
			_getReceiveBufferInto( int player, [In, Out] byte[] data );

		//  Receive data length
		[DllImport ("__Internal")]
		public static extern int
			_getReceiveLength( int player );



		//  Get device name
		[DllImport ("__Internal")]
		public static extern string
			_getPlayerName( int player );
		
		
		
		
		// Send2
		[DllImport ("__Internal")]
		public static extern void
			_requestConnect(int player);
		
		//  Close room
		[DllImport ("__Internal")]
		public static extern void
			_roomClose();
		
		//  Send1 Only child
		[DllImport ("__Internal")]
		public static extern void
			_sendDataToOnlyChild( byte[] data, int length, int player );

		/// <summary>
		/// Takes a peer slot and no data; the key loops call it both to answer RETRYREQ frames and
		/// as a periodic nudge while key data is late.
		/// </summary>
		[DllImport ("__Internal")]
		public static extern void
			_sendDataRetry( int player );

		/// <summary>
		/// Called by ParentSendKey to broadcast the per-tick KEYDATA_PARENT frame.
		/// </summary>
		[DllImport ("__Internal")]
		public static extern void
			_sendDataKey( byte[] data, int length );

		/// <summary>
		/// Per-player lobby record: display name, device unique id and six badge ids, serialized
		/// into PLAYERLIST frames. With imode true it describes the local device; with false it is
		/// an empty record whose badge array still exists so Copy and Deserialize can fill it.
		/// </summary>
		[System.Serializable]
		public class playerstate
		{
			public playerstate( bool imode )
			{
				badge_id = new ushort[6];

				// Name preference: the stored Twitter name when Twitter use is on and that name is
				// non-empty, else the non-empty account name, else the device name reported by
				// Unity.
				if( imode )
				{
					if( MiscParam.GetMiscParam.IsUseTwitter &&  MiscParam.GetMiscParam.MyTwitterName != string.Empty && MiscParam.GetMiscParam.MyTwitterName != null)
					{
						name = MiscParam.GetMiscParam.MyTwitterName;
					}
					else if(  MiscParam.GetMiscParam.MyAccount != string.Empty && MiscParam.GetMiscParam.MyAccount != null)
					{
						name = MiscParam.GetMiscParam.MyAccount;
					}
					else
					{
						name = UnityEngine.SystemInfo.deviceName;
					}
					// uniqueID feeds GetUniqueNum for role tie-breaks and is the key
					// CommParentWaiting and GetChildList match players on.
					uniqueID = UnityEngine.SystemInfo.deviceUniqueIdentifier;
					
					int n;
					
					int iTempSlotNum =ParameterUtility.GetBadgeSlotEquipNum();
					int index =0;
					
					// Compacts equipped badges to the front: index advances only for ids other
					// than 65535, so such an entry is overwritten by the next one. Example:
					// equipped ids 12, 65535, 40 give slots 12 and 40 followed by padding.
					for(n =0; n < iTempSlotNum; n++)
					{
						badge_id[index] = PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[n].ID;
						
						if(badge_id[index] != 65535)
						{
							index++;
						}
					}
					
					// Remaining slots up to six are padded with 304, so Serialize always finds six
					// values to write.
					for(; index < 6; index++)
					{
						badge_id[index] = 304;
					}
					// バッチが一つもなかったら通常バッチをつける
					if(badge_id[0] == 304)
					{
						badge_id[0] = 229;
					}
				}
				else
				{
					// Placeholder records start with null name and id; CommParentWaiting treats a
					// null uniqueID as a free player slot.
					name = null;
					uniqueID = null;
				}
			}
			public string name {get; set;}
			public string uniqueID {get; set;}
			public ushort[] badge_id {get; set;}
			
			/// <summary>
			/// Copies the name and id references and copies the six badge values element by element
			/// into this record's own array, so the source array is not shared; both arrays need at
			/// least six entries.
			/// </summary>
			public void Copy( playerstate istate )
			{
				name = istate.name;
				uniqueID = istate.uniqueID;
				for( int i = 0; i < 6; i++ )
				{
					badge_id[i] = istate.badge_id[i];
				}
			}
			/// <summary>
			/// Resets only name and uniqueID; badge values stay, and the null uniqueID is what
			/// marks the slot as free for CommParentWaiting.
			/// </summary>
			public void Clear()
			{
				name = null;
				uniqueID = null;
			}
			/// <summary>
			/// Reduces uniqueID to a 32-bit number for role tie-breaks: each character is cast to a
			/// byte, keeping its low eight bits, and MiscParam.CalcCrc32 runs over those bytes.
			/// uniqueID must be non-null, which holds for the local record players[4].
			/// </summary>
			public uint GetUniqueNum()
			{
				byte[]	data = new byte[uniqueID.Length];
				for( int i = 0; i < uniqueID.Length; i++ )
				{
					data[i] = (byte) uniqueID.ToCharArray()[i];
				}
				uint iCrc = MiscParam.CalcCrc32( data, 0, uniqueID.Length );
				return	iCrc;
				
			}
			
			//  I/O
			//  Output
			public virtual void Serialize( BinaryWriter inBinaryWrite )
			{
				// Layout written: six UInt16 badge ids, then the name as a length-prefixed string
				// holding the Base64 of its UTF-8 bytes, then uniqueID as a length-prefixed
				// string. Deserialize reads the same order, and multi-record frames rely on each
				// record consuming exactly what was written.
				for( int i = 0; i < 6; i++ )
				{
					inBinaryWrite.Write( badge_id[i] );
				}

				// Base64 keeps the name as plain ASCII on the wire whatever characters it holds;
				// the record needs a non-null name for GetBytes to succeed.
				byte[] utf8 = System.Text.Encoding.UTF8.GetBytes(name);
				string base64 = System.Convert.ToBase64String(utf8);
				inBinaryWrite.Write( base64 );
				inBinaryWrite.Write( uniqueID );
			}
			
			//  Input
			public virtual void Deserialize( BinaryReader inBinaryReader )
			{
				for( int i = 0; i < 6; i++ )
				{
					badge_id[i] = inBinaryReader.ReadUInt16();
				}
				
				// The name arrives as Base64 text and is decoded back from UTF-8; if the text is
				// not valid Base64, the FormatException is swallowed and the raw string stays as
				// the name.
				name = inBinaryReader.ReadString();
				try{
					byte[] utf8 = System.Convert.FromBase64String(name);
					name = System.Text.Encoding.UTF8.GetString(utf8);
				}
				catch (System.ArgumentNullException)
				{

					name = string.Empty;
				}
				catch (System.FormatException)
				{
					
				}
				
				// uniqueID is read last to match Serialize and is not Base64 encoded.
				uniqueID = inBinaryReader.ReadString();
			}
		};


		//  Touch state
		//  structure(16bit)
		//   0:1bit:isTouched	quick pointer status( screen touch or not ).
		//   1:10bit:PosX	X round, 1024 resolution.
		//  11:10bit:PosY 	Y round, 1024 resolution.
		//  21:11bit:not use.
		//  Touch
		[System.Serializable]
		public class TouchState
		{
			//  Rect quick x,y
			//  Constructor
			public TouchState()
			{
				isTouched = false;
				PosX = (ushort)(0);
				PosY = (ushort)(0);
			}
			
			public bool isTouched {get; set;}
			/// <summary>
			/// Pack and DePack mask positions to ten bits, so only 0 to 1023 survive the wire;
			/// higher bits set here are dropped.
			/// </summary>
			public ushort PosX {get; set;}
			public ushort PosY {get; set;}
			
			/// <summary>
			/// Reverses Pack on a 21-bit value: bit 0 is the touch flag, bits 1 to 10 are X, bits
			/// 11 to 20 are Y, and anything above bit 20 is masked off first. Example: 6155 gives
			/// touched, X 5, Y 3.
			/// </summary>
			public void DePack( uint indata )
			{
				uint ptn = indata & 0x001fffff;
				if( ( ptn & 0x00000001 ) != 0 )
				{
					isTouched = true;
				}
				else
				{
					isTouched = false;
				}
				PosX = (ushort)((ptn >> 1) & 0x000003ff);
				PosY = (ushort)((ptn >> 11) & 0x000003ff);
			}
			/// <summary>
			/// Builds the 21-bit layout that fits the three bytes per player key frames carry.
			/// Example: touched at X 5, Y 3 gives 1 + (5 &lt;&lt; 1) + (3 &lt;&lt; 11) = 1 + 10 +
			/// 6144 = 6155.
			/// </summary>
			public uint Pack()
			{
				uint ret = (uint)(isTouched ? 1 : 0);
				ret |= (uint)((PosX & 0x000003ff) <<  1);
				ret |= (uint)((PosY & 0x000003ff) << 11);
				return ret;
			}
			
			//  Copy touch
			public void Copy( TouchState intouch )
			{
				isTouched = intouch.isTouched;
				PosX = intouch.PosX;
				PosY = intouch.PosY;
			}
			public void Clear()
			{
				isTouched = false;
				PosX = (ushort)(0);
				PosY = (ushort)(0);
			}
		};

		//////////////////////////////
		//  Player array and count  //
		//////////////////////////////
		const int cmaxbuffersize = 64;
		
		//  Active player number (1 - 4)
		//    Search is 1.
		//    Waiting for connection is 1 or later.
		static int playerNum = 0;
		
		//  id conversion, player number is key.
		static int [] idconv;
		//  Touch data is array[player number].
		static TouchState[] touchdata = new TouchState[4];
		
		//  My player number
		static int MyNumber = 0;
		
		//  Parent search parent user name
		static string []  parents;
		
		//  Data send and receive counter
		static int retryCount;
		
		/// <summary>
		/// Lock-step tick number. ParentSendKey broadcasts only when every child has reported this
		/// value, then increments it; ChildSendKey accepts only a parent frame carrying it, then
		/// increments it and replies with the new value. SendGameStart and the GAMESTART branch of
		/// ChildStageSelectWait reset it to zero.
		/// </summary>
		static int syncCounter;

		// 現在の送信データの同期カウント
		static int [] playerSyncCounter;

		// 次のデータ
		static TouchState[] touchstock = new TouchState[4];

		//  Index is player number.
		public static playerstate [] players;

		/// <summary>
		/// Last partner data decoded by CommCheckFriendData; fromdataready gates
		/// CommGetExchangeData and decides whether an incoming DATA_ACK counts as completion.
		/// </summary>
		static MiscParam.ExchangeData fromData;
		static bool	fromdataready = false;
		/// <summary>
		/// Consecutive bad or short friend-exchange frames, kept apart from retryCount, which the
		/// lobby and game loops use; any frame with a matching CRC resets it.
		/// </summary>
		static int retry_count = 0;
		const int RETRY_MAX = 5;

		//  Peer Open
		public static void
			CommOpenPeer()
		{
			// Clears the previous result before searching, so CommGetExchangeData returns null
			// until a new FRIENDDATA frame arrives.
			fromdataready = false;
			_searchPeer( (int)CommMode.FRIENDEX, null );
		}

		//  Peer Check
		//  return: State
		public static bool
			CommCheckPeer()
		{
			bool	ret = false;

			// Slot 0 is the single peer of the friend exchange; BUFFER_NULL and BUFFER_READY both
			// count as connected, and the status is queried once per comparison.
			if( _getBufferStatus( 0 ) == (int)CommState.BUFFER_NULL || _getBufferStatus( 0 ) == (int)CommState.BUFFER_READY )
			{
				ret = true;
			}

			return ret;
		}

		//  Send Data
		//  return: State
		public static bool
			CommSendPeer( MiscParam.ExchangeData idata )
		{
			bool	bret = true;
			
			// A lost peer closes the whole session here and the send reports false.
			if ( _getBufferStatus( 0 ) == (int)CommState.DISCONNECTED )
			{
				CommClose();
				return false;
			}

			// MemoryStreamにシリアライズ
			using( MemoryStream Ram = new MemoryStream() )
			{
				BinaryWriter Write = new BinaryWriter(Ram);
				
				idata.Serialize(Write);
				// Rewinding is needed before reading the serialized bytes back; without it Read
				// would start at the end of the stream and copy nothing.
				Ram.Seek(0, SeekOrigin.Begin);
				
				uint len = (uint)Write.BaseStream.Length;
				
				// Frame layout: bytes 0 to 3 CRC, byte 4 header, payload from byte 5. Example: a
				// 20-byte payload makes a 25-byte frame whose CRC covers 21 bytes from offset 4.
				byte[] src = new byte[len + 5];
				Ram.Read(src, 5, (int)len);
				Write.Close();
				src[4] = (byte)CommHeaderID.FRIENDDATA;				
				
				// The CRC covers the header byte and the payload, so src[4] must be set before it
				// is computed and the CRC bytes written last.
				uint iCrc = MiscParam.CalcCrc32( src, 4, (int)len + 1 );
				
				// Stored little-endian; every receiver reassembles it in the same byte order
				// before comparing.
				src[0] = (byte)((iCrc >> 0) & 0x000000ff);
				src[1] = (byte)((iCrc >> 8) & 0x000000ff);
				src[2] = (byte)((iCrc >> 16) & 0x000000ff);
				src[3] = (byte)((iCrc >> 24) & 0x000000ff);
				
				_sendDataParent( src, src.Length );
			}

			return bret;
		}

		///////////////
		//  Receive  //
		///////////////
		public static int
			CommCheckFriendData()
		{
			// Returns 1 when partner FRIENDDATA was decoded, 2 when the partner sent DATA_ACK
			// after partner data was already received, -2 on DATA_NACK, -1 when the peer is gone
			// or the NACK budget is spent, and 0 otherwise.
			int	ret = 0;
			
			switch( _getBufferStatus( 0 ) )
			{
			case (int)CommState.BUFFER_READY:
			{
				using( MemoryStream Ram = new MemoryStream() )
				{
					//データ受信
					BinaryReader Read = new BinaryReader(Ram);
					
					//  length    
					int iLength = _getReceiveLength( 0 );
					
					//  receive exchange data    
					byte[] rcvdata = new byte[iLength];
					// The plugin fills rcvdata in place and reports the valid byte count, which
					// then sets the CRC range.
					iLength = _getReceiveBuffer( 0, ref rcvdata );
					
					datadump(rcvdata, iLength);
					
					// A frame of four bytes or fewer has no header byte after the CRC, so it is
					// handled like a corrupt one.
					if( iLength > 4 )
					{
						uint iCrcr = (uint)(rcvdata[0]) |
								((uint)(rcvdata[1]) << 8) |
								((uint)(rcvdata[2]) << 16) |
								((uint)(rcvdata[3]) << 24);
						// Mirrors the sender: the CRC runs from offset 4 to the end of the valid
						// bytes.
						uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
						if( iCrcr == iCrcc )
						{
							// Any frame with a good CRC resets the NACK budget, even when its
							// header is none of those handled below.
							retry_count = 0;
							if( rcvdata[4] == (int)CommHeaderID.FRIENDDATA )
							{
								// The payload after the header is copied into the stream and
								// rewound so ExchangeData.Deserialize reads it from the start.
								Ram.Write( rcvdata, 5, iLength-5 );
								Ram.Seek(0, SeekOrigin.Begin);
								fromData = new MiscParam.ExchangeData();
								fromData.Deserialize(Read);
								fromdataready = true;
								ret = 1;
							}
							else if( rcvdata[4] == (int)CommHeaderID.DATA_ACK )
							{
								// DATA_ACK means completion only once partner data has arrived
								// here; an earlier DATA_ACK is answered with DATA_NACK and 0 is
								// returned.
								if( fromdataready )
								{
									ret = 2;
								}
								else
								{
									CommStateSend( false );
								}
							}
							else if( rcvdata[4] == (int)CommHeaderID.DATA_NACK )
							{
								ret = -2;
							}
						}
						else
						{
							// Corrupt frame: answer with DATA_NACK while retry_count is below
							// RETRY_MAX, then close. Example: five bad frames in a row each send a
							// NACK, raising the count to 5; the sixth closes the session and
							// returns -1.
							if( retry_count < RETRY_MAX )
							{
								CommStateSend( false );
								retry_count++;
							}
							else
							{
								CommClose();
								ret = -1;
							}
						}
					}
					else
					{
						// Short frames draw on the same NACK budget as CRC failures.
						if( retry_count < RETRY_MAX )
						{
							CommStateSend( false );
							retry_count++;
						}
						else
						{
							CommClose();
							ret = -1;
						}
					}

					Read.Close();
				}
				// The plugin buffer is released after every BUFFER_READY frame, whatever the
				// branch above did.
				_bufferReaded( 0 );
				break;			
			}
			case (int)CommState.DISCONNECTED:
			{
				//  Parent disconnected error    
				CommClose();
				ret = -1;
				break;
			}
			default:
				break;
			}
			return	ret;
		}
		//  Result
		public static MiscParam.ExchangeData
			CommGetExchangeData()
		{
			// Returns null until CommCheckFriendData has decoded a FRIENDDATA frame since the last
			// CommOpenPeer.
			if( fromdataready )
			{
				return fromData;
			}
			else
			{
				return null;				
			}
		}

		/// <summary>
		/// Sends a five-byte frame with no payload, DATA_ACK for true and DATA_NACK for false; the
		/// CRC covers only the header byte.
		/// </summary>
		public static void
			CommStateSend( bool state )
		{
			byte[]	senddata;
			senddata = new byte[5];
			if( state )
			{
				senddata[4] = (int)CommHeaderID.DATA_ACK;
			}
			else
			{
				senddata[4] = (int)CommHeaderID.DATA_NACK;
			}
			uint iCrc = MiscParam.CalcCrc32( senddata, 4, 1 );
			
			senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
			
			_sendDataParent( senddata, senddata.Length );
		}

		////////////////
		//  Picker    //
		////////////////
		//  Check picker state
		//    1:Connected (two players)
		public static int
			GetPickerState()
		{
			// A result of 1 fixes the player count at two; other results leave playerNum
			// unchanged.
			int ret = _getPickerStatus();
			if( ret == 1 )
			{
				playerNum = 2;
			}
			return ret;
		}

		//  Send my player state to the connected peer
		public static int
			PickerSendMyData()
		{
			// Sends the local record players[4] as a PLAYERLIST frame to peer slot 1, the single
			// picker peer. Returns 1 after sending, -1 after finalizing when the peer is gone, 0
			// for any other status; retryCount is cleared on each send.
			int ret = 0;

			switch( _getBufferStatus( 1 ) )
			{
				case (int)CommState.BUFFER_NULL:
				case (int)CommState.BUFFER_READY:
				{
					using( MemoryStream Ram = new MemoryStream() )
					{
						//  data writer
						BinaryWriter Write = new BinaryWriter(Ram);
						
						//  write my state.
						players[4].Serialize(Write);
						Ram.Seek(0, SeekOrigin.Begin);
						
						//  length
						byte[] senddata = new byte[Write.BaseStream.Length + 5];
						//  read my state
						Ram.Read(senddata, 5, (int)Write.BaseStream.Length);
						//  header
						senddata[4] = (byte)CommHeaderID.PLAYERLIST;
						
						uint iCrc = MiscParam.CalcCrc32( senddata, 4, (int)Write.BaseStream.Length+1 );
						
						senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
						senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
						senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
						senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
						
						Write.Close();
						_sendDataToOnlyChild( senddata, senddata.Length, 1 );

						retryCount = 0;
					}
					ret = 1;
					break;
				}
				case (int)CommState.DISCONNECTED:
				{
					//  peer error
					_finalizeComm();
					ret = -1;
					break;
				}
				default:
				{
					ret = 0;
					break;
				}
			}
			return ret;
		}

		//  Request to be parent
		public static int
			SendPickerKindParent()
		{
			return SendPickerKind( CommMode.MBSPARENT );
		}

		//  Request to be child
		public static int
			SendPickerKindChild()
		{
			return SendPickerKind( CommMode.MBSCHILD );
		}

		//  Send parent / child request with my unique number
		static int
			SendPickerKind( CommMode mode )
		{
			// Builds a 10-byte PARENTCHILD frame: the requested CommMode at byte 5 and the CRC32
			// of the local uniqueID at bytes 6 to 9 little-endian, letting the peer break a tie
			// when both ask for the same role. Returns 1 when sent, -1 after finalizing on
			// disconnect, 0 otherwise.
			int ret = 0;

			switch( _getBufferStatus( 1 ) )
			{
				case (int)CommState.BUFFER_NULL:
				case (int)CommState.BUFFER_READY:
				{
					byte[]	senddata;
					senddata = new byte[10];
					senddata[4] = (int)CommHeaderID.PARENTCHILD;
					senddata[5] = (byte)mode;

					uint iUnique = players[4].GetUniqueNum();
					senddata[6] = (byte)((iUnique >> 0) & 0x000000ff);
					senddata[7] = (byte)((iUnique >> 8) & 0x000000ff);
					senddata[8] = (byte)((iUnique >> 16) & 0x000000ff);
					senddata[9] = (byte)((iUnique >> 24) & 0x000000ff);

					// The CRC spans six bytes: header, mode and the four-byte unique number.
					uint iCrc = MiscParam.CalcCrc32( senddata, 4, 6 );
					
					senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
					senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
					senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
					senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);

					_sendDataToOnlyChild( senddata, senddata.Length, 1 );
					ret = 1;
					break;
				}
				case (int)CommState.DISCONNECTED:
				{
					//  peer error
					_finalizeComm();
					ret = -1;
					break;
				}
				default:
					break;
			}
			return ret;
		}

		//  Check peer answer (I want to be parent)
		public static PlayerKind
			CheckPickerKindParent()
		{
			// Polls the peer while this device wants to be parent. NOTMATCH comes back when
			// nothing is pending, when the CRC fails, or when a tie leaves this device as parent
			// and it should keep waiting; a bad frame is dropped without a retry request.
			PlayerKind ret = PlayerKind.NOTMATCH;

			switch( _getBufferStatus( 1 ) )
			{
				case (int)CommState.BUFFER_READY:
				{
					int iLength = _getReceiveLength( 1 );
					//  receive buffer
					byte[] rcvdata = new byte[iLength];
					iLength = _getReceiveBuffer( 1, ref rcvdata );

					uint iCrcr = (uint)(rcvdata[0]) |
							((uint)(rcvdata[1]) << 8) |
							((uint)(rcvdata[2]) << 16) |
							((uint)(rcvdata[3]) << 24);
					uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
					if( iCrcr == iCrcc )
					{
						switch( (CommHeaderID)rcvdata[4] )
						{
							case CommHeaderID.PARENTCHILD:
							{
								// The peer asked to be child, so this device takes parent and
								// player number 0.
								if( rcvdata[5] == (int)CommMode.MBSCHILD )
								{
									ret = PlayerKind.PARENTREQ;
									MyNumber = 0;
								}
								else if( rcvdata[5] == (int)CommMode.MBSPARENT )
								{
									//  both want parent, compare unique number
									uint iMine = players[4].GetUniqueNum();
									uint iOther = (uint)(rcvdata[6]) |
											((uint)(rcvdata[7]) << 8) |
											((uint)(rcvdata[8]) << 16) |
											((uint)(rcvdata[9]) << 24);
									if( iMine < iOther )
									{
										ret = PlayerKind.CHILDREQ;
										MyNumber = 1;
									}
									else if( iMine == iOther )
									{
										ret = PlayerKind.CONCLUTION;
									}
								}
								break;
							}
							case CommHeaderID.PLAYERLIST:
							{
								using( MemoryStream Ram = new MemoryStream() )
								{
									BinaryReader Read = new BinaryReader(Ram);
									Ram.Write( rcvdata, 5, iLength-5 );
									Ram.Seek(0, SeekOrigin.Begin);
									// players[2] is a scratch slot for the picker peer's record;
									// it is copied into the numbered slots only when roles are
									// fixed.
									players[2].Deserialize(Read);
									Read.Close();
									ret = PlayerKind.PARENT;
									MyNumber = 0;
								}
								break;
							}
							case CommHeaderID.DATA_ACK:
								break;
							case CommHeaderID.STAGESEL_I:
							case CommHeaderID.STAGESEL:
							{
								// A stage-selection frame fixes roles with this device as parent:
								// slot 0 gets the local record, slot 1 the peer's, and the count
								// becomes two.
								players[0].Copy( players[4] );
								players[1].Copy( players[2] );
								ret = PlayerKind.PARENTFIX;
								playerNum = 2;
								MyNumber = 0;
								break;
							}
							default:
							{
								// Any other valid frame is reported as OTHERPACKET and discarded.
								ret = PlayerKind.OTHERPACKET;
								break;
							}
						}
					}
					// Released after every BUFFER_READY frame, valid or not.
					_bufferReaded( 1 );
					break;
				}
				case (int)CommState.DISCONNECTED:
				{
					//  peer error
					_finalizeComm();
					ret = PlayerKind.DISCONNECTED;
					break;
				}
				default:
					break;
			}
			return ret;
		}

		//  Check peer answer (I want to be child)
		public static PlayerKind
			CheckPickerKindChild()
		{
			// Mirror of CheckPickerKindParent for a device that asked to be child; the tie rule is
			// reversed so the two devices still end in opposite roles.
			PlayerKind ret = PlayerKind.NOTMATCH;

			switch( _getBufferStatus( 1 ) )
			{
				case (int)CommState.BUFFER_READY:
				{
					int iLength = _getReceiveLength( 1 );
					//  receive buffer
					byte[] rcvdata = new byte[iLength];
					iLength = _getReceiveBuffer( 1, ref rcvdata );

					uint iCrcr = (uint)(rcvdata[0]) |
							((uint)(rcvdata[1]) << 8) |
							((uint)(rcvdata[2]) << 16) |
							((uint)(rcvdata[3]) << 24);
					uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
					if( iCrcr == iCrcc )
					{
						switch( (CommHeaderID)rcvdata[4] )
						{
							case CommHeaderID.PARENTCHILD:
							{
								if( rcvdata[5] == (int)CommMode.MBSPARENT )
								{
									ret = PlayerKind.CHILDREQ;
									MyNumber = 1;
								}
								else if( rcvdata[5] == (int)CommMode.MBSCHILD )
								{
									//  both want child, compare unique number
									uint iMine = players[4].GetUniqueNum();
									uint iOther = (uint)(rcvdata[6]) |
											((uint)(rcvdata[7]) << 8) |
											((uint)(rcvdata[8]) << 16) |
											((uint)(rcvdata[9]) << 24);
									if( iMine > iOther )
									{
										ret = PlayerKind.PARENTREQ;
										MyNumber = 0;
									}
									else if( iMine == iOther )
									{
										ret = PlayerKind.CONCLUTION;
									}
								}
								break;
							}
							case CommHeaderID.PLAYERLIST:
							{
								using( MemoryStream Ram = new MemoryStream() )
								{
									BinaryReader Read = new BinaryReader(Ram);
									Ram.Write( rcvdata, 5, iLength-5 );
									Ram.Seek(0, SeekOrigin.Begin);
									players[2].Deserialize(Read);
									Read.Close();
									ret = PlayerKind.CHILD;
									MyNumber = 1;
								}
								break;
							}
							case CommHeaderID.DATA_ACK:
							case CommHeaderID.STAGESEL_I:
							case CommHeaderID.STAGESEL:
							{
								// DATA_ACK and stage-selection frames both fix roles here, with
								// the peer in slot 0 as parent and the local record in slot 1.
								players[0].Copy( players[2] );
								players[1].Copy( players[4] );
								ret = PlayerKind.CHILDFIX;
								playerNum = 2;
								MyNumber = 1;
								break;
							}
							default:
							{
								ret = PlayerKind.OTHERPACKET;
								break;
							}
						}
					}
					_bufferReaded( 1 );
					break;
				}
				case (int)CommState.DISCONNECTED:
				{
					//  peer error
					_finalizeComm();
					ret = PlayerKind.DISCONNECTED;
					break;
				}
				default:
					break;
			}
			return ret;
		}
		
		////////////////////
		//  Open parent.  //
		////////////////////
		//  For pre-determined designation of parent.
        public static void
            CommOpenRoom()
        {
			// Resets every shared table for a session where this device is parent: five records
			// with index 4 built from local settings, idconv mapping player 0 to itself and
			// marking 1 to 3 free with -1, and fresh touch states. It must run before any lobby or
			// game call that uses players, idconv or playerSyncCounter.
			players = new playerstate[5];
			idconv = new int[4];
			playerSyncCounter = new int[4];
			for( int i = 0; i < 5; i++ )
			{
				players[i] = new playerstate( i == 4 ? true : false );
				if( i < 4 )
				{
					idconv[i] = ( i == 0 ? 0 : -1 );
					touchdata[i]  = new TouchState();
					touchstock[i] = new TouchState();
				}
			}
			// Player 0 is the parent, so it starts as a copy of the local record.
			players[0].Copy( players[4] );
			// The account name goes to the picker when set; otherwise null is passed.
			if( MiscParam.GetMiscParam.MyAccount != string.Empty && MiscParam.GetMiscParam.MyAccount != null )
			{
				_openPicker( (int)CommMode.MBSPARENT, MiscParam.GetMiscParam.MyAccount );
			}
			else
			{
				_openPicker( (int)CommMode.MBSPARENT, null );
			}

			// Only the parent is counted until CommParentWaiting adds children.
			playerNum = 1;

			retryCount = 0;
			MyNumber = 0;
		}
        //  For pre-determined designation of child.
        public static void
            CommSearchParent()
        {
			// Same allocation as CommOpenRoom for a joining child, except every idconv entry
			// starts at -1 and the parents list is cleared; here idconv maps positions in the
			// found-parents list to plugin peer indices for CommSearchParents. playerNum and
			// MyNumber stay as they were until GetChildList sets them.
			players  = new playerstate[5];
			parents  = new string[3];
			idconv = new int[4];
			playerSyncCounter = new int[4];
			for( int i = 0; i < 5; i++ )
			{
				players[i] = new playerstate( i == 4 ? true : false );
				if( i < 3 )
				{
					parents[i] = null;
				}
				if( i < 4 )
				{
					touchdata[i] = new TouchState();
					touchstock[i] = new TouchState();
					idconv[i] = -1;
				}
			}

			if( MiscParam.GetMiscParam.MyAccount != string.Empty && MiscParam.GetMiscParam.MyAccount != null )
			{
				_openPicker( (int)CommMode.MBSCHILD, MiscParam.GetMiscParam.MyAccount );
			}
			else
			{
				_openPicker( (int)CommMode.MBSCHILD, null );
			}
			
			retryCount = 0;
		}

		public static void
			CommSendRetryRequest( int player )
		{
			byte[]	senddata;
			
			// Releases the bad frame before sending a five-byte RETRYREQ to that peer only.
			// retryCount rises here and callers clear it on the next good frame, so callers
			// checking retryCount < 5 give up on the sixth consecutive bad frame.
			_bufferReaded( player );
			
			senddata = new byte[5];
			senddata[4] = (int)CommHeaderID.RETRYREQ;
			uint iCrc = MiscParam.CalcCrc32( senddata, 4, 1 );
			
			senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);

			_sendDataToOnlyChild( senddata, senddata.Length, player );
			retryCount++;
		}

		/// <summary>
		/// Formats a byte as two upper-case hex digits from the table, high nibble first; for
		/// example 0x3C gives "3C".
		/// </summary>
		static string tohex(byte inchar)
		{
			string[] table = {"0","1","2","3","4","5","6","7","8","9","A","B","C","D","E","F"};
			string rets = table[(inchar >> 4) & 0x0f] + table[inchar & 0x0f];
			return rets;
		}
		static void datadump(byte[] data, int length)
		{
			int i = 0;
			int vcol = 0;
			string str = string.Empty;
			
			while( i < length )
			{
				str = str + tohex(data[i]) + " ";
				i++;
				vcol++;
				if( vcol == 8 )
				{
					vcol = 0;
					str = string.Empty;
				}
				
			}
			
			if( vcol > 0 )
			{
			}
			
		}
		
		//  Check child connect.
		//   and send players state.
		public static bool
			CommParentWaiting()
		{
			// Parent lobby poll over peer slots 1 to 3. A valid PLAYERLIST from an unknown device
			// goes into the first free player slot, with idconv recording its peer slot; a device
			// already listed is ignored. A disconnected peer's record is removed and later players
			// shift down. Returns true when the list changed or a child sent RETRYREQ.
			bool ret = false;

			//  Check parent picker connect.
			for( int i = 1; i < 4; i++ )
			{
				if( _getBufferStatus( i ) == (int)CommState.BUFFER_READY )
				{
					//  Receive Player state.
					using( MemoryStream Ram = new MemoryStream() )
					{
						//  data reader
						BinaryReader Read = new BinaryReader(Ram);
						
						// Scratch record built with imode false so no local settings are read; it
						// reaches players only when the device is new.
						playerstate tempstate = new playerstate(false);
						
						//  length
						int iLength = _getReceiveLength( i );
						//  receive state data
						byte[] rcvdata = new byte[iLength];
						iLength = _getReceiveBuffer( i, ref rcvdata );
						
						datadump(rcvdata, iLength);
						
						uint iCrcr = (uint)(rcvdata[0]) |
							((uint)(rcvdata[1]) << 8) |
							((uint)(rcvdata[2]) << 16) |
							((uint)(rcvdata[3]) << 24);
						uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
						if( iCrcr == iCrcc )
						{
							if( rcvdata[4] == (int)CommHeaderID.PLAYERLIST )
							{
								//  receive child player state
								Ram.Write( rcvdata, 5, iLength-5 );
								Ram.Seek(0, SeekOrigin.Begin);
								tempstate.Deserialize(Read);
								
								int p;
								//  Comparison of player unique string
								for( p = 1; p < 4; p++ )
								{
									if( players[p].uniqueID == tempstate.uniqueID )
									{
										break;
									}
								}
								
								//  not find, tail set
								if( p == 4 )
								{
									// The first slot with a null uniqueID is free; player 0, the
									// parent, is never considered.
									for( p = 1; p < 4; p++ )
									{
										if( players[p].uniqueID == null )
										{
											break;
										}
									}
									if( p < 4 )
									{
										players[p].Copy( tempstate );
										// idconv[p] keeps the peer slot this player is reached on,
										// which the disconnect branch and ParentSendEndMenuSelect
										// use to map back.
										idconv[p] = i;
									}
									ret = true;
									playerNum++;
								}
								retryCount = 0;
							}
							else if( rcvdata[4] == (int)CommHeaderID.RETRYREQ )
							{
								ret = true;
							}
						}
						else
						{
							// A corrupt frame is answered with RETRYREQ to that peer slot.
							CommSendRetryRequest( i );
						}
						Read.Close();
					}
					_bufferReaded( i );
				}
				else if( _getBufferStatus( i ) == (int)CommState.DISCONNECTED )
				{
					// Finds the player slot mapped to the disconnected peer; if none matches, k
					// ends at 4 and nothing is shifted or cleared. Example: children on slots 1,
					// 2, 3 and slot 1's peer drops: 2 moves to 1, 3 moves to 2, slot 3 is cleared
					// and playerNum falls by one.
					int k;
					for( k = 1; k < 4; k++ )
					{
						if( idconv[k] == i )
						{
							break;
						}
					}
					//  move forward for connected players
					for( ; k < 3; k++ )
					{
						players[k].Copy( players[k+1] );
						idconv[k] = idconv[k+1];
					}
					
					if( k == 3 )
					{
						players[k].Clear();
						idconv[k] = -1;
						playerNum--;
					}
					// Released for a disconnect as well as for received frames.
					_bufferReaded( i );

					ret = true;
				}
			}

			return ret;
		}

		public static int
			GetPlayerNum()
		{
			return playerNum;
		}
		public static string
			GetPlayerName( int player )
		{
			// Numbers outside 0 to playerNum - 1 give null.
			if( player >= 0 && player < playerNum )
			{
				return players[player].name;
			}
			else
			{
				return null;
			}
		}

		//  Send all players state.      
		public static void
			CommParentSendList()
		{
			// Broadcasts records 0 to playerNum - 1 in player order. Six bytes precede the
			// payload: CRC, PLAYERLIST header and a count byte at offset 5, so the CRC spans
			// Length + 2 bytes. Example: three records of 90 bytes in total make a 96-byte frame
			// with a CRC over 92 bytes; GetChildList reads the count.
			using( MemoryStream Ram = new MemoryStream() )
			{
				//  data writer
				BinaryWriter Write = new BinaryWriter(Ram);
				
				//  write all players state.
				for( int i = 0; i < playerNum; i++ )
				{
					players[i].Serialize(Write);
				}
				Ram.Seek(0, SeekOrigin.Begin);
				
				//  length
				byte[] senddata = new byte[Write.BaseStream.Length + 6];
				//  read state data
				Ram.Read(senddata, 6, (int)Write.BaseStream.Length);
				//  header
				senddata[4] = (byte)CommHeaderID.PLAYERLIST;
				senddata[5] = (byte)playerNum;
				
				uint iCrc = MiscParam.CalcCrc32( senddata, 4, (int)Write.BaseStream.Length+2 );
				
				senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
				senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
				senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
				senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
				
				Write.Close();
				_sendDataParent( senddata, senddata.Length );
			}
		}

		//  Check for parent
		//    0:nothing changed
		//    1:something changed
		public static bool
			CommSearchParents()
		{
			// Child-side scan of up to three advertised parents on peer indices 0 to 2. The list
			// stays packed: idconv[k] is the peer index at list position k and parents[k] its
			// name, with -1 marking the free tail. Example: [A on peer 0, B on peer 2] and peer 0
			// vanishing gives [B on peer 2]. Returns true if the list changed.
			bool ret = false;
			
			for( int i = 0; i < 3; i++ )
			{
				string str = _getPlayerName( i );
				if( str != null )
				{
					//  find name
					int k;
					//  name srearch
					for( k = 0; k < 3; k++ )
					{
						if( idconv[k] == i )
						{
							break;
						}
					}
					if( k == 3 )
					{
						//  new name
						//  tail
						for( k = 0; k < 3; k++ )
						{
							if( idconv[k] == -1 )
							{
								break;
							}
						}
						if( k < 3 )
						{
							idconv[k] = i;
							parents[k]  = str;
							ret = true;
						}
					}
					else
					{
						//  name not change
						if( parents[k] != str )
						{
							//  change
							parents[k] = str;
							ret = true;
						}
					}
				}
				else
				{
					//  not find name
					int k;
					//  index search
					for( k = 0; k < 3; k++ )
					{
						if( idconv[k] == i )
						{
							break;
						}
					}
					if( k < 3 )
					{
						//  move forward
						for( ; k < 2; k++ )
						{
							idconv[k] = idconv[k+1];
							parents[k] = parents[k+1];
						}
						// The freed tail gets -1 and an empty name; CommChildGetParentName still
						// returns null for it because it checks idconv first.
						idconv[k] = -1;
						parents[k] = string.Empty;
						ret = true;
					}
				}
			}
			return ret;
		}

		//  Check found parents number
		public static int
			CommChildFoundParentsNo()
		{
			//  Found parent number
			int iret = 0;

			// Because CommSearchParents keeps the list packed, the index of the first -1 equals
			// the number of parents found, 0 to 3.
			for( ; iret < 3; iret++ )
			{
				if( idconv[iret] == -1 )
				{
					break;
				}
			}
			
			return iret;
		}
		
		//  Get parents name
		//    i:0 - 2
		public static string
			CommChildGetParentName( int iNo )
		{
			//  Found parent number
			if( iNo >= 0 && iNo < 3 &&
				idconv[iNo] != -1 )
			{
				return parents[iNo];
			}
			else
			{
				return null;
			}
		}

		//  Request connect to parent
		//    i:0 - 2
		public static void
			CommConnectParent( int iNo )
		{
			//  Found parent number
			if( iNo >= 0 && iNo < 3 &&
				idconv[iNo] != -1 )
			{
				// The list position is turned into the plugin peer index; an empty or out-of-range
				// position sends nothing.
				_requestConnect( idconv[iNo] );
			}
		}
		//  Check connect to parent, and send player state(name)
		public static int
			CommCheckConnectParent()
		{
			// Once the chosen parent link on slot 0 reports BUFFER_NULL or BUFFER_READY, sends the
			// local record to it as a PLAYERLIST frame. Returns 1 after sending, -1 after
			// finalizing on disconnect, 0 while still connecting; a pending received frame is
			// neither read nor released here.
			int	ret = 0;

			switch( _getBufferStatus( 0 ) )
			{
				case (int)CommState.BUFFER_NULL:
				case (int)CommState.BUFFER_READY:
				{
					using( MemoryStream Ram = new MemoryStream() )
					{
						//  data writer
						BinaryWriter Write = new BinaryWriter(Ram);
						
						//  write all players state.
						players[4].Serialize(Write);
						Ram.Seek(0, SeekOrigin.Begin);
						
						//  length
						byte[] senddata = new byte[Write.BaseStream.Length + 5];
						//  read child player state (my state)
						Ram.Read(senddata, 5, (int)Write.BaseStream.Length);
						//  header
						senddata[4] = (byte)CommHeaderID.PLAYERLIST;
						
						uint iCrc = MiscParam.CalcCrc32( senddata, 4, (int)Write.BaseStream.Length+1 );
						
						senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
						senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
						senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
						senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
						
						Write.Close();
						_sendDataToOnlyChild( senddata, senddata.Length, 0 );

						retryCount = 0;
					}
					ret = 1;
					break;
				}
				case (int)CommState.DISCONNECTED:
				{
					//  parent error
					_finalizeComm();
					ret = -1;
					break;
				}
				default:
				{
					ret = 0;
					break;
				}
			}
			return ret;
		}


		////////////
		//  Close //
		////////////
		public static void
			CommClose()
		{
			// Ends the plugin session; shared tables and counters keep their values.
			_finalizeComm();
		}

		public static int
			GetChildList()
		{
			// Child lobby poll on parent slot 0. Returns 1 after loading a new player list, 2 on
			// GAMESTART once its own number is found, -2 on GAMECANCEL, -1 on disconnect, on spent
			// retries or when its own record is missing, and 0 otherwise, including after
			// answering a RETRYREQ.
			int ret = 0;

			//  Check parent connect.
			if( _getBufferStatus( 0 ) == (int)CommState.BUFFER_READY )
			{
				//  Receive all player state.
				using( MemoryStream Ram = new MemoryStream() )
				{
					//  data writer
					BinaryReader Read = new BinaryReader(Ram);
					
					//  receive size
					int iLength = _getReceiveLength( 0 );
					//  receive all player state.
					byte[] rcvdata = new byte[iLength];
					iLength = _getReceiveBuffer( 0, ref rcvdata );
					
					uint iCrcr = (uint)(rcvdata[0]) |
							((uint)(rcvdata[1]) << 8) |
							((uint)(rcvdata[2]) << 16) |
							((uint)(rcvdata[3]) << 24);
					uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
					if( iCrcr == iCrcc )
					{
						datadump(rcvdata, iLength);
						
						// The count byte may not exceed the four slots idconv describes; a larger
						// count matches none of the header checks, and the frame is released with
						// 0 returned.
						if( rcvdata[4] == (int)CommHeaderID.PLAYERLIST && (rcvdata[5] & 0xff) <= idconv.Length )
						{							
							playerNum = (rcvdata[5] & 0xff);
							
							//  player state copy from Ram stream
							Ram.Write( rcvdata, 6, iLength-6 );
							Ram.Seek(0, SeekOrigin.Begin);
							int p;
							// Records are read back to back from one stream, each Deserialize
							// consuming one Serialize output; idconv becomes the identity for
							// listed players and -1 for the rest.
							for( p = 0; p < playerNum; p++ )
							{
								players[p].Deserialize(Read);
								idconv[p] = p;
							}
							for( ; p < 4; p++ )
							{
								idconv[p] = -1;
							}
							Read.Close();
							
							_bufferReaded( 0 );
							
							return 1;
						}
						else if( rcvdata[4] == (int)CommHeaderID.GAMESTART )
						{
							_bufferReaded( 0 );
							//  Find my number
							int i;
							
							// Own number is found by matching uniqueID with the local record,
							// starting at 1 because 0 is the parent; if absent, the session is
							// finalized and -1 returned.
							for( i = 1; i < playerNum; i++ )
							{
								if( players[i].uniqueID == players[4].uniqueID )
								{
									break;
								}
							}
							if( i < playerNum )
							{
								MyNumber = i;
							}
							else
							{
								_finalizeComm();
								return -1;
							}
							
							return 2;
						}
						else if( rcvdata[4] == (int)CommHeaderID.GAMECANCEL )
						{
							_finalizeComm();
                        
							return -2;
						}
						else if( rcvdata[4] == (int)CommHeaderID.RETRYREQ )
						{
							//  Send all player state (my state)
								
							//  MemoryStreamにシリアライズ
							using( MemoryStream SendRam = new MemoryStream() )
							{
								// The parent asked for a resend, so the local record goes back as
								// the same five-byte-header PLAYERLIST frame
								// CommCheckConnectParent sends.
								BinaryWriter Write = new BinaryWriter(SendRam);
								
								players[4].Serialize(Write);
								SendRam.Seek(0, SeekOrigin.Begin);
								
								//  length
								byte[] senddata = new byte[Write.BaseStream.Length + 5];
								//  read state data
								SendRam.Read(senddata, 5, (int)Write.BaseStream.Length);
								//  header
								senddata[4] = (byte)CommHeaderID.PLAYERLIST;
								
								uint iCrc = MiscParam.CalcCrc32( senddata, 4, (int)Write.BaseStream.Length+1 );
								
								senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
								senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
								senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
								senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
								
								Write.Close();
								_sendDataToOnlyChild( senddata, senddata.Length, 0 );
							}
						}
					}
					else
					{
						// Corrupt frame: request a resend while retryCount is below 5, otherwise
						// finalize and return -1.
						if( retryCount < 5 )
						{
							CommSendRetryRequest( 0 );
						}
						else
						{
							_finalizeComm();
							return -1;
						}
					}
					_bufferReaded( 0 );
				}
			}
			else
			{
				if( _getBufferStatus( 0 ) == (int)CommState.DISCONNECTED )
				{
					//  parent error
					_finalizeComm();
					
					return -1;
				}
			}
			return ret;
		}
		
		//  Get my number
		public static int
			ChildCheckMyNumber()
		{
			return MyNumber;
		}


		///////////
		//  Ack  //
		///////////
		public static bool
			SendStageSelectIn()
		{
			// Refuses to send when any child slot 1 to 3 reports DISCONNECTED, finalizing and
			// returning false; otherwise broadcasts a five-byte STAGESEL_I frame and returns true.
			bool ret = true;
			//  Check child connect.
			for( int child = 1; child < 4; child++ )
			{
				if( _getBufferStatus( child ) == (int)CommState.DISCONNECTED )
				{
					//  child disconnect
					_finalizeComm();
					
					return false;
				}
			}
			byte[]	senddata;
			//  This place is STAGESELECTIN.
			senddata = new byte[5];
			senddata[4] = (int)CommHeaderID.STAGESEL_I;
			uint iCrc = MiscParam.CalcCrc32( senddata, 4, 1 );
			
			senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
			_sendDataParent( senddata, senddata.Length );
			return ret;
		}

		public static void
			SendChildStageSelectIn()
		{
			//  This place is STAGESELECTIN.
			byte[]	senddata;
			//  STAGESELECTIN
			senddata = new byte[5];
			// Same STAGESEL_I frame as SendStageSelectIn, without the connection check.
			senddata[4] = (int)CommHeaderID.STAGESEL_I;
			uint iCrc = MiscParam.CalcCrc32( senddata, 4, 1 );
			
			senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
			_sendDataParent( senddata, senddata.Length );
		}

		//  Send Stage selection
		//  All player stage select are no problem.
		//   parent
		public static bool
			SendStageSelStage( int stagenumber )
		{
			bool ret = true;
			//  Check child connect.
			for( int child = 1; child < 4; child++ )
			{
				if( _getBufferStatus( child ) == (int)CommState.DISCONNECTED )
				{
					//  child disconnect
					_finalizeComm();
					
					return false;
				}
			}
			byte[]	senddata;
			//  stage selection
			senddata = new byte[6];
			senddata[4] = (int)CommHeaderID.STAGESEL;
			// The stage number travels as one byte, so only its low eight bits arrive; for example
			// 260 is received as 4. The CRC spans the header and this byte.
			senddata[5] = (byte)(stagenumber);
			
			uint iCrc = MiscParam.CalcCrc32( senddata, 4, 2 );
			
			senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
			_sendDataParent( senddata, senddata.Length );

			return ret;
		}

		public static void
			SendBackButton()
		{
			byte[]	senddata;
			senddata = new byte[5];
			// ChildStageSelectWait and GetChildList finalize the session when they receive this
			// GAMECANCEL.
			senddata[4] = (int)CommHeaderID.GAMECANCEL;
			
			uint iCrc = MiscParam.CalcCrc32( senddata, 4, 1 );
			
			senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
			
			_sendDataParent( senddata, senddata.Length );

		}

		//  Stage selection of loop
		//  Child
		//  return
		//    0:Not receive data
		//   -1:parent disconnect or child retry over
		//   -2:game canceled
		//   1 - :receive integer number data
		public static int
			ChildStageSelectWait()
		{
			// Reads the parent through peer slot 1. GAMESTART carries the seed in bytes 5 to 8 and
			// the stage in byte 9 and is reported as 10 plus the stage, so stage 3 returns 13;
			// STAGESEL returns its stage byte as is.
			int ret = 0;

			//  If the state of the child child only member are receiving data only.
			//  Check parent connect.
			if( _getBufferStatus( 1 ) == (int)CommState.BUFFER_READY )
			{
				//  receive size
				int iLength = _getReceiveLength( 1 );
				//  receive all player state.
				byte[] rcvdata = new byte[iLength];
				iLength = _getReceiveBuffer( 1, ref rcvdata );

				uint iCrcr = (uint)(rcvdata[0]) |
						((uint)(rcvdata[1]) << 8) |
						((uint)(rcvdata[2]) << 16) |
						((uint)(rcvdata[3]) << 24);
				uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
				if( iCrcr == iCrcc )
				{
					if( rcvdata[4] == (int)CommHeaderID.GAMECANCEL )
					{
						_finalizeComm();
						
						ret = -2;
					}
					else if( rcvdata[4] == (int)CommHeaderID.STAGESEL )
					{
						ret = (int)(rcvdata[5] );
					}
					//  start
					else if( rcvdata[4] == (int)CommHeaderID.GAMESTART )
					{
						// The seed is rebuilt little-endian, as SendGameStart split it, and
						// applied to Unity's global random generator so every device draws the
						// same sequence.
						int iSeed = (rcvdata[5]) +
							((rcvdata[6]) << 8) +
							((rcvdata[7]) << 16) +
							((rcvdata[8]) << 24);
						UnityEngine.Random.seed = iSeed;
						ret = 10 + rcvdata[9];
						
						// Counting restarts at zero to match the parent, which resets its counter
						// when sending GAMESTART.
						syncCounter = 0;
					}
					retryCount = 0;
				}
				else
				{
					if( retryCount < 5 )
					{
						CommSendRetryRequest( 1 );
					}
					else
					{
						_finalizeComm();
						return -1;
					}
				}
				
				if( ret >= 0 )
				{
					_bufferReaded( 1 );
				}
			}
			else
			{
				if( _getBufferStatus( 1 ) == (int)CommState.DISCONNECTED )
				{
					//  parent error
					_finalizeComm();
					
					ret = -1;
				}
			}
			return ret;
			
		}

		//  Check child
		public static bool
			SendGameStart( int stagenumber )
		{
			bool ret = true;
			//  Check child connect.
			for( int child = 1; child < 4; child++ )
			{
				if( _getBufferStatus( child ) == (int)CommState.DISCONNECTED )
				{
					//  child disconnect
					_finalizeComm();
					
					return false;
				}
			}
			//  game start
			byte[]	senddata;
			// Frame is 10 bytes: CRC, GAMESTART header, the current Unity random seed in bytes 5
			// to 8 little-endian, and the stage byte at 9; the CRC spans six bytes.
			senddata = new byte[6+4];
			senddata[4] = (int)CommHeaderID.GAMESTART;
			
			//  generate Random seed value and all members match
			int iSeed = UnityEngine.Random.seed;
			senddata[5] = (byte)(iSeed );
			senddata[6] = (byte)(iSeed >> 8);
			senddata[7] = (byte)(iSeed >> 16);
			senddata[8] = (byte)(iSeed >> 24);
			
			//  stage number
			senddata[9] = (byte)(stagenumber);
			
			uint iCrc = MiscParam.CalcCrc32( senddata, 4, 6 );
			
			senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
			
			_sendDataParent( senddata, senddata.Length );

			// Starts lock-step at tick 0 and marks every child with -1 as not yet reporting it, so
			// ParentSendKey waits for a first KEYDATA_CHILD from each.
			syncCounter = 0;
			for( int i = 0; i < 4; i++ )
			{
				playerSyncCounter[i] = -1;
			}
			return ret;
		}

		public static bool
			ParentCheckRetry()
		{
			// Answers RETRYREQ frames from children by having the plugin resend to that slot, and
			// gives a corrupt frame the same resend while retryCount is below 5. Returns false
			// after finalizing when retries are spent or a child is gone, true otherwise.
			bool ret = true;

			//  Check child
			for( int i = 1; i < 4; i++ )
			{
				if( _getBufferStatus( i ) == (int)CommState.BUFFER_READY )
				{
					int iLength = _getReceiveLength( i );
					//  Receive buffer
					byte[] rcvdata = new byte[iLength];
					iLength = _getReceiveBuffer( i, ref rcvdata );
					
					uint iCrcr = (uint)(rcvdata[0]) |
							((uint)(rcvdata[1]) << 8) |
							((uint)(rcvdata[2]) << 16) |
							((uint)(rcvdata[3]) << 24);
					uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
					if( iCrcr == iCrcc )
					{
						if( rcvdata[4] == (int)CommHeaderID.RETRYREQ )
						{
							//  Retry
							_sendDataRetry( i );
							retryCount = 0;
						}
					}
					else
					{
						if( retryCount < 5 )
						{						
							_sendDataRetry( i );
						}
						else
						{
							_finalizeComm();
							return false;
						}
					}
					_bufferReaded( i );
				}
				else if( _getBufferStatus( i ) == (int)CommState.DISCONNECTED )
				{
					//  child disconnect
					_finalizeComm();
					
					return false;
				}
			}
			return ret;
		}

		public static int
			CheckAck()
		{
			// Returns 1 when the parent sent DATA_ACK, -1 after finalizing on disconnect, 0
			// otherwise; any other frame, valid or not, is released and lost.
			int ret = 0;
			//  Check parent
			//  If the state of the child child only member are receiving data only.
			//  Check parent connect.
			if( _getBufferStatus( 1 ) == (int)CommState.BUFFER_READY )
			{
				int iLength = _getReceiveLength( 1 );
				//  receive buffer
				byte[] rcvdata = new byte[iLength];
				iLength = _getReceiveBuffer( 1, ref rcvdata );

				uint iCrcr = (uint)(rcvdata[0]) |
						((uint)(rcvdata[1]) << 8) |
						((uint)(rcvdata[2]) << 16) |
						((uint)(rcvdata[3]) << 24);
				uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
				if( iCrcr == iCrcc )
				{
					if( rcvdata[4] == (int)CommHeaderID.DATA_ACK)
					{
						ret = 1;
					}
				}
				_bufferReaded( 1 );
			}
			else if( _getBufferStatus( 1 ) == (int)CommState.DISCONNECTED )
			{
				//  parent error
				_finalizeComm();
				ret = -1;
			}
			return ret;
		}

		//  Check stage selection in
		//  Child
		public static int
			CheckStageSelIn()
		{
			// Works like CheckAck but waits for STAGESEL_I.
			int ret = 0;
			//  If the state of the child child only member are receiving data only.
			//  Check parent connect.
			if( _getBufferStatus( 1 ) == (int)CommState.BUFFER_READY )
			{
				int iLength = _getReceiveLength( 1 );
				//  receive buffer
				byte[] rcvdata = new byte[iLength];
				iLength = _getReceiveBuffer( 1, ref rcvdata );

				uint iCrcr = (uint)(rcvdata[0]) |
						((uint)(rcvdata[1]) << 8) |
						((uint)(rcvdata[2]) << 16) |
						((uint)(rcvdata[3]) << 24);
				uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
				if( iCrcr == iCrcc )
				{
					if( rcvdata[4] == (int)CommHeaderID.STAGESEL_I)
					{
						ret = 1;
					}
				}
				_bufferReaded( 1 );
			}
			else if( _getBufferStatus( 1 ) == (int)CommState.DISCONNECTED )
			{
				//  parent error
				_finalizeComm();
				ret = -1;
			}
			return ret;
		}

		public static int
			ParentSendKey( int timeoutcount )
		{
			// One lock-step tick on the parent, called every frame with a running timeoutcount. A
			// child whose last counter differs from syncCounter is polled for a KEYDATA_CHILD
			// carrying exactly syncCounter, stored in touchstock. When all players are current,
			// touches are published, broadcast and syncCounter advances, returning 1; 0 while
			// waiting, -1 after finalizing.
			int iret = 0;
			bool isrcvready = true;

			// Starts at 1 because the parent's own touch in touchstock[0] is always ready; each
			// current child adds one, and the sum must reach playerNum. Example: three players
			// with only child 1 current gives 2, so nothing is sent.
			int isyncready = 1; //  parent ready

			for( int i = 1; i < playerNum; i++ )
			{
				if( playerSyncCounter[i] != syncCounter )
				{
					switch( _getBufferStatus( i ) )
					{
						//  receive touch data
						case (int)CommState.BUFFER_READY:
						{
							//  receive buffer
							byte[] rcvdata = new byte[cmaxbuffersize];
							// Key frames are read into a fixed 64-byte buffer without asking for
							// the length; the returned count bounds the CRC.
							int iLength = _getReceiveBuffer( i, ref rcvdata );

							uint iCrcr = (uint)(rcvdata[0]) |
									((uint)(rcvdata[1]) << 8) |
									((uint)(rcvdata[2]) << 16) |
									((uint)(rcvdata[3]) << 24);
							uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
							if( iCrcr == iCrcc )
							{
								if( rcvdata[4] == (int)CommHeaderID.KEYDATA_CHILD )
								{
									// Child frame layout: counter in bytes 5 to 8 and the packed
									// touch in bytes 9 to 11, both little-endian.
									uint recvnum = (uint)rcvdata[5] | ((uint)rcvdata[6] << 8) | ((uint)rcvdata[7] << 16) | ((uint)rcvdata[8] << 24);
									uint pntouch = (uint)rcvdata[9] | ((uint)rcvdata[10] << 8) | ((uint)rcvdata[11] << 16);
									
									if( recvnum == syncCounter )
									{
										//  pack it decode touch
										touchstock[i].DePack( pntouch );
										
										playerSyncCounter[i] = (int)recvnum;
										retryCount = 0;
									}
									else
									{
										// A frame for another counter is ignored, and every
										// thirtieth tick the child is asked to resend.
										if( timeoutcount % 30 == 0 )
										{
											_sendDataRetry( i );
										}
									}
								}
								else if( rcvdata[4] == (int)CommHeaderID.RETRYREQ )
								{
									_sendDataRetry( i );
								}
								retryCount = 0;
							
							}
							else
							{
								if( retryCount < 5 )
								{
									CommSendRetryRequest( i );
								}
								else
								{
									_finalizeComm();
									return -1;
								}
							}
							_bufferReaded( i );
							break;
						}
						//  connect error
						case (int)CommState.DISCONNECTED:
						{
							_finalizeComm();
							return -1;
						}
						//  receive query
						default:
						{
							// Nothing received from a lagging child: a resend is requested
							// whenever timeoutcount is a multiple of 30.
							if( timeoutcount % 30 == 0 )
							{
								_sendDataRetry( i );
							}
							break;
						}
					}
				}
				else
				{
					// A child already current only has stray frames discarded; a disconnect still
					// ends the session.
					switch( _getBufferStatus( i ) )
					{
						//  receive buffer clear
						case (int)CommState.BUFFER_READY:
						{
							_bufferReaded( i );
							break;
						}
						//  connect error
						case (int)CommState.DISCONNECTED:
						{
							_finalizeComm();
							return -1;
						}
						//  default
						default:
						{
							break;
						}
					}
				}
				if( playerSyncCounter[i] == syncCounter )
				{
					isyncready++;
				}
			}

			if( isyncready == playerNum )
			{
				isrcvready = true;
				// All players' touches are copied together, so a reader of gettouch sees one
				// tick's input at a time.
				for( int i = 0; i < playerNum; i++ )
				{
					touchdata[i].Copy( touchstock[i] );
				}
			}
			else
			{
				isrcvready = false;
			}

			if( isrcvready )
			{
				// Frame size is 9 + 3 × playerNum: CRC, header, four-byte counter and three bytes
				// per player. Example: 4 players give 21 bytes, which fits the children's 64-byte
				// receive buffer, with a CRC over 17 bytes.
				byte[] senddata = new byte[9+3*playerNum];
				senddata[4] = (int)CommHeaderID.KEYDATA_PARENT;
				senddata[5] = (byte)(syncCounter);
				senddata[6] = (byte)(syncCounter >> 8);
				senddata[7] = (byte)(syncCounter >> 16);
				senddata[8] = (byte)(syncCounter >> 24);
				for( int i = 0; i < playerNum; i++ )
				{
					uint pntouch = touchdata[i].Pack();
					senddata[9+i*3] = (byte)((pntouch)&0xff);
					senddata[9+i*3+1] = (byte)((pntouch>>8)&0xff);
					senddata[9+i*3+2] = (byte)((pntouch>>16)&0xff);
				}
				uint iCrc = MiscParam.CalcCrc32( senddata, 4, 5+3*playerNum );
				
				senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
				senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
				senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
				senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
				
				_sendDataKey( senddata, senddata.Length );

				// Advancing after the broadcast means children reply with the new value, which the
				// polling above waits for on the next tick.
				syncCounter++;
				iret = 1;
			}
			return iret;
		}

		public static void
			ChildSendKeyFirst()
		{
			// Sends the child's touch for the current syncCounter before any parent frame arrives,
			// in the layout ParentSendKey decodes: counter in bytes 5 to 8, touch in 9 to 11, CRC
			// over the last eight bytes.
			byte[] sendata = new byte[12];
			sendata[4] = (int)CommHeaderID.KEYDATA_CHILD;
			//  packet number
			sendata[5] = (byte)syncCounter;
			sendata[6] = (byte)(syncCounter>>8);
			sendata[7] = (byte)(syncCounter>>16);
			sendata[8] = (byte)(syncCounter>>24);
			//  Pack touch data
			uint iTouchData = touchstock[0].Pack();
			sendata[9] = (byte)((iTouchData)&0xff);
			sendata[10] = (byte)((iTouchData>>8)&0xff);
			sendata[11] = (byte)((iTouchData>>16)&0xff);

			uint iCrc = MiscParam.CalcCrc32( sendata, 4, sendata.Length-4 );
			
			sendata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			sendata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			sendata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			sendata[3] = (byte)((iCrc >> 24) & 0x000000ff);
			_sendDataChild( sendata, sendata.Length );
		}

		public static int
			ChildSendKey(int timeoutcount)
		{
			// One lock-step tick on a child. A KEYDATA_PARENT frame carrying the expected counter
			// updates every player's touchdata, advances syncCounter and sends the local touch
			// tagged with the new value, returning 1. Returns 2 on ENDINGSEL, -1 after finalizing
			// on disconnect or spent retries, 0 otherwise.
			int iret = 0;

			//  If the state of the child child only member are receiving data only.
			//  Check parent connect.
			switch( _getBufferStatus( 1 ) )
			{
				//  Receive parent data
				case (int)CommState.BUFFER_READY:
				{
					int iLength = 1;
					//  receive buffer
					byte[] rcvdata = new byte[cmaxbuffersize];
					iLength = _getReceiveBuffer( 1, ref rcvdata );

					uint iCrcr = (uint)(rcvdata[0]) |
							((uint)(rcvdata[1]) << 8) |
							((uint)(rcvdata[2]) << 16) |
							((uint)(rcvdata[3]) << 24);
					uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
					if( iCrcr == iCrcc )
					{
						//  Touch status and evennt receive
						if( rcvdata[4] == (int)CommHeaderID.KEYDATA_PARENT )
						{
							//  if sync counter, touch unpack
							uint recvnum = (uint)rcvdata[5] | ((uint)rcvdata[6] << 8) | ((uint)rcvdata[7] << 16) | ((uint)rcvdata[8] << 24);
							// recvnum is widened by the long mask, so both sides compare as long
							// values.
							if( ( recvnum & 0xffffffffL ) == syncCounter )
							{
								// Player entries start at byte 9, three bytes each; playerNum has
								// to agree with the parent's count for them to line up.
								for( int i = 0; i < playerNum; i++ )
								{
									int ipnt = 9+i*3;
									uint pntouch = (uint)rcvdata[ipnt] | ((uint)rcvdata[ipnt+1] << 8) | ((uint)rcvdata[ipnt+2] << 16);
									//  pack it decode touch
									touchdata[i].DePack( pntouch );
								}
									
								iret = 1;
								syncCounter++;

								// The reply carries the incremented counter, which is the value
								// the parent's next tick waits for.
								byte[] sendata = new byte[12];
								sendata[4] = (int)CommHeaderID.KEYDATA_CHILD;
								//  packet number
								sendata[5] = (byte)syncCounter;
								sendata[6] = (byte)(syncCounter>>8);
								sendata[7] = (byte)(syncCounter>>16);
								sendata[8] = (byte)(syncCounter>>24);
								//  Pack touch data
								uint iTouchData = touchstock[0].Pack();
								sendata[9] = (byte)((iTouchData)&0xff);
								sendata[10] = (byte)((iTouchData>>8)&0xff);
								sendata[11] = (byte)((iTouchData>>16)&0xff);

								uint iCrc2 = MiscParam.CalcCrc32( sendata, 4, sendata.Length-4 );
								
								sendata[0] = (byte)((iCrc2 >> 0) & 0x000000ff);
								sendata[1] = (byte)((iCrc2 >> 8) & 0x000000ff);
								sendata[2] = (byte)((iCrc2 >> 16) & 0x000000ff);
								sendata[3] = (byte)((iCrc2 >> 24) & 0x000000ff);
								_sendDataChild( sendata, sendata.Length );
							}
							//  timeout (every check 1 second)
							else
							{
								// A parent frame for another counter triggers a resend request
								// every thirtieth tick.
								if( timeoutcount % 30 == 0 )
								{
									_sendDataRetry( 1 );
								}
							}
						}
						
						else if( rcvdata[4] == (int)CommHeaderID.RETRYREQ )
						{
							//  retry reset
							_sendDataRetry( 1 );
						}
						//  game end
						else if( rcvdata[4] == (int)CommHeaderID.ENDINGSEL )
						{
							iret = 2;
						}
						retryCount = 0;
					}
					else
					{
						if( retryCount < 5 )
						{
							CommSendRetryRequest( 1 );
						}
						else
						{
							_finalizeComm();
							return -1;
						}
					}
					_bufferReaded( 1 );
					break;
				}
				//  parent error
				case (int)CommState.DISCONNECTED:
				{
					//  parent error
					_finalizeComm();
					return -1;
				}
				//  if timeout then retry state send
				default:
				{
					if( timeoutcount % 30 == 0 )
					{
						_sendDataRetry( 1 );
					}
					break;
				}
			}
			return iret;
		}


		//  Check touchdata(Touch State)
		public static TouchState
			gettouch( int iplayer )
		{
			// Out-of-range players get a new untouched state instead of null; in range, the shared
			// instance is returned and changes with the next published tick.
			if( iplayer >= 0 && iplayer < playerNum )
			{
				return touchdata[iplayer];
			}
			else
			{
				return new TouchState();
			}
		}
		//  Set touch data for sync.
		//  Used by parent only.
		public static void
			SetTouchkey( TouchState itouch )
		{
			// ParentSendKey copies this slot into touchdata[0] when a tick is published, and the
			// child send routines pack the same slot as their outgoing touch.
			touchstock[0].Copy( itouch );
		}

		//  Go to ending or Continue
		//  Child work in parent.
		public static bool
			ParentSendEndMenuSelect(bool isContinue)
		{
			// Checks each child through idconv, which maps player number to peer slot, before
			// broadcasting; any disconnect finalizes and returns false. Sends GAMECONTINUE when
			// isContinue is true, GAMEEXIT otherwise.
			bool bret = true;
			//  Check child connect.
			for( int player = 1; player < playerNum; player++ )
			{
				if( _getBufferStatus( idconv[player] ) == (int)CommState.DISCONNECTED )
				{
					//  child disconnect
					_finalizeComm();
					
					return false;
				}
			}
			byte[]	senddata;

			senddata = new byte[5];
			if(isContinue)
			{
				senddata[4] = (int)CommHeaderID.GAMECONTINUE;
			}
			else
			{
				senddata[4] = (int)CommHeaderID.GAMEEXIT;	
			}

			uint iCrc = MiscParam.CalcCrc32( senddata, 4, 1 );
			
			senddata[0] = (byte)((iCrc >> 0) & 0x000000ff);
			senddata[1] = (byte)((iCrc >> 8) & 0x000000ff);
			senddata[2] = (byte)((iCrc >> 16) & 0x000000ff);
			senddata[3] = (byte)((iCrc >> 24) & 0x000000ff);
							
			_sendDataParent( senddata, senddata.Length );
			return bret;
		}

		//  Stage selection of loop
		// Child
		public static int
			ChildWaitEndMenuSelect()
		{
			// Returns 2 on GAMECONTINUE, 1 on GAMEEXIT after finalizing, -1 after finalizing on
			// disconnect or spent retries, and 0 otherwise.
			int	ret = 0;
			
			//  Check parent connect.
			if( _getBufferStatus( 1 ) == (int)CommState.BUFFER_READY )
			{
				//  receive size
				int iLength = _getReceiveLength( 1 );
				//  receive all player state.
				byte[] rcvdata = new byte[iLength];
				iLength = _getReceiveBuffer( 1, ref rcvdata );

				uint iCrcr = (uint)(rcvdata[0]) |
						((uint)(rcvdata[1]) << 8) |
						((uint)(rcvdata[2]) << 16) |
						((uint)(rcvdata[3]) << 24);
				uint iCrcc = MiscParam.CalcCrc32( rcvdata, 4, iLength-4 );
				if( iCrcr == iCrcc )
				{
					//  game continue
					if( rcvdata[4] == (int)CommHeaderID.GAMECONTINUE )
					{
						ret = 2;
					}
					//  game exit
					else if( rcvdata[4] == (int)CommHeaderID.GAMEEXIT )
					{
						_finalizeComm();
						
						return 1;
					}
					retryCount = 0;
				}
				else
				{
					if( retryCount < 5 )
					{
						CommSendRetryRequest( 1 );
					}
					else
					{
						_finalizeComm();
						return -1;
					}
				}
				
				_bufferReaded( 1 );
			}
			else
			{
				if( _getBufferStatus( 1 ) == (int)CommState.DISCONNECTED )
				{
					//  parent error
					_finalizeComm();
					
					return -1;
				}
			}
			return ret;
		}
    }
}
