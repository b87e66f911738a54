/*
 * Stores a subscription's Subscribe request along with its UTC request time and its last
 * notification poll time.
 */
using System;
using Dalvato.Go.Ews.Models.Ews;

namespace Dalvato.Go.Ews.Models
{
    public class SubscriptionStorageModel
    {
        public Subscribe Subscribe { get; set; }

        public DateTime RequestDateUtc { get; set; }

        public DateTime? LastNotificationRequestDateUtc { get; set; }
    }
}
