/*
 * Holds a to-do item's data as public fields: its manager, creator and updater with their times,
 * priority, progress, start and due dates, who completed it and when, and its categories,
 * resources and comments.
 */
using Mediachase.MetaDataPlus.Common;

namespace Mediachase.Ibn.ObjectModel
{
    public class Todo:IbnObject
    {
        public User Manager;
        public string Description;
        public User CreatedBy;
        public IbnDateTime CreatedDate;
        public User UpdatedBy;
        public IbnDateTime UpdatedDate;
        public DictionaryItem Priority;
        public int OverallProgress;
        public IbnDateTime StartDate;
        public IbnDateTime DueDate;
        public User CompletedBy;
        public IbnDateTime ActualFinishDate;
        public DictionaryItem[] GeneralCategories;
        public Resource[] Resources;
        public Comment[] Comments;
    }
}
