using Microsoft.Win32;
using ObroVik.OL;
using Xunit;

namespace Backend.Tests
{
	public class FormContainerTests
	{
		[Fact]
		public void RegisterAndUnregisterFunctionsWriteAndRemoveTheirKeys()
		{
			string clsid = "CLSID\\{" + typeof(ADXOlFormContainer).GUID + "}";
			string category = clsid + "\\Implemented Categories\\{7DD95801-9882-11CF-9FA9-00AA006C42C4}";
			// The registration tool writes the CLSID key before it calls the register function.
			Registry.ClassesRoot.CreateSubKey(clsid).Close();

			ADXOlFormContainer.RegisterFunction(typeof(ADXOlFormContainer));
			Assert.NotNull(Registry.ClassesRoot.OpenSubKey(clsid + "\\Control"));
			// The control drives Outlook, so it is not marked safe for scripting.
			Assert.Null(Registry.ClassesRoot.OpenSubKey(category));

			ADXOlFormContainer.UnregisterFunction(typeof(ADXOlFormContainer));
			Assert.Null(Registry.ClassesRoot.OpenSubKey(clsid + "\\Control"));
			Assert.Null(Registry.ClassesRoot.OpenSubKey(category));
		}
	}
}
