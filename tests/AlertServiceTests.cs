/*
 * Starts the alert service as its own mono-service process in a fresh temporary folder, beside an
 * aiosmtpd SMTP sink and the MessageServer program, and reaches it through a .NET remoting TCP
 * proxy. AlertServiceHost writes the service's config with three free ports, starts the processes,
 * and collects their standard output into lists under a lock. The constructor returns only once
 * the sink accepts connections, the service answers a remote call and the message server has
 * printed a line. Sends are asynchronous, so tests poll Mails, Alerts or EventLog through WaitFor.
 * The start/stop test builds its own host, so stopping it leaves the shared fixture running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Mediachase.Alert.Service;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// Runs the alert service under mono-service, as it is started on this machine, with an SMTP
	/// sink (Debian's python3-aiosmtpd; Mono's SmtpClient ignores a pickup folder in the config)
	/// and the message-server stand-in beside it.
	/// </summary>
	public class AlertServiceHost : IDisposable
	{
		/// <summary>
		/// Each host gets its own folder, so the copied executable, config, lock file and event log
		/// of two hosts never collide.
		/// </summary>
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "alert-" + Guid.NewGuid().ToString("N"));
		public readonly string Url;
		/// <summary>
		/// Filled from the output callback thread, so readers take a lock on it.
		/// </summary>
		public readonly List<string> Alerts = new List<string>();
		/// <summary>
		/// Raw lines printed by the SMTP sink; Mails splits them into messages.
		/// </summary>
		readonly List<string> _smtp = new List<string>();
		public IAlertService4 Service;
		Process _service;
		Process _messageServer;
		Process _smtpSink;

		/// <summary>
		/// A static constructor runs once per AppDomain, so the client channel is registered once
		/// for every host, before Activator.GetObject needs it.
		/// </summary>
		static AlertServiceHost()
		{
			ChannelServices.RegisterChannel(new TcpClientChannel(), false);
		}

		public AlertServiceHost()
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			Directory.CreateDirectory(Dir);
			// The service reads its .exe.config from its own folder, so the executable and its
			// exceptions assembly are copied next to the config written below.
			foreach (string name in new string[] { "Mediachase.Alert.Service.exe", "Mediachase.Alert.Service.Exceptions.dll" })
				File.Copy(Path.Combine(bin, name), Path.Combine(Dir, name));
			Url = "tcp://127.0.0.1:" + FreePort() + "/AlertService";
			string messageServerUrl = "http://127.0.0.1:" + FreePort() + "/";
			int smtpPort = FreePort();
			// The config points the service at its remoting URL, at the message server and at the
			// sink's SMTP port.
			File.WriteAllText(Path.Combine(Dir, "Mediachase.Alert.Service.exe.config"), String.Format(
@"<configuration>
	<configSections><section name='AlertService' type='Mediachase.Alert.Service.AlertServiceCfg, Mediachase.Alert.Service' /></configSections>
	<AlertService><AlertServiceURL value='{0}' /></AlertService>
	<appSettings><add key='MessageServerUrl' value='{1}' /></appSettings>
	<system.net><mailSettings><smtp from='alerts@localhost'><network host='127.0.0.1' port='{2}' /></smtp></mailSettings></system.net>
</configuration>", Url, messageServerUrl, smtpPort));

			// Python's -u turns off output buffering, so each printed mail line reaches _smtp as
			// it is written.
			_smtpSink = Start("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + smtpPort, _smtp);
			// The service may send mail as soon as it starts, so the sink must be listening first.
			WaitFor(() => { try { new TcpClient("127.0.0.1", smtpPort).Close(); return true; } catch (SocketException) { return false; } });
			_messageServer = Start("mono", "\"" + Path.Combine(bin, "MessageServer.exe") + "\" " + messageServerUrl, Alerts);
			// --no-daemon keeps the service in this process, so _service.Id is the process that
			// Stop signals.
			_service = Start("mono-service", "--no-daemon -l:" + Path.Combine(Dir, "lock") + " Mediachase.Alert.Service.exe", null);
			// GetObject only builds a proxy; the first real call happens in the WaitFor below.
			Service = (IAlertService4)Activator.GetObject(typeof(IAlertService4), Url);
			// Failures while the service is still starting count as not ready.
			WaitFor(() => { try { return Service.CreateEmailAlert() != null; } catch (Exception) { return false; } });
			// MessageServer prints a "listening" line on start, so Alerts is never empty
			// afterwards and tests check for their own line rather than a count.
			WaitFor(() => Alerts.Count > 0);
		}

		Process Start(string file, string arguments, List<string> output)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, arguments);
			info.WorkingDirectory = Dir;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			// Mono's EventLog then writes to files under Dir/log, which EventLog() reads back.
			info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(Dir, "log");
			Process process = Process.Start(info);
			// The handler runs on another thread; e.Data is null at end of stream, and a null list
			// drops the lines while still draining the pipe.
			process.OutputDataReceived += (sender, e) => { if (output != null && e.Data != null) lock (output) output.Add(e.Data); };
			process.BeginOutputReadLine();
			return process;
		}

		static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public static void WaitFor(Func<bool> condition)
		{
			// Up to 150 tries 200 ms apart, about 30 seconds; the final Assert turns a timeout
			// into a test failure.
			for (int i = 0; i < 150 && !condition(); i++)
				Thread.Sleep(200);
			Assert.True(condition());
		}

		public IAlertMessage Send(IAlertMessage message, string recipient, string body)
		{
			message.Recipient = recipient;
			message.Body = body;
			// BeginSend returns before delivery, so callers must poll for the result.
			Service.BeginSend(message);
			return message;
		}

		public string[] Mails()
		{
			lock (_smtp)
				return String.Join("\n", _smtp).Split(new string[] { "END MESSAGE" }, StringSplitOptions.None);
		}

		public string EventLog()
		{
			string log = Path.Combine(Dir, "log");
			// Empty while the service has logged nothing, so callers can poll it.
			return Directory.Exists(log) ? String.Join("\n", Directory.GetFiles(log, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText)) : "";
		}

		/// <summary>
		/// Ends the service as mono-service is told to: a TERM signal, which runs OnStop.
		/// </summary>
		public bool Stop()
		{
			// kill with no signal option sends TERM; WaitForExit gives false if the process still
			// runs after 30 seconds.
			Process.Start("kill", _service.Id.ToString()).WaitForExit();
			return _service.WaitForExit(30000);
		}

		public void Dispose()
		{
			// After Stop the service may already have exited, and Kill on an exited process
			// throws.
			if (!_service.HasExited) _service.Kill();
			_messageServer.Kill();
			_smtpSink.Kill();
		}
	}

	/// <summary>
	/// All three tests share one service, so each matches only its own recipient and body.
	/// </summary>
	public class AlertServiceTests : IClassFixture<AlertServiceHost>
	{
		readonly AlertServiceHost _host;

		public AlertServiceTests(AlertServiceHost host)
		{
			_host = host;
		}

		[Fact]
		public void EmailAlertReachesTheSmtpSide()
		{
			_host.Send(_host.Service.CreateEmailAlert(), "ann@example.com", "Email alert body");
			AlertServiceHost.WaitFor(() => _host.Mails().Any(m => m.Contains("ann@example.com") && m.Contains("Email alert body")));
		}

		[Fact]
		public void IbnAlertReachesTheMessageServer()
		{
			_host.Send(_host.Service.CreateIbnAlert(), "bob", "Ibn alert body");
			AlertServiceHost.WaitFor(() => { lock (_host.Alerts) return _host.Alerts.Contains("Alert to bob: Ibn alert body"); });
		}

		[Fact]
		public void FailedSendIsLoggedAndLaterMessagesStillGoOut()
		{
			// The bad address makes that send fail; the checks below expect the failure logged
			// with its fields and the next mail still delivered.
			_host.Send(_host.Service.CreateEmailAlert(), "not an address", "Failing body");
			_host.Send(_host.Service.CreateEmailAlert(), "carol@example.com", "After the failure");
			AlertServiceHost.WaitFor(() => _host.EventLog().Contains("EmailAlertException") && _host.EventLog().Contains("Recipient: not an address") && _host.EventLog().Contains("Body: Failing body"));
			AlertServiceHost.WaitFor(() => _host.Mails().Any(m => m.Contains("carol@example.com")));
		}
	}

	public class AlertServiceStartStopTests
	{
		[Fact]
		public void ServiceAnswersAtItsUrlAndStopWaitsForItsSends()
		{
			using (AlertServiceHost host = new AlertServiceHost())
			{
				// A burst leaves more than 64 finished sends for Stop to wait on.
				for (int i = 0; i < 100; i++)
					host.Send(host.Service.CreateEmailAlert(), "dan" + i + "@example.com", "Sent before stop");
				// Stop must start only after all 100 mails are through, so its log line follows
				// finished sends.
				AlertServiceHost.WaitFor(() => host.Mails().Count(m => m.Contains("Sent before stop")) == 100);
				Assert.True(host.Stop());
				Assert.Contains("Stop: Wait complete.", host.EventLog());
			}
		}
	}
}
