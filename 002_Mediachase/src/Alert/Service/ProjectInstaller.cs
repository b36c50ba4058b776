/*
 * Registers the alert service for installation: it runs under LocalSystem and starts
 * automatically, uses the names from Constants, and gets an event log and source from Log, with
 * all three installers added together.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Diagnostics;
using Mediachase.Ibn;

namespace Mediachase.Alert.Service
{
	[RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer
	{
		private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
		private System.ServiceProcess.ServiceInstaller serviceInstaller1;
		private System.Diagnostics.EventLogInstaller eventLogInstaller1;

		public ProjectInstaller()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
			this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
			this.eventLogInstaller1 = new EventLogInstaller();
			// 
			// serviceProcessInstaller1
			// 
			this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.serviceProcessInstaller1.Password = null;
			this.serviceProcessInstaller1.Username = null;
			// 
			// serviceInstaller1
			// 
			this.serviceInstaller1.ServiceName = Constants.ServiceName;
			this.serviceInstaller1.DisplayName = Constants.DisplayName;
			this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
			// 
			// eventLogInstaller1
			// 
			this.eventLogInstaller1.Log = Log.Name;
			this.eventLogInstaller1.Source = Log.Source;

			// 
			// ProjectInstaller
			// 
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
																					  this.serviceProcessInstaller1,
																					  this.serviceInstaller1,
																					  this.eventLogInstaller1
																				  });
		}
	}
}
