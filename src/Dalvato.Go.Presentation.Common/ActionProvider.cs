/*
 * Static entry point the view uses to reach the supervisor's business actions and the registered
 * action types. Actions lists every action not marked condemned; AllActions includes the condemned
 * ones; Get returns the first action with the given persistence id, or null. IsActionCompatible is
 * true when no listed action concords with the given one, skipping actions whose ids match a
 * non-null entry in the except list. Save and Delete change the supervisor's collection and report
 * through an ActionResult, while Validate and CreateNew first resolve the action type by its Guid.
 */
using System;
using System.Linq;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Constants;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using System.Globalization;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Common
{
   //  ---------------------------------------------------------------------------
   /// <summary>
   /// Provides all the actions exposed by the model to the view.
   /// </summary>
   public static class ActionProvider
   {
      //  ------------------------------------------------------------------------
      private static readonly ActionResult ERROR_ACTION_RESULT = ActionResult.Error(DictionaryConstants.ERROR);

      //  ------------------------------------------------------------------------
      public static ReadOnlyList<AbstractBusinessAction> Actions
      => new ReadOnlyList<AbstractBusinessAction>(TheSupervisor.Instance.BusinessActions.Where(a => !a.IsCondemned));
      //  ------------------------------------------------------------------------
      public static ReadOnlyList<AbstractBusinessAction> AllActions
      => new ReadOnlyList<AbstractBusinessAction>(TheSupervisor.Instance.BusinessActions);
      //  ------------------------------------------------------------------------
      public static AbstractBusinessAction Get(int id)
      => TheSupervisor.Instance.BusinessActions.FirstOrDefault(a => id == a.PersistenceState.Id);
      //  ------------------------------------------------------------------------
      public static bool IsActionCompatible(AbstractBusinessAction action, params AbstractBusinessAction[] except)
      => Actions.All(a => except.Any(x => x != null && x.PersistenceState.Id == a.PersistenceState.Id) || !a.ConcordsWith(action));
      //  ------------------------------------------------------------------------
      public static ActionResult SaveAction(AbstractBusinessAction action, string cultureCode)
      {
         // A null action returns the shared error result, built once with the generic error text.
         if (action == null) return ERROR_ACTION_RESULT;
         TheSupervisor.Instance.BusinessActions.Introduce(action);
         return ActionResult.Success();
      }
      //  ------------------------------------------------------------------------
      public static ActionResult DeleteAction(AbstractBusinessAction action, string cultureCode)
      {
         if (action == null) return ERROR_ACTION_RESULT;

         ActionResult result = ActionResult.Success();

         // Categories holding this action are gathered before removal and copied into a list, so
         // the message can still name them later.
         var tiedCategories = TheSupervisor.Instance.AlarmCategories.Where((AlarmCategory c) => c.Actions.Contains(action)).ToList();
         // The note is added only when the universal alarm category setting is on and at least one
         // category is tied; the result stays a success either way.
         if (GenericSettings.UniversalAlarmCategory &&
             tiedCategories.Count > 0)
         {
            // The categories are joined with ", " and a translated " and " separator, and the
            // words are translated with cultureCode instead of the culture passed to the
            // translator.
            result.SetTranslator(
               (CultureInfo culture) => string.Format(DictionaryConstants.REMOVED_ACTION_WAS_ASSOCIATED_TO_THE_FOLLOWING_CATEGORIES_FORMAT.Translate(cultureCode),
                                     StringHelper.Listing(tiedCategories, ", ", " " + DictionaryConstants.AND.Translate(cultureCode) + " ")));
         }

         // Removal happens for every non-null action, including one that is still tied to
         // categories.
         TheSupervisor.Instance.BusinessActions.Remove(action);
         return result;
      }
      //  ------------------------------------------------------------------------
      public static ActionResult Validate(Guid actionTypeId, string settings, string cultureCode)
      {
         // The type is matched by Guid among the registered types; an unknown Guid gives the error
         // result.
         AbstractBusinessActionType type = BusinessActionTypes.Instance.Types.FirstOrDefault(t => t.Id == actionTypeId);
         if (type == null) return ERROR_ACTION_RESULT;
         if (type.Validate(settings))
         {
            return ActionResult.Success();
         }
         else
         {
            // The message is resolved now in cultureCode, so the translator returns the same text
            // whatever culture it is later given.
            string message = DictionaryFacade.WithModuleAndKey(cultureCode, 1, 30055);
            return ActionResult.Error((CultureInfo c) => message);
         }
      }
      //  ------------------------------------------------------------------------
      public static AbstractBusinessAction CreateNew(Guid actionTypeId, string settings)
      {
         AbstractBusinessActionType type = BusinessActionTypes.Instance.Types.FirstOrDefault(t => t.Id == actionTypeId);
         // An unknown type Guid yields null, which callers must check.
         if (type == null) return null;
         // The settings are not checked here; Validate is the separate step that checks them
         // against the type.
         return type.Create(settings);
      }
   }
}
