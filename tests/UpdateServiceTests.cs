/*
 * These tests call the project, task and to-do web services the way a client would, passing a user
 * name and password. They then read the stored record from the tables on Records to check that
 * each argument reached the right field. Each lifecycle test keeps one record's Hashtable across
 * create, update and delete, so later asserts see changes made in place. The last test checks that
 * a wrong password throws before any stored value changes.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Mediachase.IBN.Business;
using Xunit;
using ProjectService = Mediachase.IBN.UpdateWebService.Project;
using TaskService = Mediachase.IBN.UpdateWebService.Task;
using ToDoService = Mediachase.IBN.UpdateWebService.ToDo;

namespace Backend.Tests
{
	/// <summary>
	/// The update services as the host calls them, for a request to acme.local, reaching the
	/// business layer's stand-in.
	/// </summary>
	public class UpdateServiceTests
	{
		/// <summary>
		/// Every date in the tests is this day plus whole days, so asserts can compare exact
		/// DateTime values.
		/// </summary>
		static readonly DateTime Day = new DateTime(2026, 12, 1);

		/// <summary>
		/// xUnit builds a new instance for each test, so every test runs after its own call to
		/// WebRequest.Begin.
		/// </summary>
		public UpdateServiceTests()
		{
			WebRequest.Begin("http://acme.local/Project.asmx");
		}

		[Fact]
		public void ProjectIsCreatedUpdatedAndDeleted()
		{
			ProjectService service = new ProjectService();
			// Each numeric argument differs so a misrouted one shows up. The assert expects 5 in
			// CalendarId, 9 in PriorityId, 13 in RiskLevelId and the first list's element 1 in
			// GeneralCategories.
			int id = service.Create("ann", "secret", "Site", "D", "G", "S", "Del", 1, 2, Day, Day.AddDays(1), Day.AddDays(2), Day.AddDays(3),
				3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, new ArrayList { 1 }, new ArrayList { 2 }, new ArrayList { 3 });
			// The asserts after Update read this same Hashtable, so they pass only if Update
			// writes into the stored record rather than replacing it.
			Hashtable project = Records.Projects[id];
			Assert.Equal(new object[] { "Site", "Del", 1, 2, Day.AddDays(3), 5, 6, 7, 9, 13, 1 },
				new object[] { project["Title"], project["Deliverables"], project["ManagerId"], project["ExecManagerId"], project["ActualFinishDate"],
					project["CalendarId"], project["OrgId"], project["VCardId"], project["PriorityId"], project["RiskLevelId"], ((ArrayList)project["GeneralCategories"])[0] });

			// Every value moves to 21 through 33, plus new lists, so any field left unchanged or
			// swapped with another fails the next assert.
			service.Update("ann", "secret", id, "Site 2", "D2", "G2", "S2", "Del2", 21, 22, Day.AddDays(4), Day.AddDays(5), Day.AddDays(6), Day.AddDays(7),
				23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, new ArrayList { 4 }, new ArrayList { 5 }, new ArrayList { 6 });
			Assert.Equal(new object[] { "Site 2", "D2", "G2", "S2", "Del2", 21, 22, Day.AddDays(4), Day.AddDays(5), Day.AddDays(6), Day.AddDays(7),
					23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 4, 5, 6 },
				new object[] { project["Title"], project["Description"], project["Goals"], project["Scope"], project["Deliverables"], project["ManagerId"],
					project["ExecManagerId"], project["TargetStartDate"], project["TargetFinishDate"], project["ActualStartDate"], project["ActualFinishDate"],
					project["StatusId"], project["TypeId"], project["CalendarId"], project["OrgId"], project["VCardId"], project["CurrencyId"],
					project["PriorityId"], project["InitialPhaseId"], project["PhaseId"], project["PercentCompleted"], project["RiskLevelId"],
					((ArrayList)project["GeneralCategories"])[0], ((ArrayList)project["ProjectCategories"])[0], ((ArrayList)project["ProjectGroups"])[0] });

			service.Delete("ann", "secret", id, true);
			// After a delete, looking the id up yields null rather than throwing.
			Assert.Null(Records.Projects[id]);
		}

		[Fact]
		public void TaskIsCreatedUpdatedAndDeleted()
		{
			TaskService service = new TaskService();
			// Two resource ids are passed; the assert below checks only that both are stored.
			int id = service.Create3("ann", "secret", 1, "Design", "D", Day, Day.AddDays(1), 2, true, 3, 4, false, new ArrayList { 5 },
				new ArrayList { 1, 2 }, true, 6, 7);
			Hashtable task = Records.Tasks[id];
			Assert.Equal(new object[] { 1, "Design", Day.AddDays(1), 2, true, 3, 4, false, 2, true, 6, 7 },
				new object[] { task["ProjectId"], task["Title"], task["FinishDate"], task["PriorityId"], task["IsMilestone"], task["ActivationType"],
					task["CompletionType"], task["MustBeConfirmedByManager"], ((ArrayList)task["Resources"]).Count, task["MustBeConfirmedByResource"], task["PhaseId"], task["TaskTime"] });

			// Only title and description are passed here. The assert checks those two fields on
			// the kept record.
			service.UpdateGeneralInfo("ann", "secret", id, "Design 2", "D2");
			Assert.Equal(new object[] { "Design 2", "D2" }, new object[] { task["Title"], task["Description"] });

			service.Delete("ann", "secret", id, false);
			Assert.Null(Records.Tasks[id]);
		}

		[Fact]
		public void ToDoIsCreatedWithItsFileUpdatedAndDeleted()
		{
			ToDoService service = new ToDoService();
			byte[] file = Encoding.UTF8.GetBytes("notes");
			int id = service.Create("ann", "secret", 1, 2, "Call", "D", Day, Day.AddDays(1), 3, 4, 5, true, 6, new ArrayList(), "notes.txt", file,
				new ArrayList { 2 }, 7, 8);
			Hashtable todo = Records.ToDos[id];
			// The uploaded bytes are stored as a MemoryStream, and its contents must match the
			// bytes sent.
			Assert.Equal(file, ((MemoryStream)todo["File"]).ToArray());
			Assert.Equal(new object[] { 1, 2, "notes.txt", 3, 4, 7, 8 },
				new object[] { todo["ProjectId"], todo["ManagerId"], todo["FileName"], todo["PriorityId"], todo["ActivationType"], todo["VCardId"], todo["OrgId"] });

			// The web method takes ActivationType before PriorityId; each still lands in its own field.
			service.UpdateDocumentToDo("ann", "secret", id, 9, "Call 2", "D2", Day, Day, 10, 11, 12, false, true, 13, new ArrayList(), 14, 15);
			// Of the two flags after CompletionType 12, the second one, true, is the value
			// expected in CompleteDocument.
			Assert.Equal(new object[] { 9, "Call 2", 10, 11, 12, true, 13, 14, 15 },
				new object[] { todo["DocumentId"], todo["Title"], todo["ActivationType"], todo["PriorityId"], todo["CompletionType"],
					todo["CompleteDocument"], todo["TaskTime"], todo["VCardId"], todo["OrgId"] });

			service.Delete("ann", "secret", id, false);
			Assert.Null(Records.ToDos[id]);
		}

		[Fact]
		public void WrongPasswordStopsTheCallBeforeTheBusinessLayer()
		{
			ProjectService service = new ProjectService();
			// The project starts with StatusId 1 so that a status change leaking through would
			// show.
			int id = service.Create("ann", "secret", "Kept", "", "", "", "", 1, 1, Day, Day, Day, Day, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
				new ArrayList(), new ArrayList(), new ArrayList());
			Assert.Equal("Exception in user authentication", Assert.Throws<Exception>(() => service.Delete("ann", "wrong", id, true)).Message);
			Assert.Throws<Exception>(() => service.UpdateStatus("ann", "wrong", id, 5));
			// Title and StatusId unchanged show that neither rejected call altered the record.
			Assert.Equal("Kept", Records.Projects[id]["Title"]);
			Assert.Equal(1, Records.Projects[id]["StatusId"]);
		}
	}
}
