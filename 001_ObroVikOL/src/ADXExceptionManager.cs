using System;
using System.Windows.Forms;

namespace ObroVik.OL
{
	/// <summary>
	/// Shows an error to the user in a modal dialog and returns the button that was chosen.
	/// </summary>
	public class ADXExceptionManager
	{
		#region UserErrorDefaultButton
		/// <summary>
		/// The button that has the focus when the dialog opens.
		/// </summary>
		public enum UserErrorDefaultButton
		{
			Button1 = MessageBoxDefaultButton.Button1,
			Button2 = MessageBoxDefaultButton.Button2,
			Button3 = MessageBoxDefaultButton.Button3
		}
		#endregion

		private ADXExceptionManager()
		{
		}

		#region ShowDialog
		/// <summary>
		/// Shows the message, the details and the exception with the buttons, icon and default
		/// button asked for.
		/// </summary>
		public static DialogResult ShowDialog(string message, string details, Exception e, MessageBoxButtons buttons, MessageBoxIcon icon, UserErrorDefaultButton defaultButton)
		{
			string text = String.Format(ADXOlFormContainer.ADXCultureInfo, "{0}\r\n\r\n{1}\r\n\r\n{2}", message, details, e);
			return MessageBox.Show(text, e.GetType().Name, buttons, icon, (MessageBoxDefaultButton)defaultButton);
		}
		#endregion
	}
}
