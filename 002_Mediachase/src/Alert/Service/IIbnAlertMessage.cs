namespace Mediachase.Alert.Service
{
	/// <summary>
	/// An alert for the instant-message server.
	/// </summary>
	public interface IIbnAlertMessage : IAlertMessage
	{
	}
}
