using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.Globalization;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.ServiceProcess;
using System.Threading;
using System.Runtime.Remoting.Channels;
using Mediachase.Ibn;

namespace Mediachase.Alert.Service
{
	/// <summary>
	/// Remoting endpoint for senders. One pool thread drains the queue and hands each message to
	/// its own pool thread; Stop waits on a handle per running thread.
	/// </summary>
	internal class AlertServer : MarshalByRefObject, IAlertService4
	{
		int _cancelAllOperations = 0;
		Queue _messageQueue = new Queue();
		ManualResetEvent _queueIsNotEmpty = new ManualResetEvent(false);
		/// <summary>
		/// Keys are handles set when a thread finishes. The value is the message for a send thread,
		/// or true for the queue processor.
		/// </summary>
		Hashtable _waitObjects = new Hashtable();

		internal AlertServer()
		{
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
		public override Object InitializeLifetimeService()
		{
			// Default lifetime is infinite, override it
			ILease lease = (ILease)base.InitializeLifetimeService();
			// Lease times can only be changed while the lease is Initial. The lease lasts one
			// minute, and each call extends it to at least two seconds.
			if (lease.CurrentState == LeaseState.Initial)
			{
				lease.InitialLeaseTime = System.TimeSpan.FromMinutes(1.0);
				lease.SponsorshipTimeout = System.TimeSpan.FromMinutes(2.0);
				lease.RenewOnCallTime = System.TimeSpan.FromSeconds(2.0);
			}
			return lease;
		}

		/// <summary>
		/// Sends alert asynchronously.
		/// </summary>
		/// <param name="Message">The message to be sent.</param>
		public void BeginSend(IAlertMessage Message)
		{
			if (Message != null)
			{
				lock (_messageQueue)
				{
					_messageQueue.Enqueue(Message);
				}

				// This wakes the processor, which resets the event only after it finds the queue
				// empty.
				_queueIsNotEmpty.Set();//so that queue processor can proceed
			}
		}

		/// <summary>
		/// Creates the ibn alert.
		/// </summary>
		/// <returns></returns>
		public IIbnAlertMessage CreateIbnAlert()
		{
			IbnAlertMessage message = new IbnAlertMessage();
			if (message != null)
			{
				message.Service = this;
			}
			return message;
		}

		/// <summary>
		/// Creates the email alert.
		/// </summary>
		/// <returns></returns>
		public IEmailAlertMessage5 CreateEmailAlert()
		{
			EmailAlertMessage message = new EmailAlertMessage();
			if (message != null)
			{
				message.Service = this;
			}
			return message;
		}

		/// <summary>
		/// Begins accepting messages.
		/// </summary>
		public void Start()
		{
			// The processor's handle is registered so that Stop waits for the loop to exit. Each
			// call starts another processor.
			ManualResetEvent queueProcessorFinished = new ManualResetEvent(false);
			_waitObjects[queueProcessorFinished] = true;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.QueueProcessor), queueProcessorFinished);
		}

		/// <summary>
		/// Stops processing messages from queue and waits for all threads to end.
		/// </summary>
		public void Stop()
		{
			// The flag is raised before Set, so the woken processor sees it when it re-checks the
			// loop condition. It is raised under the queue lock, so the processor cannot reset the
			// event after this Set.
			lock (_messageQueue)
			{
				Interlocked.Increment(ref _cancelAllOperations);
			}
			_queueIsNotEmpty.Set();//so that queue processor can proceed

			//separate arrays for the processor's waits and Stop's waits
			//  otherwise there is a chance that WaitOne fails with insufficient semaphores

			WaitHandle[] waitObjects2 = null;
			lock (_waitObjects)
			{
				waitObjects2 = new WaitHandle[_waitObjects.Count];
				_waitObjects.Keys.CopyTo(waitObjects2, 0);
			}

			Log.WriteEntry(String.Format(CultureInfo.InvariantCulture, "Stop: Threads to wait: {0}.", waitObjects2.Length));
			// One wait per handle, as WaitAll takes at most 64 handles.
			foreach (WaitHandle waitHandle in waitObjects2)
			{
				waitHandle.WaitOne();
			}

			Log.WriteEntry("Stop: Wait complete.");
		}

