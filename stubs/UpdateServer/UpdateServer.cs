// Stand-in for the update server that UpdateForm (LicenseManager) reads its manifest from and downloads updates
// from. UpdateForm names a fixed address; Mono's WebRequest goes through the proxy that the http_proxy
// environment variable (or WebRequest.DefaultWebProxy) names, so this stand-in is that proxy: it listens on
// 127.0.0.1 only and answers every GET, whatever host it names: a path ending in .xml gets the manifest,
// one ending in .html a short page (for the program's help and support pages), any other path the update
// file (UpdateFileSize bytes). The manifest's element and attribute names are
// hidden strings of UpdateForm; they are built here from the same encrypted literals through the program's
// own StringDecryptor, never written out.
// Usage: UpdateServer.exe [port] [--newer]   (default 8732; --newer offers a newer version of Elrora.Licensing)
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;

namespace UpdateServer
{
	public class Program
	{
		/// <summary>Size of the file served as the update.</summary>
		public const int UpdateFileSize = 200 * 1024;

		static void Main(string[] args)
		{
			int port = 8732;
			bool newer = false;
			foreach (string arg in args)
			{
				if (arg == "--newer")
					newer = true;
				else
					port = int.Parse(arg, CultureInfo.InvariantCulture);
			}
			byte[] manifest = Encoding.UTF8.GetBytes(BuildManifest(newer).OuterXml);
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("Update server stand-in: proxy http://127.0.0.1:" + port + "/ (" + (newer ? "a newer version" : "no newer version") + ")");
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					try
					{
						Answer(client.GetStream(), manifest);
					}
					catch (Exception e)
					{
						Console.Error.WriteLine(e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Reads one request (its first line and headers) and answers it with the manifest or the update file.
		/// </summary>
		static void Answer(NetworkStream stream, byte[] manifest)
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string requestLine = reader.ReadLine();
			string line;
			while ((line = reader.ReadLine()) != null && line.Length > 0)
			{
			}
			if (requestLine == null)
				return;
			string[] parts = requestLine.Split(' ');
			string path = parts.Length > 1 ? parts[1] : "/";
			if (path.StartsWith("http://", StringComparison.Ordinal))
				path = new Uri(path).AbsolutePath;
			Console.WriteLine(requestLine);
			byte[] body;
			string headers;
			if (path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
			{
				body = manifest;
				headers = "Content-Type: text/xml; charset=utf-8\r\n";
			}
			else if (path.EndsWith(".html", StringComparison.OrdinalIgnoreCase))
			{
				body = Encoding.UTF8.GetBytes("<html><head><title>Stand-in page</title></head><body>Page " + WebUtility.HtmlEncode(path) + " of the web server stand-in.</body></html>");
				headers = "Content-Type: text/html; charset=utf-8\r\n";
			}
			else
			{
				body = new byte[UpdateFileSize];
				new Random(1).NextBytes(body);
				headers = "Content-Type: application/octet-stream\r\n";
			}
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n" + headers + "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		/// <summary>
		/// Decrypts one of the program's hidden strings with the program's own StringDecryptor.
		/// </summary>
		static string Hidden(string encrypted)
		{
			MethodInfo decrypt = typeof(MainForm2).Assembly.GetType("StringDecryptor").GetMethod("Decrypt", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			return (string)decrypt.Invoke(null, new object[] { encrypted });
		}

		/// <summary>
		/// Builds the manifest that UpdateForm.CheckForUpdates reads for Elrora.Licensing (the assembly the
		/// program checks): its entry with the version (the current one, or one minor version newer), and the
		/// release entry with its date (tomorrow) and the download's location.
		/// </summary>
		public static XmlDocument BuildManifest(bool newer)
		{
			Assembly checkedAssembly = typeof(Elrora.Licensing.ExtendedLicense).Assembly;
			Version current = new Version(FileVersionInfo.GetVersionInfo(checkedAssembly.Location).FileVersion);
			Version offered = newer ? new Version(current.Major, current.Minor + 1, 0, 0) : current;
			XmlDocument document = new XmlDocument();
			string entryPath = "//auu/" + checkedAssembly.GetName().Name + Hidden("}z\u0007");
			string releasePath = Hidden("\u001C36?)u\u001C36?\u0001z\u001A/*>;.?(g}#?)}z\u0007");
			if (!Compiles(entryPath))
			{
				// --UpdateForm's entry path, whose end is a hidden string, is no valid XPath: the check stops
				// at it whatever the manifest holds. The entry is built from the path's plain part.
				Console.WriteLine("Note: UpdateForm's manifest entry path (ending in a hidden string) is no valid XPath; its update check stops there.");
				entryPath = "//auu/" + checkedAssembly.GetName().Name;
			}
			XmlElement entry = Build(document, entryPath);
			entry.SetAttribute(Hidden(",?()354"), offered.ToString());
			XmlElement release = Build(entry, releasePath);
			release.AppendChild(document.CreateElement(Hidden("\u001E;.?"))).InnerText = DateTime.Now.AddDays(1).ToString("s", CultureInfo.InvariantCulture);
			release.AppendChild(document.CreateElement(Hidden("\u001659;.354"))).InnerText = "/download/LicenseManagerUpdate.exe";
			if (document.DocumentElement.SelectSingleNode(entryPath) != entry || entry.SelectSingleNode(releasePath) != release)
				throw new InvalidOperationException("The manifest built from the hidden names does not match UpdateForm's paths.");
			return document;
		}

		/// <summary>
		/// Creates (or finds) the elements an XPath location path selects under context: steps are element
		/// names, each with optional predicates [@name='value'], [name='value'] or [@name].
		/// </summary>
		static XmlElement Build(XmlNode context, string path)
		{
			XmlDocument document = context as XmlDocument ?? context.OwnerDocument;
			XmlNode node = context;
			foreach (string step in SplitOutside(path, '/'))
			{
				if (step.Length == 0)
					continue;
				int bracket = step.IndexOf('[');
				string name = (bracket < 0 ? step : step.Substring(0, bracket)).Trim();
				XmlElement element = document.CreateElement(name);
				if (bracket >= 0)
				{
					foreach (string predicate in SplitOutside(step.Substring(bracket), '['))
					{
						string test = predicate.Trim().TrimStart('[').TrimEnd(']').Trim();
						if (test.Length == 0)
							continue;
						int equals = test.IndexOf('=');
						string key = (equals < 0 ? test : test.Substring(0, equals)).Trim();
						string value = equals < 0 ? "" : test.Substring(equals + 1).Trim().Trim('\'', '"');
						if (key.StartsWith("@", StringComparison.Ordinal))
							element.SetAttribute(key.Substring(1), value);
						else
							element.AppendChild(document.CreateElement(key)).InnerText = value;
					}
				}
				node = node.AppendChild(element);
			}
			return (XmlElement)node;
		}

		static bool Compiles(string xpath)
		{
			try
			{
				new XmlDocument().CreateNavigator().Compile(xpath);
				return true;
			}
			catch (System.Xml.XPath.XPathException)
			{
				return false;
			}
		}

		/// <summary>Splits text at separator, except inside brackets and quotes.</summary>
		static string[] SplitOutside(string text, char separator)
		{
			System.Collections.ArrayList parts = new System.Collections.ArrayList();
			int depth = 0;
			char quote = '\0';
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quote != '\0')
				{
					if (c == quote)
						quote = '\0';
				}
				else if (c == '\'' || c == '"')
					quote = c;
				else if (c == separator && (depth == 0 || separator == '['))
				{
					parts.Add(text.Substring(start, i - start));
					start = i + (separator == '[' ? 0 : 1);
				}
				else if (c == '[')
					depth++;
				else if (c == ']')
					depth--;
			}
			parts.Add(text.Substring(start));
			return (string[])parts.ToArray(typeof(string));
		}
	}
}
