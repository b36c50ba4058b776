/*
 * Exposes project operations as ASMX SOAP methods. Each web method takes a user name and password
 * and passes them to the inherited Authenticate. It then forwards the remaining arguments
 * unchanged to a static business-layer call. Update-style methods delegate to Project2 and return
 * nothing, while the Create variants and Delete delegate to Project, and each Create variant
 * returns the int that the business call produces. No per-call state is kept, so every request
 * must carry its own credentials, and the business call runs only when Authenticate returns
 * without throwing.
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
	/// Web service for updating projects.
	/// </summary>
	[WebService(Namespace="http://mediachase.com/webservices/", Description="IBN Project service")]
	public class Project : Mediachase.IBN.UpdateWebService.BaseIBNService
	{
		/// <summary>
		/// Designer component container; it starts null and Dispose releases it only if something
		/// has assigned it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// ASP.NET creates a service instance per request, so the constructor only runs designer
		/// setup and holds no per-call data.
		/// </summary>
		public Project()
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
			// The container is released only on an explicit dispose; when disposing is false, or
			// the container is null, it is left alone.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// The base service always gets to release its own resources, whichever branch ran
			// above.
			base.Dispose(disposing);		
		}
		
		#endregion

		#region Existing Methods
		/// <summary>
		/// WebMethod turns this into a SOAP operation, and the Description text is what clients see
		/// in the generated service description.
		/// </summary>
		[WebMethod(Description = "Updates the actual finish Date.")]
		public void UpdateActualFinishDate(string UserName, string UserPassword, int ProjectId, DateTime Date)
		{
			// If Authenticate throws, the exception propagates to the SOAP caller and the update
			// below is never reached.
			Authenticate(UserName, UserPassword);
			// ProjectId and Date pass through untouched; no range check or time-zone conversion
			// happens in this layer.
			Mediachase.IBN.Business.Project2.UpdateActualFinishDate(ProjectId, Date);
		}

		[WebMethod(Description = "Updates the actual start Date.")]
		public void UpdateActualStartDate(string UserName, string UserPassword, int ProjectId, DateTime Date)
		{
			Authenticate(UserName, UserPassword);
			// Each call sets only one actual date, so any check that start precedes finish can
			// only be made by Project2.
			Mediachase.IBN.Business.Project2.UpdateActualStartDate(ProjectId, Date);
		}

		[WebMethod(Description = "Updates the client.")]
		public void UpdateClient(string UserName, string UserPassword, int ProjectId, int OrgId, int VCardId)
		{
			Authenticate(UserName, UserPassword);
			// OrgId and VCardId are forwarded as a pair; what a zero or missing id means is
			// decided by Project2.UpdateClient.
			Mediachase.IBN.Business.Project2.UpdateClient(ProjectId, OrgId, VCardId);
		}

		[WebMethod(Description = "Updates the configuration info.")]
		public void UpdateConfigurationInfo(string UserName, string UserPassword, int ProjectId, int CalendarId, int CurrencyId, int TypeId, int InitialPhaseId)
		{
			Authenticate(UserName, UserPassword);
			// All four configuration ids are sent together; this layer has no way to mark one of
			// them as unchanged.
			Mediachase.IBN.Business.Project2.UpdateConfigurationInfo(ProjectId, CalendarId, CurrencyId, TypeId, InitialPhaseId);
		}

		[WebMethod(Description = "Updates the executive manager.")]
		public void UpdateExecutiveManager(string UserName, string UserPassword, int ProjectId, int UserId)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.UpdateExecutiveManager(ProjectId, UserId);
		}

		[WebMethod(Description = "Updates the general info.")]
		public void UpdateGeneralInfo(string UserName, string UserPassword, int ProjectId, string Title, string Description, string Goals, string Scope, string Deliverables)
		{
			Authenticate(UserName, UserPassword);
			// All five text fields are forwarded exactly as given, null or empty strings included;
			// no trimming or length checks are done here.
			Mediachase.IBN.Business.Project2.UpdateGeneralInfo(ProjectId, Title, Description, Goals, Scope, Deliverables);
		}

		[WebMethod(Description = "Updates the manager.")]
		public void UpdateManager(string UserName, string UserPassword, int ProjectId, int UserId)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.UpdateManager(ProjectId, UserId);
		}

		[WebMethod(Description = "Updates the phase.")]
		public void UpdatePhase(string UserName, string UserPassword, int ProjectId, int PhaseId)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.UpdatePhase(ProjectId, PhaseId);
		}

		[WebMethod(Description = "Updates the priority.")]
		public void UpdatePriority(string UserName, string UserPassword, int ProjectId, int PriorityId)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.UpdatePriority(ProjectId, PriorityId);
		}

		[WebMethod(Description = "Updates the progress.")]
		public void UpdateProgress(string UserName, string UserPassword, int ProjectId, int PercentComplete)
		{
			Authenticate(UserName, UserPassword);
			// PercentComplete is forwarded without clamping, so a value such as 150 or -5 reaches
			// Project2 unchanged.
			Mediachase.IBN.Business.Project2.UpdateProgress(ProjectId, PercentComplete);
		}

		[WebMethod(Description = "Updates the status.")]
		public void UpdateStatus(string UserName, string UserPassword, int ProjectId, int StatusId)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.UpdateStatus(ProjectId, StatusId);
		}

		[WebMethod(Description = "Updates the risk level.")]
		public void UpdateRiskLevel(string UserName, string UserPassword, int ProjectId, int RiskLevelId)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.UpdateRiskLevel(ProjectId, RiskLevelId);
		}

		[WebMethod(Description = "Updates the target dates.")]
		public void UpdateTargetDates(string UserName, string UserPassword, int ProjectId, DateTime TargetStartDate, DateTime TargetFinishDate)
		{
			Authenticate(UserName, UserPassword);
			// Start and finish go in one call, so Project2 sees both target dates together rather
			// than through two separate updates.
			Mediachase.IBN.Business.Project2.UpdateTargetDates(ProjectId, TargetStartDate, TargetFinishDate);
		}

		[WebMethod(Description = "Updates the sponsors.")]
		public void UpdateSponsors(string UserName, string UserPassword, int ProjectId, ArrayList Members)
		{
			Authenticate(UserName, UserPassword);
			// Members is an untyped ArrayList passed straight through, so its element types depend
			// on what the client serialized.
			Mediachase.IBN.Business.Project2.UpdateSponsors(ProjectId, Members);
		}

		[WebMethod(Description = "Updates the stakeholders.")]
		public void UpdateStakeholders(string UserName, string UserPassword, int ProjectId, ArrayList Members)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.UpdateStakeholders(ProjectId, Members);
		}

		[WebMethod(Description = "Updates the team Members.")]
		public void UpdateTeamMembers(string UserName, string UserPassword, int ProjectId, DataSet Members)
		{
			Authenticate(UserName, UserPassword);
			// Only the first table of the DataSet is used and any others are ignored. A DataSet
			// with no tables makes Tables[0] throw IndexOutOfRangeException, and a null DataSet
			// throws NullReferenceException, both after authentication has already succeeded.
			Mediachase.IBN.Business.Project2.UpdateTeamMembers(ProjectId, Members.Tables[0]);
		}

		[WebMethod(Description = "Adds the relation.")]
		public void AddRelation(string UserName, string UserPassword, int ProjectId, int RelProjectId)
		{
			Authenticate(UserName, UserPassword);
			// Arguments go in the order ProjectId, RelProjectId; DeleteRelation below uses the
			// same order.
			Mediachase.IBN.Business.Project2.AddRelation(ProjectId, RelProjectId);
		}

		[WebMethod(Description = "Deletes the relation.")]
		public void DeleteRelation(string UserName, string UserPassword, int ProjectId, int RelProjectId)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.DeleteRelation(ProjectId, RelProjectId);
		}

		[WebMethod(Description = "Adds the general Categories.")]
		public void AddGeneralCategories(string UserName, string UserPassword, int ProjectId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			// Add, Remove and Set each forward the same kind of Categories list to their own
			// Project2 method, which decides whether entries are merged, dropped or replaced.
			Mediachase.IBN.Business.Project2.AddGeneralCategories(ProjectId, Categories);
		}

		[WebMethod(Description = "Removes the general Categories.")]
		public void RemoveGeneralCategories(string UserName, string UserPassword, int ProjectId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.RemoveGeneralCategories(ProjectId, Categories);
		}

		[WebMethod(Description = "Sets the general Categories.")]
		public void SetGeneralCategories(string UserName, string UserPassword, int ProjectId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.SetGeneralCategories(ProjectId, Categories);
		}

		[WebMethod(Description = "Adds the project Categories.")]
		public void AddProjectCategories(string UserName, string UserPassword, int ProjectId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			// Project categories follow the same Add/Remove/Set pattern as the general categories
			// above, but through separate Project2 methods.
			Mediachase.IBN.Business.Project2.AddProjectCategories(ProjectId, Categories);
		}

		[WebMethod(Description = "Removes the project Categories.")]
		public void RemoveProjectCategories(string UserName, string UserPassword, int ProjectId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.RemoveProjectCategories(ProjectId, Categories);
		}

		[WebMethod(Description = "Sets the project Categories.")]
		public void SetProjectCategories(string UserName, string UserPassword, int ProjectId, ArrayList Categories)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.SetProjectCategories(ProjectId, Categories);
		}

		[WebMethod(Description = "Adds the project groups.")]
		public void AddProjectGroups(string UserName, string UserPassword, int ProjectId, ArrayList ProjectGroups) 
		{
			Authenticate(UserName, UserPassword);
			// Project groups also use the Add/Remove/Set trio, with the ArrayList passed as
			// received.
			Mediachase.IBN.Business.Project2.AddProjectGroups(ProjectId, ProjectGroups);
		}

		[WebMethod(Description = "Removes the project groups.")]
		public void RemoveProjectGroups(string UserName, string UserPassword, int ProjectId, ArrayList ProjectGroups) 
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.RemoveProjectGroups(ProjectId, ProjectGroups);
		}

		[WebMethod(Description = "Sets the project groups.")]
		public void SetProjectGroups(string UserName, string UserPassword, int ProjectId, ArrayList ProjectGroups) 
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.SetProjectGroups(ProjectId, ProjectGroups);
		}
		#endregion

		#region New Methods
		/// <summary>
		/// Sets both actual dates in one call to Project2.UpdateActualDates instead of going
		/// through the two single-date methods.
		/// </summary>
		[WebMethod(Description = "Updates the actual dates.")]
		public void UpdateActualDates(string UserName, string UserPassword, int ProjectId, DateTime ActualStartDate, DateTime ActualFinishDate)
		{
			Authenticate(UserName, UserPassword);
			Mediachase.IBN.Business.Project2.UpdateActualDates(ProjectId, ActualStartDate, ActualFinishDate);
		}

		[WebMethod(Description = "Updates the state info.")]
		public void UpdateStateInfo(string UserName, string UserPassword, int ProjectId, int StatusId, int PhaseId, int RiskLevelId, int PercentCompleted, int PriorityId)
		{
			Authenticate(UserName, UserPassword);
			// Status, phase, risk level, progress and priority are written together in one call
			// rather than through the five single-field methods.
			Mediachase.IBN.Business.Project2.UpdateStateInfo(ProjectId, StatusId, PhaseId, RiskLevelId, PercentCompleted, PriorityId);
		}

		[WebMethod(Description = "Updates the Categories.")]
		public void UpdateCategories(string UserName, string UserPassword, int ProjectId, ArrayList GeneralCategories, ArrayList ProjectCategories, ArrayList ProjectGroups) 
		{
			Authenticate(UserName, UserPassword);
			// All three lists are forwarded as given, null included, in one call to
			// Project2.UpdateCategories.
			Mediachase.IBN.Business.Project2.UpdateCategories(ProjectId, GeneralCategories, ProjectCategories, ProjectGroups);
		}

		[WebMethod(Description = "Updates the managers.")]
		public void UpdateManagers(string UserName, string UserPassword, int ProjectId, int ManagerId, int ExecManagerId)
		{
			Authenticate(UserName, UserPassword);
			// Manager and executive manager are set together; the argument order ManagerId,
			// ExecManagerId must match Project2.UpdateManagers.
			Mediachase.IBN.Business.Project2.UpdateManagers(ProjectId, ManagerId, ExecManagerId);
		}

		/// <summary>
		/// Full update: every project field is supplied at once and forwarded in declaration order
		/// to Project2.Update.
		/// </summary>
		[WebMethod(Description = "Updates the specified project.")]
		public void Update(
			string UserName, 
			string UserPassword, 
			int ProjectId,
			string Title,
			string Description,
			string Goals,
			string Scope,
			string Deliverables,
			int ManagerId,
			int ExecManagerId,
			DateTime TargetStartDate,
			DateTime TargetFinishDate,
			DateTime ActualStartDate,
			DateTime ActualFinishDate,
			int StatusId,
			int TypeId,
			int CalendarId,
			int OrgId,
			int VCardId,
			int CurrencyId,
			int PriorityId,
			int InitialPhaseId, 
			int PhaseId,
			int PercentCompleted,
			int RiskLevelId,
			ArrayList Categories,
			ArrayList ProjectCategories,
			ArrayList ProjectGroups)
		{
			Authenticate(UserName, UserPassword);
			// Many adjacent parameters share a type (four DateTimes, long runs of ints), so a
			// swapped argument would still compile; keep this order in step with Project2.Update.
			Mediachase.IBN.Business.Project2.Update(
				ProjectId,
				Title,
				Description,
				Goals,
				Scope,
				Deliverables,
				ManagerId,
				ExecManagerId,
				TargetStartDate,
				TargetFinishDate,
				ActualStartDate,
				ActualFinishDate,
				StatusId,
				TypeId,
				CalendarId,
				OrgId,
				VCardId,
				CurrencyId,
				PriorityId,
				InitialPhaseId, 
				PhaseId,
				PercentCompleted,
				RiskLevelId,
				Categories,
				ProjectCategories,
				ProjectGroups
				);
		}

		/// <summary>
		/// Creates through Project.Create rather than Project2 and returns the id that call
		/// produces; the parameters are those of Update without ProjectId.
		/// </summary>
		[WebMethod(Description = "Creates the new project.")]
		public int Create(
			string UserName,
			string UserPassword,
			string Title,
			string Description,
			string Goals,
			string Scope,
			string Deliverable,
			int ManagerId,
			int ExManagerId,
			DateTime TargetStartDate,
			DateTime TargetFinishDate,
			DateTime ActualStartDate,
			DateTime ActualFinishDate,
			int StatusId,
			int TypeId,
			int CalendarId,
			int OrgId,
			int VCardId,
			int CurrencyId,
			int PriorityId,
			int InitialPhaseId, 
			int PhaseId,
			int PercentCompleted,
			int RiskLevelId,
			ArrayList Categories,
			ArrayList ProjectCategories,
			ArrayList ProjectGroups
			)
		{
			Authenticate(UserName, UserPassword);
			// The returned int comes straight from Project.Create; this layer does not check or
			// change it.
			return Mediachase.IBN.Business.Project.Create(
				Title,
				Description,
				Goals,
				Scope,
				Deliverable,
				ManagerId,
				ExManagerId,
				TargetStartDate,
				TargetFinishDate,
				ActualStartDate,
				ActualFinishDate,
				StatusId,
				TypeId,
				CalendarId,
				OrgId,
				VCardId,
				CurrencyId,
				PriorityId,
				InitialPhaseId, 
				PhaseId,
				PercentCompleted,
				RiskLevelId,
				Categories,
				ProjectCategories,
				ProjectGroups
				);
		}

		/// <summary>
		/// Universal-time variant: unlike Create it takes no PriorityId but adds TeamMembers and
		/// SendAlerts, and it calls Project.CreateUseUniversalTime.
		/// </summary>
		[WebMethod(Description = "Creates the project use universal time.")]
		public int CreateUseUniversalTime(
			string UserName,
			string UserPassword,
			string Title,
			string Description,
			string Goals,
			string Scope,
			string Deliverable,
			int ManagerId,
			int ExManagerId,
			DateTime TargetStartDate,
			DateTime TargetFinishDate,
			DateTime ActualStartDate,
			DateTime ActualFinishDate,
			int StatusId,
			int TypeId,
			int CalendarId,
			int OrgId,
			int VCardId,
			int CurrencyId,
			int InitialPhaseId, 
			int PhaseId,
			int PercentCompleted,
			int RiskLevelId,
			ArrayList Categories,
			ArrayList ProjectCategories,
			ArrayList ProjectGroups,
			ArrayList TeamMembers,
			bool SendAlerts
			)
		{
			Authenticate(UserName, UserPassword);
			return Mediachase.IBN.Business.Project.CreateUseUniversalTime(
				Title,
				Description,
				Goals,
				Scope,
				Deliverable,
				ManagerId,
				ExManagerId,
				TargetStartDate,
				TargetFinishDate,
				ActualStartDate,
				ActualFinishDate,
				StatusId,
				TypeId,
				CalendarId,
				OrgId,
				VCardId,
				CurrencyId,
				InitialPhaseId, 
				PhaseId,
				PercentCompleted,
				RiskLevelId,
				Categories,
				ProjectCategories,
				ProjectGroups,
				TeamMembers,
				SendAlerts
				);
		}

		/// <summary>
		/// Calls the same method name as CreateUseUniversalTime, but ClientId replaces OrgId and
		/// VCardId and PriorityId is present, so a different overload of
		/// Project.CreateUseUniversalTime is used.
		/// </summary>
		[WebMethod(Description = "Creates the project use universal time.")]
		public int CreateUseUniversalTime2(
			string UserName,
			string UserPassword,
			string Title,
			string Description,
			string Goals,
			string Scope,
			string Deliverable,
			int ManagerId,
			int ExManagerId,
			DateTime TargetStartDate,
			DateTime TargetFinishDate,
			DateTime ActualStartDate,
			DateTime ActualFinishDate,
			int StatusId,
			int TypeId,
			int CalendarId,
			int ClientId,
			int CurrencyId,
			int PriorityId,
			int InitialPhaseId, 
			int PhaseId,
			int PercentCompleted,
			int RiskLevelId,
			ArrayList Categories,
			ArrayList ProjectCategories,
			ArrayList ProjectGroups,
			ArrayList TeamMembers,
			bool SendAlerts
			)
		{
			Authenticate(UserName, UserPassword);
			// The compiler picks the overload whose parameter list fits this argument sequence, so
			// removing or reordering same-typed arguments can silently bind to another overload.
			return Mediachase.IBN.Business.Project.CreateUseUniversalTime(
				Title,
				Description,
				Goals,
				Scope,
				Deliverable,
				ManagerId,
				ExManagerId,
				TargetStartDate,
				TargetFinishDate,
				ActualStartDate,
				ActualFinishDate,
				StatusId,
				TypeId,
				CalendarId,
				ClientId,
				CurrencyId,
				PriorityId,
				InitialPhaseId, 
				PhaseId,
				PercentCompleted,
				RiskLevelId,
				Categories,
				ProjectCategories,
				ProjectGroups,
				TeamMembers,
				SendAlerts
				);
		}

		/// <summary>
		/// Create with TeamMembers and SendAlerts appended, which binds to a longer overload of
		/// Project.Create.
		/// </summary>
		[WebMethod(Description = "Creates the new project.")]
		public int Create2(
			string UserName,
			string UserPassword,
			string Title,
			string Description,
			string Goals,
			string Scope,
			string Deliverable,
			int ManagerId,
			int ExManagerId,
			DateTime TargetStartDate,
			DateTime TargetFinishDate,
			DateTime ActualStartDate,
			DateTime ActualFinishDate,
			int StatusId,
			int TypeId,
			int CalendarId,
			int OrgId,
			int VCardId,
			int CurrencyId,
			int PriorityId,
			int InitialPhaseId, 
			int PhaseId,
			int PercentCompleted,
			int RiskLevelId,
			ArrayList Categories,
			ArrayList ProjectCategories,
			ArrayList ProjectGroups,
			ArrayList TeamMembers,
			bool SendAlerts
			)
		{
			Authenticate(UserName, UserPassword);
			return Mediachase.IBN.Business.Project.Create(
				Title,
				Description,
				Goals,
				Scope,
				Deliverable,
				ManagerId,
				ExManagerId,
				TargetStartDate,
				TargetFinishDate,
				ActualStartDate,
				ActualFinishDate,
				StatusId,
				TypeId,
				CalendarId,
				OrgId,
				VCardId,
				CurrencyId,
				PriorityId,
				InitialPhaseId, 
				PhaseId,
				PercentCompleted,
				RiskLevelId,
				Categories,
				ProjectCategories,
				ProjectGroups,
				TeamMembers,
				SendAlerts
				);
		}


		/// <summary>
		/// Team members arrive as a DataSet instead of an ArrayList, and only its first table is
		/// passed on.
		/// </summary>
		[WebMethod(Description = "Creates the new project.")]
		public int Create3(
			string UserName,
			string UserPassword,
			string Title,
			string Description,
			string Goals,
			string Scope,
			string Deliverable,
			int ManagerId,
			int ExManagerId,
			DateTime TargetStartDate,
			DateTime TargetFinishDate,
			DateTime ActualStartDate,
			DateTime ActualFinishDate,
			int StatusId,
			int TypeId,
			int CalendarId,
			int OrgId,
			int VCardId,
			int CurrencyId,
			int PriorityId,
			int InitialPhaseId, 
			int PhaseId,
			int PercentCompleted,
			int RiskLevelId,
			ArrayList Categories,
			ArrayList ProjectCategories,
			ArrayList ProjectGroups,
			DataSet ds,
			bool SendAlerts
			)
		{
			Authenticate(UserName, UserPassword);
			// ds.Tables[0] throws if ds is null or has no tables; that happens after
			// authentication but before Project.Create runs, so no project is created.
			return Mediachase.IBN.Business.Project.Create(
				Title,
				Description,
				Goals,
				Scope,
				Deliverable,
				ManagerId,
				ExManagerId,
				TargetStartDate,
				TargetFinishDate,
				ActualStartDate,
				ActualFinishDate,
				StatusId,
				TypeId,
				CalendarId,
				OrgId,
				VCardId,
				CurrencyId,
				PriorityId,
				InitialPhaseId, 
				PhaseId,
				PercentCompleted,
				RiskLevelId,
				Categories,
				ProjectCategories,
				ProjectGroups,
				ds.Tables[0],
				SendAlerts
				);
		}
		/// <summary>
		/// DeleteTimeSheet is forwarded to Project.Delete, which decides what happens to timesheet
		/// data tied to the project.
		/// </summary>
		[WebMethod(Description = "Deletes the specified project.")]
		public void Delete(
			string UserName,
			string UserPassword,
			int ProjectId,
			bool DeleteTimeSheet
			) 
		{
			Authenticate(UserName, UserPassword);
			// Nothing is returned, so the caller learns of a failure only through an exception
			// raised by Authenticate or Project.Delete.
			Mediachase.IBN.Business.Project.Delete(ProjectId, DeleteTimeSheet);
		}
		#endregion 
	}
}
