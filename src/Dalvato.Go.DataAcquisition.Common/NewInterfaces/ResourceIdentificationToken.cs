/*
 * State of a resource identification request: it starts incomplete, with unknown error state and
 * no completion time, and stamps its creation with local time.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
    public class ResourceIdentificationToken
    {
        public ResourceIdentificationToken()
        {
            IsComplete = false;
            HasErrors = null;
            CreationTime = DateTime.Now;
            // Resources and NetworkCommands are not created here and stay null until a caller
            // assigns them.
            CompletionTime = null;
        }

        public bool IsComplete { get; set; }
        public bool? HasErrors { get; set; }
        public DateTime CreationTime { get; private set; }
        public DateTime? CompletionTime { get; set; }
        public Dictionary<ResourceId, ResourceIdentificationInfo> Resources { get; set; }
        public HashSet<ResourceId> NetworkCommands { get; set; }
    }
}
