/*
 * Pairs a command's resource id with its translatable description; no behavior.
 */
namespace Dalvato.Go.Business.Offline
{
    using BusinessObjects;
    using BusinessObjects.Ids;

    public class CommandModel
    {
        public ResourceId Id { get; set; }
        public TranslatableDescription Description { get; set; }
    }
}
