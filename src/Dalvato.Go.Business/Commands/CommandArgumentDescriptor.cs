/*
 * Copies the Id, value type and translatable description of a data-acquisition argument into a
 * read-only descriptor. The values are taken once in Create and stay fixed afterwards, because the
 * setters are private.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Commands
{
    public sealed class CommandArgumentDescriptor
    {
        public TranslatableDescription Description { get; private set; }
        public string Id { get; private set; }
        public DataValueType Type { get; private set; }


        internal static CommandArgumentDescriptor Create(ISingleCommandArgument input)
        {
            var result = new CommandArgumentDescriptor
            {
                Id = input.Id,
                Type = input.ValueType,
                Description = input.Description
            };

            return result;
        }
    }
}