		private void QueueProcessor(Object state)
		{
			Log.WriteEntry(String.Format("QueueProcessor: Started."));

			// Each pass sends at most one message. The event stays set while messages remain, so
			// the wait returns at once.
			while (_cancelAllOperations < 1)
			{
				//clean the list of completed events
				try
				{
					ArrayList waitObjects2 = null;
					lock (_waitObjects)
					{
						waitObjects2 = new ArrayList();
						foreach (WaitHandle waitHandle in _waitObjects.Keys)
						{
							// A zero timeout tests without blocking, and a manual-reset handle
							// stays set for a Stop that copied it. A signalled handle is removed,
							// so Stop waits only for threads still running.
							if (waitHandle.WaitOne(0, false))
							{
								waitObjects2.Add(waitHandle);
							}
						}

						// Removal is done after enumeration, because changing a Hashtable while
						// enumerating it throws.
						foreach (Object o in waitObjects2)
						{
							_waitObjects.Remove(o);
						}
						waitObjects2.Clear();
					}
				}
				catch (Exception ex)
				{
					Log.WriteEntry(String.Concat("QueueProcessor: Exception 1: ", ex.ToString()), EventLogEntryType.Error);
				}

				//to prevent locking do not wait inside of the lock (msdn: 'avoid locking on public data')
				IAlertMessage message = null;

				//Get first message in queue to process
				try
				{
					lock (_messageQueue)
					{
						if (_messageQueue.Count > 0)
						{
							message = (IAlertMessage)_messageQueue.Dequeue();
						}
					}
				}
				catch (Exception ex)
				{
					Log.WriteEntry(String.Concat("QueueProcessor: Exception 2: ", ex.ToString()), EventLogEntryType.Error);
				}

				try
				{
					if (message != null)//process next message
					{
						ManualResetEvent waitObject = new ManualResetEvent(false);
						lock (_waitObjects)
						{
							// The handle is registered before the work item is queued, so
							// AsyncSendAlert can find its message and Stop can wait on it.
							_waitObjects[waitObject] = message;//add wait handle for termination
						}

						ThreadPool.QueueUserWorkItem(new WaitCallback(this.AsyncSendAlert), waitObject);
					}
					else
					{
						//all have been processed
						lock (_messageQueue)
						{
							// Checked again under the lock that BeginSend and Stop take, so a
							// message or a stop that came after the empty check keeps the event set.
							if (_messageQueue.Count == 0 && _cancelAllOperations < 1)
							{
								_queueIsNotEmpty.Reset();//so that queue processor can wait for arrival of new items
							}
						}
					}
				}
				catch (Exception ex)
				{
					Log.WriteEntry(String.Concat("QueueProcessor: Exception 3: ", ex.ToString()), EventLogEntryType.Error);
				}

				_queueIsNotEmpty.WaitOne();
			}

			Log.WriteEntry("QueueProcessor: Terminated.");
			((ManualResetEvent)state).Set();
		}

		private void AsyncSendAlert(Object state)
		{
			IAlertMessage message = null;

			try
			{
				lock (_waitObjects)
				{
					// The entry stays until the processor's next cleanup pass after this handle is
					// set.
					message = (IAlertMessage)_waitObjects[state];
				}

				if (message != null)
				{
					message.Send();
				}
			}
			catch (Exception ex)
			{
				string body;
				if (message != null)
				{
					body = String.Format(CultureInfo.InstalledUICulture, "AsyncSendAlert:\r\n{0}\r\nRecipient: {1}\r\nBody: {2}", ex.ToString(), message.Recipient, message.Body);
				}
				else
				{
					body = "AsyncSendAlert:\r\n" + ex.ToString();
				}
				Log.WriteEntry(body, EventLogEntryType.Error);
			}
			((ManualResetEvent)state).Set();
		}
	}
}
