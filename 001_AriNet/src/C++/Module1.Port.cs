/*
 * Implements the serial side of the reader. OpenInterface opens the COM port for overlapped I/O at
 * 115200 bps. WritePort and ReadPort wrap single WriteFile and ReadFile calls, and ReadControlPort
 * polls ReadPort until a byte count arrives or the clock started by StartClock runs out.
 * TransceiveCommand builds a D4 command frame, sends it, reads a 6-byte ACK and then a D5
 * response, checking header, length sum, response code and data sum before copying the data out.
 * RFControl and FeliCaPolling are built on TransceiveCommand, and FeliCaPolling also stores the
 * found IDm in the control block.
 */
using System;
using System.Threading;
using AlnoNex.Ari;
using AlnoNex.Ari.Native;

/// <summary>
/// ネイティブ層のうち、ランタイム起動情報、ポート書込・読込、コマンド送受信
/// </summary>
internal partial class Module1
{
	#region C++ ランタイム起動情報（コンパイルのみ。起動するものは無い）
	internal static bool perProcessInitialized;
	internal static bool uninitializationNeeded;
	internal static bool nativeInitialized;
	internal static int appDomainCount;
	internal static bool cexitRequired;
	internal static uint __exit_list_size;
	internal unsafe static delegate*<void>* __onexitbegin_m;
	internal unsafe static delegate*<void>* __onexitend_m;
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	/// <summary>
	/// StoreLockObject, GetLockObject and ReleaseLockObject share this one static slot; after
	/// ReleaseLockObject, GetLockObject returns null.
	/// </summary>
	private static object lockObject;

	internal static bool IsDefaultDomainUninitialized()
	{
		return !defaultDomainInitialized;
	}

	internal static bool IsNativeUninitialized()
	{
		return nativeState == Progress.State.None;
	}

	internal static void SetDefaultDomainInitialized()
	{
		defaultDomainInitialized = true;
	}

	/// <summary>
	/// moduleLoaded is set only after InitializeDefaultAppDomain returns, so an exception there
	/// leaves it unchanged.
	/// </summary>
	internal unsafe static void InitializeModule(LanguageSupport* languageSupport)
	{
		InitializeDefaultAppDomain(languageSupport);
		moduleLoaded = 1;
	}

	internal static void StoreLockObject(object value)
	{
		lockObject = value;
	}

	internal static object GetLockObject()
	{
		return lockObject;
	}

	internal static void ReleaseLockObject()
	{
		lockObject = null;
	}

	internal static void _app_exit_callback()
	{
	}

	internal static void _exit_callback()
	{
	}
	#endregion

	const uint GENERIC_READ = 0x80000000;
	const uint GENERIC_WRITE = 0x40000000;
	const uint OPEN_EXISTING = 3;
	/// <summary>
	/// This has the same value as GENERIC_WRITE, but it goes into the flags argument of
	/// CreateFileW, not the access mask.
	/// </summary>
	const uint FILE_FLAG_OVERLAPPED = 0x40000000;
	/// <summary>
	/// This Win32 code from GetLastError means the overlapped read or write was queued and is still
	/// running, not that it failed.
	/// </summary>
	const uint ERROR_IO_PENDING = 997;
	/// <summary>
	/// These are direction tags passed to AddTransLog to mark each logged frame as sent or
	/// received.
	/// </summary>
	const byte SEND_LOG = 0;
	const byte RECV_LOG = 1;

	/// <summary>
	/// CAri3T_Control構造体とポートを生成します。
	/// </summary>
	internal unsafe static CAri3T_Control* NewControl()
	{
		// The whole block is zeroed, so IDm, error code, clock and log indexes start at 0. The
		// port is allocated separately and only linked by pointer.
		CAri3T_Control* control = (CAri3T_Control*)@new((uint)sizeof(CAri3T_Control));
		memset(control, 0, (uint)sizeof(CAri3T_Control));
		control->Port = ConstructPort((CCommPort*)@new((uint)sizeof(CCommPort)));
		// ClearTransLog runs after memset, so its setup is not wiped by the zero fill.
		ClearTransLog(control);
		return control;
	}

