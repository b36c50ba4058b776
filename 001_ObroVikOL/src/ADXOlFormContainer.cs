/*
 * A COM-visible Windows Forms user control. Once loaded outside the designer, it attaches to a
 * running Outlook.Application automation object or starts one, and sends each connected COM add-in
 * a "Synchronize" extension event carrying the key "load", its window handle and its size. It then
 * reads the application's Version string. Resize stretches the first child window found under the
 * control to fill it, and GotFocus pushes focus to a child at intervals chosen by that version,
 * using the shared flag and counter fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using Microsoft.Win32;

namespace ObroVik.OL
{
	/// <summary>
	///		<para>
	/// Outlook FORM CONTAINER <b>NET Control</b>.
	/// </para>
	///		<para>
	///			<b>In a nutshell</b>: this control enables you to use any .Net user control in Outlook form regions.
	///		</para>
	///		<para>
	///			The ADXOlFormContainer control provides a basic container for any .Net user controls enabling you to make such controls act and look like native Outlook page controls.
	///		</para>
	///		<para>
	/// <b>Use a ADXOlFormContainer control</b> when you want to extend capabilities of form regions.
	/// </para>
	///		<para>
	/// You might use the ADXOlFormContainer control to show and populate any .Net or Outlook specific controls in Outlook form.
	/// </para>
	///		<para>
	/// Your user control will be shown in the container after Outlook itemprovides it with the window handle to fill the ADXOlFormContainer control and define its size.
	/// </para>
	/// </summary>
	[ToolboxItem(false)]
	[Guid("ADE6F0D5-1005-406d-B0BF-F9879F000003")]	// NETControl
	[ComVisible(true)]
	public class ADXOlFormContainer : System.Windows.Forms.UserControl
	{
		#region ADXExceptionManager helper
		public static CultureInfo ADXCultureInfo = CultureInfo.InvariantCulture;
		#endregion
		[DllImport("User32.dll")]
		public static extern IntPtr SetParent (IntPtr childWindow, IntPtr hWndNewParent);

		[DllImport("User32.dll")]
		public static extern IntPtr SetFocus (IntPtr hWnd);

		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern int ShowWindow (IntPtr hwnd , int nCmdShow);

		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		private static extern int SetWindowPos (IntPtr hWnd, int	hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

		/// <summary>
		/// Callback shape for EnumChildWindows; returning false ends the enumeration and true
		/// continues it.
		/// </summary>
		internal delegate bool EnumChildProcDelegate(IntPtr hWnd, IntPtr lParam);

		[DllImport("User32.dll")]
		internal static extern int EnumChildWindows(IntPtr hWndParent, EnumChildProcDelegate lpEnumProc, IntPtr lParam);

		/// <summary>
		/// t.GUID.ToString yields the GUID without braces, so every registry path wraps it in
		/// braces.
		/// </summary>
		internal class ComHelper
		{
			private static string CATID_SafeForScripting		= "7DD95801-9882-11CF-9FA9-00AA006C42C4";
			private static string CATID_SafeForInitializing	= "7DD95802-9882-11CF-9FA9-00AA006C42C4";

			/// <summary>
			/// CreateSubKey also creates missing parent keys; any exception, such as lacking write
			/// access, is swallowed.
			/// </summary>
			public static void RegisterSafeForScripting(Type t)
			{
				try 
				{
					// Mark the control as safe for scripting and initializing.
					RegistryKey Key = Registry.ClassesRoot.CreateSubKey
						("CLSID\\{" + t.GUID.ToString() + "}\\Implemented Categories\\{" + CATID_SafeForScripting + "}");
					RegistryKey Key1 = Registry.ClassesRoot.CreateSubKey
						("CLSID\\{" + t.GUID.ToString() + "}\\Implemented Categories\\{" + CATID_SafeForInitializing + "}");
					Key.Close();
					Key1.Close();
				}
				catch (Exception) {;}
			}
			/// <summary>
			/// DeleteSubKey throws when a key is absent; since that is caught, a missing first key
			/// means the second deletion is never attempted.
			/// </summary>
			public static void UnregisterSafeForScripting (Type t)
			{ 
				try 
				{
					// Removes the keys for the control being marked as safe for scripting and initializing.
					Registry.ClassesRoot.DeleteSubKey
						("CLSID\\{" + t.GUID.ToString() + "}\\Implemented Categories\\{" + CATID_SafeForScripting + "}");
					Registry.ClassesRoot.DeleteSubKey
						("CLSID\\{" + t.GUID.ToString() + "}\\Implemented Categories\\{" + CATID_SafeForInitializing + "}");
				}
				catch (Exception) {;}
			}
			/// <summary>
			/// Adds an empty "Control" subkey only when the CLSID key already exists; otherwise
			/// nothing is written.
			/// </summary>
			public static void ControlRegister (Type t)
			{ 
				RegistryKey Key				= null;
				RegistryKey KeyControl		= null;
				try 
				{
					Key			= Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID\\{" + t.GUID.ToString() + "}",  true);
					if(Key != null)
					{
						KeyControl	= Key.CreateSubKey("Control");
						if(KeyControl  != null) KeyControl.Close();
						if(Key != null) Key.Close();
					}
				}
				catch {if(Key != null) Key.Close ();if(KeyControl != null) KeyControl.Close ();}
			}
			/// <summary>
			/// Passing false makes DeleteSubKey return quietly when "Control" is absent.
			/// </summary>
			public static void ControlUnregister (Type t)
			{ 
				RegistryKey Key = null;
				try 
				{
					Key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID\\{" + t.GUID.ToString() + "}",  true);
					if(Key != null)
					{
						Key.DeleteSubKey("Control", false);
						Key.Close();
					}
				}
				catch {if(Key != null) Key.Close();}
			}
		}//private class ComHelper
		#region ADXOlFormContainer

		#region INTERNAL: Private members
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays empty until Load reads it, so GotFocus matches none of its version checks before
		/// then.
		/// </summary>
		private string version		= "";
		private Object outlookApplication	= null;
		/// <summary>
		/// Sent as the first argument of every DoExtensionEvent call made by NotifyAddins.
		/// </summary>
		private Guid  extID = new Guid("441D6D15-71C6-43f7-89AF-B56EA1516DAE");
		#endregion

		#region Constructor
		public ADXOlFormContainer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region CONTROL: Clean up any resources being used.

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region CONTROL: Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "ADXOlFormContainer";
			this.Size = new System.Drawing.Size(656, 336);
			this.Resize += new System.EventHandler(this.ADXOLPageContainer_Resize);
			this.Load += new System.EventHandler(this.ADXOLPageContainer_Load);
			this.GotFocus +=new EventHandler(ADXOLPageContainer_GotFocus);
		}
		#endregion

		#region Error handling
		/// <summary>
		/// If the user answers Cancel the exception is rethrown to the caller; any other answer
		/// swallows it and the caller continues after DoError.
		/// </summary>
		private void DoError(object sender, Exception e)
		{				   
			string sDetails = "Error occured in the code of " + sender.GetType().Name +  " . See 'Details' section to get more detailed information about the error.";
			string sMessage = "{0} error: the add-in installation has fired an exception. ";
			if(ADXExceptionManager.ShowDialog(String.Format(sMessage, sender.GetType().FullName), 
				sDetails, e, MessageBoxButtons.OKCancel, 
				MessageBoxIcon.Error, 
				ADXExceptionManager.UserErrorDefaultButton.Button3)
				== DialogResult.Cancel)
				throw e;
		}
		#endregion

		#region INTERNAL: Child window proc
		/// <summary>
		/// Focuses the window it is handed and returns false, so only the first window the
		/// enumeration reports receives focus.
		/// </summary>
		private	bool EnumChildProc(IntPtr hWnd, IntPtr lParam)
		{
			// Sets the focus on the child window
			SetFocus(hWnd);
			return false;
		}
		#endregion

	    #region INTERNAL: String methods
		/// <summary>
		/// Case-insensitive search under the invariant culture that returns -1 when str is absent;
		/// for example source "11.0" with str "9.0" gives -1, and an empty source also gives -1.
		/// </summary>
		private int IndexOfADXString(String source, String str)
		{
			return ADXCultureInfo.CompareInfo.IndexOf(source, str, CompareOptions.IgnoreCase);
		}
		#endregion
		/// <summary>
		/// Stores the first window reported and returns false to end the enumeration at once.
		/// </summary>
		private bool SetChildHandle(IntPtr hWnd, IntPtr lParam)
		{
			handleChild = hWnd;
			return false;
		}

		private void ADXOLPageContainer_Resize(object sender, System.EventArgs e)
		{
			EnumChildProcDelegate eP = new EnumChildProcDelegate(this.SetChildHandle);
			// Cleared first so that, when the control has no child window, it stays zero and
			// SetWindowPos is not called with a handle from an earlier resize.
			handleChild = IntPtr.Zero;
			EnumChildWindows(this.Handle, eP, this.Handle);
			if(handleChild != IntPtr.Zero)
			{
				// Places the child at the container's top-left corner at this.Size; flags 0
				// suppress neither the move nor the resize.
				SetWindowPos(handleChild, 1, 0, 0, this.Size.Width, this.Size.Height, 0);
			}
			else
			{
			}
		}

		private IntPtr handleChild = System.IntPtr.Zero;
		/// <summary>
		/// flag true means the next matching GotFocus event sets focus on a child; counter counts
		/// the events skipped since then.
		/// </summary>
		private bool flag				= true;
		private int counter			= 0;
		/// <summary>
		/// The version branches are separate ifs sharing flag and counter. For "10.0", event 1
		/// enumerates and clears flag, events 2 and 3 raise counter to 1 and 2, and the reset lets
		/// event 4 enumerate again, so every third event. "11.0" resets at 3, so every fourth
		/// event. "9.0" does not zero counter when enumerating, but each cycle still ends at 2.
		/// </summary>
		private void ADXOLPageContainer_GotFocus(object sender, EventArgs e)
		{
			EnumChildProcDelegate eP;
			if(IndexOfADXString(version, "9.0") >= 0)
			{
				if(flag)
				{
					eP = new EnumChildProcDelegate(this.EnumChildProc);
					EnumChildWindows(this.Handle, eP, this.Handle);
					flag = false;
				}
				else counter ++;
				if(counter == 2)
				{
					flag = true;
					counter = 0;
				}
			}
			if(IndexOfADXString(version, "10.0") >=0)
			{
				if(flag) 
				{
					eP = new EnumChildProcDelegate(this.EnumChildProc);
					EnumChildWindows(this.Handle, eP, this.Handle);
					flag = false;
					counter = 0;
				}
				else counter ++;
				if(counter == 2)
				{
					flag = true;
					counter = 0;
				}
			}
			if(IndexOfADXString(version, "11.0") >=0)
			{
				if(flag) 
				{
					eP = new EnumChildProcDelegate(this.EnumChildProc);
					EnumChildWindows(this.Handle, eP, this.Handle);
					flag = false;
					counter = 0;
				}
				else counter ++;
				if(counter == 3)
				{
					flag = true;
					counter = 0;
				}
			}
		}

		private void GetOutlookObject()
		{
			try
			{
				try
				{
					// GetActiveObject throws when no instance is running; that is mapped to null
					// so a new instance is created from the ProgID.
					outlookApplication = Marshal.GetActiveObject("Outlook.Application");
				}
				catch
				{
					outlookApplication = null;
				}
				if(outlookApplication == null)
				{
					// With throwOnError false this returns null for an unregistered ProgID;
					// CreateInstance then throws, and the outer catch hands that to DoError.
					Type t = Type.GetTypeFromProgID("Outlook.Application", false);
					outlookApplication = Activator.CreateInstance(t);
				}
			}
			catch (Exception e)
			{
				// When DoError rethrows, this assignment is skipped and the exception leaves Load.
				DoError(this, e);
				outlookApplication = null;
			}
		}

		internal void ADXOLPageContainer_Load(object sender, System.EventArgs e)
		{
			// Returning here keeps design-time hosting from attaching to or starting the
			// application.
			if(this.DesignMode) return;
			GetOutlookObject();
            if (outlookApplication == null)
            {
                DoError(this, new Exception("Outlook Application has not been determined."));
            }
			if(outlookApplication != null)
			{
				// Add-ins are notified before version is read, so version is still empty during
				// this call.
				this.NotifyAddins("load");
				this.version			= Convert.ToString(outlookApplication.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, outlookApplication ,null));
			}
		}

		private int HandleContainer
		{
			get
			{
				// IntPtr.ToInt32 throws OverflowException when the handle value does not fit in 32
				// bits.
				return this.Handle.ToInt32();
			}
		}

		private Size SizeContainer
		{
			get{return this.Size;}
		}

		/// <summary>
		/// Reads Control's non-public "state" field through reflection; it returns -1 when the
		/// field is missing or the read fails.
		/// </summary>
		private int State
		{
			get
			{
				try
				{
					Type t		= typeof(System.Windows.Forms.Control);
					object Val	= t.InvokeMember("state",BindingFlags.Instance | BindingFlags.GetField | BindingFlags.Public | BindingFlags.NonPublic,null,this,null);
					return Convert.ToInt32(Val);
				}
				catch
				{
				}
				return -1;
			}
		}
		/// <summary>
		/// Late-bound call of CallMethod with the method name and its argument array as the two
		/// parameters.
		/// </summary>
		private void CallRemoteMethod(Object addinModule, String name,	Object[] args)
		{
			Type modType = addinModule.GetType();
			modType.InvokeMember("CallMethod",
				BindingFlags.InvokeMethod,
				null, addinModule, new Object[] {name, args});
		}
		/// <summary>
		/// Walks COMAddIns by 1-based index up to Count, skipping add-ins that are not connected or
		/// have a null Object. For key "load" the payload is {extID, "Synchronize", {"load",
		/// {handle, Size}}}. An exception from any one add-in ends the whole loop and is shown in a
		/// message box rather than propagated.
		/// </summary>
		private void NotifyAddins(String key)
		{
			try
			{
				Object oCOMAddins	= null;
				try
				{
					oCOMAddins	= outlookApplication.GetType().InvokeMember("COMAddIns", BindingFlags.GetProperty, null, outlookApplication ,null);
                    if (oCOMAddins == null)
                        DoError(this, new Exception("COM AddIns have not been determined."));
                    Object vCount = oCOMAddins.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, oCOMAddins, null);
					for(int i=1; i<=Convert.ToInt32(vCount); i++)
					{
						Object oManAddIn = null;	
						Object COMObject	= null;

						try
						{
							oManAddIn	= oCOMAddins.GetType().InvokeMember("Item",BindingFlags.InvokeMethod,null, oCOMAddins, new Object[] {i});
							Boolean  vConnect = Convert.ToBoolean(oManAddIn.GetType().InvokeMember("Connect",BindingFlags.GetProperty, null, oManAddIn, null));
							if (vConnect)
							{
								COMObject = oManAddIn.GetType().InvokeMember("Object",BindingFlags.GetProperty, null, oManAddIn, null);
								if(COMObject != null)
								{
									if(System.Runtime.Remoting.RemotingServices.IsTransparentProxy(COMObject))
									{
										// get addin module's properties
										RealProxy pr = RemotingServices.GetRealProxy(COMObject);
										Type ty = pr.GetProxiedType();
										// Proxied objects are called only when the proxied type's
										// name equals "ADXRemoteObject", ignoring case; other
										// proxies are skipped.
										if(Utils.CompareStrings(ty.Name, "ADXRemoteObject"))
										{
											CallRemoteMethod(COMObject, "DoExtensionEvent", new Object[] {this.extID, "Synchronize", new Object[] {key, new Object[] {this.HandleContainer, this.Size}}});
										}
									}
									else
									{
										// get object's type
										Type ty = COMObject.GetType().BaseType; 
										if(ty!=null)
										{
											MethodInfo mi = ty.GetMethod("DoExtensionEvent", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
											if(mi != null)
											{
												mi.Invoke(COMObject, new object[]{this.extID, "Synchronize", new Object[] {key, new Object[] {this.HandleContainer, this.Size}}});
											}
										}
									}
								}
							}
						}
						finally
						{
							if (oManAddIn != null) Marshal.ReleaseComObject(oManAddIn);
							if (COMObject != null) COMObject = null;
						}
					}
				}
				finally
				{
					if (oCOMAddins != null) Marshal.ReleaseComObject(oCOMAddins);
				}
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}
		#endregion

		#region COM Registration Function(s)
		/// <summary>
		/// Called during COM registration of the assembly; only the "Control" subkey is added.
		/// </summary>
		[ComRegisterFunctionAttribute]
		public static void RegisterFunction(Type t)
		{
			// Adds the registration for the control.
			ComHelper.ControlRegister(t);
			// The control starts and drives Outlook, so it is not marked safe for scripting or
			// initializing, and a web page cannot script it.
		}
		/// <summary>
		/// Also removes the category subkeys, which RegisterFunction does not write; their absence
		/// is swallowed inside UnregisterSafeForScripting.
		/// </summary>
		[ComUnregisterFunctionAttribute]
		public static void UnregisterFunction(Type t)
		{
			// Removes the registration for the control.
			ComHelper.ControlUnregister(t);
			// Removes the registration for safe initializing.
			ComHelper.UnregisterSafeForScripting(t);
		}
		#endregion
	}

	#region Utils class
	class Utils
	{
		/// <summary>
		/// Method order must match the COM interface's vtable layout, so GetWindow has to stay
		/// first.
		/// </summary>
		[ComImport]
		[ComVisible(false)]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		[Guid ("00000114-0000-0000-C000-000000000046")]
		internal interface IOLEWindow
		{
			void GetWindow (out IntPtr wnd);
			void ContextSensitiveHelp ( bool fEnterMode );
		}

		/// <summary>
		/// Check creates a fresh instance for each test, so ChildExists starts false every time.
		/// </summary>
		internal class InWindow
		{
			public static bool Check(IntPtr OwnerWindowHandle, IntPtr ChildWindowHandle)
			{
				InWindow iw = new InWindow(ChildWindowHandle);
				bool bResult = false;
				try
				{
					bResult = iw.CheckIn(OwnerWindowHandle);
				}
				finally
				{
					iw = null;
				}
				return bResult;
			}

			public InWindow(IntPtr ChildWindowHandle)
			{
				this.ChildWindowHandle = ChildWindowHandle;
			}

			private bool ChildExists	= false;
			private IntPtr ChildWindowHandle;

			/// <summary>
			/// Returns false to stop once the target is found, either directly or through a nested
			/// Check on the current window's own children; it returns true to keep enumerating.
			/// </summary>
			public bool CheckEnumWindowsProc(IntPtr hwnd, IntPtr lParam)
			{
				if(ChildExists) return false;
				if(hwnd == ChildWindowHandle)
				{
					ChildExists = true;
					return false;
				}
				else
				{
					if(Check(hwnd, ChildWindowHandle))
					{
						ChildExists = true;
						return false;
					}
					else
					{
						return true;
					}
				}
			}
			public bool CheckIn(IntPtr ParentWindowHandle)
			{
				// A window counts as inside itself, so equal handles return true without
				// enumerating.
				if(ChildWindowHandle == ParentWindowHandle)
				{
					return true; 
				}
				ADXOlFormContainer.EnumChildProcDelegate eP = new ADXOlFormContainer.EnumChildProcDelegate(CheckEnumWindowsProc);
				ADXOlFormContainer.EnumChildWindows(ParentWindowHandle, eP, IntPtr.Zero);
				return ChildExists;
			}
		}//InWindow : class
		/// <summary>
		/// Compare two strings.
		/// </summary>
		public static bool CompareStrings(string str1, string str2)
		{
			// Invariant, case-insensitive comparison: "adxremoteobject" and "ADXRemoteObject"
			// compare equal.
			if(String.Compare(str1, str2, true, CultureInfo.InvariantCulture) == 0) return true;
			return false;
		}
		/// <summary>
		/// Get an explorer's window handle.
		/// </summary>
		public static IntPtr GetExplorerWindowHandle(object explorer)
		{
			// Returns IntPtr.Zero for null and for objects that do not implement IOLEWindow; for
			// COM objects the is test performs a QueryInterface.
			if (explorer == null) return IntPtr.Zero;
			if (explorer is Utils.IOLEWindow)
			{
				Utils.IOLEWindow explWin = explorer as Utils.IOLEWindow;
				IntPtr hwnd;
				explWin.GetWindow (out hwnd);
				return hwnd;
			}
			else
			{
				return IntPtr.Zero;
			}
		}
	}//public class Utils
	#endregion //Utils class
}
