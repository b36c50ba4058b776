/*
 * Holds a person's data as public fields: login, names, contact details, job placement, picture
 * link, activity state, roles, groups and contact group, plus the user who created this record.
 */
using Mediachase.MetaDataPlus.Common;

namespace Mediachase.Ibn.ObjectModel
{
    public class User:IbnObject
    {
        public string Description;
        public User CreatedBy;
        public string Login;
        public string FirstName;
        public string LastName;
        public string Email;
        public string Phone;
        public string Fax;
        public string Mobile;
        public string Position;
        public string Department;
        public string Company;
        public string Location;
        public string PictureUrl;
        public UserActivity Activity;
        public DictionaryItem[] Roles;
        public DictionaryItem[] Groups;
        public ContactGroup ContactGroup;
    }
}