	/// <summary>
	/// COMポートをオープンします（115200bps、8ビット、パリティなし、ストップビット1）。
	/// </summary>
	/// <returns>1 : 正常 / 0 : 失敗（エラーコードはGetErrorCode）</returns>
	internal unsafe static int OpenInterface(CAri3T_Control* control, string portName)
	{
		CCommPort* port = control->Port;
		ClearErrorCode(control);
		// CloseInterface is called before m_hCom is overwritten, so reopening goes through the
		// normal close path first.
		CloseInterface(control);
		// The \\.\ device prefix lets port names past COM9 open, and share mode 0 opens the port
		// exclusively.
		fixed (char* name = "\\\\.\\" + portName)
		{
			// Because of FILE_FLAG_OVERLAPPED, every ReadFile and WriteFile on this handle needs
			// the OVERLAPPED records kept in the port (m_osRead, m_osWrite).
			port->m_hCom = CreateFileW(name, GENERIC_READ | GENERIC_WRITE, 0, null, OPEN_EXISTING, FILE_FLAG_OVERLAPPED, null);
		}
		if (IsPortOpen(port) == 0)
		{
			StoreLastError(control);
			return 0;
		}
		// A stop bits value of 0 and a parity value of 0 are the Win32 codes for one stop bit and
		// no parity.
		port->m_dwDatabits = 8;
		port->m_dwParity = 0;
		port->m_dwStopbits = 0;
		port->m_dwFlowControl = 0;
		//! 読込は受信済みのデータだけを即座に返す
		_COMMTIMEOUTS timeouts = default(_COMMTIMEOUTS);
		// A MAXDWORD interval with zero read totals makes ReadFile return at once with whatever is
		// buffered, even nothing, so ReadControlPort does the waiting. Writes give up after 1000
		// ms.
		timeouts.ReadIntervalTimeout = uint.MaxValue;
		timeouts.WriteTotalTimeoutConstant = 1000;
		// The Windows error is captured before ClosePort runs, because a later API call could
		// change it.
		if (SetPortBaudRate(port, 115200) == 0 || SetCommTimeouts(port->m_hCom, &timeouts) == 0)
		{
			StoreLastError(control);
			ClosePort(port);
			return 0;
		}
		// Bytes left in the driver from before the open are dropped, and IfType becomes 1 only on
		// this success path.
		PurgePort(port);
		control->IfType = 1;
		return 1;
	}

	/// <summary>
	/// ポートへ書き込みます（WriteControlPortの実体）。
	/// </summary>
	/// <returns>1 : 全て書き込めた / 0 : 失敗</returns>
	internal unsafe static int WritePort(CCommPort* port, byte* pbWriteData, ushort siz, int flags)
	{
		port->m_dwWritten = 0;
		// Immediate completion is marked m_nTxSize = 1, and the count is already in m_dwWritten. A
		// pending write is marked 2 and its count is fetched with GetPortWriteResult. Any other
		// error returns 0 at once.
		if (WriteFile(port->m_hCom, pbWriteData, siz, &port->m_dwWritten, &port->m_osWrite) != 0)
		{
			port->m_nTxSize = 1;
		}
		else
		{
			port->m_dwLastError = GetLastError();
			if (port->m_dwLastError != ERROR_IO_PENDING)
			{
				return 0;
			}
			port->m_nTxSize = 2;
		}
		uint written = port->m_nTxSize == 2 ? GetPortWriteResult(port, 1) : port->m_dwWritten;
		CompletePortWrite(port);
		// A partial write counts as failure; for example, writing 10 of 11 bytes returns 0.
		return written == siz ? 1 : 0;
	}

	/// <summary>
	/// 受信済みのデータをポートから読み込みます。
	/// </summary>
	/// <returns>読み込んだバイト数</returns>
	internal unsafe static uint ReadPort(CCommPort* port, byte* pbReadData, ushort siz)
	{
		port->m_dwReceived = 0;
		// This uses the same 1/2 completion marking as WritePort. A non-pending error returns 0
		// bytes after saving the code in m_dwLastError, so ReadControlPort treats it like an empty
		// read and keeps polling until its deadline.
		if (ReadFile(port->m_hCom, pbReadData, siz, &port->m_dwReceived, &port->m_osRead) != 0)
		{
			port->m_nRcvSize = 1;
		}
		else
		{
			port->m_dwLastError = GetLastError();
			if (port->m_dwLastError != ERROR_IO_PENDING)
			{
				return 0;
			}
			port->m_nRcvSize = 2;
		}
		uint received = port->m_nRcvSize == 2 ? GetPortReadResult(port) : port->m_dwReceived;
		CompletePortRead(port);
		return received;
	}

