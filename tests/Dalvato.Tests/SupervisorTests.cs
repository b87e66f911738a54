using System;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Xunit;

namespace Dalvato.Tests
{
    public class SupervisorTests
    {
        /// <summary>A start step given with arguments reaches the step listeners with its placeholders filled.</summary>
        [Fact]
        public void AStartStepsArgumentsFillItsPlaceholders()
        {
            TranslationInfo step = I18N.Init.RegisterThisManyDevicesInDataAcquisitionModule;
            string message = null;
            Action<string, string> listener = (name, text) => { if (name == step.Debug) message = text; };
            InitializationMonitor.Instance.StepAppended += listener;
            try
            {
                InitializationMonitor.Instance.Append(step, 3);
            }
            finally
            {
                InitializationMonitor.Instance.StepAppended -= listener;
            }
            Assert.Equal("Register 3 devices in Data Acquisition Module", message);
            Assert.Contains(step, InitializationMonitor.Instance.Steps);
        }
    }
}
