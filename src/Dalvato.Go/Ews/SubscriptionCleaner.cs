/*
 * Runs as a background loop, started by Global.Application_Start, that wakes every 60 minutes and
 * deletes subscription files from SubscriptionsFolder. A file is deleted when it holds no
 * subscription, when its expiration cannot be extracted, or when its request time plus that
 * expiration has passed. Errors are logged and the loop keeps going until cancellation is
 * requested.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Dalvato.Go.Ews.Log;
using Dalvato.Go.Ews.Models;
using Dalvato.Go.Ews.Services;
using Newtonsoft.Json;

namespace Dalvato.Go.Ews
{
    public class SubscriptionCleaner
    {
        /// <summary>
        /// The delay comes before each pass, so the first sweep happens an hour after start.
        /// </summary>
        private readonly TimeSpan _cleaningCycle = TimeSpan.FromMinutes(60);

        public void Sweep(CancellationToken cancellation)
        {
            // On shutdown, the delay throws OperationCanceledException. The exception is logged,
            // and the loop condition then ends the method.
            while (!cancellation.IsCancellationRequested)
            {
                try
                {
                    SweepCycle(cancellation);
                }
                catch (OperationCanceledException)
                {
                    Log.Trace.Default.Trace("Sweeping subscriptions has been canceled.");
                }
                catch (Exception ex)
                {
                    Log.Trace.Default.Error(ex, "Error while sweeping subscriptions.");
                }
            }
        }

        private void SweepCycle(CancellationToken cancellation)
        {
            Task.Delay(_cleaningCycle, cancellation).Wait(cancellation);

            var files = Directory.GetFiles(ImplementationSettings.SubscriptionsFolder);

            foreach (var file in files)
            {
                var content = File.ReadAllText(file);

                // A file that is not valid JSON throws out of this pass; the files after it wait
                // for the next cycle.
                var subscription = JsonConvert.DeserializeObject<SubscriptionStorageModel>(content);

                if (subscription?.Subscribe == null)
                {
                    File.Delete(file);
                    continue;
                }

                ImplementationSettings
                    .ExtractSubscriptionBoundedExpiration(subscription.Subscribe.Expires)
                    .Match(
                        expiration =>
                        {
                            // For example, a subscription requested at 03:00 UTC with a 2-hour
                            // expiration is deleted at the first sweep after 05:00 UTC.
                            if (subscription.RequestDateUtc + expiration < DateTime.UtcNow)
                            {
                                File.Delete(file);
                            }
                        },
                        _ =>
                        {
                            File.Delete(file);
                        });
            }
        }
    }
}
