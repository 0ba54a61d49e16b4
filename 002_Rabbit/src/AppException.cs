/*
 * An exception that carries an AppError. When built from one it stores the error and registers
 * itself with AppErrorMonoManager. It can also push its code and formatted details to SmartBeat as
 * extra data around a log call.
 */
using System;

public class AppException : Exception
{
	public AppError AppError
	{
		get;
		private set;
	}

	/// <summary>
	/// Returns the stack at the moment this property is read, not the stack captured when the
	/// exception was thrown.
	/// </summary>
	public override string StackTrace => Environment.StackTrace;

	/// <summary>
	/// Leaves AppError null and skips registration, unlike the two AppError constructors.
	/// </summary>
	public AppException()
	{
	}

	public AppException(AppError appError)
		: base(appError.Message)
	{
		Construct(appError);
	}

	public AppException(AppError appError, Exception innerException)
		: base(appError.Message, innerException)
	{
		Construct(appError);
	}

	private void Construct(AppError appError)
	{
		AppError = appError;
		AppErrorMonoManager.AddException(this);
	}

	public void AddExtraDataToSmartBeat()
	{
		SmartBeat.SmartBeat.addExtraData("AppErrorCode", AppError.Code);
		SmartBeat.SmartBeat.addExtraData("AppErrorDetail", ToString());
		UnityEngine.Debug.LogError(AppError.Code);
		// Both keys are reset to empty strings right after the log call, so they hold this error's
		// values only while LogError runs.
		SmartBeat.SmartBeat.addExtraData("AppErrorCode", string.Empty);
		SmartBeat.SmartBeat.addExtraData("AppErrorDetail", string.Empty);
	}

	public override string ToString()
	{
		string arg = ((base.InnerException != null) ? base.InnerException.Message : string.Empty);
		return string.Format("[AppError]{0}:{1}:{2}\n\n[InnerException]\n{3}\n\n[StackTrace]\n{4}", AppError.Code, AppError.Title, AppError.Message, arg, StackTrace);
	}
}
