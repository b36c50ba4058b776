// Stand-in for Mediachase.IBN.Business.ToDo and ToDo2 (the business layer of a larger program): the
// members the update services call, on the in-memory Records.ToDos.
using System;
using System.Collections;
using System.Data;
using System.IO;

namespace Mediachase.IBN.Business
{
	public class ToDo
	{
		#region Project to-dos
		public static int Create(int ProjectId, int ManagerId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, int TaskTime, ArrayList Categories,
			string FileName, Stream inputStream, int VCardId, int OrgId)
		{
			return Records.ToDos.Create(new { ProjectId, ManagerId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType,
				CompletionType, MustBeConfirmed, TaskTime, GeneralCategories = Categories, FileName, File = inputStream, VCardId, OrgId });
		}

		public static int Create(int ProjectId, int ManagerId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, int TaskTime, ArrayList Categories,
			string FileName, Stream inputStream, ArrayList ResourceList, int VCardId, int OrgId)
		{
			int id = Create(ProjectId, ManagerId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType, CompletionType,
				MustBeConfirmed, TaskTime, Categories, FileName, inputStream, VCardId, OrgId);
			Records.ToDos.Update(id, new { Resources = ResourceList });
			return id;
		}

		public static int CreateUseUniversalTime(int ProjectId, int ManagerId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, int TaskTime, ArrayList Categories,
			string FileName, Stream inputStream, ArrayList ResourceList, int VCardId, int OrgId)
		{
			return Create(ProjectId, ManagerId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType, CompletionType,
				MustBeConfirmed, TaskTime, Categories, FileName, inputStream, ResourceList, VCardId, OrgId);
		}

		public static int CreateWithLink(int ProjectId, int ManagerId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, int TaskTime, ArrayList Categories,
			string LinkTitle, string LinkUrl, ArrayList ResourceList, int VCardId, int OrgId)
		{
			return Records.ToDos.Create(new { ProjectId, ManagerId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType,
				CompletionType, MustBeConfirmed, TaskTime, GeneralCategories = Categories, LinkTitle, LinkUrl, Resources = ResourceList, VCardId, OrgId });
		}

		public static int CreateFromWizard(int ProjectId, int ManagerId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, int TaskTime, DataTable ResourceList, int VCardId, int OrgId)
		{
			return Records.ToDos.Create(new { ProjectId, ManagerId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType,
				CompletionType, MustBeConfirmed, TaskTime, Resources = ResourceList, VCardId, OrgId });
		}
		#endregion

		#region Issue to-dos
		public static int Create(int IncidentId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, bool CompleteIncident, int TaskTime, ArrayList Categories,
			string FileName, Stream inputStream, int VCardId, int OrgId)
		{
			return Records.ToDos.Create(new { IncidentId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType, CompletionType,
				MustBeConfirmed, CompleteIncident, TaskTime, GeneralCategories = Categories, FileName, File = inputStream, VCardId, OrgId });
		}

		public static int Create(int IncidentId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, bool CompleteIncident, int TaskTime, ArrayList Categories,
			string FileName, Stream inputStream, ArrayList ResourceList, int VCardId, int OrgId)
		{
			int id = Create(IncidentId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType, CompletionType,
				MustBeConfirmed, CompleteIncident, TaskTime, Categories, FileName, inputStream, VCardId, OrgId);
			Records.ToDos.Update(id, new { Resources = ResourceList });
			return id;
		}

		public static int CreateWithLink(int IncidentId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, bool CompleteIncident, int TaskTime, ArrayList Categories,
			string LinkTitle, string LinkUrl, ArrayList ResourceList, int VCardId, int OrgId)
		{
			return Records.ToDos.Create(new { IncidentId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType, CompletionType,
				MustBeConfirmed, CompleteIncident, TaskTime, GeneralCategories = Categories, LinkTitle, LinkUrl, Resources = ResourceList, VCardId, OrgId });
		}
		#endregion

		public static void Delete(int ToDoId, bool DeleteTimeSheet)
		{
			Records.ToDos.Delete(ToDoId);
		}
	}

	public class ToDo2
	{
		public static void UpdateGeneralInfo(int ToDoId, string Title, string Description)
		{
			Records.ToDos.Update(ToDoId, new { Title, Description });
		}

		public static void UpdateTimeline(int ToDoId, DateTime StartDate, DateTime FinishDate, int TaskTime)
		{
			Records.ToDos.Update(ToDoId, new { StartDate, FinishDate, TaskTime });
		}

		public static void UpdatePriority(int ToDoId, int PriorityId)
		{
			Records.ToDos.Update(ToDoId, new { PriorityId });
		}

		public static void UpdateManager(int ToDoId, int UserId)
		{
			Records.ToDos.Update(ToDoId, new { ManagerId = UserId });
		}

		public static void UpdateProject(int ToDoId, int ProjectId)
		{
			Records.ToDos.Update(ToDoId, new { ProjectId });
		}

		public static void UpdateResources(int ToDoId, DataTable Resources)
		{
			Records.ToDos.Update(ToDoId, new { Resources });
		}

		public static void UpdateCategories(ListAction Action, int ToDoId, ArrayList Categories)
		{
			Records.ToDos.UpdateList(Action, ToDoId, "GeneralCategories", Categories);
		}

		public static void AddGeneralCategories(int ToDoId, ArrayList Categories)
		{
			Records.ToDos.UpdateList(ListAction.Add, ToDoId, "GeneralCategories", Categories);
		}

		public static void RemoveGeneralCategories(int ToDoId, ArrayList Categories)
		{
			Records.ToDos.UpdateList(ListAction.Remove, ToDoId, "GeneralCategories", Categories);
		}

		public static void SetGeneralCategories(int ToDoId, ArrayList Categories)
		{
			Records.ToDos.UpdateList(ListAction.Set, ToDoId, "GeneralCategories", Categories);
		}

		public static void UpdateWithProject(int ToDoId, int ProjectId, int ManagerId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, int TaskTime, ArrayList Categories, int VCardId, int OrgId)
		{
			Records.ToDos.Update(ToDoId, new { ProjectId, ManagerId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType,
				CompletionType, MustBeConfirmed, TaskTime, GeneralCategories = Categories, VCardId, OrgId });
		}

		public static void UpdateIssueToDo(int ToDoId, int IssueId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, bool CompleteIssue, int TaskTime, ArrayList Categories, int VCardId, int OrgId)
		{
			Records.ToDos.Update(ToDoId, new { IncidentId = IssueId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType,
				CompletionType, MustBeConfirmed, CompleteIncident = CompleteIssue, TaskTime, GeneralCategories = Categories, VCardId, OrgId });
		}

		public static void UpdateTaskToDo(int ToDoId, int TaskId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, bool CompleteTask, int TaskTime, ArrayList Categories, int VCardId, int OrgId)
		{
			Records.ToDos.Update(ToDoId, new { TaskId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType,
				CompletionType, MustBeConfirmed, CompleteTask, TaskTime, GeneralCategories = Categories, VCardId, OrgId });
		}

		public static void UpdateDocumentToDo(int ToDoId, int DocumentId, string Title, string Description, DateTime StartDate, DateTime FinishDate,
			int PriorityId, int ActivationType, int CompletionType, bool MustBeConfirmed, bool CompleteDocument, int TaskTime, ArrayList Categories, int VCardId, int OrgId)
		{
			Records.ToDos.Update(ToDoId, new { DocumentId, Title, Description, StartDate, FinishDate, PriorityId, ActivationType,
				CompletionType, MustBeConfirmed, CompleteDocument, TaskTime, GeneralCategories = Categories, VCardId, OrgId });
		}
	}
}
