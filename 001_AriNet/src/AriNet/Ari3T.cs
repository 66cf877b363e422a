/*
 * Wraps a natively allocated CAri3T_Control block in a managed class. The constructor allocates
 * the block and sets default timeouts and wakeup. Open attaches it to a COM port, and
 * PollingFeliCa polls for a card and copies its IDm out. Each public call clears the stored error
 * first and records any failure in m_LastError, which GetLastError returns until the next call.
 */
namespace AlnoNex.Ari
{
	using System;
	using System.Runtime.InteropServices;
	using AlnoNex.Ari.Native;

	#region CAri3T
	/// <summary>
	/// CAri3T クラスのうち、生成・オープン・ポーリングとネイティブ層への接続を定義します。
	/// </summary>
	public partial class Ari3T
	{
		#region Ari3T.Ari3T
		/// <summary>
		/// CAri3T_Control構造体とポートを生成します。
		/// </summary>
		public unsafe Ari3T() {
			// m_pAri holds the native block for the object's lifetime, and CAri3T_Control_delete
			// is the helper that frees it.
			m_pAri = Module1.NewControl();
			SetTimeOutFeliCa(0);
			SetTimeOutTypeA(0);
			SetTimeOutTypeB(0);
			SetWakeup(false);
		}
		#endregion
		#region Ari3T.Open
		/// <summary>
		/// リーダライタをオープンします。
		/// </summary>
		/// <param name="PortName">COMポート名（例 : COM3）</param>
		/// <returns>
		/// 0 : 正常<br/>
		/// 0以外 : エラー(<see cref="GetLastError">GetLastErrorメソッド参照</see>)<br/>
		/// </returns>
		public unsafe int Open(string PortName) {
			//! 現在の内部エラー管理情報をクリア
			ClearError();
			// OpenInterface signals success only with 1. On failure the native error code is kept,
			// and a code of 0 is replaced with ERR_PARAM so a failed open never returns the 0 that
			// means success.
			if( 1 != Module1.OpenInterface(m_pAri, PortName) ) {
				m_LastError = Module1.GetErrorCode(m_pAri);
				if( 0 == m_LastError ) {
					m_LastError = (int)AriReturn.ERR_PARAM;
				}
			}
			return m_LastError;
		}
		#endregion
		#region Ari3T.PollingFeliCa
		/// <summary>
		/// FeliCaをポーリングし、見つかったカードのIDmを取得します。
		/// </summary>
		/// <param name="IDm">IDm(8バイト)の格納先</param>
		/// <returns>
		/// POLLING_FIND : カードを発見<br/>
		/// POLLING_NOT_FIND : カードなし<br/>
		/// 負数 : エラー(<see cref="GetLastError">GetLastErrorメソッド参照</see>)<br/>
		/// </returns>
		public unsafe int PollingFeliCa(byte[] IDm) {
			//! 現在の内部エラー管理情報をクリア
			ClearError();
			int ret = Module1.FeliCaPolling(m_pAri, m_dwTimeout_FeliCa);
			if( ret == (int)AriReturn.POLLING_FIND ) {
				// The IDm is copied only when a card was found. A nonzero result from Copy_P2A_B
				// turns a found card into ERR_BUFFER_SHORT.
				if( 0 != Copy_P2A_B(IDm, m_pAri->IDm, 8) ) {
					ret = (int)AriReturn.ERR_BUFFER_SHORT;
				}
			}
			// Only negative results are errors, so a poll that finds no card returns without
			// changing the error cleared at the start.
			if( ret < 0 ) {
				m_LastError = ret;
			}
			return ret;
		}
		#endregion
		#region Ari3T.GetLastError
		/// <summary>
		/// 直前の処理のエラーを取得します。
		/// </summary>
		/// <returns>AriReturnのエラー、またはWindowsのエラーコード</returns>
		public int GetLastError() {
			return m_LastError;
		}
		#endregion
		#region ネイティブ層の呼び出し
		private static unsafe void CAri3T_Control_delete(CAri3T_Control* pAri) {
			Module1.DeleteControl(pAri, 1u);
		}

		private static unsafe int CAri3T_PortClose(CAri3T_Control* pAri) {
			return Module1.CloseInterface(pAri);
		}

		private static unsafe int CAri3T_IsOpen(CAri3T_Control* pAri) {
			return Module1.IsPortOpen(pAri->Port);
		}

		private unsafe int CAri3T_RFControl(CAri3T_Control* pAri, int OnOff) {
			// RF power commands reuse the FeliCa timeout, which is why this helper is an instance
			// method rather than static.
			return Module1.RFControl(pAri, OnOff, m_dwTimeout_FeliCa);
		}

		private static unsafe void CAri3T_SetWakeup(CAri3T_Control* pAri, int OnOff) {
			// This only sets the flag in the control block; nothing is sent to the reader here.
			pAri->TypeBWakeup = OnOff;
		}
		#endregion
	}
	#endregion
}
