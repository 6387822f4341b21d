using System;
using System.IO;
using System.Xml;

namespace Elrora
{
	/// <summary>
	/// Appends each exception as an &lt;exception&gt; element to an XML log file. An empty path logs
	/// to exceptions.xml in the user's local application data folder, under the program's name.
	/// Entries older than maxAge are dropped when the log is written (TimeSpan.Zero keeps all);
	/// when exceptionTypes is given, only exceptions of those types (or derived) are logged.
	/// </summary>
	public class XmlLogExceptionProcessor : IExceptionProcessor
	{
		private string _path;
		private TimeSpan _maxAge;
		private Type[] _exceptionTypes;

		public XmlLogExceptionProcessor( string path, TimeSpan maxAge, Type[] exceptionTypes )
		{
			if( path == null || path.Length == 0 )
				path = Path.Combine( Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ),
					AppDomain.CurrentDomain.FriendlyName ), "exceptions.xml" );

			_path = path;
			_maxAge = maxAge;
			_exceptionTypes = exceptionTypes;
		}

		public bool Process( Exception exception, object context )
		{
			if( _exceptionTypes != null && Array.Find( _exceptionTypes, t => t.IsInstanceOfType( exception ) ) == null )
				return false;

			lock( this )
			{
				XmlDocument log = new XmlDocument();
				if( File.Exists( _path ) )
					log.Load( _path );
				else
					log.AppendChild( log.CreateElement( "exceptions" ) );

				DateTime now = DateTime.Now;
				if( _maxAge > TimeSpan.Zero )
				{
					foreach( XmlElement old in log.DocumentElement.SelectNodes( "exception" ) )
					{
						if( now - XmlConvert.ToDateTime( old.GetAttribute( "time" ), XmlDateTimeSerializationMode.Local ) > _maxAge )
							log.DocumentElement.RemoveChild( old );
					}
				}

				XmlElement entry = log.CreateElement( "exception" );
				entry.SetAttribute( "time", XmlConvert.ToString( now, XmlDateTimeSerializationMode.Local ) );
				entry.SetAttribute( "type", exception.GetType().FullName );
				if( context != null )
					entry.SetAttribute( "context", context.ToString() );
				entry.AppendChild( log.CreateElement( "message" ) ).InnerText = exception.Message;
				entry.AppendChild( log.CreateElement( "details" ) ).InnerText = exception.ToString();
				log.DocumentElement.AppendChild( entry );

				string folder = Path.GetDirectoryName( Path.GetFullPath( _path ) );
				Directory.CreateDirectory( folder );
				log.Save( _path );
			}

			return true;
		}
	}
}
