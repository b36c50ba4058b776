namespace Mediachase.IBN.UpdateWebService
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.Services;
	using System.Data.SqlTypes;
	using Mediachase.IBN.Business;

	/// <summary>
	/// Summary description for ToDo.
	/// </summary>
	[WebService(Namespace="http://mediachase.com/webservices/", 
        Description = "IBN ToDo service")]
	public class ToDo : Mediachase.IBN.UpdateWebService.BaseIBNService
	{
		/// <summary>
		/// Designer container, null unless something assigns it; Dispose releases it only when it
		/// is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// ASMX creates an instance per request, so this runs once per call; InitializeComponent is
		/// empty, leaving components null.
		/// </summary>
		public ToDo()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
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
			// Managed components are released only on an explicit Dispose (disposing true), never
			// on the finalizer path, where they may already be collected.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// Runs whether or not components existed, so the base service always gets its own
			// cleanup.
			base.Dispose(disposing);		
		}
		
		#endregion

		/// <summary>
		/// The Description text is published in the service's generated WSDL and help page for
		/// clients.
		/// </summary>
		[WebMethod(Description="Updates the general info.")]
		public void UpdateGeneralInfo(string UserName, string UserPassword, int ToDoId, string Title, string Description)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdateGeneralInfo(ToDoId, Title, Description);
		}

		[WebMethod(Description="Updates the timeline.")]
		public void UpdateTimeline(string UserName, string UserPassword, int ToDoId, DateTime StartDate, DateTime FinishDate, int TaskTime)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdateTimeline(ToDoId, StartDate, FinishDate, TaskTime);
		}

		[WebMethod(Description="Updates the priority.")]
		public void UpdatePriority(string UserName, string UserPassword, int ToDoId, int PriorityId)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdatePriority(ToDoId, PriorityId);
		}

		[WebMethod(Description="Updates the manager.")]
		public void UpdateManager(string UserName, string UserPassword, int ToDoId, int UserId)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdateManager(ToDoId, UserId);
		}

		[WebMethod(Description="Updates the project.")]
		public void UpdateProject(string UserName, string UserPassword, int ToDoId, int ProjectId)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdateProject(ToDoId, ProjectId);
		}

		/// <summary>
		/// Resources travel as a DataSet because that serializes over SOAP, but only one table is
		/// consumed.
		/// </summary>
		[WebMethod(Description="Updates the resources.")]
		public void UpdateResources(string UserName, string UserPassword, int ToDoId, System.Data.DataSet Resources)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdateResources(ToDoId, Resources.Tables[0]);
		}

		/// <summary>
		/// Unlike the three GeneralCategories methods below, which each fix the operation by name,
		/// this one lets the caller pick it through the ListAction value.
		/// </summary>
		[WebMethod(Description="Updates the categories.")]
		public void UpdateCategories(string UserName, string UserPassword, ListAction Action, int ToDoId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdateCategories(Action, ToDoId, Categories);
		}

		[WebMethod(Description="Adds the general categories.")]
		public void AddGeneralCategories(string UserName, string UserPassword, int ToDoId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.AddGeneralCategories(ToDoId, Categories);
		}

		[WebMethod(Description="Removes the general categories.")]
		public void RemoveGeneralCategories(string UserName, string UserPassword, int ToDoId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.RemoveGeneralCategories(ToDoId, Categories);
		}

		[WebMethod(Description="Sets the general categories.")]
		public void SetGeneralCategories(string UserName, string UserPassword, int ToDoId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.SetGeneralCategories(ToDoId, Categories);
		}

		/// <summary>
		/// Rewrites most to-do fields in one call for a to-do that belongs to a project, with
		/// ManagerId and categories included.
		/// </summary>
		[WebMethod(Description="Updates the todo with project.")]
		public void UpdateWithProject(string UserName, string UserPassword, 
			int ToDoId,
			int ProjectId, 
			int ManagerId, 
			string Title, 
			string Description,
			DateTime StartDate, 
			DateTime FinishDate,
			int PriorityId, 
			int ActivationType, 
			int CompletionType,
			bool MustBeConfirmed, 
			int TaskTime, 
			ArrayList Categories,
			int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			// Arguments are forwarded in exactly the order the web method declares them.
			ToDo2.UpdateWithProject(
				ToDoId,
				ProjectId, 
				ManagerId, 
				Title, 
				Description, 
				StartDate, 
				FinishDate, 
				PriorityId, 
				ActivationType, 
				CompletionType, 
				MustBeConfirmed, 
				TaskTime, 
				Categories, VCardId, OrgId);
		}

		/// <summary>
		/// The issue-linked counterpart of UpdateWithProject: IssueId takes the place of project
		/// and manager, and CompleteIssue is passed on as well.
		/// </summary>
		[WebMethod(Description="Updates the issue todo.")]
		public void UpdateIssueToDo(
			string UserName, string UserPassword, int ToDoId,
			int IssueId, 
			string Title,
			string Description,
			DateTime StartDate,
			DateTime FinishDate,
			int PriorityId,
			int ActivationType,
			int CompletionType,
			bool MustBeConfirmed,
			bool CompleteIssue,
			int TaskTime, 
			ArrayList Categories, int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdateIssueToDo(ToDoId,
				IssueId, 
				Title,
				Description,
				StartDate,
				FinishDate,
				PriorityId,
				ActivationType,
				CompletionType,
				MustBeConfirmed,
				CompleteIssue,
				TaskTime,
				Categories, VCardId, OrgId);
		}

		/// <summary>
		/// Same shape as UpdateIssueToDo, but keyed to a task through TaskId and CompleteTask.
		/// </summary>
		[WebMethod(Description="Updates the task todo.")]
		public void UpdateTaskToDo(
			string UserName, string UserPassword, int ToDoId,
			int TaskId, 
			string Title,
			string Description,
			DateTime StartDate,
			DateTime FinishDate,
			int PriorityId,
			int ActivationType,
			int CompletionType,
			bool MustBeConfirmed,
			bool CompleteTask,
			int TaskTime, 
			ArrayList Categories, int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			ToDo2.UpdateTaskToDo(ToDoId,
				TaskId, 
				Title,
				Description,
				StartDate,
				FinishDate,
				PriorityId,
				ActivationType,
				CompletionType,
				MustBeConfirmed,
				CompleteTask,
				TaskTime, 
				Categories, VCardId, OrgId);
		}

		/// <summary>
		/// Clients must send ActivationType before PriorityId, as declared here, though the call
		/// below passes PriorityId first.
		/// </summary>
		[WebMethod(Description="Updates the document todo.")]
		public void UpdateDocumentToDo(
			string UserName, string UserPassword, int ToDoId,
			int DocumentId, 
			string Title,
			string Description,
			DateTime StartDate, 
			DateTime FinishDate,
			int ActivationType,
			int PriorityId,
			int CompletionType,
			bool MustBeConfirmed,
			bool CompleteDocument,
			int TaskTime, 
			ArrayList Categories, int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			// The business method takes PriorityId ahead of ActivationType, the same order the
			// other update methods use.
			ToDo2.UpdateDocumentToDo(ToDoId, DocumentId, 
				Title, Description, StartDate, FinishDate,
				PriorityId, ActivationType, CompletionType,
				MustBeConfirmed, CompleteDocument, TaskTime, Categories, VCardId, OrgId);
		}

		/// <summary>
		/// Among the create methods only this one and CreateUseUniversalTime accept both an
		/// attached file and a resource list for a project to-do.
		/// </summary>
		[WebMethod(Description="Creates the new todo.")]
		public int Create(string UserName, string UserPassword,
			int ProjectId, 
			int ManagerId,  
			string Title,   
			string Description, 
			DateTime StartDate, DateTime	FinishDate,
			int PriorityId,   
			int ActivationType,   
			int CompletionType, 
			bool MustBeConfirmed,   
			int TaskTime,
			ArrayList Categories,
			string FileName, byte[] inputStream,
			ArrayList ResourceList,
			int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			// The uploaded bytes are wrapped in a stream because the business layer reads a
			// Stream; a null byte array makes the MemoryStream constructor throw
			// ArgumentNullException, before anything is created.
			System.IO.Stream fs = new System.IO.MemoryStream(inputStream);
			return Mediachase.IBN.Business.ToDo.Create(
				ProjectId, ManagerId,  Title, Description, StartDate, FinishDate,  
				PriorityId, ActivationType, CompletionType,  MustBeConfirmed,  TaskTime,  Categories,  FileName, fs, ResourceList, VCardId, OrgId);
		}

		/// <summary>
		/// Takes a link title and URL instead of file bytes, so no stream is built.
		/// </summary>
		[WebMethod(Description="Creates the todo with link.")]
		public int CreateWithLink(string UserName, string UserPassword,
			int ProjectId, 
			int ManagerId, 
			string Title, 
			string Description, 
			DateTime StartDate, 
			DateTime FinishDate, 
			int PriorityId, 
			int ActivationType, 
			int CompletionType, 
			bool MustBeConfirmed, 
			int TaskTime, 
			ArrayList Categories,
			string LinkTitle, string LinkUrl,
			ArrayList ResourceList, int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			// Returns whatever integer the business layer produces, unchanged.
			return Mediachase.IBN.Business.ToDo.CreateWithLink(
				ProjectId, ManagerId,  Title, Description, StartDate, FinishDate,  
				PriorityId, ActivationType, CompletionType,  MustBeConfirmed,  TaskTime,  
				Categories, 
				LinkTitle, LinkUrl, ResourceList, VCardId, OrgId);
		}

		/// <summary>
		/// Takes the same parameters as Create; the only difference is the business method it
		/// calls, which decides how StartDate and FinishDate are interpreted.
		/// </summary>
		[WebMethod(Description="Creates the todo use universal time.")]
		public int CreateUseUniversalTime(string UserName, string UserPassword,
			int ProjectId, 
			int ManagerId,  
			string Title,   
			string Description, 
			DateTime StartDate, DateTime	FinishDate,
			int PriorityId,   
			int ActivationType,   
			int CompletionType, 
			bool MustBeConfirmed,   
			int TaskTime,
			ArrayList Categories,
			string FileName, byte[] inputStream,
			ArrayList ResourceList,
			int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			System.IO.Stream fs = new System.IO.MemoryStream(inputStream);
			return Mediachase.IBN.Business.ToDo.CreateUseUniversalTime(
				ProjectId, ManagerId,  Title, Description, StartDate, FinishDate,  
				PriorityId, ActivationType, CompletionType,  MustBeConfirmed,  TaskTime,  Categories,  FileName, fs, ResourceList, VCardId, OrgId);
		}

		/// <summary>
		/// Create without the ResourceList parameter.
		/// </summary>
		[WebMethod(Description="Creates the new todo.")]
		public int Create2(string UserName, string UserPassword,
			int ProjectId, 
			int ManagerId,  
			string Title,   
			string Description, 
			DateTime StartDate, DateTime	FinishDate,
			int PriorityId,   
			int ActivationType,   
			int CompletionType, 
			bool MustBeConfirmed,   
			int TaskTime,
			ArrayList Categories,
			string FileName, byte[] inputStream,
			int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			System.IO.Stream fs = new System.IO.MemoryStream(inputStream);
			// With no resource list among the arguments, C# overload resolution selects a
			// different Create overload than the one in Create.
			return Mediachase.IBN.Business.ToDo.Create(
				ProjectId, ManagerId,  Title, Description, StartDate, FinishDate,  
				PriorityId, ActivationType, CompletionType,  MustBeConfirmed,  TaskTime,  
				Categories,  FileName, fs, VCardId, OrgId);
		}

		/// <summary>
		/// Resources arrive as a DataSet, and no categories or file are accepted.
		/// </summary>
		[WebMethod(Description="Creates todo from wizard.")]
		public int Create5(string UserName, string UserPassword, 
			int ProjectId, 
			int ManagerId,  
			string Title,   
			string Description, 
			DateTime StartDate, DateTime	FinishDate,
			int PriorityId,   
			int ActivationType,   
			int CompletionType, 
			bool MustBeConfirmed,   
			int TaskTime,
			DataSet ResourceList,
			int VCardId, int OrgId)
		{
			Authenticate(UserName, UserPassword);
			// As in UpdateResources, only the first table reaches CreateFromWizard, so an empty or
			// null DataSet fails here.
			return Mediachase.IBN.Business.ToDo.CreateFromWizard(
				ProjectId, ManagerId,  Title, Description, StartDate, FinishDate,  
				PriorityId, ActivationType, CompletionType,  MustBeConfirmed,  TaskTime,  ResourceList.Tables[0], VCardId, OrgId);
		}

		/// <summary>
		/// Ties the new to-do to an incident rather than a project, so there is no manager
		/// parameter, and CompleteIncident is added.
		/// </summary>
		[WebMethod(Description="Creates the new todo.")]
		public int Create3(string UserName, string UserPassword,
			int IncidentId, 
			string Title,   
			string Description, 
			DateTime StartDate, DateTime FinishDate,
			int PriorityId,   
			int ActivationType,   
			int CompletionType,   
			bool MustBeConfirmed,   
			bool CompleteIncident,   
			int TaskTime,   
			ArrayList Categories,
			string FileName, byte[] inputStream, 
			int VCardId, int OrgId)

		{
			Authenticate(UserName, UserPassword);
			System.IO.Stream fs = new System.IO.MemoryStream(inputStream);
			// The IncidentId-first argument list selects the incident overload of Create.
			return Mediachase.IBN.Business.ToDo.Create(
				IncidentId, Title, Description, StartDate, FinishDate,  
				PriorityId, ActivationType, CompletionType,  MustBeConfirmed, CompleteIncident,  TaskTime,  Categories,  FileName, fs, VCardId, OrgId);
		}

		/// <summary>
		/// Create3 plus a ResourceList, which picks yet another Create overload.
		/// </summary>
		[WebMethod(Description="Creates the new todo.")]
		public int Create4(string UserName, string UserPassword,
			int IncidentId, 
			string Title,   
			string Description, 
			DateTime StartDate, DateTime FinishDate,
			int PriorityId,   
			int ActivationType,   
			int CompletionType,   
			bool MustBeConfirmed,   
			bool CompleteIncident,   
			int TaskTime,   
			ArrayList Categories,
			string FileName, byte[] inputStream,
			ArrayList ResourceList,
			int VCardId, int OrgId)

		{
			Authenticate(UserName, UserPassword);
			System.IO.Stream fs = new System.IO.MemoryStream(inputStream);
			return Mediachase.IBN.Business.ToDo.Create(
				IncidentId, Title, Description, StartDate, FinishDate,  
				PriorityId, ActivationType, CompletionType,  MustBeConfirmed, CompleteIncident,  TaskTime,  
				Categories, FileName, fs, ResourceList, VCardId, OrgId);
		}

		/// <summary>
		/// Declared order differs from CreateWithLink: CompleteIncident and TaskTime come before
		/// MustBeConfirmed, and clients follow this declared order.
		/// </summary>
		[WebMethod(Description="Creates the todo with link.")]
		public int CreateWithLink2(string UserName, string UserPassword,
			int IncidentId, 
			string Title, 
			string Description, 
			DateTime StartDate, 
			DateTime FinishDate, 
			int PriorityId, 
			int ActivationType, 
			int CompletionType, 
			bool CompleteIncident, 
			int TaskTime, 
			bool MustBeConfirmed, 
			ArrayList Categories,
			string LinkTitle, string LinkUrl,
			ArrayList ResourceList, int VCardId, int OrgId)

		{
			Authenticate(UserName, UserPassword);
			// The business call takes MustBeConfirmed, CompleteIncident and TaskTime in that
			// order, so the arguments are rearranged here by name.
			return Mediachase.IBN.Business.ToDo.CreateWithLink(
				IncidentId, Title, Description, StartDate, FinishDate,  
				PriorityId, ActivationType, CompletionType, MustBeConfirmed, CompleteIncident, TaskTime,  
				Categories, LinkTitle, LinkUrl, ResourceList, VCardId, OrgId);
		}

		/// <summary>
		/// DeleteTimeSheet is passed through untouched, and the business layer decides whether
		/// time-sheet entries are removed along with the to-do.
		/// </summary>
		[WebMethod(Description="Deletes the specified todo.")]
		public void Delete(string UserName, string UserPassword, 
			int ToDoId, bool DeleteTimeSheet)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.ToDo.Delete(ToDoId, DeleteTimeSheet);
		}
	}
}
