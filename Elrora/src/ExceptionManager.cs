using System;
using System.Collections.Specialized;

namespace Elrora
{
	/// <summary>
	/// Routes exceptions to the processors registered under a name, in the order they were
	/// registered. Registering under a name already used replaces that processor.
	/// </summary>
	public sealed class ExceptionManager
	{
		private static OrderedDictionary _processors = new OrderedDictionary();

		private ExceptionManager()
		{
		}

		public static void RegisterProcessor( string name, IExceptionProcessor processor )
		{
			lock( _processors )
				_processors[ name ] = processor;
		}

		/// <summary>
		/// Hands the exception to every registered processor; returns true when at least one of
		/// them handled it. A processor that throws counts as not having handled it.
		/// </summary>
		public static bool Process( Exception exception, object context )
		{
			if( exception == null )
				return false;

			IExceptionProcessor[] processors;
			lock( _processors )
			{
				processors = new IExceptionProcessor[ _processors.Count ];
				_processors.Values.CopyTo( processors, 0 );
			}

			bool handled = false;
			foreach( IExceptionProcessor processor in processors )
			{
				try
				{
					if( processor != null && processor.Process( exception, context ) )
						handled = true;
				}
				catch
				{
				}
			}

			return handled;
		}
	}
}
