/*
 * Adds a code and a float rate to the user fields.
 */
using Mediachase.MetaDataPlus.Common;

namespace Mediachase.Ibn.ObjectModel
{
    public class TeamMember:User
    {
        public string Code;
        public float Rate;
    }
}
