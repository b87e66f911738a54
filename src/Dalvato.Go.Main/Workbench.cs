/*
 * Provides hooks for running ad-hoc work inside the service. AsSoonAsPossible stores its argument
 * for workshop code and WhenAllIsInitialized clears it; both hand back _interrupt. The private
 * workshop methods use the running supervisor. They dump template groups to a text file, fill lean
 * history with generated values, print labels through MainService, or send a test email with a
 * mail configuration built by a callback. Workshops that finish their work set _interrupt.
 */
namespace Dalvato.Go.Main
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Dalvato.Go.Business.Connections;
    using Dalvato.Go.Business.Lean;
    using Dalvato.Go.BusinessObjects.Connections;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Common.UIData;
    using Dalvato.Go.Persistence.Manager.Lean;
    using Dalvato.Go.Routing.Common;
    using Dalvato.Go.Supervisor;
    using Dalvato.Go.Supervisor.LeanTemplates;

    /// <summary>
    /// The AsSoonAsPossible and WhenAllIsInitialized hooks always reset the state and return false.
    /// The workshop methods below are only called in DEBUG builds, where they set _interrupt.
    /// </summary>
    public static class Workbench
    {
        /// <summary>
        /// Read only by Workshop_PrinterLabels, which skips its work unless this holds a
        /// MainService.
        /// </summary>
        private static object? _argument;
        private static bool _interrupt;

        public static bool AsSoonAsPossible(object? argument = null) { _argument = argument; _interrupt = false; return _interrupt; }
        
        public static bool WhenAllIsInitialized() { _argument = null; _interrupt = false; return _interrupt; }

        [Conditional("DEBUG")]
        private static void WorkAsSoonAsPossible()
        {
        }

        [Conditional("DEBUG")]
        private static void Workshop_AnalyzeTemplates()
        {
            _interrupt = true;
            // The cast to ILeanPersistenceManager throws InvalidCastException if the supervisor's
            // persistence does not implement it. Workshop_FillLeanDataTable makes the same cast.
            var library = new LeanTemplateLibrary((ILeanPersistenceManager)TheSupervisor.Instance.Persistence, true);
            // Deleting first makes each run rewrite the report instead of appending to an older
            // one. File.Delete ignores a missing file but throws if the folder is missing.
            File.Delete(@"C:\Volatile\TemplateGroups.txt");
            // Templates are grouped by their Communication value, and each group writes one "key
            // => count" line.
            var groups = library.GetAllTemplates().GroupBy(t => t.Communication);
            foreach (var g in groups)
            {
                // Groups with 20 templates or fewer also list each template's model. Larger groups
                // show only their count.
                int c = g.Count();
                File.AppendAllLines(@"C:\Volatile\TemplateGroups.txt", new [] { $"{g.Key} => {c}" });
                if (c<=20) File.AppendAllLines(@"C:\Volatile\TemplateGroups.txt", g.Select(t => $"\t{t.Model.MaskAndPoly} {t.Model.ModelName}"));
            }
        }

        [Conditional("DEBUG")]
        private static void Workshop_FillLeanDataTable()
        {
            // Transactions are turned off so this bulk insert of generated data runs without them.
            GenericSettings.UseTransactions.Value = false;
            // Batches are written every 15 minutes from a fixed start until at passes
            // DateTime.Now, which is read again on each pass. One day of history is 96 batches of
            // 1080 values.
            DateTime at = new DateTime(2020, 1, 17);
            TimeSpan step = TimeSpan.FromMinutes(15);
            List<ResourceCoordinates> coords = new List<ResourceCoordinates>();
            // Builds 60 devices with 5 inputs, 4 statuses and 9 alarms each, which gives 1080
            // resources per timestamp.
            for (int i = 0; i < 60; i++)
            {
                // Devices get ids 0 to 59, and all of them share the first argument 0.
                DeviceCoordinates dc = new DeviceCoordinates(0, new DeviceId(i));

                for (int j = 1; j < 6; j++)
                {
                    coords.Add(dc + ResourceId.Parse($"INP40000-{j}"));
                }

                for (int j = 1; j < 5; j++)
                {
                    coords.Add(dc + ResourceId.Parse($"STA0000{j}"));
                }

                for (int j = 1; j < 10; j++)
                {
                    coords.Add(dc + ResourceId.Parse($"ALM0000{j}"));
                }
            }

            Random rnd = new Random();
            // Capacity is preset to the coordinate count, 1080, because the same keys are refilled
            // at each timestamp.
            Dictionary<ResourceCoordinates, AcquiredValue> values = new Dictionary<ResourceCoordinates, AcquiredValue>(coords.Count);
            while (at < DateTime.Now)
            {
                foreach (var c in coords)
                {
                    object? value = null;
                    AcquiredValueState state = AcquiredValueState.Ok;
                    // The three checks are separate ifs. A resource matching none of them is
                    // logged with a null value and state Ok.
                    if (c.ResourceId.IsAnalogInput)
                    {
                        // NextDouble is in [0, 1), so values fall in [-10, 10). For example, 0.75
                        // gives 5.
                        value = rnd.NextDouble() * 20 - 10;
                        // About 1 analog value in 1000 is marked as a sensor reading error.
                        if (rnd.Next(0, 1000)==0) state = AcquiredValueState.Error;
                    }

                    if (c.ResourceId.IsStatus)
                    {
                        // Next excludes its upper bound, so status values are 0, 1 or 2.
                        value = rnd.Next(0, 3);
                    }

                    if (c.ResourceId.ToString().BeginsWith("ALM"))
                    {
                        // Next(0, 2) gives 0 or 1, so each alarm is true or false with equal odds.
                        value = rnd.Next(0, 2) == 1;
                    }

                    var x = new AcquiredValue(at, value, state);
                    // The same dictionary is reused for every step. Each entry is overwritten with
                    // the current timestamp's value.
                    values.Introduce(c, x);
                }

                ((ILeanPersistenceManager)TheSupervisor.Instance.Persistence).LogValues(at, values.Values, shortLived: false, isVariation: true, asynchronous: false);

                at = at + step;
            }
            // Set only after the last batch. An exception from LogValues leaves it false.
            _interrupt = true;
        }

        [Conditional("DEBUG")]
        private static void Workshop_PrinterLabels()
        {
            // Does nothing unless the argument is a MainService.
            if (_argument is not MainService ms) return;
            ms.PrintLabels("PDFCreator", "SATSSDSP40000");
            ms.PrintLabels("PDFCreator", "SATSSDSP51000");
            _interrupt = true;
        }

        private static void Workshop_SendEmail()
        {
            // The message carries one attachment path. It is sent through RoutingFacade with the
            // settings applied by the local callback below.
            var message = new Message(0, "recipient@mail.example", "Ciao", "Buondì")
            {
                AttachmentFilesPath = new List<string>() { @"C:\temp\Televis\Test.zip", }
            };

            // Each SetField result is combined with &=, which always evaluates its right side.
            // Every field is still set after a failure, and the callback returns false if any one
            // failed.
            static bool SetMailConfiguration(UIData configurationData)
            {
                bool result = true;
                // Avoid Short-Cut Evaluation!
                result &= UIData.SetField("Password", "<redacted>", configurationData);
                result &= UIData.SetField("Server", "smtp.gmail.com", configurationData);
                result &= UIData.SetField("User", "sender@mail.example", configurationData);
                result &= UIData.SetField("Server port", "587", configurationData);
                result &= UIData.SetField("Sender", "sender@mail.example", configurationData);
                result &= UIData.SetField("Don't Authenticate", "true", configurationData);
                result &= UIData.SetField("Server timeout", "10000", configurationData);
                result &= UIData.SetField("Client Id", "localhost.localdomain", configurationData);
                result &= UIData.SetField("Allow STARTTLS", "true", configurationData);
                result &= UIData.SetField("Primary Medium", MediumCompatibility.NativeEthernet.ToString(), configurationData);
                return result;
            }

            // The connection is taken for NativeEthernet, the same medium the callback writes into
            // Primary Medium.
            RoutingFacade.SendTestEmailWithConfiguration(message, SetMailConfiguration, 
                ConnectionFactory.GetConnection(MediumCompatibility.NativeEthernet));
        }

        [Conditional("DEBUG")]
        private static void WorkWhenInitialized()
        {
        }
    }
}
