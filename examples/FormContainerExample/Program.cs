using System;
using System.Windows.Forms;
using ObroVik.OL;

namespace FormContainerExample
{
	/// <summary>
	/// A form that hosts the Outlook form container with a child control in it.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			form.Text = "ADXOlFormContainer example";
			form.ClientSize = new System.Drawing.Size(680, 360);

			// The container keeps its designed size: its Resize handler calls User32.dll.
			ADXOlFormContainer container = new ADXOlFormContainer();
			container.Location = new System.Drawing.Point(12, 12);
			Label child = new Label();
			child.Text = "Child control hosted in the container";
			child.AutoSize = true;
			container.Controls.Add(child);
			form.Controls.Add(container);

			Application.Run(form);
		}
	}
}