	/// <summary>
	/// StartClockからdwTimeout(ms)以内に、指定したバイト数を読み込みます。
	/// </summary>
	internal unsafe static int ReadControlPort(CAri3T_Control* control, byte* pbReadData, ushort siz, uint dwTimeout)
	{
		ushort total = 0;
		while (total < siz)
		{
			// Each read asks only for the bytes still missing and places them after those already
			// received. For example, with siz 6, two bytes and then four bytes arriving ends the
			// loop after two reads.
			total += (ushort)ReadPort(control->Port, pbReadData + total, (ushort)(siz - total));
			if (total < siz)
			{
				// The deadline is measured from StartClock, not from this call, so all reads in
				// one exchange share one dwTimeout budget. Sleep(1) keeps the loop from spinning.
				if (GetElapsedTicks(control) > dwTimeout)
				{
					return (int)AriReturn.ERR_TIMOUT;
				}
				Sleep(1);
			}
		}
		return (int)AriReturn.RECV_ACK;
	}

	/// <summary>
	/// コマンドを1回送受信します。
	/// 送信 : 00 00 FF LEN LCS D4 コマンド DCS 00、ACK(00 00 FF 00 FF 00)受信後、
	/// 応答 : 00 00 FF LEN LCS D5 (コマンド+1) データ DCS 00
	/// </summary>
	/// <param name="pbCmd">コマンドコードとパラメータ</param>
	/// <param name="pbResp">応答のコマンドコード以降を格納する領域</param>
	/// <param name="pwRespLen">入力 : 領域のサイズ、出力 : 格納したバイト数</param>
	/// <returns>RECV_ACK : 正常、それ以外 : AriReturnのエラー</returns>
	internal unsafe static int TransceiveCommand(CAri3T_Control* control, byte* pbCmd, ushort cmdLen, byte* pbResp, ushort* pwRespLen, uint dwTimeout)
	{
		// The limit is 254 because LEN = cmdLen + 1 (for the D4 byte) must fit in one byte.
		if (cmdLen == 0 || cmdLen > 254)
		{
			return (int)AriReturn.ERR_PARAM;
		}
		// 264 bytes covers both the largest command frame (254 + 8 = 262) and the largest response
		// (5 header bytes + LEN 255 + 2 = 262).
		byte* frame = stackalloc byte[264];
		// LCS makes LEN + LCS wrap to 0, and DCS makes D4 plus the command plus DCS wrap to 0. For
		// RFControl on (32 01 01): LEN is 4 and LCS is 0xFC. The sum 0xD4+0x32+0x01+0x01 = 0x108
		// gives 0x08, so DCS is 0xF8 and the frame is 00 00 FF 04 FC D4 32 01 01 F8 00.
		byte len = (byte)(cmdLen + 1);
		byte sum = 0xD4;
		frame[0] = 0x00;
		frame[1] = 0x00;
		frame[2] = 0xFF;
		frame[3] = len;
		frame[4] = (byte)(0x100 - len);
		frame[5] = 0xD4;
		for (int i = 0; i < cmdLen; i++)
		{
			frame[6 + i] = pbCmd[i];
			sum += pbCmd[i];
		}
		frame[6 + cmdLen] = (byte)(0x100 - sum);
		frame[7 + cmdLen] = 0x00;
		ushort frameLen = (ushort)(cmdLen + 8);

		// Stale input is purged before sending, so the ACK read below cannot pick up bytes left
		// from an earlier exchange.
		PurgeControlPort(control);
		AddTransLog(control, SEND_LOG, frameLen, frame);
		if (WriteControlPort(control, frame, frameLen) != 1)
		{
			StoreLastError(control);
			// A failed or short write is reported as ERR_TIMOUT, with the Windows error saved
			// separately.
			return (int)AriReturn.ERR_TIMOUT;
		}
		// The clock starts after the write, so dwTimeout covers the ACK and the whole response
		// together.
		StartClock(control);

		//! ACK/NAK 受信
		byte* ack = stackalloc byte[6];
		// The ACK is logged only if all 6 bytes arrive in time.
		int ret = ReadControlPort(control, ack, 6, dwTimeout);
		if (ret != (int)AriReturn.RECV_ACK)
		{
			return ret;
		}
		AddTransLog(control, RECV_LOG, 6, ack);
		if (ack[0] != 0x00 || ack[1] != 0x00 || ack[2] != 0xFF)
		{
			return (int)AriReturn.ERR_FMT;
		}
		// The bytes FF 00 mark a NAK and 00 FF mark an ACK; any other pair is a format error.
		if (ack[3] == 0xFF && ack[4] == 0x00)
		{
			return (int)AriReturn.RECV_NAK;
		}
		if (ack[3] != 0x00 || ack[4] != 0xFF)
		{
			return (int)AriReturn.ERR_FMT;
		}

		//! 応答フレーム受信
		ret = ReadControlPort(control, frame, 5, dwTimeout);
		if (ret != (int)AriReturn.RECV_ACK)
		{
			return ret;
		}
		if (frame[0] != 0x00 || frame[1] != 0x00 || frame[2] != 0xFF)
		{
			return (int)AriReturn.ERR_FMT;
		}
		len = frame[3];
		// LEN plus LCS must wrap to 0, and LEN must cover at least the D5 byte and the response
		// code.
		if ((byte)(len + frame[4]) != 0 || len < 2)
		{
			return (int)AriReturn.ERR_SUM1;
		}
		// Reading LEN + 2 bytes gets D5, the response code and data, then DCS and the trailing 00.
		ret = ReadControlPort(control, frame + 5, (ushort)(len + 2), dwTimeout);
		if (ret != (int)AriReturn.RECV_ACK)
		{
			return ret;
		}
		AddTransLog(control, RECV_LOG, (ushort)(len + 7), frame);
		// The reply must answer the command that was sent; for example, 0x4A must be answered with
		// 0x4B.
		if (frame[5] != 0xD5 || frame[6] != (byte)(pbCmd[0] + 1))
		{
			return (int)AriReturn.ERR_FRAME;
		}
		sum = 0;
		// This sums the LEN bytes from D5 onward plus DCS, and a correct frame wraps to 0.
		for (int i = 0; i <= len; i++)
		{
			sum += frame[5 + i];
		}
		if (sum != 0)
		{
			return (int)AriReturn.ERR_SUM2;
		}
		// On input, *pwRespLen is the buffer capacity. Data is copied only if it fits, and then
		// *pwRespLen becomes LEN - 1, the response code plus data; for example, LEN 3 copies 2
		// bytes.
		if (len - 1 > *pwRespLen)
		{
			return (int)AriReturn.ERR_BUFFER_OVER;
		}
		*pwRespLen = (ushort)(len - 1);
		memcpy(pbResp, frame + 6, *pwRespLen);
		return (int)AriReturn.RECV_ACK;
	}

