/*
 * A selectable, named IDModel tagged with one RSPermission value. Both are set at construction,
 * and IsSelected starts false.
 */
using Utility.Enums;

namespace Utility.Model
{
    public class RSPermissionModel : IDModel
    {
        public RSPermissionModel(string name,RSPermission _rsPermission)
            : base()
        {
            Name = name;
            RSPermission = _rsPermission;
        }

        public RSPermission RSPermission
        {
            get;
            set;
        }
    }
}
