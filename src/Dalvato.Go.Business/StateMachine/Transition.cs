using System;
using Dalvato.Go.Common.Delegates;

namespace Dalvato.Go.Business.StateMachine
{
    /// <summary>
    /// Represents a single transition between two states in a state machine.
    /// </summary>
    /// <typeparam name="S">The type of State<S, T> (will be an enumeration type).</typeparam>
    /// <typeparam name="T">The type of transitions (could be an enumeration or a delegate).</typeparam>
    public sealed class Transition<S, T> : IEquatable<Transition<S, T>>
    {
        private Action _action;
        private Func<bool> _checker;


        /// <summary>
        /// Initializes a new instance of the Transition<S, T> class.
        /// </summary>
        public Transition(StateMachine<S, T> machine, T tag, State<S, T> from, State<S, T> to)
        {
            Machine = machine;
            Tag = tag;
            From = from;
            To = to;
        }


        /// <summary>
        /// Action assigned to the transition (has no more meaning than the optional transition tag).
        /// </summary>
        public Action Action
        {
            get
            {
                if (_action == null)
                {
                    // A no-op default means MoveThrough can always call Action without a null
                    // check.
                    _action = () => { return; };
                }
                return _action;
            }
            set { _action = value; }
        }
        /// <summary>
        /// Checker delegate. Must return True for the transition to happen.
        /// </summary>
        public Func<bool> Checker
        {
            get
            {
                if (_checker == null)
                {
                    // When no checker is set, the transition is always viable.
                    _checker = () => { return true; };
                }
                return _checker;
            }
            set { _checker = value; }
        }
        /// <summary>
        /// The origin state of the transition.
        /// </summary>
        public State<S, T> From { get; private set; }
        /// <summary>
        /// The state machine of the transition.
        /// </summary>
        public StateMachine<S, T> Machine { get; private set; }
        /// <summary>
        /// A tag which can be used by the user.
        /// </summary>
        public T Tag { get; private set; }
        /// <summary>
        /// The destination state of the transition.
        /// </summary>
        public State<S, T> To { get; private set; }


        /// <summary>
        /// Invoked after performing the action linked to this transition.
        /// </summary>
        public event SignalEventHandler AfterActionExecution;
        /// <summary>
        /// Invoked after the state machine has reached the destination state of the transition.
        /// </summary>
        public event SignalEventHandler AfterTransitionComplete;
        /// <summary>
        /// Invoked before performing the action linked to this transition.
        /// </summary>
        public event SignalEventHandler BeforeActionExecution;


        /// <summary>
        /// Takes this Transition<S, T>.
        /// </summary>
        public void Go()
        {
            // The boolean result of MoveThrough is discarded, so a refused move is reported only
            // through tracing.
            Machine.MoveThrough(this);
        }


        /// <summary>
        /// Converts the value of the current Transition<S, T> object to its equivalent string representation. 
        /// </summary>
        public override string ToString()
        {
            return string.Format("Tag: '{0}' - {1} > {2}", Tag, From, To);
        }

        
        /// <summary>
        /// Indicates whether the current Transition<S, T> is equal to another transition.
        /// </summary>
        /// <param name="other">A Transition<S, T> to compare with this transition.</param>
        public bool Equals(Transition<S, T> other)
        {
            // Identity is the pair of end states only. Tag, action and checker are ignored.
            // Equals(object) and GetHashCode are not overridden, so List lookups through
            // non-generic paths fall back to reference equality. Passing a null other throws.
            return From.Equals(other.From) && To.Equals(other.To);
        }
        
        
        internal bool Check()
        {
            return Checker();
        }


        internal void OnAfterActionExecution()
        {
            if (AfterActionExecution == null)
            {
                return;
            }

            AfterActionExecution();
        }
        internal void OnAfterTransitionComplete()
        {
            if (AfterTransitionComplete == null)
            {
                return;
            }

            AfterTransitionComplete();
        }
        internal void OnBeforeActionExecution()
        {
            if (BeforeActionExecution == null)
            {
                return;
            }

            BeforeActionExecution();
        }
    }
}
