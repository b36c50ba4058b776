/*
 * Holds one timesheet line: a description, its parent week timesheet, seven integer day fields, an
 * integer approval value and a rate.
 */
using Mediachase.MetaDataPlus.Common;

namespace Mediachase.Ibn.ObjectModel
{
    public class Timesheet:IbnObject
    {
        public string Description;
        public WeekTimesheet WeekTimesheet;
        public int Day1;
        public int Day2;
        public int Day3;
        public int Day4;
        public int Day5;
        public int Day6;
        public int Day7;
        public int Approved;
        public float Rate;
    }
}
