using System.Collections.Specialized;
using System.Configuration;
using System.Net;

namespace Mediachase.Alert.Service
{
	/// <summary>
	/// An alert posted over HTTP to the instant-message server at the MessageServerUrl of the
	/// service's appSettings, as the form fields recipient and body.
	/// </summary>
	internal class IbnAlertMessage : AlertMessage, IIbnAlertMessage
	{
		internal const string MessageServerUrl = "MessageServerUrl";

		public override void Send()
		{
			NameValueCollection values = new NameValueCollection();
			values["recipient"] = Recipient;
			values["body"] = Body;
			using (WebClient client = new WebClient())
			{
				client.UploadValues(ConfigurationManager.AppSettings[MessageServerUrl], values);
			}
		}
	}
}
