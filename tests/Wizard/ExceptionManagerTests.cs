/*
 * Checks that ExceptionManager hands an exception to its registered processors and reports whether
 * any handled it, and that XmlLogExceptionProcessor appends entries, drops old ones and filters by
 * type. Processors live in the manager's static registry, so tests register under GUID-based names
 * and register null under them again in finally blocks.
 */
using System;
using System.IO;
using System.Xml;
using Elrora;
using Xunit;

namespace Tests.Wizard
{
	public class ExceptionManagerTests
	{
		/// <summary>
		/// Records the exception and context before deciding, so Seen is set even when Throws makes
		/// it fail.
		/// </summary>
		private class Recorder : IExceptionProcessor
		{
			public bool Handles;
			public bool Throws;
			public Exception Seen;
			public object Context;

			public bool Process( Exception exception, object context )
			{
				Seen = exception;
				Context = context;
				if( Throws )
					throw new InvalidOperationException( "processor broke" );
				return Handles;
			}
		}

		[Fact]
		public void Process_RoutesToEveryProcessorAndReportsWhetherHandled()
		{
			string prefix = Guid.NewGuid().ToString( "N" );
			Recorder broken = new Recorder { Throws = true };
			Recorder declining = new Recorder();
			Recorder handling = new Recorder { Handles = true };
			try
			{
				ExceptionManager.RegisterProcessor( prefix + "broken", broken );
				ExceptionManager.RegisterProcessor( prefix + "declining", declining );
				Exception error = new ApplicationException( "boom" );
				// broken throws and declining returns false, so the result is false, and the
				// exception from broken does not escape Process.
				Assert.False( ExceptionManager.Process( error, "ctx" ) );
				Assert.Same( error, declining.Seen );
				Assert.Equal( "ctx", declining.Context );

				ExceptionManager.RegisterProcessor( prefix + "handling", handling );
				// One processor returning true makes the whole result true, while broken still
				// received the exception.
				Assert.True( ExceptionManager.Process( error, null ) );
				Assert.Same( error, broken.Seen );
				Assert.Same( error, handling.Seen );

				// The same name replaces the processor.
				Recorder replacement = new Recorder();
				ExceptionManager.RegisterProcessor( prefix + "handling", replacement );
				// The replacement declines too, so false here shows the handling recorder is no
				// longer registered.
				Assert.False( ExceptionManager.Process( new Exception(), null ) );
			}
			finally
			{
				ExceptionManager.RegisterProcessor( prefix + "broken", null );
				ExceptionManager.RegisterProcessor( prefix + "declining", null );
				ExceptionManager.RegisterProcessor( prefix + "handling", null );
			}
		}

		[Fact]
		public void XmlLog_AppendsEachExceptionAndDropsOldEntries()
		{
			string dir = Path.Combine( Path.GetTempPath(), "xmllog-" + Guid.NewGuid().ToString( "N" ) );
			string log = Path.Combine( dir, "log.xml" );
			try
			{
				// The log's directory does not exist yet; with TimeSpan.Zero and no type list both
				// entries stay, as the count of 2 shows.
				XmlLogExceptionProcessor processor = new XmlLogExceptionProcessor( log, TimeSpan.Zero, null );
				Assert.True( processor.Process( new InvalidOperationException( "first <one>" ), "context" ) );
				Assert.True( processor.Process( new ArgumentException( "second" ), null ) );

				XmlDocument doc = new XmlDocument();
				doc.Load( log );
				XmlNodeList entries = doc.SelectNodes( "/exceptions/exception" );
				Assert.Equal( 2, entries.Count );
				Assert.Equal( "System.InvalidOperationException", ((XmlElement)entries[ 0 ]).GetAttribute( "type" ) );
				// The angle brackets come back intact through InnerText, so the message is stored
				// as escaped XML text.
				Assert.Equal( "first <one>", entries[ 0 ].SelectSingleNode( "message" ).InnerText );
				Assert.Equal( "context", ((XmlElement)entries[ 0 ]).GetAttribute( "context" ) );

				((XmlElement)entries[ 0 ]).SetAttribute( "time", XmlConvert.ToString( DateTime.Now.AddDays( -3 ), XmlDateTimeSerializationMode.Local ) );
				doc.Save( log );
				new XmlLogExceptionProcessor( log, TimeSpan.FromDays( 1 ), null ).Process( new Exception( "third" ), null );
				doc.Load( log );
				Assert.Equal( "second third", doc.SelectNodes( "/exceptions/exception/message" )[ 0 ].InnerText + " " + doc.SelectNodes( "/exceptions/exception/message" )[ 1 ].InnerText );
				Assert.Equal( 2, doc.SelectNodes( "/exceptions/exception" ).Count );

				XmlLogExceptionProcessor onlyArguments = new XmlLogExceptionProcessor( log, TimeSpan.Zero, new Type[] { typeof( ArgumentException ) } );
				// The filter admits ArgumentException and types derived from it, so
				// ArgumentNullException is logged and InvalidOperationException is refused.
				Assert.False( onlyArguments.Process( new InvalidOperationException(), null ) );
				Assert.True( onlyArguments.Process( new ArgumentNullException( "x" ), null ) );
			}
			finally
			{
				if( Directory.Exists( dir ) )
					Directory.Delete( dir, true );
			}
		}

		[Fact]
		public void XmlLog_ThroughExceptionManager()
		{
			string log = Path.Combine( Path.GetTempPath(), "xmllog-" + Guid.NewGuid().ToString( "N" ) + ".xml" );
			string name = Guid.NewGuid().ToString( "N" );
			try
			{
				ExceptionManager.RegisterProcessor( name, new XmlLogExceptionProcessor( log, TimeSpan.Zero, null ) );
				// A logging processor counts as handling, so the manager returns true.
				Assert.True( ExceptionManager.Process( new FileNotFoundException( "missing.snk" ), null ) );
				Assert.Contains( "missing.snk", File.ReadAllText( log ) );
			}
			finally
			{
				ExceptionManager.RegisterProcessor( name, null );
				File.Delete( log );
			}
		}

		[Fact]
		public void ComUtility_WithoutComThrowsForCallerToCatch()
		{
			// Mono has no oleaut32 type library loader; WebBrowserHost catches this.
			Assert.ThrowsAny<Exception>( () => ComUtility.GetAssemblyForTypeLib( "" ) );
		}
	}
}
