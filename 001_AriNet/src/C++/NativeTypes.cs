/*
 * Declares the data types Module1 reaches through pointers. These are sequential-layout copies of
 * Win32 records (SYSTEMTIME, OVERLAPPED, DCB, COMMTIMEOUTS, SECURITY_ATTRIBUTES,
 * EXCEPTION_POINTERS), the serial port state CCommPort, the log record _AriTransLog, and the
 * reader control block CAri3T_Control. CAri3T_Control holds its port by pointer but embeds the IDm
 * and a 32-entry log inline, so it is one fixed-size allocation.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// ネイティブ層（Module1）が使用する型定義
/// </summary>
namespace AlnoNex.Ari.Native
{
	/// <summary>
	/// C++ ランタイム初期化の進行状態
	/// </summary>
	internal static class Progress
	{
		/// <summary>
		/// Module1.IsNativeUninitialized treats only None as the uninitialized state.
		/// </summary>
		internal enum State
		{
			None,
			Started,
			Completed
		}
	}

	/// <summary>
	/// ネイティブ起動状態
	/// </summary>
	internal enum __enative_startup_state
	{
		__uninitialized,
		__initializing,
		__initialized
	}

	/// <summary>
	/// 文字列ルート（GCHandle を保持）
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct StringRoot
	{
		public int Handle;
	}

	/// <summary>
	/// モジュール読込時の言語サポート情報
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct LanguageSupport
	{
		public StringRoot Root;
	}

	/// <summary>
	/// モジュールハンドル取得用
	/// </summary>
	internal class ThisModule
	{
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct _SYSTEMTIME
	{
		public ushort wYear;
		public ushort wMonth;
		public ushort wDayOfWeek;
		public ushort wDay;
		public ushort wHour;
		public ushort wMinute;
		public ushort wSecond;
		public ushort wMilliseconds;
	}

	/// <summary>
	/// The layout matches the Win32 OVERLAPPED, so the address of a CCommPort field of this type
	/// can be passed straight to ReadFile and WriteFile.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct _OVERLAPPED
	{
		public UIntPtr Internal;
		public UIntPtr InternalHigh;
		public uint Offset;
		public uint OffsetHigh;
		public void* hEvent;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct _DCB
	{
		public uint DCBlength;
		public uint BaudRate;
		/// <summary>
		/// This holds the Win32 DCB bit flags packed into one 32-bit word.
		/// </summary>
		public uint FlagsBitfield;
		public ushort wReserved;
		public ushort XonLim;
		public ushort XoffLim;
		public byte ByteSize;
		public byte Parity;
		public byte StopBits;
		public sbyte XonChar;
		public sbyte XoffChar;
		public sbyte ErrorChar;
		public sbyte EofChar;
		public sbyte EvtChar;
		public ushort wReserved1;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct _COMMTIMEOUTS
	{
		public uint ReadIntervalTimeout;
		public uint ReadTotalTimeoutMultiplier;
		public uint ReadTotalTimeoutConstant;
		public uint WriteTotalTimeoutMultiplier;
		public uint WriteTotalTimeoutConstant;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct _SECURITY_ATTRIBUTES
	{
		public uint nLength;
		public void* lpSecurityDescriptor;
		public int bInheritHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct _EXCEPTION_POINTERS
	{
		public void* ExceptionRecord;
		public void* ContextRecord;
	}

	/// <summary>
	/// シリアルポート（COMポート）の制御情報
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct CCommPort
	{
		public void* m_hCom;
		public ushort m_wFncError;
		public uint m_dwLastError;
		public ushort m_wRcvErrors;
		public uint m_dwBps;
		public uint m_dwDatabits;
		public uint m_dwParity;
		public uint m_dwStopbits;
		public uint m_dwFlowControl;
		public uint m_dwTimeout;
		public sbyte m_cXonChar;
		public sbyte m_cXoffChar;
		public _DCB m_dcb;
		/// <summary>
		/// Each OVERLAPPED field, its count and its size marker belong to one in-flight operation.
		/// m_nTxSize and m_nRcvSize are 1 for immediate completion and 2 for a pending one.
		/// </summary>
		public _OVERLAPPED m_osWrite;
		public uint m_dwWritten;
		public int m_nTxSize;
		public _OVERLAPPED m_osRead;
		public uint m_dwReceived;
		public int m_nRcvSize;
	}

	/// <summary>
	/// 送受信ログ1件（先頭16バイトは日時）
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct _AriTransLog
	{
		/// <summary>
		/// 276 = 16 bytes of _SYSTEMTIME + Valid + User + a 2-byte BufLen + a 256-byte Buf, and
		/// m_Trans relies on this matching the struct size.
		/// </summary>
		public const int SIZE = 276;
		public _SYSTEMTIME Date;
		public byte Valid;
		public byte User;
		public ushort BufLen;
		public fixed byte Buf[256];
	}

	/// <summary>
	/// リーダライタ Ari3T の制御情報
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CAri3T_Control
	{
		internal CCommPort* Port;
		internal int IfType;
		internal int ErrorCode;
		internal int ClockCounter;
		internal int RsTimeoutMode;
		/// <summary>
		/// This is written directly by CAri3T_SetWakeup.
		/// </summary>
		internal int TypeBWakeup;
		internal short TdwWriteIndex;
		internal short TdwWriteDeleteIndex;
		internal byte TdwPosOverflow;
		/// <summary>
		/// FeliCaPolling fills this from the response to a successful poll.
		/// </summary>
		internal fixed byte IDm[8];
		/// <summary>
		/// 32 records of 276 bytes, 8832 bytes in all, stored inline in the control block.
		/// </summary>
		private fixed byte m_Trans[32 * _AriTransLog.SIZE];

		/// <summary>
		/// 送受信ログ（32件）の先頭
		/// </summary>
		internal _AriTransLog* Trans
		{
			get
			{
				// Returns the start of m_Trans as a _AriTransLog pointer, so entry n begins n ×
				// 276 bytes in.
				fixed (byte* p = m_Trans)
				{
					return (_AriTransLog*)p;
				}
			}
		}
	}
}
