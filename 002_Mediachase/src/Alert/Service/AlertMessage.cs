using System;

namespace Mediachase.Alert.Service
{
	/// <summary>
	/// What the alerts share: they live in the service, and senders fill them through remoting.
	/// </summary>
	internal abstract class AlertMessage : MarshalByRefObject, IAlertMessage
	{
		internal AlertServer Service;

		private string _recipient;
		private string _body;

		public string Recipient
		{
			get { return _recipient; }
			set { _recipient = value; }
		}

		public string Body
		{
			get { return _body; }
			set { _body = value; }
		}

		public abstract void Send();
	}
}
