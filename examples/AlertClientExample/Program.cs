using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Mediachase.Alert.Service;

namespace AlertClientExample
{
	/// <summary>
	/// Connects to the alert service and sends one email alert and one alert to the message
	/// server. Arguments: the service URL, the email recipient, the message server user.
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			string url = args.Length > 0 ? args[0] : "tcp://127.0.0.1:8085/AlertService";
			ChannelServices.RegisterChannel(new TcpClientChannel(), false);
			IAlertService4 service = (IAlertService4)Activator.GetObject(typeof(IAlertService4), url);

			IEmailAlertMessage5 email = service.CreateEmailAlert();
			email.Recipient = args.Length > 1 ? args[1] : "ann@example.com";
			email.Body = "Task 'Report' is overdue.";
			service.BeginSend(email);

			IIbnAlertMessage alert = service.CreateIbnAlert();
			alert.Recipient = args.Length > 2 ? args[2] : "ann";
			alert.Body = "Task 'Report' is overdue.";
			service.BeginSend(alert);

			Console.WriteLine("Two alerts handed to {0}", url);
		}
	}
}
