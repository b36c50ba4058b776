// Stand-in for the instant-message server that delivers alerts to users: a tiny HTTP listener
// that prints each alert it receives and answers 200.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web;

namespace MessageServer
{
	public class Program
	{
		/// <summary>
		/// Listens at the URL given as the first argument, for example "http://127.0.0.1:8086/".
		/// </summary>
		public static void Main(string[] args)
		{
			string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8086/";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Console.WriteLine("Message server listening at {0}", prefix);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				using (StreamReader reader = new StreamReader(context.Request.InputStream))
				{
					NameValueCollection alert = HttpUtility.ParseQueryString(reader.ReadToEnd());
					Console.WriteLine("Alert to {0}: {1}", alert["recipient"], alert["body"]);
				}
				context.Response.Close();
			}
		}
	}
}
