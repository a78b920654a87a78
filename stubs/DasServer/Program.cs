// Stand-in for the DAS server: serves the import files and receives the export uploads over HTTP on 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace DasServer
{
	/// <summary>
	/// Usage: DasServer.exe port deviceNumber password [dataFolder] [uploadsFolder]
	/// GET /Mibelio/ answers 200, GET /mibelio/&lt;name&gt; returns dataFolder/&lt;name&gt;.xml or the report
	/// dataFolder/&lt;name&gt; (404 when missing), POST /upload/&lt;file&gt; stores the body in uploadsFolder.
	/// Every request needs Basic authentication with the device number and password; without it the
	/// answer is a 401 challenge.
	/// </summary>
	public static class Program
	{
		static string _user, _password, _dataFolder, _uploadsFolder;

		public static int Main(string[] args)
		{
			if (args.Length < 3 || !int.TryParse(args[0], out int port))
			{
				Console.Error.WriteLine("usage: DasServer.exe port deviceNumber password [dataFolder] [uploadsFolder]");
				return 2;
			}
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			_user = args[1];
			_password = args[2];
			// An empty folder argument keeps the default next to the exe.
			_dataFolder = Path.GetFullPath(args.Length > 3 && args[3] != "" ? args[3] : Path.Combine(baseDir, "data"));
			_uploadsFolder = Path.GetFullPath(args.Length > 4 && args[4] != "" ? args[4] : Path.Combine(baseDir, "uploads"));
			Directory.CreateDirectory(_uploadsFolder);

			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("DAS server stand-in on http://127.0.0.1:{0}/ data={1} uploads={2}", port, _dataFolder, _uploadsFolder);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try { Handle(context); }
				catch (Exception ex) { Console.WriteLine("  error: " + ex.Message); }
				finally { try { context.Response.Close(); } catch (Exception) { } }
			}
		}

		static void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			response.KeepAlive = false;
			string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
			string lower = path.ToLowerInvariant();
			int status;

			if (!IsAuthorized(request.Headers["Authorization"]))
			{
				Drain(request);
				response.AddHeader("WWW-Authenticate", "Basic realm=\"DAS\"");
				status = Reply(response, 401, "Unauthorized");
			}
			else if (request.HttpMethod == "GET" && (lower == "/" || lower == "/mibelio" || lower == "/mibelio/"))
				status = Reply(response, 200, "DAS server stand-in");
			else if (request.HttpMethod == "GET" && lower.StartsWith("/mibelio/"))
				status = SendFile(response, path.Substring("/mibelio/".Length));
			else if (request.HttpMethod == "POST" && lower.StartsWith("/upload/"))
				status = Receive(request, response, path.Substring("/upload/".Length));
			else
			{
				Drain(request);
				status = Reply(response, 404, "Not found");
			}
			Console.WriteLine("{0:HH:mm:ss} {1} {2} -> {3}", DateTime.Now, request.HttpMethod, request.Url.PathAndQuery, status);
		}

		static bool IsAuthorized(string header)
		{
			if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
				return false;
			try
			{
				string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
				return pair == _user + ":" + _password;
			}
			catch (FormatException) { return false; }
		}

		/// <summary>Looks the name up in the data folder without regard to case: an import file without
		/// its ".xml", any other file (a report) by its whole name.</summary>
		static int SendFile(HttpListenerResponse response, string name)
		{
			if (name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
				name = name.Substring(0, name.Length - 4);
			string file = Directory.Exists(_dataFolder) && name.IndexOfAny(new[] { '/', '\\' }) < 0
				? Directory.GetFiles(_dataFolder).FirstOrDefault(f => f.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)
					? string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)
					: string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase))
				: null;
			if (file == null)
				return Reply(response, 404, "Not found");
			byte[] body = File.ReadAllBytes(file);
			response.StatusCode = 200;
			response.ContentType = file.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? "application/pdf" : "text/xml; charset=utf-8";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			return 200;
		}

		/// <summary>Stores the body as it came; a second upload with the same name gets a suffix.</summary>
		static int Receive(HttpListenerRequest request, HttpListenerResponse response, string name)
		{
			name = Path.GetFileName(name);
			if (name.Length == 0 || name == "." || name == "..")
			{
				Drain(request);
				return Reply(response, 400, "Bad file name");
			}
			string target = Path.Combine(_uploadsFolder, name);
			for (int i = 2; File.Exists(target); i++)
				target = Path.Combine(_uploadsFolder, Path.GetFileNameWithoutExtension(name) + "_" + i + Path.GetExtension(name));
			using (var file = File.Create(target))
				request.InputStream.CopyTo(file);
			Console.WriteLine("  stored {0} ({1} bytes)", target, new FileInfo(target).Length);
			return Reply(response, 200, "");
		}

		static void Drain(HttpListenerRequest request)
		{
			if (request.HasEntityBody)
				request.InputStream.CopyTo(Stream.Null);
		}

		static int Reply(HttpListenerResponse response, int status, string text)
		{
			byte[] body = Encoding.UTF8.GetBytes(text);
			response.StatusCode = status;
			response.ContentType = "text/plain; charset=utf-8";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			return status;
		}
	}
}
