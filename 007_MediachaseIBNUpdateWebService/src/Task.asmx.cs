/*
 * Exposes task operations as ASMX SOAP methods that check the caller's credentials with the
 * inherited Authenticate and then forward the remaining arguments to the business layer. Updates
 * go to Task2, while creation and deletion go to Task, and each Create variant returns the int
 * produced there. Two variants turn an uploaded byte array into a MemoryStream before the call. No
 * state carries over between requests.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Mediachase.IBN.Business;
using System.IO;

namespace Mediachase.IBN.UpdateWebService
{
	/// <summary>
	/// Web service for updating tasks.
	/// </summary>
	[WebService(Namespace="http://mediachase.com/webservices/", Description="IBN Task service")]
	public class Task : Mediachase.IBN.UpdateWebService.BaseIBNService
	{
		/// <summary>
		/// Designer container; it stays null unless assigned, and Dispose skips it in that case.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Task()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is released only when disposing is true and it is not null.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// The base service always releases its own resources, whichever branch ran above.
			base.Dispose(disposing);		
		}
		
		#endregion

		#region Existing Methods
		[WebMethod(Description = "Updates the general info.")]
		public void UpdateGeneralInfo(string UserName, string UserPassword, int TaskId, string Title, string Description)
		{
			// If Authenticate throws, the exception reaches the SOAP caller and Task2 is never
			// called.
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Task2.UpdateGeneralInfo(TaskId, Title, Description);
		}

		[WebMethod(Description = "Updates the priority.")]
		public void UpdatePriority(string UserName, string UserPassword, int TaskId, int PriorityId)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Task2.UpdatePriority(TaskId, PriorityId);
		}

		[WebMethod(Description = "Updates the resources.")]
		public void UpdateResources(string UserName, string UserPassword, int TaskId, DataSet Resources)
		{
			Authenticate(UserName, UserPassword);
			// Only the first table of Resources is used; a null DataSet or one with no tables
			// throws here, after authentication has succeeded.
			Mediachase.IBN.Business.Task2.UpdateResources(TaskId, Resources.Tables[0]);
		}

		[WebMethod(Description = "Updates the Categories.")]
		public void UpdateCategories(string UserName, string UserPassword, ListAction Action, int TaskId, ArrayList Categories) 
		{
			Authenticate(UserName, UserPassword);
			// Action is forwarded together with the list, and Task2.UpdateCategories alone decides
			// what each ListAction value does.
			Mediachase.IBN.Business.Task2.UpdateCategories(Action, TaskId, Categories);
		}

		[WebMethod(Description = "Adds the general Categories.")]
		public void AddGeneralCategories(string UserName, string UserPassword, int TaskId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			// Add, Remove and Set each hand the same Categories list to their own Task2 method,
			// which decides whether entries are merged, dropped or replaced.
			Mediachase.IBN.Business.Task2.AddGeneralCategories(TaskId, Categories);
		}

		[WebMethod(Description = "Removes the general Categories.")]
		public void RemoveGeneralCategories(string UserName, string UserPassword, int TaskId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Task2.RemoveGeneralCategories(TaskId, Categories);
		}

		[WebMethod(Description = "Sets the general Categories.")]
		public void SetGeneralCategories(string UserName, string UserPassword, int TaskId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Task2.SetGeneralCategories(TaskId, Categories);
		}

		/// <summary>
		/// Basic creation through Task.Create; the returned int is passed back unchanged.
		/// </summary>
		[WebMethod(Description = "Creates the new task.")]
		public int Create(
			string UserName,
			string UserPassword,
			int ProjectId,
			string Title,
			string Description,
			DateTime StartDate,
			DateTime FinishDate,
			int PriorityId,
			bool IsMilestone,
			int ActivationType,
			int CompletionType,
			bool MustBeConfirmedByManager,
			ArrayList Categories
			)
		{
			Authenticate(UserName, UserPassword);
			return Mediachase.IBN.Business.Task.Create(
				ProjectId,
				Title,
				Description,
				StartDate,
				FinishDate,
				PriorityId,
				IsMilestone,
				ActivationType,
				CompletionType,
				MustBeConfirmedByManager,
				Categories
				);
		}

		/// <summary>
		/// The universal-time variant adds ResourceList and calls Task.CreateUseUniversalTime.
		/// </summary>
		[WebMethod(Description = "Creates the task use universal time.")]
		public int CreateUseUniversalTime(
			string UserName,
			string UserPassword,
			int ProjectId,
			string Title,
			string Description,
			DateTime StartDate,
			DateTime FinishDate,
			int PriorityId,
			bool IsMilestone,
			int ActivationType,
			int CompletionType,
			bool MustBeConfirmed,
			ArrayList Categories,
			ArrayList ResourceList
			)
		{
			Authenticate(UserName, UserPassword);
			return Mediachase.IBN.Business.Task.CreateUseUniversalTime(
				ProjectId,
				Title,
				Description,
				StartDate,
				FinishDate,
				PriorityId,
				IsMilestone,
				ActivationType,
				CompletionType,
				MustBeConfirmed,
				Categories,
				ResourceList
				);
		}

		[WebMethod(Description = "Creates the new task.")]
		public int Create2(
			string UserName,
			string UserPassword,
			int ProjectId,
			string Title,
			string Description,
			DateTime StartDate,
			DateTime FinishDate,
			int PriorityId,
			bool IsMilestone,
			int ActivationType,
			int CompletionType,
			bool MustBeConfirmedByManager,
			ArrayList Categories,
			string FileName,
			byte[] inputStream
			)
		{
			Authenticate(UserName, UserPassword);
			// MemoryStream wraps the array without copying it; a null array throws
			// ArgumentNullException after authentication but before any task is created.
			System.IO.MemoryStream stream=new MemoryStream(inputStream);
			return Mediachase.IBN.Business.Task.Create(
				ProjectId,
				Title,
				Description,
				StartDate,
				FinishDate,
				PriorityId,
				IsMilestone,
				ActivationType,
				CompletionType,
				MustBeConfirmedByManager,
				Categories,
				FileName,
				stream
				);
		}

		/// <summary>
		/// Adds resources, resource confirmation, phase and TaskTime, which binds to a longer
		/// overload of Task.Create.
		/// </summary>
		[WebMethod(Description = "Creates the new task.")]
		public int Create3(
			string UserName,
			string UserPassword,
			int ProjectId,
			string Title,
			string Description,
			DateTime StartDate,
			DateTime FinishDate,
			int PriorityId,
			bool IsMilestone,
			int ActivationType,
			int CompletionType,
			bool MustBeConfirmedByManager,
			ArrayList Categories,
			ArrayList ResourceList,
			bool MustBeConfirmedByResource,
			int PhaseId,
			int TaskTime)
		{
			Authenticate(UserName, UserPassword);
			return Mediachase.IBN.Business.Task.Create(
				ProjectId,
				Title,
				Description,
				StartDate,
				FinishDate,
				PriorityId,
				IsMilestone,
				ActivationType,
				CompletionType,
				MustBeConfirmedByManager,
				Categories,
				ResourceList,
				MustBeConfirmedByResource,
				PhaseId,
				TaskTime
				);
		}


		/// <summary>
		/// Combines the file upload of Create2 with the resource, phase and time arguments of
		/// Create3 in one overload call.
		/// </summary>
		[WebMethod(Description = "Creates the new task.")]
		public int Create4(
			string UserName,
			string UserPassword,
			int ProjectId,
			string Title,
			string Description,
			DateTime StartDate,
			DateTime FinishDate,
			int PriorityId,
			bool IsMilestone,
			int ActivationType,
			int CompletionType,
			bool MustBeConfirmedByManager,
			ArrayList Categories,
			string FileName,
			byte[] inputStream,
			ArrayList ResourceList,
			bool MustBeConfirmedByUser,
			int PhaseId,
			int TaskTime
			)
		{
			Authenticate(UserName, UserPassword);
			// The stream is built from the uploaded bytes so that Task.Create receives file
			// content alongside FileName.
			System.IO.MemoryStream stream=new MemoryStream(inputStream);
			return Mediachase.IBN.Business.Task.Create(
				ProjectId,
				Title,
				Description,
				StartDate,
				FinishDate,
				PriorityId,
				IsMilestone,
				ActivationType,
				CompletionType,
				MustBeConfirmedByManager,
				Categories,
				FileName,
				stream,
				ResourceList,
				MustBeConfirmedByUser,
				PhaseId,
				TaskTime
				);
		}

		[WebMethod(Description = "Deletes the specified task.")]
		public void Delete(
			string UserName,
			string UserPassword,
			int TaskId,
			bool DeleteTimeSheet
			) 
		{
			Authenticate(UserName, UserPassword);
			// DeleteTimeSheet is forwarded to Task.Delete, which decides what happens to timesheet
			// data tied to the task.
			Mediachase.IBN.Business.Task.Delete(TaskId, DeleteTimeSheet);
		}
		#endregion 
	}
}
