// Stand-in for the web server that CodeSnip's Download and Upload talk to (none can be had
// here): serves the files of one folder on loopback and stores in it the files posted to it as
// multipart/form-data, the way WebClient.UploadFile sends them.
// Start: mono RepoServer.exe FOLDER [PORT]   (port 8080 by default)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace RepoServer
{
	public class RepoServer
	{
		private readonly string folder;
		private readonly HttpListener listener = new HttpListener();

		public RepoServer(string folder, int port)
		{
			this.folder = folder;
			listener.Prefixes.Add("http://localhost:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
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

		private void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			if (request.HttpMethod == "POST")
			{
				string name = Store(request);
				Write(response, 200, "Stored " + name);
				return;
			}
			string path = Path.Combine(folder, Path.GetFileName(request.Url.LocalPath));
			if (!File.Exists(path))
			{
				Write(response, 404, "Not found");
				return;
			}
			byte[] body = File.ReadAllBytes(path);
			response.OutputStream.Write(body, 0, body.Length);
		}

		/// <summary>
		/// Saves the first file part of a multipart/form-data body under its own file name.
		/// </summary>
		private string Store(HttpListenerRequest request)
		{
			MemoryStream buffer = new MemoryStream();
			request.InputStream.CopyTo(buffer);
			// Latin-1 maps each byte to one character, so positions in the text are positions in
			// the body.
			Encoding latin1 = Encoding.GetEncoding(28591);
			string body = latin1.GetString(buffer.ToArray());
			string boundary = "--" + request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + 9).Trim('"');
			int headerEnd = body.IndexOf("\r\n\r\n");
			string headers = body.Substring(0, headerEnd);
			int nameStart = headers.IndexOf("filename=\"") + 10;
			string name = Path.GetFileName(headers.Substring(nameStart, headers.IndexOf('"', nameStart) - nameStart));
			int start = headerEnd + 4;
			int end = body.IndexOf("\r\n" + boundary, start);
			File.WriteAllBytes(Path.Combine(folder, name), latin1.GetBytes(body.Substring(start, end - start)));
			return name;
		}

		private static void Write(HttpListenerResponse response, int status, string text)
		{
			byte[] body = Encoding.UTF8.GetBytes(text);
			response.StatusCode = status;
			response.OutputStream.Write(body, 0, body.Length);
		}

		public static void Main(string[] args)
		{
			RepoServer server = new RepoServer(Path.GetFullPath(args[0]), args.Length > 1 ? int.Parse(args[1]) : 8080);
			server.Start();
			Console.WriteLine("Serving " + args[0] + "; Ctrl+C stops.");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
