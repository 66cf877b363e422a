namespace AlnoNex.Ari
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using AlnoNex.Ari.Native;

	using SEND_RECV = System.UInt32;
	using CFELICA_POLL_STATUS = System.UInt32;

	#region CAri3T
	/// <summary>
	/// CAri3T クラスのインターフェイスを定義します。
	/// </summary>
	public partial class Ari3T : IDisposable
	{
		private unsafe CAri3T_Control* m_pAri;
		private UInt32 m_dwTimeout_FeliCa;
		private UInt32 m_dwTimeout_TypeA;
		private UInt32 m_dwTimeout_TypeB;
		private int m_LastError;
		private byte m_LastStatus;

		#region Ari3T.DeleteControl
		/// <summary>
		/// CAri3T_Control構造体を解放します。
		/// </summary>
		private unsafe void DeleteControl() {
			// Read into a local and null the field before deleting, so a repeated call, such as a
			// second Dispose, finds null and deletes nothing twice.
			CAri3T_Control* pAri = m_pAri;
			if( pAri != null ) {
				m_pAri = null;
				CAri3T_Control_delete(pAri);
			}
		}
		#endregion
		#region Ari3T.Close
		/// <summary>
		/// リーダライタをクローズします。
		/// </summary>
		/// <returns>
		/// 0 : 正常<br/>
		/// </returns>
		public unsafe int Close() {
			// Always returns 0; nothing from the native close is reported to the caller.
			CAri3T_PortClose(m_pAri);
			return 0;
		}
		#endregion
		#region Ari3T.IsOpen
		/// <summary>
		/// リーダライタがオープンされているか判定を行います。
		/// </summary>
		/// <returns>
		/// false : リーダライタはオープンされていない<br/>
		/// true : リーダライタがオープンされている<br/>
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsOpen() {
			bool ret = false;
			// Only a native result of exactly 1 counts as open; every other value gives false.
			if( 1 == CAri3T_IsOpen(m_pAri) ) {
				ret = true;
			}
			return ret;
		}
		#endregion
		#region Ari3T.RFControl
		/// <summary>
		/// Ari3Tに搭載されている無線IC部への電源供給を制御します。
		/// </summary>
		/// <param name="OnOff">true : 無線ICへ電源供給有効<br/>false : 無線ICへ電源供給無効</param>
		/// <returns>
		/// 0 : 正常<br/>
		/// 0以外 : エラー(<see cref="GetLastError">GetLastErrorメソッド参照</see>)<br/>
		/// </returns>
		public unsafe int RFControl([MarshalAs(UnmanagedType.U1)]bool OnOff) {
			const bool	FLG_ON	= true;
			int			val		= 0;

			//! 現在の内部エラー管理情報をクリア
			ClearError();
			// The native side takes an int flag: true becomes 1, false stays 0.
			if(OnOff == FLG_ON) {
				val = 1;
			}
			//! リーダライタ CS37x DLLに対するRFControl機能を実行し無線IC部への電源供給を制御する
			m_LastError = CAri3T_RFControl(m_pAri, val);
			//! エラー取得
			return m_LastError;
		}
		#endregion
		#region Ari3T.SetTimeOutFeliCa
		/// <summary>
		/// FeliCaに対するコマンド送受信に必要なタイムアウト時間を設定します。
		/// </summary>
		/// <param name="Timeout_FeliCa">FeliCaに対するコマンド送受信に必要なタイムアウト時間(ms)を設定します</param>
		public void SetTimeOutFeliCa(UInt32 Timeout_FeliCa) {
			// Zero means the default of 500 ms; any other value is kept as given, with no upper
			// limit.
			if( 0 == Timeout_FeliCa ) {
				m_dwTimeout_FeliCa = 500;
			} else {
				m_dwTimeout_FeliCa = Timeout_FeliCa;
			}
		}
		#endregion
		#region Ari3T.SetTimeOutTypeA
		/// <summary>
		/// TypeAに対するコマンド送受信に必要なタイムアウト時間を設定します。
		/// </summary>
		/// <param name="Timeout_TypeA">TypeAに対するコマンド送受信に必要なタイムアウト時間(ms)を設定します</param>
		public void SetTimeOutTypeA(UInt32 Timeout_TypeA) {
			// Zero falls back to 500 ms, as for FeliCa.
			if( 0 == Timeout_TypeA ) {
				m_dwTimeout_TypeA = 500;
			} else {
				m_dwTimeout_TypeA = Timeout_TypeA;
			}
		}
		#endregion
		#region Ari3T.SetTimeOutTypeB
		/// <summary>
		/// TypeBに対するコマンド送受信に必要なタイムアウト時間を設定します。
		/// </summary>
		/// <param name="Timeout_TypeB">TypeBに対するコマンド送受信に必要なタイムアウト時間(ms)を設定します</param>
		public void SetTimeOutTypeB(UInt32 Timeout_TypeB) {
			// Zero falls back to 500 ms, as for FeliCa.
			if( 0 == Timeout_TypeB ) {
				m_dwTimeout_TypeB = 500;
			} else {
				m_dwTimeout_TypeB = Timeout_TypeB;
			}
		}
		#endregion
		#region Ari3T.SetWakeup
		/// <summary>
		/// TypeBに使用している電波を発信しつづけるかを指定します。
		/// </summary>
		/// <param name="OnOff">電波発信するならtrue／しないならfalse</param>
		private unsafe void SetWakeup([MarshalAs(UnmanagedType.U1)]bool OnOff) {
			const bool FLG_ON	= true;
			int			val		= 0;
			// True becomes 1, false 0; the native result is not stored, so GetLastError is
			// unchanged.
			if(OnOff == FLG_ON) {
				val = 1;
			}
			CAri3T_SetWakeup(m_pAri, val);
		}
		#endregion
		#region Ari3T.Copy_A2P_W
		/// <summary>
		/// C#の配列の値をPointerにコピーを行います。
		/// </summary>
		/// <param name="Pointer">CAri3T_Control構造体にて使用しているポインタ</param>
		/// <param name="Array">C#の配列</param>
		/// <param name="nLength">コピーする数</param>
		/// <returns>
		/// 0 : 正常<br/>
		/// 0以外 : エラー<br/>
		/// </returns>
		private unsafe int Copy_A2P_W(UInt16* Pointer, UInt16[] Array, int nLength ) {
			// If the array is shorter than nLength, nothing is copied and -1 is returned. The
			// pointer is not checked, so it must hold at least nLength elements. A zero or
			// negative nLength copies nothing and returns 0.
			if( Array.Length < nLength ) {
				return -1;
			} else {
				for( int i = 0; i < nLength; i++ ) {
					Pointer[i] = Array[i];
				}
				return 0;
			}
		}
		#endregion Copy_A2P_W
		#region Ari3T.Copy_P2A_W
		/// <summary>
		/// ポインタの値をC#の配列にコピーを行います。
		/// </summary>
		/// <param name="Array">C#の配列</param>
		/// <param name="Pointer">CAri3T_Control構造体にて使用しているポインタ</param>
		/// <param name="nLength">コピーする数</param>
		/// <returns>
		/// 0 : 正常<br/>
		/// 0以外 : エラー<br/>
		/// </returns>
		private unsafe int Copy_P2A_W(UInt16[] Array, UInt16* Pointer, int nLength ) {
			// Same length rule as Copy_A2P_W; the pointer must hold nLength readable elements.
			if( Array.Length < nLength ) {
				return -1;
			} else {
				for( int i = 0; i < nLength; i++ ) {
					Array[i] = Pointer[i];
				}
				return 0;
			}
		}
		#endregion Copy_P2A_W
		/// <summary>
		/// C#の配列の値をPointerにコピーを行います。
		/// </summary>
		/// <param name="Pointer">CAri3T_Control構造体にて使用しているポインタ</param>
		/// <param name="Array">C#の配列</param>
		/// <param name="nLength">コピーする数</param>
		/// <returns>
		/// 0 : 正常<br/>
		/// 0以外 : エラー<br/>
		/// </returns>
		private unsafe int Copy_A2P_B(byte* Pointer, byte[] Array, int nLength ) {
			// Byte version of Copy_A2P_W with the same length rule.
			if( Array.Length < nLength ) {
				return -1;
			} else {
				for( int i = 0; i < nLength; i++ ) {
					Pointer[i] = Array[i];
				}
				return 0;
			}
		}
		#region Ari3T.Copy_P2A_B
		/// <summary>
		/// ポインタの値をC#の配列にコピーを行います。
		/// </summary>
		/// <param name="Array">C#の配列</param>
		/// <param name="Pointer">CAri3T_Control構造体にて使用しているポインタ</param>
		/// <param name="nLength">コピーする数</param>
		/// <returns>
		/// 0 : 正常<br/>
		/// 0以外 : エラー<br/>
		/// </returns>
		private unsafe int Copy_P2A_B(byte[] Array, byte* Pointer, int nLength ) {
			// Byte version of Copy_P2A_W with the same length rule.
			if( Array.Length < nLength ) {
				return -1;
			} else {
				for( int i = 0; i < nLength; i++ ) {
					Array[i] = Pointer[i];
				}
				return 0;
			}
		}
		#endregion Copy_P2A_B
		#region Ari3T.ClearError
		/// <summary>
		/// 当クラスが保持している内部エラー管理情報をクリアします。
		/// </summary>
		private void ClearError() {
			m_LastError	= 0;
			m_LastStatus = 0;
		}
		#endregion
		#region Dispose
		#region Polimorphism of IDisposable.Dispose
		/// <summary>
		/// IDisposableのDisposeをオーバーライド。
		/// Disposeパターンでの2種類のDisposeメソッドのエントリポイント、Dispose(bool)の
		/// 引数として明示的なデストラクタボディを渡します。
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing) {
			// Only the explicit Dispose path frees the native control; with disposing false
			// nothing is released.
			if(disposing) {
				//! CAri3T_Control構造体を解放
				this.DeleteControl();
			}
		}

		/// <summary>
		/// IDisposableのDisposeの基底系メソッドのポリモフィズム実装。
		/// </summary>
		public void Dispose() {
			//! マネージドおよびアンマネージドリソースを解放
			Dispose(true);
			//! デストラクタの抑制
			System.GC.SuppressFinalize(this);
		}
		#endregion

		#endregion
	}
	#endregion
}
