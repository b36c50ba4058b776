namespace Mediachase.Alert.Service
{
	/// <summary>
	/// An alert that a sender fills and hands to <see cref="IAlertService4.BeginSend"/>.
	/// </summary>
	public interface IAlertMessage
	{
		/// <summary>
		/// Who gets the alert: an email address or a message server user.
		/// </summary>
		string Recipient { get; set; }

		/// <summary>
		/// The alert's text.
		/// </summary>
		string Body { get; set; }

		/// <summary>
		/// Delivers the alert. Called on a pool thread of the service.
		/// </summary>
		void Send();
	}
}
