/*
 * Copies incidents from the source INCIDENTS table into the target. It also works out who is
 * responsible from INCIDENT_RESOURCES and makes sure each incident has a forum and a thread.
 * LoadList builds a Hashtable keyed by IncidentId. LoadResources then sets ResponsibleId,
 * IsResponsibleGroup and the counters, and these must be ready before Save writes the row. Save
 * fills ForumId and ThreadId, which MyForumNode.Save reads from the same table. UpdateResources
 * uses the counters from LoadResources. IncidentBoxId is inserted as stored and is not assigned in
 * this class.
 */
using System;
using System.Collections;
using System.Data;
using Mediachase.Database;

namespace Mediachase.Ibn.Converter
{
	/// <summary>
	/// Summary description for MyIssue.
	/// </summary>
	public class MyIssue
	{
		#region --- Fields ---

		public int	IncidentId;

		public Guid	UID;
		public int	ProjectId;
		public int	CreatorId;
		/// <summary>
		/// -1 means no single responsible principal. It stays -1 when an incident has no resources.
		/// </summary>
		public int	ResponsibleId		= -1;
		public int	ManagerId;
		public int	ActivatedBy;
		public int	ClosedBy;

		public string Title;
		public string Description;
		public string Resolution;
		public string Workaround;

		public DateTime CreationDate;
		public DateTime ActivationDate;
		public DateTime CloseDate;

		public int	TypeId;
		public int	PriorityId;
		public int	StatusId;
		public int	SeverityId;

		public bool IsEmail;
		public string MailSenderEmail;

		public int StateId;
		public int TaskTime;

		// Extra
		public bool ManagerIsGroup;
		public bool IsResponsibleGroup;

		public int ForumId;
		public int ThreadId;

		public int IncidentBoxId;
		public int ResourceCount;
		public int CanManageCount;

		#endregion

		#region --- Constructors ---

		public MyIssue()
		{
			// XML serialization only
		}

		#endregion

		#region --- Load ---

		public static Hashtable LoadList(DBHelper source)
		{
			Hashtable list = new Hashtable();
			// LTRIM removes the padding that STR adds, so the key matches "IncidentId_42". If a
			// forum has several threads, the later row replaces the earlier one in the table.
			using (IDataReader reader = source.RunTextDataReader("SELECT I.*, P.IsGroup, F.ForumId, T.ThreadId FROM [INCIDENTS] I LEFT JOIN [PRINCIPALS] P ON [PrincipalId] = [ManagerId] LEFT JOIN fsc_Forums F ON F.ContainerKey = 'IncidentId_'+LTRIM(STR(I.IncidentId)) LEFT JOIN fsc_ForumThreads T ON T.ForumId = F.ForumId ORDER BY [IncidentId]"))
			{
				while (reader.Read())
				{
					MyIssue item			= Load(reader);
					list[item.IncidentId]	= item;
				}
			}
			return list;
		}

		public static MyIssue Load(IDataRecord reader)
		{
			MyIssue i				= new MyIssue();

			i.IncidentId			= (int)reader["IncidentId"];

			i.UID					= (Guid)reader["UID"];
			i.ProjectId				= Helper.NullToInt32(reader["ProjectId"]);
			i.CreatorId				= (int)reader["CreatorId"];
			i.ManagerId				= (int)reader["ManagerId"];
			i.ActivatedBy			= Helper.NullToInt32(reader["ActivatedBy"]);
			i.ClosedBy				= Helper.NullToInt32(reader["ClosedBy"]);
			
			i.Title					= reader["Title"].ToString();
			i.Description			= reader["Description"].ToString();
			i.Resolution			= reader["Resolution"].ToString();
			i.Workaround			= reader["Workaround"].ToString();

			i.CreationDate			= (DateTime)reader["CreationDate"];
			i.ActivationDate		= Helper.NullToDateTime(reader["ActivationDate"]);
			i.CloseDate				= Helper.NullToDateTime(reader["CloseDate"]);

			i.TypeId				= (int)reader["TypeId"];
			i.PriorityId			= (int)reader["PriorityId"];
			i.StatusId				= (int)reader["StatusId"];
			i.SeverityId			= (int)reader["SeverityId"];

			i.IsEmail				= (bool)reader["IsEmail"];
			i.MailSenderEmail		= reader["MailSenderEmail"].ToString();

			i.StateId				= (int)reader["StateId"];
			i.TaskTime				= (int)reader["TaskTime"];

			// This cast needs a PRINCIPALS row for ManagerId, since a missing row comes back as
			// DBNull.
			i.ManagerIsGroup		= (bool)reader["IsGroup"];
			// Save creates a forum or thread only when these values are negative.
			i.ForumId				= Helper.NullToInt32(reader["ForumId"]);
			i.ThreadId				= Helper.NullToInt32(reader["ThreadId"]);

			return i;
		}

