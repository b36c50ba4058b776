using Mediachase.MetaDataPlus.Common;

namespace Mediachase.Ibn.ObjectModel
{
    public class Task:IbnObject
    {
        public User Manager;
        public string Description;
        public User CreatedBy;
        public IbnDateTime CreatedDate;
        public User UpdatedBy;
        public IbnDateTime UpdatedDate;
        public DictionaryItem Priority;
        public Project Project;
        public IbnDateTime StartDate;
        public IbnDateTime FinishDate;
        /// <summary>
        /// This is a plain int, and the class enforces no range on it.
        /// </summary>
        public int PercentCompleted;
        public bool IsCompleted;
        public bool IsSummary;
        public string OutlineNumber;
        public int OutlineLevel;
        public CompletionType CompletionType;
        public DictionaryItem[] GeneralCategories;
        public bool MustBeConfirmed;
        public bool IsMilestone;
        public Resource[] Resources;
        public Comment[] Comments;
        public Todo[] Todos;
        public Timesheet[] Timesheets;
    }
}
