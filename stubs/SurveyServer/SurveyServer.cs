// Stand-in for the study's survey server: listens on 127.0.0.1, takes the game's posts as an HTTP
// proxy would receive them (http_proxy points the game at it), prints and records each form with
// its path, and answers "OK".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class SurveyServer
{
	private readonly TcpListener listener;

	/// <summary>Each form received: its path and its fields in order.</summary>
	public readonly List<KeyValuePair<string, List<KeyValuePair<string, string>>>> received = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();

	public SurveyServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public int port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public static void Main(string[] args)
	{
		SurveyServer server = new SurveyServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
		server.start();
		Console.WriteLine("survey stand-in on 127.0.0.1:" + server.port);
		Task.Delay(-1).Wait();
	}

	public void start()
	{
		listener.Start();
		Task.Run(accept);
	}

	public void stop()
	{
		listener.Stop();
	}

	private async Task accept()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => answer(client));
		}
	}

	private void answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = reader.ReadLine().Split(' ');
			int length = 0;
			string header;
			while (!string.IsNullOrEmpty(header = reader.ReadLine()))
			{
				if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(header.Substring(15).Trim());
			}
			char[] body = new char[length];
			for (int read = 0; read < length;) read += reader.Read(body, read, length - read);
			string path = new Uri(new Uri("http://survey/"), request[1]).AbsolutePath;
			var form = new List<KeyValuePair<string, string>>();
			foreach (string pair in new string(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				form.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(kv[0]), WebUtility.UrlDecode(kv.Length > 1 ? kv[1] : "")));
			}
			lock (received) received.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(path, form));
			Console.WriteLine(request[0] + " " + path + " " + new string(body));
			byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 2\r\nConnection: close\r\n\r\nOK");
			stream.Write(reply, 0, reply.Length);
		}
	}
}
