using System;

using SEND_RECV = System.UInt32;
using CFELICA_POLL_STATUS = System.UInt32;

namespace AlnoNex.Ari {
	/// <summary>
	/// 通信結果に使用する戻り値
	/// </summary>
	public enum AriReturn {
		/// <summary>
		/// FeliCaに関するライトエラー（NAKを受信）
		/// </summary>
		ERR_FELICA_WRITE_FAIL	= -303,
		/// <summary>
		/// FeliCaに関するリードエラー（NAKを受信）
		/// </summary>
		ERR_FELICA_READ_FAIL	= -302,
		/// <summary>
		/// FeliCaに関するリード取得データのエラー
		/// </summary>
		ERR_FELICA_READ_NUM		= -301,
		/// <summary>
		/// Mifareに関するライトエラー（NAKを受信）
		/// </summary>
		ERR_MIFARE_WRITE_FAIL	= -203,
		/// <summary>
		/// Mifareに関するリードエラー（NAKを受信）
		/// </summary>
		ERR_MIFARE_READ_FAIL	= -202,
		/// <summary>
		/// 違うカードによる取得失敗
		/// </summary>
		ERR_MIFARE_AUTH			= -201,
		/// <summary>
		/// Codes in the -300s are FeliCa errors and those in the -200s are Mifare errors. Codes
		/// from -11 to -1 are transport and frame errors.
		/// </summary>
		ERR_STATUS_NG			= -101,
		/// <summary>
		/// RECV_ACK, POLLING_NOT_FIND and NORMAL all equal 0, so a switch or comparison cannot tell
		/// them apart, and ToString on 0 may print any one of the three names.
		/// </summary>
		ERR_PROTOCOL			= -11,
		/// <summary>
		/// 取得データのバッファサイズがオーバーしています。
		/// </summary>
		ERR_BUFFER_OVER			= -10,
		/// <summary>
		/// ユーザが指定した取得サイズと取得データが不一致
		/// </summary>
		ERR_BUFFER_SHORT		= -9,
		/// <summary>
		/// Formatが不正
		/// </summary>
		ERR_FRAME				= -8,
		/// <summary>
		/// パラメータが異常
		/// </summary>
		ERR_PARAM				= -7,
		/// <summary>
		/// チェックサム2が異常
		/// </summary>
		ERR_SUM2				= -6,
		/// <summary>
		/// チェックサム1が異常
		/// </summary>
		ERR_SUM1				= -5,
		/// <summary>
		/// Formatが異常
		/// </summary>
		ERR_FMT					= -4,
		/// <summary>
		/// タイムオーバー
		/// </summary>
		ERR_TIMOVR				= -3,
		/// <summary>
		/// タイムアウト
		/// </summary>
		ERR_TIMOUT				= -2,
		/// <summary>
		/// NAK受信
		/// </summary>
		RECV_NAK				= -1,
		/// <summary>
		/// ACK受信
		/// </summary>
		RECV_ACK				= 0,
		/// <summary>
		/// リーダライタがカードを発見したときの戻り値
		/// </summary>
		POLLING_FIND			= +1,
		/// <summary>
		/// リーダライタがカードを発見できなかったときの戻り値
		/// </summary>
		POLLING_NOT_FIND		= 0,
		/// <summary>
		/// 正常の戻り値
		/// </summary>
		NORMAL					= 0
	}
}
