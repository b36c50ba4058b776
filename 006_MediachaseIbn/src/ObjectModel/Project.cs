namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// Identifies a IBN project
	/// </summary>
	public class Project : IbnObject
	{
		public User Manager;
		public DictionaryItem Status;
		public string Description;
		public User CreatedBy;
		public IbnDateTime CreatedDate;
		public User UpdatedBy;
		public IbnDateTime UpdatedDate;
		public User ExecutiveManager;
		public Calendar Calendar;
		public DictionaryItem Currency;
		public DictionaryItem ProjectType;
		public DictionaryItem Priority;
		public DictionaryItem Phase;
		/// <summary>
		/// Start, target end, estimated end and actual end are separate fields.
		/// </summary>
		public IbnDateTime StartDate;
		public IbnDateTime TargetEndDate;
		public IbnDateTime EstimatedEndDate;
		public IbnDateTime ActualEndDate;
		/// <summary>
		/// No range is enforced here.
		/// </summary>
		public int OverallProgress;
		public DictionaryItem Client;
		public DictionaryItem[] GeneralCategories;
		public DictionaryItem[] ProjectCategories;
		public string Goals;
		public string Deliverables;
		public string Scope;
		/// <summary>
		/// Callers set these arrays directly.
		/// </summary>
		public TeamMember[] Team;
		public Portfolio[] Portfolios;
		public Project[] RelatedProjects;
		public Comment[] Comments;
		public Task[] Tasks;
		public Todo[] Todos;
		public Issue[] Issues;
	}
}