	/// <summary>
	/// 無線IC部への電源供給を制御します（RFConfiguration : D4 32 01 00/01）。
	/// </summary>
	internal unsafe static int RFControl(CAri3T_Control* control, int OnOff, uint dwTimeout)
	{
		byte* cmd = stackalloc byte[3];
		cmd[0] = 0x32;
		cmd[1] = 0x01;
		// Any OnOff value other than 1 switches the field off.
		cmd[2] = (byte)(OnOff == 1 ? 0x01 : 0x00);
		byte* resp = stackalloc byte[8];
		ushort respLen = 8;
		// The 8-byte response only has to fit and is then discarded, so the result is just the
		// exchange status.
		return TransceiveCommand(control, cmd, 3, resp, &respLen, dwTimeout);
	}

	/// <summary>
	/// FeliCaを212kbpsでポーリングします（InListPassiveTarget : D4 4A 01 01 00 FF FF 01 00）。
	/// 見つかったカードのIDmはcontrol->IDmに格納します。
	/// </summary>
	/// <returns>POLLING_FIND : 発見 / POLLING_NOT_FIND : カードなし / 負数 : エラー</returns>
	internal unsafe static int FeliCaPolling(CAri3T_Control* control, uint dwTimeout)
	{
		byte* cmd = stackalloc byte[9];
		cmd[0] = 0x4A;
		cmd[1] = 0x01;
		cmd[2] = 0x01;
		cmd[3] = 0x00;
		cmd[4] = 0xFF;
		cmd[5] = 0xFF;
		cmd[6] = 0x01;
		cmd[7] = 0x00;
		byte* resp = stackalloc byte[255];
		ushort respLen = 255;
		// The 255-byte buffer holds the largest possible response data (LEN 255 - 1 = 254 bytes).
		int ret = TransceiveCommand(control, cmd, 8, resp, &respLen, dwTimeout);
		if (ret != (int)AriReturn.RECV_ACK)
		{
			return ret;
		}
		//! 4B NbTg Tg 長さ 01 IDm(8) PMm(8)
		if (respLen < 2 || resp[1] == 0)
		{
			return (int)AriReturn.POLLING_NOT_FIND;
		}
		// At least 13 bytes are needed to reach the end of the IDm at resp[5..12].
		if (respLen < 13)
		{
			return (int)AriReturn.ERR_BUFFER_SHORT;
		}
		// The IDm stays in the control block until the next successful poll, and the PMm is not
		// kept.
		memcpy(control->IDm, resp + 5, 8u);
		return (int)AriReturn.POLLING_FIND;
	}
}
