namespace Mediachase.Alert.Service
{
	/// <summary>
	/// Remoting contract of the alert service, published at the AlertServiceURL of its config.
	/// </summary>
	public interface IAlertService4
	{
		/// <summary>
		/// Queues the message; it is sent on a pool thread of the service.
		/// </summary>
		void BeginSend(IAlertMessage Message);

		/// <summary>
		/// Creates an alert for the instant-message server.
		/// </summary>
		IIbnAlertMessage CreateIbnAlert();

		/// <summary>
		/// Creates an alert sent by email.
		/// </summary>
		IEmailAlertMessage5 CreateEmailAlert();
	}
}
