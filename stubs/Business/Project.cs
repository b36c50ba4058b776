// Stand-in for Mediachase.IBN.Business.Project and Project2 (the business layer of a larger
// program): the members the update services call, on the in-memory Records.Projects.
using System;
using System.Collections;
using System.Data;

namespace Mediachase.IBN.Business
{
	public class Project
	{
		public static int Create(string Title, string Description, string Goals, string Scope, string Deliverable,
			int ManagerId, int ExManagerId, DateTime TargetStartDate, DateTime TargetFinishDate, DateTime ActualStartDate, DateTime ActualFinishDate,
			int StatusId, int TypeId, int CalendarId, int OrgId, int VCardId, int CurrencyId, int PriorityId, int InitialPhaseId, int PhaseId,
			int PercentCompleted, int RiskLevelId, ArrayList Categories, ArrayList ProjectCategories, ArrayList ProjectGroups)
		{
			return Records.Projects.Create(new { Title, Description, Goals, Scope, Deliverables = Deliverable, ManagerId, ExecManagerId = ExManagerId,
				TargetStartDate, TargetFinishDate, ActualStartDate, ActualFinishDate, StatusId, TypeId, CalendarId, OrgId, VCardId, CurrencyId,
				PriorityId, InitialPhaseId, PhaseId, PercentCompleted, RiskLevelId, GeneralCategories = Categories, ProjectCategories, ProjectGroups });
		}

		public static int Create(string Title, string Description, string Goals, string Scope, string Deliverable,
			int ManagerId, int ExManagerId, DateTime TargetStartDate, DateTime TargetFinishDate, DateTime ActualStartDate, DateTime ActualFinishDate,
			int StatusId, int TypeId, int CalendarId, int OrgId, int VCardId, int CurrencyId, int PriorityId, int InitialPhaseId, int PhaseId,
			int PercentCompleted, int RiskLevelId, ArrayList Categories, ArrayList ProjectCategories, ArrayList ProjectGroups, ArrayList TeamMembers, bool SendAlerts)
		{
			int id = Create(Title, Description, Goals, Scope, Deliverable, ManagerId, ExManagerId, TargetStartDate, TargetFinishDate, ActualStartDate, ActualFinishDate,
				StatusId, TypeId, CalendarId, OrgId, VCardId, CurrencyId, PriorityId, InitialPhaseId, PhaseId, PercentCompleted, RiskLevelId, Categories, ProjectCategories, ProjectGroups);
			Records.Projects.Update(id, new { TeamMembers, SendAlerts });
			return id;
		}

		public static int Create(string Title, string Description, string Goals, string Scope, string Deliverable,
			int ManagerId, int ExManagerId, DateTime TargetStartDate, DateTime TargetFinishDate, DateTime ActualStartDate, DateTime ActualFinishDate,
			int StatusId, int TypeId, int CalendarId, int OrgId, int VCardId, int CurrencyId, int PriorityId, int InitialPhaseId, int PhaseId,
			int PercentCompleted, int RiskLevelId, ArrayList Categories, ArrayList ProjectCategories, ArrayList ProjectGroups, DataTable TeamMembers, bool SendAlerts)
		{
			int id = Create(Title, Description, Goals, Scope, Deliverable, ManagerId, ExManagerId, TargetStartDate, TargetFinishDate, ActualStartDate, ActualFinishDate,
				StatusId, TypeId, CalendarId, OrgId, VCardId, CurrencyId, PriorityId, InitialPhaseId, PhaseId, PercentCompleted, RiskLevelId, Categories, ProjectCategories, ProjectGroups);
			Records.Projects.Update(id, new { TeamMembers, SendAlerts });
			return id;
		}

