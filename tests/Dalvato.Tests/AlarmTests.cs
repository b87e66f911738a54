using System.Collections.Generic;
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects;
using Xunit;

namespace Dalvato.Tests
{
    public class AlarmTests
    {
        [Fact]
        public void AnAlarmGoesActiveOnItsAcquiredValueAndBackToNormal()
        {
            using (var computer = new AlarmComputer())
            {
                computer.SetInitializationState(true);
                computer.InitializeAlarmStatus("HighTemp", "7", "1", AlarmInternalState.InAcquisition, ResourceExternalState.Running, null, false, false);
                computer.SetInitializationState(false);
                string key = Constants.BuildAlarmCoordinates("1", "7", "HighTemp");

                var transitions = new List<AlarmTransition>();
                var alerting = new List<AlarmTransition>();
                computer.AlarmValueChanged += (s, e) => transitions.Add(e.Value.Transition);
                computer.AlertingTransitionRisen += (s, e) => alerting.Add(e.Value.Transition);

                // The acquired alarm bit rises; the alarm wakes and, confirmed, is in alarm.
                computer.DeviceStateChanged(key, true);
                Assert.Equal(AlarmInternalState.Awaking, computer[key].Value.Internal);
                computer.ConfirmAlarm(key);
                Assert.Equal(AlarmInternalState.InAlarm, computer[key].Value.Internal);

                // The bit falls: the alarm is back to normal.
                computer.DeviceStateChanged(key, false);
                Assert.Equal(AlarmInternalState.Disabled, computer[key].Value.Internal);

                Assert.Equal(3, transitions.Count);
                Assert.False(transitions[0].IsRising);
                Assert.True(transitions[1].IsRising);
                Assert.True(transitions[2].IsFalling);
                Assert.Single(alerting);
                Assert.True(alerting[0].IsFalling);
            }
        }
    }
}
