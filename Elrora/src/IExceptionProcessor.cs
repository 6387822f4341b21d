using System;

namespace Elrora
{
	/// <summary>
	/// Something ExceptionManager hands exceptions to: tells the user, writes a log, ...
	/// </summary>
	public interface IExceptionProcessor
	{
		/// <summary>
		/// Deals with the exception; context is whatever the caller passed (may be null). Returns
		/// true when the exception was handled.
		/// </summary>
		bool Process( Exception exception, object context );
	}
}