		/// <summary>
		/// Takes no priority. The update service's CreateUseUniversalTime2 reaches this form too, with
		/// ClientId, CurrencyId and PriorityId in the places of OrgId, VCardId and CurrencyId.
		/// </summary>
		public static int CreateUseUniversalTime(string Title, string Description, string Goals, string Scope, string Deliverable,
			int ManagerId, int ExManagerId, DateTime TargetStartDate, DateTime TargetFinishDate, DateTime ActualStartDate, DateTime ActualFinishDate,
			int StatusId, int TypeId, int CalendarId, int OrgId, int VCardId, int CurrencyId, int InitialPhaseId, int PhaseId,
			int PercentCompleted, int RiskLevelId, ArrayList Categories, ArrayList ProjectCategories, ArrayList ProjectGroups, ArrayList TeamMembers, bool SendAlerts)
		{
			return Records.Projects.Create(new { Title, Description, Goals, Scope, Deliverables = Deliverable, ManagerId, ExecManagerId = ExManagerId,
				TargetStartDate, TargetFinishDate, ActualStartDate, ActualFinishDate, StatusId, TypeId, CalendarId, OrgId, VCardId, CurrencyId,
				InitialPhaseId, PhaseId, PercentCompleted, RiskLevelId, GeneralCategories = Categories, ProjectCategories, ProjectGroups, TeamMembers, SendAlerts });
		}

		public static void Delete(int ProjectId, bool DeleteTimeSheet)
		{
			Records.Projects.Delete(ProjectId);
		}
	}

	public class Project2
	{
		public static void UpdateActualFinishDate(int ProjectId, DateTime Date)
		{
			Records.Projects.Update(ProjectId, new { ActualFinishDate = Date });
		}

		public static void UpdateActualStartDate(int ProjectId, DateTime Date)
		{
			Records.Projects.Update(ProjectId, new { ActualStartDate = Date });
		}

		public static void UpdateActualDates(int ProjectId, DateTime ActualStartDate, DateTime ActualFinishDate)
		{
			Records.Projects.Update(ProjectId, new { ActualStartDate, ActualFinishDate });
		}

		public static void UpdateClient(int ProjectId, int OrgId, int VCardId)
		{
			Records.Projects.Update(ProjectId, new { OrgId, VCardId });
		}

		public static void UpdateConfigurationInfo(int ProjectId, int CalendarId, int CurrencyId, int TypeId, int InitialPhaseId)
		{
			Records.Projects.Update(ProjectId, new { CalendarId, CurrencyId, TypeId, InitialPhaseId });
		}

		public static void UpdateExecutiveManager(int ProjectId, int UserId)
		{
			Records.Projects.Update(ProjectId, new { ExecManagerId = UserId });
		}

		public static void UpdateManager(int ProjectId, int UserId)
		{
			Records.Projects.Update(ProjectId, new { ManagerId = UserId });
		}

		public static void UpdateManagers(int ProjectId, int ManagerId, int ExecManagerId)
		{
			Records.Projects.Update(ProjectId, new { ManagerId, ExecManagerId });
		}

		public static void UpdateGeneralInfo(int ProjectId, string Title, string Description, string Goals, string Scope, string Deliverables)
		{
			Records.Projects.Update(ProjectId, new { Title, Description, Goals, Scope, Deliverables });
		}

		public static void UpdatePhase(int ProjectId, int PhaseId)
		{
			Records.Projects.Update(ProjectId, new { PhaseId });
		}

		public static void UpdatePriority(int ProjectId, int PriorityId)
		{
			Records.Projects.Update(ProjectId, new { PriorityId });
		}

		public static void UpdateProgress(int ProjectId, int PercentComplete)
		{
			Records.Projects.Update(ProjectId, new { PercentCompleted = PercentComplete });
		}

		public static void UpdateStatus(int ProjectId, int StatusId)
		{
			Records.Projects.Update(ProjectId, new { StatusId });
		}

		public static void UpdateRiskLevel(int ProjectId, int RiskLevelId)
		{
			Records.Projects.Update(ProjectId, new { RiskLevelId });
		}

		public static void UpdateStateInfo(int ProjectId, int StatusId, int PhaseId, int RiskLevelId, int PercentCompleted, int PriorityId)
		{
			Records.Projects.Update(ProjectId, new { StatusId, PhaseId, RiskLevelId, PercentCompleted, PriorityId });
		}

		public static void UpdateTargetDates(int ProjectId, DateTime TargetStartDate, DateTime TargetFinishDate)
		{
			Records.Projects.Update(ProjectId, new { TargetStartDate, TargetFinishDate });
		}

		public static void UpdateSponsors(int ProjectId, ArrayList Members)
		{
			Records.Projects.Update(ProjectId, new { Sponsors = Members });
		}