		/// <summary>
		/// Worked cases: two can-manage rows make a group and stop reading. A no-manage row
		/// followed by one can-manage row ends with the can-manage principal alone. Two no-manage
		/// rows make a group. One row of either kind makes that principal responsible. With no
		/// rows, ResponsibleId keeps its earlier value and IsResponsibleGroup is not changed.
		/// </summary>
		public void LoadResources(DBHelper source)
		{
			using (IDataReader reader = source.RunTextDataReader(@"SELECT [PrincipalId], [CanManage] FROM [INCIDENT_RESOURCES] WHERE [IncidentId] = " + IncidentId))
			{
				// Only the counters are reset here; ResponsibleId is not.
				CanManageCount			= 0;
				ResourceCount			= 0;
				while (reader.Read())
				{
					ResourceCount++;
					bool canManage = (bool)reader["CanManage"];
					if (canManage)
						CanManageCount++;

					if (CanManageCount > 1)
					{
						// Multiple can-manage resources => group
						ResponsibleId = -1;
						IsResponsibleGroup = true;
						// Stops early, so ResourceCount may stop short of the full count.
						// UpdateResources only tests whether the counts are above zero.
						break;
					}
					else if (CanManageCount == 1)
					{
						// One can-manage resource => single
						if (canManage)
						{
							ResponsibleId = (int)reader["PrincipalId"];
							IsResponsibleGroup = false;
						}
					}
					else if (CanManageCount == 0)
					{
						// Not can-manage resources => group or single;
						if (ResourceCount > 1)
						{
							ResponsibleId = -1;
							IsResponsibleGroup = true;
						}
						else
						{
							ResponsibleId = (int)reader["PrincipalId"];
							IsResponsibleGroup = false;
						}
					}
				}
			}
		}
		#endregion

		#region --- Save ---

		public void Save(DBHelper target)
		{
			// ProjectId 0 or less is written as NULL. ResponsibleId -1 is written as it is.
			target.RunText("INSERT INTO [INCIDENTS] ([IncidentId], [UID], [ProjectId], [CreatorId], [Title], [Description], [Resolution], [Workaround], [CreationDate], [TypeId], [PriorityId], [SeverityId], [IsEmail], [MailSenderEmail], [StateId], [TaskTime], [IncidentBoxId], [ResponsibleId], [IsResponsibleGroup]) VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19)", 
				DBHelper.MP("@p1", SqlDbType.Int, IncidentId),
				DBHelper.MP("@p2", SqlDbType.UniqueIdentifier, UID),
				DBHelper.MP("@p3", SqlDbType.Int, (ProjectId > 0) ? (object)ProjectId : (object)DBNull.Value),
				DBHelper.MP("@p4", SqlDbType.Int, CreatorId),
				DBHelper.MP("@p5", SqlDbType.NVarChar, 255, Title),
				DBHelper.MP("@p6", SqlDbType.NText, Description),
				DBHelper.MP("@p7", SqlDbType.NText, Resolution),
				DBHelper.MP("@p8", SqlDbType.NText, Workaround),
				DBHelper.MP("@p9", SqlDbType.DateTime, CreationDate),
				DBHelper.MP("@p10", SqlDbType.Int, TypeId),
				DBHelper.MP("@p11", SqlDbType.Int, PriorityId),
				DBHelper.MP("@p12", SqlDbType.Int, SeverityId),
				DBHelper.MP("@p13", SqlDbType.Bit, IsEmail),
				DBHelper.MP("@p14", SqlDbType.NVarChar, 250, MailSenderEmail),
				DBHelper.MP("@p15", SqlDbType.Int, StateId),
				DBHelper.MP("@p16", SqlDbType.Int, TaskTime),
				DBHelper.MP("@p17", SqlDbType.Int, IncidentBoxId),
				DBHelper.MP("@p18", SqlDbType.Int, ResponsibleId),
				DBHelper.MP("@p19", SqlDbType.Bit, IsResponsibleGroup)
				);

			if (ForumId < 0)
			{
				// The key matches the one LoadList joins on and the "IncidentId_%" pattern
				// MyForumNode.LoadFiles filters by.
				ForumId = target.RunSPInteger("fsc_ForumCreate",
					DBHelper.MP("@ContainerKey", SqlDbType.NVarChar, 50, "IncidentId_" + IncidentId),
					DBHelper.MP("@Name", SqlDbType.NVarChar, 255, ""),
					DBHelper.MP("@Description", SqlDbType.NText, DBNull.Value),
					DBHelper.MP("@Created", SqlDbType.DateTime, DateTime.UtcNow)
					);
			}

			if (ThreadId < 0)
			{
				// Uses ForumId, which may have been created just above, so this runs after the
				// forum step.
				ThreadId = target.RunSPInteger("fsc_ForumThreadCreate",
					DBHelper.MP("@ForumId", SqlDbType.Int, ForumId),
					DBHelper.MP("@Name", SqlDbType.NVarChar, 255, ""),
					DBHelper.MP("@Created", SqlDbType.DateTime, DateTime.UtcNow)
					);
			}
		}

		/// <summary>
		/// If some resources can manage, exactly those become responsible. Otherwise every resource
		/// does. An incident with no resources is left unchanged.
		/// </summary>
		public void UpdateResources(DBHelper target)
		{
			if (CanManageCount > 0)
				target.RunText(@"UPDATE [INCIDENT_RESOURCES] SET [IsResponsible] = [CanManage] WHERE [IncidentId] = " + IncidentId);
			else if (ResourceCount > 0)
				target.RunText(@"UPDATE [INCIDENT_RESOURCES] SET [IsResponsible] = 1 WHERE [IncidentId] = " + IncidentId);
		}

		#endregion
	}
}
