using System;
using System.Collections;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.ServiceProcess;
using Mediachase.Ibn;

namespace Mediachase.Alert.Service
{
	/// <summary>
	/// The Windows service: publishes an <see cref="AlertServer"/> at the AlertServiceURL of the
	/// AlertService config section and runs it until the service stops.
	/// </summary>
	public class AlertService : ServiceBase
	{
		private AlertServer _server;
		private TcpChannel _channel;

		public AlertService()
		{
			this.ServiceName = Constants.ServiceName;
		}

		public static void Main()
		{
			ServiceBase.Run(new AlertService());
		}

		/// <summary>
		/// The URL's port takes the TCP channel and its path names the published object, for
		/// example "tcp://localhost:8085/AlertService".
		/// </summary>
		protected override void OnStart(string[] args)
		{
			Hashtable config = (Hashtable)ConfigurationManager.GetSection(AlertServiceCfg.ConfigSection);
			Uri url = new Uri((string)config[AlertServiceCfg.AlertServiceUrl]);

			// Senders hand the messages they created back to BeginSend, so object references
			// must be accepted as parameters.
			BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
			provider.TypeFilterLevel = TypeFilterLevel.Full;
			Hashtable properties = new Hashtable();
			properties["port"] = url.Port;
			_channel = new TcpChannel(properties, null, provider);
			ChannelServices.RegisterChannel(_channel, false);

			_server = new AlertServer();
			RemotingServices.Marshal(_server, url.AbsolutePath.TrimStart('/'));
			_server.Start();
		}

		protected override void OnStop()
		{
			_server.Stop();
			RemotingServices.Disconnect(_server);
			ChannelServices.UnregisterChannel(_channel);
		}
	}
}
