/*
 * Debug panel handlers that write error logs or throw AppException, one wrapping an inner
 * exception with a reboot modal error and one with a resume modal error.
 */
using System;
using UnityEngine;


public class DebugAppExceptionPanelController : PanelController
{
	#region 例外定義
	/// <summary>
	/// Both errors share title and message and differ only in code and modal type.
	/// </summary>
	public static AppError FE88888 = new AppError("FE88888", "システムエラー", "システムエラーが発生しました。", AppError.Type.RebootModal);
	public static AppError FE99999 = new AppError("FE99999", "システムエラー", "システムエラーが発生しました。", AppError.Type.ResumeModal);
	#endregion

	public void OnSmartTestRedirect()
	{
		Debug.LogError("[NOSMART]");
		Debug.LogError("[NOSMART]hoho");
		Debug.LogError("hoho");
	}

	public void OnSmartTestAppExceptionInner()
	{
		try
		{
			// Thrown only to be caught and passed as the inner exception of the AppException.
			throw new Exception("inner hogehoge");
		}
		catch (Exception e)
		{
			throw new AppException(FE88888, e);
		}
	}

	public void OnSmartTestAppException()
	{
		throw new AppException(FE99999);
	}
}
