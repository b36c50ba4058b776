// Stand-in for Mediachase.IBN.Business.Task and Task2 (the business layer of a larger program): the
// members the update services call, on the in-memory Records.Tasks.
using System;
using System.Collections;
using System.Data;
using System.IO;

namespace Mediachase.IBN.Business
{
	public class Task
	{
		public static int Create(int ProjectId, string Title, string Description, DateTime StartDate, DateTime FinishDate, int PriorityId,
			bool IsMilestone, int ActivationType, int CompletionType, bool MustBeConfirmedByManager, ArrayList Categories)
		{
			return Records.Tasks.Create(new { ProjectId, Title, Description, StartDate, FinishDate, PriorityId,
				IsMilestone, ActivationType, CompletionType, MustBeConfirmedByManager, GeneralCategories = Categories });
		}

		public static int CreateUseUniversalTime(int ProjectId, string Title, string Description, DateTime StartDate, DateTime FinishDate, int PriorityId,
			bool IsMilestone, int ActivationType, int CompletionType, bool MustBeConfirmed, ArrayList Categories, ArrayList ResourceList)
		{
			int id = Create(ProjectId, Title, Description, StartDate, FinishDate, PriorityId, IsMilestone, ActivationType, CompletionType, MustBeConfirmed, Categories);
			Records.Tasks.Update(id, new { Resources = ResourceList });
			return id;
		}

		public static int Create(int ProjectId, string Title, string Description, DateTime StartDate, DateTime FinishDate, int PriorityId,
			bool IsMilestone, int ActivationType, int CompletionType, bool MustBeConfirmedByManager, ArrayList Categories, string FileName, Stream inputStream)
		{
			int id = Create(ProjectId, Title, Description, StartDate, FinishDate, PriorityId, IsMilestone, ActivationType, CompletionType, MustBeConfirmedByManager, Categories);
			Records.Tasks.Update(id, new { FileName, File = inputStream });
			return id;
		}

		public static int Create(int ProjectId, string Title, string Description, DateTime StartDate, DateTime FinishDate, int PriorityId,
			bool IsMilestone, int ActivationType, int CompletionType, bool MustBeConfirmedByManager, ArrayList Categories,
			ArrayList ResourceList, bool MustBeConfirmedByResource, int PhaseId, int TaskTime)
		{
			int id = Create(ProjectId, Title, Description, StartDate, FinishDate, PriorityId, IsMilestone, ActivationType, CompletionType, MustBeConfirmedByManager, Categories);
			Records.Tasks.Update(id, new { Resources = ResourceList, MustBeConfirmedByResource, PhaseId, TaskTime });
			return id;
		}

		public static int Create(int ProjectId, string Title, string Description, DateTime StartDate, DateTime FinishDate, int PriorityId,
			bool IsMilestone, int ActivationType, int CompletionType, bool MustBeConfirmedByManager, ArrayList Categories, string FileName, Stream inputStream,
			ArrayList ResourceList, bool MustBeConfirmedByUser, int PhaseId, int TaskTime)
		{
			int id = Create(ProjectId, Title, Description, StartDate, FinishDate, PriorityId, IsMilestone, ActivationType, CompletionType, MustBeConfirmedByManager, Categories, FileName, inputStream);
			Records.Tasks.Update(id, new { Resources = ResourceList, MustBeConfirmedByResource = MustBeConfirmedByUser, PhaseId, TaskTime });
			return id;
		}

		public static void Delete(int TaskId, bool DeleteTimeSheet)
		{
			Records.Tasks.Delete(TaskId);
		}
	}

	public class Task2
	{
		public static void UpdateGeneralInfo(int TaskId, string Title, string Description)
		{
			Records.Tasks.Update(TaskId, new { Title, Description });
		}

		public static void UpdatePriority(int TaskId, int PriorityId)
		{
			Records.Tasks.Update(TaskId, new { PriorityId });
		}

		public static void UpdateResources(int TaskId, DataTable Resources)
		{
			Records.Tasks.Update(TaskId, new { Resources });
		}

		public static void UpdateCategories(ListAction Action, int TaskId, ArrayList Categories)
		{
			Records.Tasks.UpdateList(Action, TaskId, "GeneralCategories", Categories);
		}

		public static void AddGeneralCategories(int TaskId, ArrayList Categories)
		{
			Records.Tasks.UpdateList(ListAction.Add, TaskId, "GeneralCategories", Categories);
		}

		public static void RemoveGeneralCategories(int TaskId, ArrayList Categories)
		{
			Records.Tasks.UpdateList(ListAction.Remove, TaskId, "GeneralCategories", Categories);
		}

		public static void SetGeneralCategories(int TaskId, ArrayList Categories)
		{
			Records.Tasks.UpdateList(ListAction.Set, TaskId, "GeneralCategories", Categories);
		}
	}
}
