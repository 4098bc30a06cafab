/*
 * An exception type that carries an integer error code alongside the usual message and optional
 * inner exception.
 */
using System;
using System.Runtime.Serialization;

internal class ChartException : Exception
{
	private int errorCode;
	public int ErrorCode
	{
		get
		{
			return errorCode;
		}
		// Only code in the same assembly can change the code after construction.
		internal set
		{
			errorCode = value;
		}
	}
	/// <summary>
	/// The constructors that take no code leave ErrorCode at zero.
	/// </summary>
	public ChartException()
	{
	}
	public ChartException(string message)
		: base(message)
	{
	}
	public ChartException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
	public ChartException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
	public ChartException(string message, int errorCode, Exception innerException = null)
		: base(message, innerException)
	{
		this.errorCode = errorCode;
	}
}
