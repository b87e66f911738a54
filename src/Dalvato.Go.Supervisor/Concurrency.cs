/*
 * Grants and releases user access to business functions, and every entry point runs under one
 * shared lock. Each public method looks up the account actor by the user's name and looks up the
 * function by its id. Registering and verifying both go through Check, which first asks every
 * remembered user's linked session to check its state. Check then turns the function's access
 * result into an ActionResult with a message that depends on the culture. Only a successful
 * registration marks the function as accessed by the actor, and the release methods undo that for
 * one function or for all of them.
 */
using System.Linq;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Supervisor
{
    public static class Concurrency
    {
        /// <summary>
        /// All methods share this lock, Check included. Monitor locks are re-entrant, so Check can
        /// take it again while a public method on the same thread already holds it.
        /// </summary>
        private static readonly object Synch = new object();
        /// <summary>
        /// Register and both release methods add every non-null user they receive, and verification
        /// adds none. Check walks this set on each call.
        /// </summary>
        private static readonly Set<User> Users = new Set<User>();
 
        /// <summary>
        /// The None id succeeds without running Check or touching any function. A null user is
        /// looked up under an empty name.
        /// </summary>
        public static ActionResult RegisterToBusinessFunction(int businessFunctionId, User user)
        {
            lock (Synch)
            {
                if (user != null)
                    Users.Add(user);

                if (businessFunctionId == (int)BusinessFunctionId.None)
                    return ActionResult.Success();

                var businessFunction = BusinessFunctions.GetFunction(businessFunctionId);
                
                var actor = TheSupervisor.Instance.Accounts.GetUser(user != null ? user.Name : string.Empty, false);
                
                var result = Check(businessFunction, actor);

                // Access is recorded only for a real function that passed the check. An unknown id
                // gets success from Check but leaves nothing to access.
                if( businessFunction != null && result.IsSuccessful )
                    businessFunction.AccessBy(actor);

                return result;
            }
        }

        /// <summary>
        /// Does the same lookup and check as registration, but records no access, does not add the
        /// user to Users and has no shortcut for the None id.
        /// </summary>
        public static ActionResult VerifyPermissionAndIfOtherUsersAreLockingFunction(User user, int businessFunctionId)
        {
            lock (Synch)
            {
                var businessAction = BusinessFunctions.GetFunction(businessFunctionId);
                var actor = TheSupervisor.Instance.Accounts.GetUser(user != null ? user.Name : string.Empty, false);

                return Check(businessAction, actor);
            }
        }

        public static void ReleaseAllBusinessFunctions(User user)
        {
            lock (Synch)
            {
                if (user != null)
                    Users.Add(user);

                var actor = TheSupervisor.Instance.Accounts.GetUser(user != null ? user.Name : string.Empty, false);

                // No account for the name means nothing to release.
                if (actor == null)
                {
                    return;
                }

                actor.ReleaseAllBusinessFunctions();
            }
        }

        public static void ReleaseBusinessFunction(int businessFunctionId, User user)
        {
            lock (Synch)
            {
                if (user != null)
                    Users.Add(user);

                // Returns silently for the None id, and below for an unknown function or account.
                if (businessFunctionId == (int)BusinessFunctionId.None)
                    return;

                var businessFunction = BusinessFunctions.GetFunction(businessFunctionId);
                var actor = TheSupervisor.Instance.Accounts.GetUser(user != null ? user.Name : string.Empty, false);

                if (actor == null || businessFunction == null)
                {
                    return;
                }

                businessFunction.ReleaseBy(actor);
            }
        }

        private static ActionResult Check(BusinessFunction function, IActor user)
        {
            lock (Synch)
            {
                // Every remembered session is checked before any access decision, even when the
                // function or actor turns out to be null.
                foreach (User theUser in
                    Supervisor.Concurrency.Users.Where(u => u.LinkedSession != null))
                    theUser.LinkedSession.CheckState();

                if (function == null && user == null)
                    return ActionResult.Success();

                // An unknown function is treated as unrestricted.
                if (function == null)
                    return ActionResult.Success();

                if (user == null)
                    return ActionResult.Error(
                        new Translator(DictionaryConstants.NO_USER_DEFINED.Translate));

                // The result is a flag value, and anything other than Allowed is reported as an
                // error.
                var result = function.CanBeAccessedBy(user);

                if (result != BusinessFunctionAccessingResult.Allowed)
                {
                    Translator errorTranslator = null;

                    // Both flags may be set together; the missing permission is reported first
                    // and returns immediately.
                    if ((result & BusinessFunctionAccessingResult.PermissionDenied) ==
                        BusinessFunctionAccessingResult.PermissionDenied)
                    {
                        // The lambda body runs only when the Translator calls it with a culture,
                        // and then yields "<function name>. <no-permission text>".
                        errorTranslator = new Translator(culture =>
                        {
                            var message = "{0}. {1}";
                            var functionTranslation = function.Name.Translate(culture);
                            var middle = DictionaryConstants.YOU_DONT_POSSESS_PERMISSION_TO_ACCESS_THIS_PAGE.Translate(culture);
                            return string.Format(message, functionTranslation, middle);
                        });
                        return ActionResult.Error(errorTranslator);
                    }
                    
                    if ((result & BusinessFunctionAccessingResult.FunctionIsLockedByOtherActors) ==
                        BusinessFunctionAccessingResult.FunctionIsLockedByOtherActors)
                    {
                        errorTranslator = new Translator(culture =>
                                        {
                                            var middle =
                                                DictionaryConstants.IS_CURRENTLY_LOCKED_BY.Translate(culture);
                                            // Each locking actor becomes "actor (its locking
                                            // functions)". For actor A holding F1 and F2 the text
                                            // reads "<function> <is locked by>: A (<F1, F2
                                            // listed>)", and the locking actors are read when the
                                            // lambda runs.
                                            var reasons =
                                                function.LockingActors.Select(lockingActor => string.Format("{0} ({1})", lockingActor,
                                                    function.GetLockingFunctions(lockingActor).Select(l =>
                                                        l.Name.Translate(culture)).Listing()));
                                            return string.Format("{0} {1}: {2}",
                                                function.Name.Translate(culture), middle, reasons.Listing());
                                        });
                    }

                    // A result with neither flag set gives an error with no message.
                    return errorTranslator != null ? ActionResult.Error(errorTranslator) : ActionResult.Error();
                }

                return ActionResult.Success();
            }
        }
    }
}
