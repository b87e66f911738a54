/*
 * Describes the execute-command action to the action framework. It identifies the action by a
 * fixed Guid, reports its enumerated type as Undefined, delegates settings text conversion to
 * ExecuteCommandSettings, and creates ExecuteCommandAction instances bound to itself.
 */
namespace Dalvato.Go.Business.Actions
{
    using System;

    using Network;

    public class ExecuteCommandActionType : BusinessActionType<ExecuteCommandSettings, IGeneralHierarchy>
    {
        /// <summary>
        /// The id is constant, so this type keeps the same identity in every run.
        /// </summary>
        private static readonly Guid StaticId = new Guid("18799209-1112-40ad-8DBC-0D6DFB8F769B");

        internal override ExecuteCommandSettings DeserializeSettings(string serializedSettings) => ExecuteCommandSettings.Deserialize(serializedSettings);
        internal override string SerializeSettings(ExecuteCommandSettings settings) => ExecuteCommandSettings.Serialize(settings);

        public override EnumeratedActionType ActionType => EnumeratedActionType.Undefined;
        public override Guid Id => StaticId;

        protected override BusinessAction<ExecuteCommandSettings, IGeneralHierarchy> Create()
        {
            return new ExecuteCommandAction(this);
        }
    }
}
