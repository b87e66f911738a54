/*
 * Models a lockable application function: actors register to use it, and actors registered on any
 * of its dependencies lock it for other actors. CanBeAccessedBy combines availability, lock and
 * permission checks into flags, and registerActor registers only when no flag is set. An optional
 * rollback procedure is scheduled per actor through an Awaker; when it fires it runs under
 * _rollbackingSynchronization, and the actor is then released. ReleaseBy, ForceRelease and the
 * awaker callback all remove actors and disable their awakers under that same lock.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Licensing;
using Dalvato.Go.Trace;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Functions
{
    public sealed class BusinessFunction
    {
        #region Declarations

        /// <summary>
        /// Guards the rollback awaker map and serialises running rollbacks with releases. Monitor
        /// locks are re-entrant, so the nested locks in ReleaseBy and the terminate handler do not
        /// deadlock.
        /// </summary>
        readonly object _rollbackingSynchronization = new object();
        TimeSpan _defaultTimeout;
        #endregion

        #region Constructors

        BusinessFunction(int id, TranslationEntry name) : this(id, name, null, null) { }

        /// <summary>
        /// Dependencies go through AddDependency so duplicates are skipped; the permission
        /// dictionary is copied, so later changes by the caller do not reach this function.
        /// </summary>
        BusinessFunction(int id, TranslationEntry name, IEnumerable<BusinessFunction> dependencies, IDictionary<Permission, int> permissionValues)
        {
            Id = id;
            Name = name;
            IsEnabled = true;

            if (dependencies != null)
                foreach (BusinessFunction dependency in dependencies) AddDependency(dependency);

            if (permissionValues != null)
                PermissionValueDictionary = new Dictionary<Permission, int>(permissionValues);
        }

        #endregion

        #region Static Methods & Factories

        /// <summary>
        /// Factory for the static function set: one permission with its required value, and a
        /// default rollback timeout that falls back to the global setting when none is given.
        /// </summary>
        internal static BusinessFunction Create(int id, TranslationEntry name, Permission permission, int permissionValue, TimeSpan? defaultTimeout = null)
        {
            BusinessFunction businessFunction = new BusinessFunction(id, name);
            businessFunction.AddPermission(permission, permissionValue);
            businessFunction.SetDefaultTimeout(defaultTimeout);
            return businessFunction;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers without a rollback, so the actor stays registered until released explicitly.
        /// </summary>
        public BusinessFunctionAccessingResult AccessBy(IActor actor)
        {
            return registerActor(actor, null, null);
        }

        /// <summary>
        /// The timeout is clamped into the configured minimum and maximum before the rollback
        /// awaker is armed; it only takes effect when rollback is not null.
        /// </summary>
        public BusinessFunctionAccessingResult AccessBy(IActor actor, Action rollback, TimeSpan timeout)
        {
            timeout = Utilities.Between(timeout, GenericSettings.BusinessFunctionMinimumTimeout, GenericSettings.BusinessFunctionMaximumTimeout);
            return registerActor(actor, rollback, timeout);
        }

        /// <summary>
        /// Checks against a copy of the list, so adding the same function twice keeps one entry.
        /// </summary>
        public void AddDependency(BusinessFunction newDependency)
        {
            if (!Dependencies.Contains(newDependency))
                DependencyList.Add(newDependency);
        }

        public void AddPermission(Permission permission, int requiredValue)
        {
            // Overwrites the required value if the permission is already present.
            PermissionValueDictionary[permission] = requiredValue;
        }

        /// <summary>
        /// Flags accumulate, so one call can report NotAvailable, Locked and PermissionDenied
        /// together; Ok means none applied. An actor already registered here, or the only actor
        /// holding the dependencies, is not locked out. Example: actor A holds Commands and asks
        /// for a function depending on Commands; A is the only locker, so there is no Locked flag.
        /// If actor B also holds another dependency, there are two lockers and A gets Locked.
        /// </summary>
        public BusinessFunctionAccessingResult CanBeAccessedBy(IActor actor)
        {
            BusinessFunctionAccessingResult result = BusinessFunctionAccessingResult.Ok;

            if (!IsEnabled)
                result |= BusinessFunctionAccessingResult.NotAvailable;

            if (!RegisteredActorList.Contains(actor) && HasLockedDependencies() && !IsTheOnlyLocker(actor))
                result |= BusinessFunctionAccessingResult.Locked;

            if (actor is IPermissionBoundActor asPermissionBoundActor && HasNegatedPermissions(asPermissionBoundActor))
                result |= BusinessFunctionAccessingResult.PermissionDenied;

            return result;
        }

        public void ForceRelease()
        {
            // Dependencies are released before this function's own actors.
            foreach (BusinessFunction dependency in Dependencies)
            {
                // Forcing dependency release
                dependency.ForceRelease();
            }

            // Taking the lock waits for a running rollback to finish before awakers are disabled
            // and actors released.
            lock (_rollbackingSynchronization)
            {
                // Releasing awaked rollbacking procedures for this function
                foreach (IActor registeredActor in RollbackAwakers.AValues)
                    RollbackAwakers[registeredActor].Disable();

                RollbackAwakers.Clear();

                // Releasing this function
                RegisteredActors.ForEach(ReleaseBy);
            }
        }

        public List<BusinessFunction> GetLockingFunctions(IActor actor)
        {
            // Returns the dependencies on which this actor is registered, that is, the ones it is
            // itself locking.
            return Dependencies.FindAll(f => f.RegisteredActors.Contains(actor));
        }

        public bool HasLockedDependencies()
        {
            return Dependencies.Exists(f => f.RegisteredActors.Count > 0);
        }

        /// <summary>
        /// True as soon as one required permission is not granted to the actor at its required
        /// value; a function without permissions denies nobody.
        /// </summary>
        public bool HasNegatedPermissions(IPermissionBoundActor permissionBoundActor)
        {
            foreach (KeyValuePair<Permission, int> permissionValuePair in PermissionValueDictionary)
            {
                if (!permissionValuePair.Key.IsPermissionBoundActorAllowed(permissionBoundActor, permissionValuePair.Value))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True only when exactly one actor is registered across all dependencies and it equals the
        /// given actor.
        /// </summary>
        private bool IsTheOnlyLocker(IActor actor)
        {
            List<IActor> lockingActors = (List<IActor>)LockingActors;
            return lockingActors.Count == 1 && Equals(lockingActors[0], actor);
        }

        private BusinessFunctionAccessingResult registerActor(IActor actor, Action rollbackProcedure, TimeSpan? timeout)
        {
            // Registration and rollback scheduling happen only when every check passes; the flags
            // are returned either way.
            BusinessFunctionAccessingResult accessingResult = CanBeAccessedBy(actor);

            if (accessingResult == BusinessFunctionAccessingResult.Ok)
            {
                // Adding actor to the management list
                if (!RegisteredActors.Contains(actor) && actor != null)
                    RegisteredActorList.Add(actor);

                // Registering rollback procedure
                if (rollbackProcedure != null)
                {
                    lock (_rollbackingSynchronization)
                    {
                        // The rollback runs inside the same lock as releases, so a concurrent
                        // ReleaseBy waits until it ends, and IsLocked reads false while it runs.
                        Awaker rollbackAwaker = new Awaker(new Activity($"Rollbacking {Name.Translate(GenericSettings.SystemLanguage)} business function", () =>
                        {
                            lock (_rollbackingSynchronization)
                            {
                                IsRollBacking = true;
                                rollbackProcedure.Invoke();
                                IsRollBacking = false;
                            }
                        }));

                        rollbackAwaker.ActivityTerminated += Rollback_ActivityTerminated;
                        // Each actor keeps at most one pending rollback: a newer registration
                        // unsubscribes and disables the previous awaker, so only the latest
                        // timeout applies.
                        if (RollbackAwakers.ContainsA(actor))
                        {
                            Awaker previousAwaker = RollbackAwakers[actor];
                            RollbackAwakers.Remove(actor);
                            previousAwaker.ActivityTerminated -= Rollback_ActivityTerminated;
                            previousAwaker.Disable();
                        }
                        RollbackAwakers.Add(actor, rollbackAwaker);

                        // Without an explicit timeout the function's DefaultTimeout is used.
                        rollbackAwaker.Enable(timeout.HasValue ? timeout.Value : DefaultTimeout);
                    }
                }
            }

            return accessingResult;
        }

        public void ReleaseBy(IActor actor)
        {
            lock (_rollbackingSynchronization)
            {
                ReleaseByActor(actor);
            }
        }

        private void ReleaseByActor(IActor actor)
        {
            // Both callers already hold the lock; the actor leaves the registered list before its
            // awaker is disabled.
            RegisteredActorList.Remove(actor);

            lock (_rollbackingSynchronization)
            {
                if (RollbackAwakers.ContainsA(actor))
                {
                    Awaker waker = RollbackAwakers[actor];
                    RollbackAwakers.Remove(actor);
                    waker.ActivityTerminated -= Rollback_ActivityTerminated;
                    waker.Disable();
                }
            }
        }

        /// <summary>
        /// Runs when a rollback activity ends; the map is looked up by awaker to find the actor it
        /// belonged to, which is then released.
        /// </summary>
        private void Rollback_ActivityTerminated(object sender, EventArgs e)
        {
            if (sender is Awaker)
                lock (_rollbackingSynchronization)
                {
                    ReleaseByActor(RollbackAwakers[sender as Awaker]);
                }
        }

        private void SetDefaultTimeout(TimeSpan? timeout)
        {
            if (timeout.HasValue)
                DefaultTimeout = timeout.Value;
            else
                DefaultTimeout = GenericSettings.BusinessFunctionDefaultTimeout;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", Id, Name.Translate(GenericSettings.SystemLanguage));
        }

        #endregion

        #region Internal Properties

        internal int Id { get; private set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Values outside the configured minimum and maximum are ignored, leaving the previous
        /// value, TimeSpan.Zero on a new instance.
        /// </summary>
        private TimeSpan DefaultTimeout
        {
            get => _defaultTimeout;
            set
            {
                if (value <= GenericSettings.BusinessFunctionMaximumTimeout &&
                    value >= GenericSettings.BusinessFunctionMinimumTimeout)
                    _defaultTimeout = value;
            }
        }

        /// <summary>
        /// Created on first use, like the permission, actor and awaker collections below.
        /// </summary>
        private List<BusinessFunction> DependencyList
        {
            get
            {
                if (_dependencies == null)
                    _dependencies = new List<BusinessFunction>();

                return _dependencies;
            }
        }
        List<BusinessFunction> _dependencies;

        private bool IsEnabled { get; set; }

        private bool IsRollBacking { get; set; }

        private Dictionary<Permission, int> PermissionValueDictionary
        {
            get
            {
                if (_permissionValues == null)
                    _permissionValues = new Dictionary<Permission, int>();

                return _permissionValues;
            }
            set
            {
                _permissionValues = value;
            }
        }
        Dictionary<Permission, int> _permissionValues;

        private List<IActor> RegisteredActorList
        {
            get
            {
                if (_registeredActors == null)
                    _registeredActors = new List<IActor>();

                return _registeredActors;
            }
        }
        List<IActor> _registeredActors;

        private Map<IActor, Awaker> RollbackAwakers
        {
            get
            {
                if (_rollbackAwakers == null)
                    _rollbackAwakers = new Map<IActor, Awaker>();

                return _rollbackAwakers;
            }
        }
        Map<IActor, Awaker> _rollbackAwakers;

        #endregion

        #region Public Properties

        /// <summary>
        /// The public collection properties return copies, so callers cannot change internal state
        /// through them.
        /// </summary>
        public List<BusinessFunction> Dependencies => new List<BusinessFunction>(DependencyList);

        /// <summary>
        /// Any actor registered on a dependency makes this locked, except while a rollback is
        /// running.
        /// </summary>
        public bool IsLocked => !IsRollBacking && LockingActors.Count > 0;

        /// <summary>
        /// Actors registered on all dependencies together; for a function that depends on itself
        /// this includes its own actors.
        /// </summary>
        public Set<IActor> LockingActors
        {
            get
            {
                Set<IActor> lockingActors = new Set<IActor>();

                foreach (BusinessFunction f in DependencyList)
                    lockingActors.AddRange(f.RegisteredActors);

                return lockingActors;
            }
        }

        public TranslationEntry Name { get; private set; }

        public List<Permission> Permissions
        {
            get
            {
                List<Permission> functionPermissions = new List<Permission>(PermissionValueDictionary.Count);

                foreach (Permission p in PermissionValueDictionary.Keys)
                    functionPermissions.Add(p);

                return functionPermissions;
            }
        }

        public Dictionary<Permission, int> PermissionValues => new Dictionary<Permission, int>(PermissionValueDictionary);

        public List<IActor> RegisteredActors => new List<IActor>(RegisteredActorList);

        #endregion
    }
}
