// Stand-in for the licence server that LicensingService (LicenseManager) calls over SOAP: Validate, Register
// and Unregister. The real server can't be had here; this one listens on 127.0.0.1 only and refuses
// every call with a SOAP fault, so activation always ends in a refusal.
// Usage: LicenseServer.exe [port]   (default 8731; the endpoint is http://127.0.0.1:<port>/licensing)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace LicenseServer
{
	public class Program
	{
		static void Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : "8731";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("License server stand-in on http://127.0.0.1:" + port + "/licensing (refuses every call)");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e.Message);
				}
				context.Response.Close();
			}
		}

		/// <summary>
		/// Reads the SOAP call's method from its body and answers it with a fault that refuses it.
		/// </summary>
		static void Answer(HttpListenerContext context)
		{
			string method = "request";
			if (context.Request.HttpMethod == "POST")
			{
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
				ns.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
				XmlNode call = request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
				if (call != null)
					method = call.LocalName;
			}
			Console.WriteLine("refused " + method);
			string fault = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+ "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>"
				+ "<faultcode>soap:Server</faultcode>"
				+ "<faultstring>The license server refused the " + System.Security.SecurityElement.Escape(method) + " call: this license is not registered.</faultstring>"
				+ "</soap:Fault></soap:Body></soap:Envelope>";
			byte[] body = Encoding.UTF8.GetBytes(fault);
			context.Response.StatusCode = 500;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
		}
	}
}
