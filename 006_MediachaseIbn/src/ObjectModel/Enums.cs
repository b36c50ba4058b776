/*
 * Declares the integer-backed enumerations that the object model classes use for completion rules,
 * dictionary kinds, event kinds, object kinds, resource state and kind, timesheet status and user
 * activity.
 */
namespace Mediachase.Ibn.ObjectModel
{
	#region CompletionType
	/// <summary>
	/// Completion type.
	/// </summary>
	public enum CompletionType:int
	{
        /// <summary>
        /// Members without explicit values are numbered from zero in declaration order, so
        /// Everybody is 0 and Anyone is 1.
        /// </summary>
        Everybody,
        Anyone,
	}
	#endregion

	#region DictionaryType
	/// <summary>
	/// Dictionary type.
	/// </summary>
	public enum DictionaryType:int
	{
		/// <summary>
		/// The values are written out, so reordering these members does not change the number
		/// stored for each one.
		/// </summary>
		Client = 0,
		Currency = 1,
		GeneralCategory = 2,
		IssueCategory = 3,
		IssueSeverity = 4,
		IssueStatus = 5,
		IssueType = 6,
		Priority = 7,
		ProjectCategory = 8,
		ProjectPhase = 9,
		ProjectStatus = 10,
		ProjectType = 11,
	}
	#endregion

    #region Event Types
    /// <summary>
    /// Specifies available event types.
    /// </summary>
    public enum EventTypes : int
    {
        Event,
        Meeting,
        Appointment
    }
    #endregion

	#region ObjectType
	/// <summary>
	/// Numbering is implicit, from Issue = 0 to Event = 10, so inserting a member before the end
	/// shifts the value of every member after it.
	/// </summary>
	public enum ObjectType:int
	{
        Issue,
        Task,
        Todo,
        Portfolio,
        Project,
        Resource,
        User,
        Timesheet,
        WeekTimesheet,
        ContactGroup,
        Event,
	}
	#endregion

	#region ResourceState
	public enum ResourceState:int
	{
        Waiting,
        Accepted,
        Rejected,
	}
	#endregion

	#region ResourceType
	public enum ResourceType:int
	{
        User,
        Group,
	}
	#endregion

	#region TimesheetStatus
	public enum TimesheetStatus:int
	{
		/// <summary>
		/// Explicit values from 0 to 3 keep each status number fixed if the members are reordered.
		/// </summary>
		NotSent = 0,
		Pending = 1,
		Denied = 2,
		Approved = 3,
	}
	#endregion

	#region UserActivity
	public enum UserActivity:int
	{
        Active,
        NotActive,
        Pending,
	}
	#endregion
}
