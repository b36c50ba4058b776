using System;
using System.Net.Mail;

namespace Mediachase.Alert.Service
{
	/// <summary>
	/// An alert sent with SmtpClient as the system.net/mailSettings section of the service's
	/// config file sets it up.
	/// </summary>
	internal class EmailAlertMessage : AlertMessage, IEmailAlertMessage5
	{
		/// <summary>
		/// Any failure is thrown as <see cref="EmailAlertException"/>.
		/// </summary>
		public override void Send()
		{
			try
			{
				using (MailMessage message = new MailMessage())
				{
					message.To.Add(Recipient);
					message.Subject = Mediachase.Ibn.Constants.DisplayName;
					message.Body = Body;
					new SmtpClient().Send(message);
				}
			}
			catch (Exception ex)
			{
				throw new EmailAlertException("The email alert could not be sent.", ex);
			}
		}
	}
}
