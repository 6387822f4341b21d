/*
 * Hosts an ASP.NET application in its own domain and feeds it requests from an HttpListener. Main
 * reads each request's body into memory and passes the method, path, query, content type and body
 * to Process across the domain boundary. It then copies the returned status, headers and bytes
 * into the listener's response. Process runs the request through a Request object, which gives
 * those inputs to the runtime, collects the status, headers and output as they are sent, and
 * signals Done at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace ElroraWeb
{
	/// <summary>
	/// Serves this folder's pages through Mono's ASP.NET runtime on the address and port given,
	/// like xsp4 does: Debian's xsp4 (mono-xsp4 with Mono 6.8) cannot start, as it needs SSL types
	/// that Mono.Security no longer has. Usage: ElroraWeb.exe 127.0.0.1 8091
	/// </summary>
	public class WebHost : MarshalByRefObject
	{
		public static void Main( string[] args )
		{
			// The site root is the parent of the executable's folder; for example, a base
			// directory of /site/bin/ gives /site.
			string root = Path.GetFullPath( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, ".." ) );
			// The host is created in the application's domain and returned as a proxy, which is
			// why the class derives from MarshalByRefObject.
			WebHost host = (WebHost)ApplicationHost.CreateApplicationHost( typeof( WebHost ), "/", root );

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add( string.Format( "http://{0}:{1}/", args[ 0 ], args[ 1 ] ) );
			listener.Start();
			Console.WriteLine( "Serving {0} on http://{1}:{2}/", root, args[ 0 ], args[ 1 ] );

			// Requests are handled one at a time, and the loop never exits.
			while( true )
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					MemoryStream body = new MemoryStream();
					context.Request.InputStream.CopyTo( body );
					int status;
					string[] headers;
					byte[] output = host.Process( context.Request.HttpMethod, context.Request.Url.AbsolutePath,
						context.Request.Url.Query.TrimStart( '?' ), context.Request.ContentType, body.ToArray(), out status, out headers );

					context.Response.StatusCode = status;
					// Headers arrive as flat name, value pairs. Content-Length is skipped, which
					// leaves the body's length to the listener.
					for( int i = 0; i + 1 < headers.Length; i += 2 )
					{
						if( string.Compare( headers[ i ], "Content-Length", true ) != 0 )
							context.Response.AddHeader( headers[ i ], headers[ i + 1 ] );
					}
					context.Response.OutputStream.Write( output, 0, output.Length );
				}
				catch( Exception ex )
				{
					Console.WriteLine( ex );
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		/// <summary>
		/// Runs one request in the web application's domain.
		/// </summary>
		public byte[] Process( string verb, string path, string query, string contentType, byte[] body, out int status, out string[] headers )
		{
			Request request = new Request( path.TrimStart( '/' ), query, verb, contentType, body );
			HttpRuntime.ProcessRequest( request );
			// Waits for EndOfRequest, so that the status, headers and output are complete before
			// they are read.
			request.Done.WaitOne();
			status = request.Status;
			headers = request.Headers.ToArray();
			return request.Output.ToArray();
		}

		public override object InitializeLifetimeService()
		{
			// A null lease keeps the proxy from expiring between requests.
			return null;
		}

		private class Request : SimpleWorkerRequest
		{
			public ManualResetEvent Done = new ManualResetEvent( false );
			public MemoryStream Output = new MemoryStream();
			public List<string> Headers = new List<string>();
			public int Status = 200;
			private string _verb;
			private string _contentType;
			private byte[] _body;

			public Request( string page, string query, string verb, string contentType, byte[] body )
				: base( page, query, TextWriter.Null )
			{
				_verb = verb;
				_contentType = contentType;
				_body = body;
			}

			public override string GetHttpVerbName()
			{
				return _verb;
			}

			public override string GetKnownRequestHeader( int index )
			{
				// Content-Type and Content-Length are taken from the post, so the runtime can read
				// the preloaded body.
				if( index == HeaderContentType )
					return _contentType;
				if( index == HeaderContentLength )
					return _body.Length.ToString();
				return base.GetKnownRequestHeader( index );
			}

			public override byte[] GetPreloadedEntityBody()
			{
				return _body;
			}

			public override bool IsEntireEntityBodyIsPreloaded()
			{
				return true;
			}

			public override void SendStatus( int statusCode, string statusDescription )
			{
				Status = statusCode;
			}

			public override void SendKnownResponseHeader( int index, string value )
			{
				Headers.Add( GetKnownResponseHeaderName( index ) );
				Headers.Add( value );
			}

			public override void SendUnknownResponseHeader( string name, string value )
			{
				Headers.Add( name );
				Headers.Add( value );
			}

			public override void SendResponseFromMemory( byte[] data, int length )
			{
				Output.Write( data, 0, length );
			}

			public override void EndOfRequest()
			{
				Done.Set();
			}
		}
	}
}