		public static void UpdateStakeholders(int ProjectId, ArrayList Members)
		{
			Records.Projects.Update(ProjectId, new { Stakeholders = Members });
		}

		public static void UpdateTeamMembers(int ProjectId, DataTable Members)
		{
			Records.Projects.Update(ProjectId, new { TeamMembers = Members });
		}

		public static void AddRelation(int ProjectId, int RelProjectId)
		{
			Records.Projects.UpdateList(ListAction.Add, ProjectId, "RelatedProjects", new ArrayList(new int[] { RelProjectId }));
		}

		public static void DeleteRelation(int ProjectId, int RelProjectId)
		{
			Records.Projects.UpdateList(ListAction.Remove, ProjectId, "RelatedProjects", new ArrayList(new int[] { RelProjectId }));
		}

		public static void AddGeneralCategories(int ProjectId, ArrayList Categories)
		{
			Records.Projects.UpdateList(ListAction.Add, ProjectId, "GeneralCategories", Categories);
		}

		public static void RemoveGeneralCategories(int ProjectId, ArrayList Categories)
		{
			Records.Projects.UpdateList(ListAction.Remove, ProjectId, "GeneralCategories", Categories);
		}

		public static void SetGeneralCategories(int ProjectId, ArrayList Categories)
		{
			Records.Projects.UpdateList(ListAction.Set, ProjectId, "GeneralCategories", Categories);
		}

		public static void AddProjectCategories(int ProjectId, ArrayList Categories)
		{
			Records.Projects.UpdateList(ListAction.Add, ProjectId, "ProjectCategories", Categories);
		}

		public static void RemoveProjectCategories(int ProjectId, ArrayList Categories)
		{
			Records.Projects.UpdateList(ListAction.Remove, ProjectId, "ProjectCategories", Categories);
		}

		public static void SetProjectCategories(int ProjectId, ArrayList Categories)
		{
			Records.Projects.UpdateList(ListAction.Set, ProjectId, "ProjectCategories", Categories);
		}

		public static void AddProjectGroups(int ProjectId, ArrayList ProjectGroups)
		{
			Records.Projects.UpdateList(ListAction.Add, ProjectId, "ProjectGroups", ProjectGroups);
		}

		public static void RemoveProjectGroups(int ProjectId, ArrayList ProjectGroups)
		{
			Records.Projects.UpdateList(ListAction.Remove, ProjectId, "ProjectGroups", ProjectGroups);
		}

		public static void SetProjectGroups(int ProjectId, ArrayList ProjectGroups)
		{
			Records.Projects.UpdateList(ListAction.Set, ProjectId, "ProjectGroups", ProjectGroups);
		}

		public static void UpdateCategories(int ProjectId, ArrayList GeneralCategories, ArrayList ProjectCategories, ArrayList ProjectGroups)
		{
			Records.Projects.Update(ProjectId, new { GeneralCategories, ProjectCategories, ProjectGroups });
		}

		/// <summary>
		/// VCardId comes before OrgId here, as the update service passes them.
		/// </summary>
		public static void Update(int ProjectId, string Title, string Description, string Goals, string Scope, string Deliverables,
			int ManagerId, int ExecManagerId, DateTime TargetStartDate, DateTime TargetFinishDate, DateTime ActualStartDate, DateTime ActualFinishDate,
			int StatusId, int TypeId, int CalendarId, int OrgId, int VCardId, int CurrencyId, int PriorityId, int InitialPhaseId, int PhaseId,
			int PercentCompleted, int RiskLevelId, ArrayList Categories, ArrayList ProjectCategories, ArrayList ProjectGroups)
		{
			Records.Projects.Update(ProjectId, new { Title, Description, Goals, Scope, Deliverables, ManagerId, ExecManagerId,
				TargetStartDate, TargetFinishDate, ActualStartDate, ActualFinishDate, StatusId, TypeId, CalendarId, OrgId, VCardId, CurrencyId,
				PriorityId, InitialPhaseId, PhaseId, PercentCompleted, RiskLevelId, GeneralCategories = Categories, ProjectCategories, ProjectGroups });
		}
	}
}
