/*
 * Keeps the in-memory list of user groups and their users in step with the persistence store. The
 * constructor loads every stored group, its permission settings and its users. It adds groups
 * through the base Introduce so that nothing loaded is saved again. It then adds a virtual
 * "Services" group holding two virtual service users, renaming any stored group or user that
 * already has those names. Public overrides and static helpers write changes through
 * PersistenceManager, and virtual groups and users are skipped.
 */
using Dalvato.Go.Backend.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Supervisor.Collections
{
  public sealed class Accounts : SynchronizedList<UserGroup>
  {    
    private User _administrator;
    private UserGroup _administrators;
    private static int nextVirtualUserId = 100000;

    public UserGroup Administrators
    {
      // The group is cached once found, but a null result is not cached, so the search runs again
      // on each later call.
      get { return _administrators ?? (_administrators = this.FirstOrDefault(g => g.IsDefaultAdministratorsGroup)); }
    }

    public List<UserGroup> Groups
    {
      get
      {
        // Returns a new list built from the internal list, so callers can enumerate or change it
        // without touching the collection.
        List<UserGroup> rawSource = InternalList;
        List<UserGroup> users = new List<UserGroup>(rawSource.Count);
        users.AddRange(rawSource);
        return users;
      }
    }

    public static bool Delete(User user, bool evenIfVirtual = false)
    {
      // Virtual users are removed only when the caller passes evenIfVirtual; the store is touched
      // only after the group accepts the removal.
      if (user.IsVirtual && !evenIfVirtual)
        return false;

      if (!user.Group.RemoveUser(user, evenIfVirtual))
        return false;

      PersistenceManager.Instance.DeleteUser(user);
      return true;
    }

    public static void Persist(User user)
    {
      if (user.IsVirtual)
        return;

      // An invalid landing page is replaced with the fallback before saving, as the loader does.
      if (!HomeElectableRoutePatterns.Check(user.LandingPageXml))
        user.LandingPageXml = HomeElectableRoutePatterns.FallbackLandingPage;

      PersistenceManager.Instance.SaveUser(user);
    }

    internal Accounts()
    {
      foreach (UserGroup group in PersistenceManager.Instance.LoadUserGroups())
      {
        // Uses the base Introduce so that groups just loaded are not saved back.
        base.Introduce(group);

        foreach (PermissionSetting setting in PersistenceManager.Instance.LoadPermissionSettings(group))
          PermissionSettingCollection.Instance.Set(setting.Permission, group, setting.Level);

        foreach (User user in PersistenceManager.Instance.LoadUsers(group))
        {
          if (!HomeElectableRoutePatterns.Check(user.LandingPageXml))
            user.LandingPageXml = HomeElectableRoutePatterns.FallbackLandingPage;

          group.AddUser(user);
        }
      }

	    this.IntroduceServiceUsers();
    }

    public UserGroup GetGroup(int groupId)
    {
      return this.FirstOrDefault(g => !g.IsVirtual && g.PersistenceState.Id == groupId);
    }

    public User GetUser(string userName, bool caseSensitive)
    {
      foreach (UserGroup group in InternalList)
      {
        // The case-insensitive match lowercases both names, and the first match in list order
        // wins.
        User user = caseSensitive ? group.Users.Find(u => u.Name.Equals(userName)) : group.Users.Find(u => u.Name.ToLower().Equals(userName.ToLower()));

        if (user != null)
          return user;
      }

      return null;
    }

    public User GetUser(int userId)
    {
      foreach (UserGroup group in InternalList)
      {
        User user = group[userId];
        if (user != null)
          return user;
      }

      return null;
    }

    public override bool Introduce(UserGroup item)
    {
      if (!item.IsVirtual)
      {
        PersistenceManager.Instance.SaveUserGroup(item);
        foreach (PermissionSetting setting in item.PermissionSettings)
          PersistenceManager.Instance.SavePermissionSetting(item, setting);
      }

      return base.Introduce(item);
    }

    public override bool Remove(UserGroup item)
    {
      if (item == null)
        return false;

      // The default administrators group can never be removed.
      if (item.IsDefaultAdministratorsGroup)
        return false;

      if (!base.Remove(item))
        return false;

      // Stored data is deleted only after the group has left the list.
      if (!item.IsVirtual)
      {
        PersistenceManager.Instance.DeletePermissionSettings(item);
        PersistenceManager.Instance.DeleteUsers(item);
        PersistenceManager.Instance.DeleteUserGroup(item);
      }

      return true;
    }

    internal User Administrator
    {
      get
      {
        // Cached like Administrators: a missing default administrator is searched for again on
        // each call.
        return _administrator ?? (_administrator = Users.FirstOrDefault(u => u.IsDefaultAdministrator));
      }
    }

    #region Private Methods

    private IEnumerable<User> Users
    {
      get { return this.SelectMany(group => group.Users); }
    }

    private UserGroup IntroduceServicesVirtualGroup()
    {
      // Finding the group uses a case-sensitive name match, while the backup-name check below
      // ignores case.
      UserGroup group = this.Groups.FirstOrDefault(g => g.Name == "Services");
      if (group != null && !group.IsVirtual)
      {
        // A stored group with real users is kept under a new name; an empty one is removed.
        // Example: if "Services (backup)" exists, the index becomes 2 and the name "Services
        // (backup 2)".
        if (group.Users.Count(u => !u.IsVirtual) > 0)
        {
          int backupIndex = 1;
          string candidate = group.Name + " (backup)";

          while (this.Groups.Any(g => string.Equals(g.Name, candidate, StringComparison.InvariantCultureIgnoreCase)))
          {
            backupIndex++;
            candidate = string.Format("{0} (backup {1})", group.Name, backupIndex);
          }
          group.Name = candidate;
          Introduce(group);
        }
        else
        {
          Remove(group);
        }
        // Clearing the reference forces a fresh virtual group below.
        group = null;
      }

      if (group == null)
        group = new UserGroup("Services") { IsVirtual = true };

      // The group receives the permission with id 110 and is always enabled.
      Permission permission = UserPermissions.Instance.GetPermission(110);
      group.SetPermission(permission);
      group.IsEnabled = true;
      Introduce(group);
      return group;
    }

    private void IntroduceServiceUsers()
    {
      UserGroup serviceGroup = IntroduceServicesVirtualGroup();
      IntroduceVirtualUser("EWS Service", "", (bool)GenericSettings.EwsEnabled, serviceGroup);
      IntroduceVirtualUser("Algorithms", "0", LicensePermissions.Instance.IsSoftLogicEnabled(), serviceGroup);
    }

    private User IntroduceVirtualUser(string userName, string password, bool enabled, UserGroup group)
    {
      User user = Users.FirstOrDefault(u => string.Equals(u.Name, userName, StringComparison.InvariantCultureIgnoreCase));
      if (user != null && !user.IsVirtual)
      {
        int backupIndex = 1;
        string candidate = user.Name + " (backup)";

        // Same renaming as for groups, checked across the users of all groups.
        while (Users.Any(u => string.Equals(u.Name, candidate, StringComparison.InvariantCultureIgnoreCase)))
        {
          backupIndex++;
          candidate = string.Format("{0} (backup {1})", user.Name, backupIndex);
        }
        user.Name = candidate;
        Persist(user);
        user = null;
      }

      if (user == null)
        user = new User(userName) { IsVirtual = true };

      // New virtual users take ids from a static counter that starts at 100000 and increases with
      // each user.
      if (user.PersistenceState.IsNew)
        user.PersistenceState.SetId(nextVirtualUserId++);

      user.IsEnabled = enabled;
      user.SetPassword(password, password);
      group.AddUser(user);
      return user;
    }

    #endregion
  }
}
