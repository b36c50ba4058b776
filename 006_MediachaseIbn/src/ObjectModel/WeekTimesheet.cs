/*
 * Holds one user's timesheet week for a project: its start date, status, manager comment and last
 * update.
 */
using Mediachase.MetaDataPlus.Common;

namespace Mediachase.Ibn.ObjectModel
{
    public class WeekTimesheet:IbnObject
    {
        public User User;
        public User UpdatedBy;
        public IbnDateTime UpdatedDate;
        public string ManagerComment;
        public Project Project;
        public IbnDateTime StartDate;
        public TimesheetStatus Status;
    }
}
