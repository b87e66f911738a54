using System;
using System.Threading;
using Dalvato.Go.Business.StateMachine;
using Xunit;

namespace Dalvato.Tests
{
    public class StateMachineTests
    {
        private enum Step { None, One, Two, Three }

        [Fact]
        public void AutorouteTasksCarryTheMachineToItsExitState()
        {
            var machine = new StateMachine<Step, string>();
            machine.AddChain(Step.One, Step.Two, Step.Three);
            machine[Step.One].SetAutorouteTask(from => Step.Two, null);
            machine[Step.Two].SetAutorouteTask(from => Step.Three, TimeSpan.FromSeconds(5));
            var stoppedIn = Step.None;
            var stopped = new ManualResetEventSlim();
            machine.MachineStopped += state => { stoppedIn = state.Tag; stopped.Set(); };

            Assert.True(machine.Start());
            Assert.True(stopped.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(Step.Three, stoppedIn);
        }

        [Fact]
        public void AbortStopsTheRunningAutorouteTask()
        {
            var machine = new StateMachine<Step, string>();
            machine.AddChain(Step.One, Step.Two);
            var running = new ManualResetEventSlim();
            var aborted = new ManualResetEventSlim();
            machine[Step.One].SetAutorouteTask(from =>
            {
                try { running.Set(); Thread.Sleep(Timeout.Infinite); }
                catch (ThreadAbortException) { aborted.Set(); }
                return Step.Two;
            }, null);
            bool abortRaised = false;
            machine.MachineAborted += () => abortRaised = true;

            Assert.True(machine.Start());
            Assert.True(running.Wait(TimeSpan.FromSeconds(10)));
            machine.Abort();

            Assert.True(aborted.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(abortRaised);
            Assert.False(machine.IsStarted);
            Assert.Null(machine.Current);
        }
    }
}
