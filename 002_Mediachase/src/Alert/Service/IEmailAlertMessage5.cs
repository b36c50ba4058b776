namespace Mediachase.Alert.Service
{
	/// <summary>
	/// An alert sent by email.
	/// </summary>
	public interface IEmailAlertMessage5 : IAlertMessage
	{
	}
}
