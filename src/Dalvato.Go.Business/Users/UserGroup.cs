using System.Collections.Generic;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Users
{
    /// <summary>
    /// A group of users; its permission settings bind every user in it.
    /// </summary>
    public class UserGroup : IPermissionSettingProvider, Dalvato.Go.Common.Interfaces.IPersisted<int>
    {
        private string _name;
        private string _description;
        private bool _isEnabled;
        private bool _isDefaultAdministratorsGroup;
        private bool _isRemoved;

        public UserGroup(string name)
        {
            _name = name;
        }

        public Integer1BasedPersistenceState PersistenceState { get; } = new Integer1BasedPersistenceState();

        PersistenceState<int> Dalvato.Go.Common.Interfaces.IPersisted<int>.PersistenceState => PersistenceState;

        public string Name
        {
            get => _name;
            set { _name = value; PersistenceState.Stain(); }
        }

        public string Description
        {
            get => _description;
            set { _description = value; PersistenceState.Stain(); }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set { _isEnabled = value; PersistenceState.Stain(); }
        }

        public bool IsDefaultAdministratorsGroup
        {
            get => _isDefaultAdministratorsGroup;
            set { _isDefaultAdministratorsGroup = value; PersistenceState.Stain(); }
        }

        public bool IsRemoved
        {
            get => _isRemoved;
            set { _isRemoved = value; PersistenceState.Stain(); }
        }

        /// <summary>
        /// Groups the program makes itself (services); they are never stored.
        /// </summary>
        public bool IsVirtual { get; set; }

        public List<User> Users { get; } = new List<User>();

        /// <summary>
        /// The user of the given id in this group, or null.
        /// </summary>
        public User this[int userId] => Users.Find(u => u.PersistenceState.Id == userId);

        public int PermissionSettingPriority => 0;

        public List<PermissionSetting> PermissionSettings { get; } = new List<PermissionSetting>();

        /// <summary>
        /// Moves the user into this group, out of the one it was in.
        /// </summary>
        public void AddUser(User user)
        {
            if (user.Group == this)
                return;
            user.Group?.Users.Remove(user);
            user.Group = this;
            user.PersistenceState.Stain();
            Users.Add(user);
        }

        /// <summary>
        /// Takes the user out of the group; a virtual user only when <paramref name="evenIfVirtual"/>.
        /// </summary>
        public bool RemoveUser(User user, bool evenIfVirtual = false)
        {
            if (user.IsVirtual && !evenIfVirtual)
                return false;
            if (!Users.Remove(user))
                return false;
            user.LastGroupId = PersistenceState.Id;
            user.Group = null;
            return true;
        }

        /// <summary>
        /// Gives the group the permission at its best level.
        /// </summary>
        public void SetPermission(Permission permission) => SetPermission(permission, permission.BestLevel);

        public void SetPermission(Permission permission, int level) => PermissionSettingCollection.Instance.Set(permission, this, level);

        /// <summary>
        /// The level the group gives to the permission.
        /// </summary>
        public int GetPermissionLevel(Permission permission) => PermissionSettingCollection.Instance[permission.Id, this].Level;

        public override string ToString() => Name;
    }
}
