using System;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Trace;


namespace Dalvato.Go.Business.StateMachine
{
    /// <summary>
    ///   Encapsulates an existing state within a <see cref="StateMachine{S,T}"/>.
    /// </summary>
    /// <typeparam name="S">The state type.</typeparam>
    /// <typeparam name="T">The transition type.</typeparam>
    public sealed class State<S, T> : IEquatable<State<S, T>>
    {
        /// <summary>
        ///   Gets the state's Autorouting Task to be executed upon its entering.
        /// </summary>
        public Transformation<S> AutorouteTask { get; private set; }

        /// <summary>
        ///   Gets the state's Autorouting Task Timeout.
        ///   Is computed using <see cref="TimeSpan"/> structures.
        /// </summary>
        public TimeSpan? AutorouteTaskTimeout { get; private set; }

        /// <summary>
        ///   Gets whether this represents an enter state of the state machine.
        /// </summary>
        public bool IsEnter
        {
            // A state that has no machine is never an enter state.
            get { return Machine == null ? false : Machine.EnterStates.Contains(this); }
        }

        /// <summary>
        ///   Gets whether this represents an exit state of the state machine.
        /// </summary>
        public bool IsExit
        {
            // A state that has no machine is never an exit state.
            get { return Machine == null ? false : Machine.ExitStates.Contains(this); }
        }

        /// <summary>
        ///   Gets the state machine the tag belongs to.
        /// </summary>
        public StateMachine<S, T> Machine { get; private set; }

        /// <summary>
        ///   Gets the tag of the state.
        /// </summary>
        public S Tag { get; private set; }

        /// <summary>
        ///   Gets the state's Task to be executed upon its entering.
        /// </summary>
        public Action Task { get; private set; }

        /// <summary>
        ///   Gets the state Task Timeout.
        ///   Is computed using <see cref="TimeSpan"/> structures.
        /// </summary>
        public TimeSpan? TaskTimeout { get; private set; }

        /// <summary>
        ///   Defines the Autorouting Task to be executed upon entering the state.
        /// </summary>
        /// <param name="autorouteTask">The Autorouting Task defined.</param>
        /// <param name="timeout">The Timeout for the Autorouting Task.</param>
        public void SetAutorouteTask(Transformation<S> autorouteTask, TimeSpan? timeout)
        {
            // The timeout is stored with the task as given; a null timeout is accepted and kept.
            AutorouteTask = autorouteTask;
            AutorouteTaskTimeout = timeout;
        }

        /// <summary>
        ///   Defines the Task to be executed upon entering the state.
        /// </summary>
        /// <param name="task">The Task defined.</param>
        /// <param name="timeout">The Timeout for the Task.</param>
        public void SetTask(Action task, TimeSpan? timeout)
        {
            Task = task;
            TaskTimeout = timeout;
        }

        /// <summary>
        ///   Returns the <see cref="State{S,T}"/> structure representation string.
        /// </summary>
        /// <returns>Tag of the State.</returns>
        public override string ToString()
        {
            // A null tag of a reference type makes this throw.
            return Tag.ToString();
        }

        /// <summary>
        ///   Notifies that the Autorouting Task defined for the state has been executed.
        /// </summary>
        public event SignalEventHandler AfterAutoroutingTaskExecution;

        /// <summary>
        ///   Notifies that the Autorouting Task defined for the state is about to be executed.
        /// </summary>
        public event SignalEventHandler BeforeAutoroutingTaskExecution;

        /// <summary>
        ///   Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        /// <param name="other">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        public bool Equals(State<S, T> other)
        {
            // Equality uses only the tag, not the machine, so states with the same tag in
            // different machines are equal. GetHashCode is not overridden to match. A null other
            // throws.
            return Tag.Equals(other.Tag);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="State{S,T}" /> class.
        /// </summary>
        /// <param name="machine">The machine the tag belongs to.</param>
        /// <param name="stateTag">The state tag.</param>
        internal State(StateMachine<S, T> machine, S stateTag)
        {
            Machine = machine;

            Tag = stateTag;

            // A new state starts with neither a task nor an autorouting task, and both timeouts
            // stay null until they are set.
            Task = null;
            AutorouteTask = null;
        }

        /// <summary>
        ///   Raises the <see cref="AfterAutoroutingTaskExecution"/> event.
        /// </summary>
        internal void OnAfterAutoroutingTaskExecution()
        {
            // The handler is read twice, so a handler removed by another thread between the check
            // and the call can cause a null invocation.
            if (AfterAutoroutingTaskExecution != null)
            {
                AfterAutoroutingTaskExecution();
            }
        }

        /// <summary>
        ///   Raises the <see cref="BeforeAutoroutingTaskExecution"/> event.
        /// </summary>
        internal void OnBeforeAutoroutingTaskExecution()
        {
            if (BeforeAutoroutingTaskExecution != null)
            {
                BeforeAutoroutingTaskExecution();
            }
        }
    }
}
