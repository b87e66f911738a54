using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Trace;


namespace Dalvato.Go.Business.StateMachine
{
    /// <summary>
    /// This class is the state machine itself.
    /// </summary>
    /// <typeparam name="S">The type of state tags. This type should be an enumeration type to work correctly (tags are used to retrieve states by their tag).</typeparam>
    /// <typeparam name="T">The type of transition tags.</typeparam>
    public sealed class StateMachine<S, T>
    {
        /// <summary>
        /// Shared by every closed generic type StateMachine&lt;S, T&gt; with the same S and T, so
        /// instance numbers are unique only among machines of the same tag types. The increment is
        /// not interlocked, so numbers can repeat if machines are created concurrently.
        /// </summary>
        private static int _instanceCount;
        private AutoResetEvent _arrestEvent;
        private Activity<S> _currentAutoroute;
        private State<S, T> _currentState;
        private readonly int _instanceNumber;
        private bool _isAutorouting;
        private List<State<S, T>> _states;
        private List<Transition<S, T>> _transitions;


        /// <summary>
        /// Initializes a new instance of the StateMachine<S, T> class.
        /// </summary>
        public StateMachine()
        {
            // The number only prefixes trace messages. Its value is fixed for the lifetime of the
            // instance.
            _instanceNumber = ++_instanceCount;
        }


        /// <summary>
        /// Event invoked after that State task has been executed.
        /// </summary>
        public event StateEventHandler<S, T> AfterStateTaskExecuted;
        /// <summary>
        /// Event invoked after that any transition action has been executed.
        /// After-event for a specific transition can be handled directly with this Transition<S, T>.AfterActionExecution event.
        /// </summary>
        public event TransitionEventHandler<S, T> AfterTransitionActionExecuted;

        /// <summary>
        /// Event invoked before that State task will be executed.
        /// </summary>
        public event StateEventHandler<S, T> BeforeStateTaskExecuted;
        /// <summary>
        /// Event invoked before that any transition action will be executed.
        /// Before-event for a specific transition can be handled directly with this Transition<S, T>.BeforeActionExecution event.
        /// </summary>
        public event TransitionEventHandler<S, T> BeforeTransitionActionExecuted;

        /// <summary>
        /// Event invoked when the state machine has been aborted.
        /// </summary>
        public event SignalEventHandler MachineAborted;
        /// <summary>
        /// Event invoked when the state machine has been stopped on one of its exit points.
        /// </summary>
        public event StateEventHandler<S, T> MachineStopped;

        /// <summary>
        /// Event invoked when the state machine passes to a new state.
        /// </summary>
        public event StateEventHandler<S, T> StateArrival;
        /// <summary>
        /// Event invoked when the state machine leaves one state.
        /// </summary>
        public event StateEventHandler<S, T> StateLeaving;


        /// <summary>
        /// Indexer to access the specified State<S, T> (if the state has no label, it will be the state of said tag).
        /// By setting the indexed content, the state of the defined tag will be replaced.
        /// </summary>
        /// <param name="tag">The tag of the State<S, T> to access.</param>
        public State<S, T> this[S tag]
        {
            get { return GetState(tag); }
            set
            {
                // States are matched by tag here, so the value being set replaces whatever state
                // currently holds that tag. The value's own tag is never compared with the index
                // tag, so m[A] = stateB leaves no state tagged A.
                State<S, T> current = GetState(tag);
                if (current != null)
                {
                    StateList.Remove(current);
                }
                // Transitions that referenced the removed state keep pointing at the old instance.
                // Whether they still match depends on State's equality.
                StateList.Add(value);
            }
        }
        
        /// <summary>
        /// Indexer to access the specified Transition<S, T>.
        /// By setting the indexed content, the transition will be added.
        /// If a transition already existed between two states and has the same direction as the one added, it will be replaced.
        /// </summary>
        /// <param name="from">The origin State<S, T> of the Transition<S, T> to access.</param>
        /// <param name="to">The destination State<S, T> of the Transition<S, T> to access.</param>
        public Transition<S, T> this[State<S, T> from, State<S, T> to]
        {
            get { return GetTransition(from, to); }
            // The index states are ignored. The transition's own From and To decide which existing
            // transition is replaced.
            set { AddTransition(value); }
        }
        
        /// <summary>
        /// Indexer to access the specified Transition<S, T>.
        /// By setting the indexed content, the transition will be added.
        /// If a transition already existed between two states and has the same direction as the one added, it will be replaced.
        /// </summary>
        /// <param name="fromTag">The origin state tag of the Transition<S, T> to access.</param>
        /// <param name="toTag">The destination state tag of the Transition<S, T> to access.</param>
        public Transition<S, T> this[S fromTag, S toTag]
        {
            get { return GetTransition(fromTag, toTag); }
            set { AddTransition(value); }
        }

        /// <summary>
        /// Indexer to access the specified Transition<S, T>. Transition cannot be set.
        /// </summary>
        /// <param name="transition">The tag of the Transition<S, T> to access.</param>
        public Transition<S, T> this[T transition]
        {
            get { return GetTransition(transition); }
        }


        /// <summary>
        /// Aborts and restarts the state machine. This feature can be used to restart automatically when connection is lost.
        /// </summary>
        /// <remarks>
        /// Calling Abort is a bit clumsy, as state machine code will be called from the state machine itself:
        /// Current state action/after action --> Autoroute task of current state --> Abort --> ...
        /// ... --> Start of a fresh state machine + Raise of the MachineAborted event.
        /// Current state after action is never executed.
        /// </remarks>
        public void Abort()
        {
            // Abort runs from inside the autoroute chain, so IsAborting must stay true until the
            // end. AutorouteComplete checks it and then skips the MoveTo that a terminating
            // activity would otherwise trigger.
            IsAborting = true;
            IsStarted = false;
            // The field is cleared directly because the Current setter returns early once
            // IsStarted is false.
            _currentState = null;

            IsAutorouting = false;
            // IsAutorouting is reset before Abort is called. A completion raised during Abort
            // therefore finds the flag already false, and AutorouteComplete returns because
            // Current is null.
            if (CurrentAutoroute != null) CurrentAutoroute.Abort();

            Tracer.Trace(TraceLevel.Low.Scope(TraceScopes), string.Format("{0}: State Machine. Machine has been aborted.", _instanceNumber));
            // The event is an AutoResetEvent, so a single waiter is released per Set, on both stop
            // and abort.
            ArrestEvent.Set();

            OnMachineAborted();
            // The reset happens only after handlers have run, which keeps IsAborting true if a
            // handler restarts the machine.
            IsAborting = false;
        }
        /// <summary>
        /// Adds a chain of transitions (states.First()->states.Second()->states.Third()->...->states.Last()).
        /// </summary>
        /// <param name="states">An ordered sequence of states tags to enchain.</param>
        public void AddChain(params S[] states)
        {
            // If fewer than two tags are given, the loop body never runs and nothing is added. For
            // tags A, B, C it adds A→B and B→C.
            for (int i = 0; i < states.Length - 1; i++)
            {
                AddTransition(states[i], states[i + 1]);
            }
        }
        /// <summary>
        /// Adds a single state.
        /// Has no real purpose at the moment, but could be useful for serializing state machines for example.
        /// </summary>
        /// <param name="tag">The tag of the State<S, T> to add.</param>
        public State<S, T> AddState(S tag)
        {
            var newState = new State<S, T>(this, tag);
            // Comparing a brand new instance with Contains relies on State equality being by tag.
            // When it matches, the stored instance is returned rather than the new one.
            if (StateList.Contains(newState))
                return GetState(tag);

            AddState(newState);
            return newState;
        }
        /// <summary>
        /// Adds the specified state.
        /// </summary>
        /// <param name="newState">The State<S, T> to add.</param>
        public void AddState(State<S, T> newState)
        {
            if (!StateList.Contains(newState))
            {
                StateList.Add(newState);
            }
        }
        /// <summary>
        /// Adds a transition from one state to another.
        /// </summary>
        /// <param name="from">The origin State<S, T> of the transition.</param>
        /// <param name="to">The destination State<S, T> of the transition.</param>
        public void AddTransition(State<S, T> from, State<S, T> to)
        {
            AddTransition(from.Tag, to.Tag);
        }
        /// <summary>
        /// Adds the specified transition.
        /// </summary>
        /// <param name="newTransition">The Transition<S, T> to add.</param>
        public void AddTransition(Transition<S, T> newTransition)
        {
            // Both endpoint states are registered first, so a transition can introduce states that
            // were never added on their own.
            AddState(newTransition.From);
            AddState(newTransition.To);

            // At most one transition exists per ordered (From, To) pair. A new one between the
            // same states replaces the old one, tag and checker included.
            Transition<S, T> existingTransition = GetTransition(newTransition.From, newTransition.To);
            // Contains(null) is false when no transition exists yet, so this also covers the empty
            // case.
            if (TransitionList.Contains(existingTransition))
            {
                TransitionList.Remove(existingTransition);
            }

            TransitionList.Add(newTransition);
        }
        /// <summary>
        /// Adds a transition from one state to another, based on their tags.
        /// </summary>
        /// <param name="fromTag">The tag of the origin State<S, T> of the transition.</param>
        /// <param name="toTag">The tag of the destination State<S, T> of the transition.</param>
        public void AddTransition(S fromTag, S toTag)
        {
            AddState(fromTag);
            AddState(toTag);

            // An untagged transition gets default(T) as its tag. GetTransition(T) with default(T)
            // therefore returns the first untagged transition.
            AddTransition(new Transition<S, T>(this, default(T), GetState(fromTag), GetState(toTag)));
        }
        /// <summary>
        /// Adds a transition from one state to another, based on their tags.
        /// </summary>
        /// <param name="tag">The tag of the transition.</param>
        /// <param name="fromTag">The tag of the origin State<S, T> of the transition.</param>
        /// <param name="toTag">The tag of the destination State<S, T> of the transition.</param>
        public void AddTransition(T tag, S fromTag, S toTag)
        {
            AddState(fromTag);
            AddState(toTag);

            AddTransition(new Transition<S, T>(this, tag, GetState(fromTag), GetState(toTag)));
        }
        /// <summary>
        /// Adds a transition from one state to another, based on their tags.
        /// </summary>
        /// <param name="fromTag">The tag of the origin State<S, T> of the transition.</param>
        /// <param name="toTag">The tag of the destination State<S, T> of the transition.</param>
        /// <param name="check">Check procedure that must return True before the transition is considered 'viable' for the state machine.</param>
        public void AddTransition(S fromTag, S toTag, Func<bool> check)
        {
            AddState(fromTag);
            AddState(toTag);

            AddTransition(new Transition<S, T>(this, default(T), GetState(fromTag), GetState(toTag)) { Checker = check});
        }
        /// <summary>
        /// Adds a transition from one state to another, based on their tags.
        /// </summary>
        /// <param name="tag">The tag of the transition.</param>
        /// <param name="fromTag">The tag of the origin State<S, T> of the transition.</param>
        /// <param name="toTag">The tag of the destination State<S, T> of the transition.</param>
        /// <param name="check">Check procedure that must return True before the transition is considered 'viable' for the state machine.</param>
        public void AddTransition(T tag, S fromTag, S toTag, Func<bool> check)
        {
            AddState(fromTag);
            AddState(toTag);

            AddTransition(new Transition<S, T>(this, tag, GetState(fromTag), GetState(toTag)) { Checker = check });
        }


        /// <summary>
        /// Returns the list of states from which transitions lead to the specified state.
        /// </summary>
        /// <param name="state">The State<S, T> to query</param>
        public List<State<S, T>> Departures(State<S, T> state)
        {
            var result = new List<State<S, T>>();
            foreach (Transition<S, T> transition in Incoming(state))
            {
                result.Add(transition.From);
            }

            return result;
        }
        /// <summary>
        /// Returns the list of states to which transitions lead from the specified state.
        /// </summary>
        /// <param name="state">The State<S, T> to query</param>
        public List<State<S, T>> Destinations(State<S, T> state)
        {
            var result = new List<State<S, T>>();
            foreach (Transition<S, T> transition in Outgoing(state))
            {
                result.Add(transition.To);
            }

            return result;
        }


        /// <summary>
        /// Returns the State<S, T> referenced by the specified state tag.
        /// Null may be returned if state does not exist.
        /// </summary>
        /// <param name="tag">The tag of the State<S, T> to get</param>
        /// <returns></returns>
        public State<S, T> GetState(S tag)
        {
            // Returns null for an unknown tag. Callers such as the index setter and MoveTo(S) pass
            // that null on.
            return StateList.Find(s => Equals(s.Tag, tag));
        }
        /// <summary>
        /// Returns the Transition<S, T> referenced by the specified transition tag.
        /// Null may be returned if state does not exist.
        /// </summary>
        /// <param name="tag">The tag of the Transition<S, T> to get</param>
        /// <returns></returns>
        public Transition<S, T> GetTransition(T tag)
        {
            // With duplicate transition tags only the first match in insertion order is returned.
            return TransitionList.Find(t => Equals(t.Tag, tag));
        }
        /// <summary>
        /// Gets the transition between two specified states.
        /// Null may be returned if transition does not exist.
        /// </summary>
        /// <param name="from">The origin State<S, T> of the transition to get</param>
        /// <param name="to">The destination State<S, T> of the transition to get</param>
        /// <returns></returns>
        public Transition<S, T> GetTransition(State<S, T> from, State<S, T> to)
        {
            return TransitionList.Find(t => Equals(t.From, from) && Equals(t.To, to));
        }
        /// <summary>
        /// Gets the transition between two specified states.
        /// Null may be returned if transition does not exist.
        /// </summary>
        /// <param name="fromTag">The tag of the origin Transition<S, T> of the transition to get</param>
        /// <param name="toTag">The tag of the destination State<S, T> of the transition to get</param>
        public Transition<S, T> GetTransition(S fromTag, S toTag)
        {
            // Matches by tag instead of by instance, so it still finds a transition whose state
            // instances were replaced through the indexer.
            return TransitionList.Find(t => Equals(t.From.Tag, fromTag) && Equals(t.To.Tag, toTag));
        }


        /// <summary>
        /// Returns the list of transitions that lead to the specified state.
        /// </summary>
        /// <param name="state">The State<S, T> to query</param>
        public List<Transition<S, T>> Incoming(State<S, T> state)
        {
            return TransitionList.FindAll(t => Equals(t.To, state));
        }


        /// <summary>
        /// Jumps to the state, like Jump Label in older languages.
        /// Should be used only in very specific, non - normal cases.
        /// </summary>
        /// <param name="destination">The destination State<S, T> of the forced transition.</param>
        public void JumpTo(State<S, T> destination)
        {
            // Bypasses the Current setter: no task, no events, no exit-state stop and no
            // autoroute. It also works while the machine is not started.
            _currentState = destination;
        }


        /// <summary>
        /// Makes a group of states universal destinations, that can lead to.
        /// </summary>
        /// <param name="tags">The tags of States<S, T> to make universal destination.</param>
        public void MakeUniversalDestination(params S[] tags)
        {
            var destinations = new List<S>(tags);
            // ToList takes a snapshot because AddTransition can add states to StateList inside the
            // loop. Iterating the live list with ForEach would throw.
            StateList.ToList().ForEach(source =>
            {
                if (destinations.Contains(source.Tag))
                    return;
                  
                foreach(var d in destinations.Where(d => GetTransition(source.Tag, d) == null))
                {
                    AddTransition(source.Tag, d);
                }
            });
        }
        /// <summary>
        /// Makes a group of states universal sources, that can be reached from.
        /// </summary>
        /// <param name="tags">The tags of States<S, T> to make universal source.</param>
        public void MakeUniversalSource(params S[] tags)
        {
            var sources = new List<S>(tags);
            // ToList takes a snapshot because AddTransition can add states to StateList inside the
            // loop. Iterating the live list with ForEach would throw.
            StateList.ToList().ForEach(destination =>
            {
                if (sources.Contains(destination.Tag))
                    return;

                foreach (var s in sources.Where(s => GetTransition(s, destination.Tag) == null))
                {
                    AddTransition(s, destination.Tag);
                }
            });
        }


        /// <summary>
        /// Checks the transition taps its action and checker.
        /// </summary>
        public bool MoveThrough(Transition<S, T> transition)
        {
            // Order matters: the machine must be started, the transition must leave Current, and
            // the checker must pass before any event or action runs. The first failure returns
            // false without side effects.
            if (!IsStarted)
            {
                Tracer.Trace(TraceLevel.Medium.Scope(TraceScopes), this, "MoveThrough(Transition<S, T>)", new object[] { transition }, string.Format("{0}: State Machine - Was not started.", _instanceNumber));
                return false;
            }
            // Contains uses Transition.Equals, so any transition with the same From and To states
            // counts, even a different instance.
            if (!(Outgoing(Current).Contains(transition)))
            {
                Tracer.Trace(TraceLevel.Medium.Scope(TraceScopes), this, "MoveThrough(Transition<S, T>)", new object[] { transition }, string.Format("{0}: State Machine - Transition not viable from state {1} to state {2}.", _instanceNumber, Current, transition.To));
                return false;
            }

            if (!transition.Check())
            {
                return false;
            }

            Tracer.Trace(TraceLevel.Low.Scope(TraceScopes), string.Format("{0}: State Machine. {1}.", _instanceNumber, transition));
            State<S, T> from = Current;

            // The action is read before the leaving events. A handler that replaces Action during
            // those events does not affect this move.
            Action tran = transition.Action;
            OnStateLeaving(Current);
            OnBeforeTransitionActionExecuted(transition);
            transition.OnBeforeActionExecution();
            tran();//Perform action
            transition.OnAfterActionExecution();
            OnAfterTransitionActionExecuted(transition);
            // Setting Current runs the destination's task and may call Stop on an exit state. That
            // happens before AfterTransitionComplete and StateArrival, so those events can see
            // IsStarted already false.
            Current = transition.To;
            transition.OnAfterTransitionComplete();
            OnStateArrival(Current);

            // The previous state is passed so the destination's autoroute task can branch on where
            // the machine came from.
            Autoroute(from);

            return true;
        }
        /// <summary>
        /// Uses a transition to move to a specified state.
        /// </summary>
        /// <param name="destinationTag">The State<S, T> tag to move to.</param>
        public bool MoveTo(S destinationTag)
        {
            // An unknown tag gives a null destination, and MoveTo then traces and returns false.
            return (MoveTo(this[destinationTag]));
        }
        /// <summary>
        /// Uses a transition to move to a specified state.
        /// </summary>
        /// <param name="destination">The state to move to.</param>
        public bool MoveTo(State<S, T> destination)
        {
            // Only a direct transition is used. Multi-step paths are never searched.
            Transition<S, T> transition = GetTransition(Current, destination);
            if (transition != null)
            {
                return MoveThrough(transition);
            }

            Tracer.Trace(TraceLevel.Medium.Scope(TraceScopes), this, string.Format("MoveTo(State<{0}, {1}> destination", typeof(S).Name, typeof(T).Name), new object[] { destination },
                string.Format("{0}: State Machine - Destination not directly reachable from current state: there is no transition between {1} and {2}.", _instanceNumber, Current, destination == null ? "<NULL>" : (object)destination));

            return false;
        }


        /// <summary>
        /// Returns the list of transitions that lead from the specified state.
        /// </summary>
        /// <param name="state">The origin State<S, T> of the transitions to list.</param>
        public List<Transition<S, T>> Outgoing(State<S, T> state)
        {
            // Unlike Incoming, this calls Equals on t.From itself, so a transition with a null
            // From throws here.
            return TransitionList.FindAll(t => t.From.Equals(state));
        }

        /// <summary>
        /// Starts the state machine and sets it to the enter state (which has no transitions to it).
        /// </summary>
        /// <param name="checkForExitStates">Whether to check if an exit state exists before start</param>
        public bool Start(bool checkForExitStates = true)
        {
            // An enter state is any state without incoming transitions. With several, the first in
            // StateList insertion order is chosen.
            if ((EnterStates.Count <= 0) || (checkForExitStates && (ExitStates.Count <= 0))) return false;

            IsStarted = true;
            // IsStarted must be true before this assignment, because the setter ignores values
            // while the machine is stopped.
            Current = EnterStates[0];

            Autoroute(null);

            return true;
        }
        /// <summary>
        /// Starts the state machine and sets it to the specified state (which should be an enter state).
        /// </summary>
        /// <param name="enterStateTag">The tag of the enter state of the state machine.</param>
        public bool Start(S enterStateTag)
        {
            State<S, T> enterState = GetState(enterStateTag);
            // Unlike Start(bool), the exit-state check is always applied. An unknown tag gives
            // null, which is not an enter state, so false is returned.
            if (!EnterStates.Contains(enterState) || (ExitStates.Count <= 0)) return false;

            IsStarted = true;
            Current = enterState;

            Autoroute(null);

            return true;
        }


        /// <summary>
        /// Event signaled when the state machine stops or is aborted.
        /// </summary>
        public AutoResetEvent ArrestEvent
        {
            get
            {
                // Created lazily and without locking. Two threads calling this for the first time
                // at the same moment could each get a different event.
                if (_arrestEvent == null)
                {
                    _arrestEvent = new AutoResetEvent(false);
                }
                return _arrestEvent;
            }
        }
        /// <summary>
        /// The current state. Setting it executes the state task and stops the machine on exit states.
        /// </summary>
        public State<S, T> Current
        {
            get { return _currentState; }
            protected set
            {
                // Writes are silently dropped while the machine is stopped. This is why Start sets
                // IsStarted first and Abort clears _currentState directly.
                if (!IsStarted)
                {
                    return;
                }

                Tracer.Trace(TraceLevel.Low.Scope(TraceScopes), string.Format("{0}: State Machine. Entering state: {1}", _instanceNumber, value));
                _currentState = value;
                OnBeforeStateTaskExecuted(value);
                // The task runs synchronously on the caller's thread, between the before and after
                // task events.
                ExecuteTask();
                OnAfterStateTaskExecuted(value);

                // Exit states are recomputed from all transitions on every state change. Current
                // is read again, so a task that jumped elsewhere is checked instead.
                if (ExitStates.Contains(Current))
                {
                    Stop();
                }
            }
        }
        /// <summary>
        /// The states with no incoming transitions.
        /// </summary>
        public ReadOnlyCollection<State<S, T>> EnterStates
        {
            // Computed on each access at a cost of states × transitions. The collection is a
            // snapshot, not a live view.
            get { return new ReadOnlyCollection<State<S, T>>(StateList.Where(s => Incoming(s).Count == 0).ToList()); }
        }
        /// <summary>
        /// The states with no outgoing transitions.
        /// </summary>
        public ReadOnlyCollection<State<S, T>> ExitStates
        {
            get { return new ReadOnlyCollection<State<S, T>>(StateList.Where(s => Outgoing(s).Count == 0).ToList()); }
        }
        /// <summary>
        /// The number identifying this state machine instance.
        /// </summary>
        public int InstanceNumber
        {
            get { return _instanceNumber; }
        }
        /// <summary>
        /// Whether the state machine is being aborted.
        /// </summary>
        public bool IsAborting { get; protected set; }
        /// <summary>
        /// Whether the autoroute task of the current state is running.
        /// </summary>
        public bool IsAutorouting
        {
            // Reads false once the machine is stopped, even if the flag is still set.
            get { return IsStarted && _isAutorouting; }
            protected set { _isAutorouting = value; }
        }
        /// <summary>
        /// Whether the state machine is started.
        /// </summary>
        public bool IsStarted { get; protected set; }
        /// <summary>
        /// The states of the state machine.
        /// </summary>
        public ReadOnlyCollection<State<S, T>> States
        {
            get { return StateList.AsReadOnly(); }
        }
        /// <summary>
        /// The trace scopes used when tracing.
        /// </summary>
        public string[] TraceScopes { get; set; }
        /// <summary>
        /// The transitions of the state machine.
        /// </summary>
        public ReadOnlyCollection<Transition<S, T>> Transitions
        {
            get { return TransitionList.AsReadOnly(); }
        }


        private void Autoroute(State<S, T> fromState)
        {
            // After Abort or a stop-time JumpTo(null), Current is null and there is nothing to
            // route from.
            if (Current == null)
            {
                return;
            }

            Current.OnBeforeAutoroutingTaskExecution();
            // Only one autoroute runs at a time. When a move happens during a running autoroute
            // (the chain arrives here from AutorouteComplete after the flag was cleared), only the
            // after hook fires.
            if (!IsAutorouting)
            {
                CurrentAutoroute = GetAutorouteActivity(Current, fromState);
                if (CurrentAutoroute != null)
                {
                    // The flag is set before Execute so that a completion raised synchronously
                    // inside Execute clears it afterwards, rather than being overwritten.
                    IsAutorouting = true;
                    CurrentAutoroute.Execute();
                }
            }
            else
            {
                Current.OnAfterAutoroutingTaskExecution();
            }
        }
        /// <summary>
        /// Raised when the autoroute activity terminates. Its value is the tag of the state to move
        /// to next.
        /// </summary>
        private void AutorouteComplete(object sender, EventArgs<S> args)
        {
            // Cleared before MoveTo, so the next state's Autoroute can start its own activity.
            IsAutorouting = false;
            if (IsAborting || Current == null)
            {
                return;
            }

            S result = args.Value;

            Current.OnAfterAutoroutingTaskExecution();
            // GetState returns null for a tag that has no state, and MoveTo then fails with a
            // trace. An autoroute result of default(S) is treated as a real tag.
            MoveTo(GetState(result));
        }


        /// <summary>
        /// Signals declared isolated states which could be bugs or non normal cases.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void CheckForIsolatedStates()
        {
            // A state is isolated when it has neither incoming nor outgoing transitions. Such a
            // state counts as both an enter and an exit state.
            List<State<S, T>> isolated = StateList.FindAll(s => (Incoming(s).Count == 0 && Outgoing(s).Count == 0));
            if (isolated.Count <= 0) return;

            Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes), this, "CheckForIsolatedStates()", null, string.Format("{0}: State Machine - Isolated states: {1}.", _instanceNumber, isolated.Listing()));
        }


        private void ExecuteTask()
        {
            if (Current.Task == null) return;

            SmartWatchdogToken timeout = null;
            if (Current.TaskTimeout != null)
            {
                // The timeout is truncated to whole seconds, so a TimeSpan under one second
                // becomes 0. For example, 2.7 s becomes 2.
                timeout = new SmartWatchdogToken((uint)Current.TaskTimeout.Value.TotalSeconds, "Task of " + Current, true);
            }
            
            // If the task throws, Discard is skipped and the watchdog token stays armed.
            Current.Task();

            if (timeout != null)
                timeout.Discard();
        }
        private Activity<S> GetAutorouteActivity(State<S, T> onState, State<S, T> fromState)
        {
            if (onState.AutorouteTask == null)
            {
                return null;
            }
                
            return new Activity<S>(
                string.Format("{0}: State Machine - Autoroute task of {1}{2}", _instanceNumber, onState, (fromState != null ? string.Format(" (from {0})", fromState.Tag) : "")),
                () => (onState.AutorouteTask(fromState == null ? default(S) : fromState.Tag)),
                onState.AutorouteTaskTimeout ?? System.Threading.Timeout.InfiniteTimeSpan, false);
        }


        private void OnAfterStateTaskExecuted(State<S, T> state)
        {
            if (AfterStateTaskExecuted == null)
            {
                return;
            }

            AfterStateTaskExecuted(state);
        }
        private void OnAfterTransitionActionExecuted(Transition<S, T> through)
        {
            if (AfterTransitionActionExecuted == null)
            {
                return;
            }

            AfterTransitionActionExecuted(through);
        }
        private void OnBeforeStateTaskExecuted(State<S, T> state)
        {
            if (BeforeStateTaskExecuted == null)
            {
                return;
            }

            BeforeStateTaskExecuted(state);
        }
        private void OnBeforeTransitionActionExecuted(Transition<S, T> transaction)
        {
            if (BeforeTransitionActionExecuted == null)
            {
                return;
            }

            BeforeTransitionActionExecuted(transaction);
        }
        private void OnMachineAborted()
        {
            if (MachineAborted == null)
            {
                return;
            }

            MachineAborted();
        }
        private void OnMachineStopped(State<S, T> state)
        {
            if (MachineStopped == null)
            {
                return;
            }

            MachineStopped(state);
        }
        private void OnStateArrival(State<S, T> state)
        {
            if (StateArrival == null)
            {
                return;
            }

            StateArrival(state);
        }
        private void OnStateLeaving(State<S, T> state)
        {
            if (StateLeaving == null)
            {
                return;
            }

            StateLeaving(state);
        }


        /// <summary>
        /// Stops the state machine on its current state, no matter what state it is.
        /// </summary>
        private void Stop()
        {
            // Cleared first so the Current setter ignores writes made from MachineStopped
            // handlers. Current itself is kept.
            IsStarted = false;
            Tracer.Trace(TraceLevel.Low.Scope(TraceScopes), string.Format("{0} - State Machine. Exit on state {1}", _instanceNumber, Current));
            ArrestEvent.Set();

            OnMachineStopped(Current);
        }


        private Activity<S> CurrentAutoroute
        {
            get { return _currentAutoroute; }
            // The handler is detached from the old activity before the new one is attached. This
            // prevents a replaced activity from still driving MoveTo when it terminates.
            set
            {
                if (_currentAutoroute != null)
                {
                    _currentAutoroute.ActivityTerminated -= AutorouteComplete;
                }
                _currentAutoroute = value;
                if (_currentAutoroute != null)
                {
                    _currentAutoroute.ActivityTerminated += AutorouteComplete;
                }
            }
        }
        private List<State<S, T>> StateList
        {
            // Lazy creation means the collection is never null, even before any state is added.
            get { return _states ?? (_states = new List<State<S, T>>()); }
        }
        private List<Transition<S, T>> TransitionList
        {
            get { return _transitions ?? (_transitions = new List<Transition<S, T>>()); }
        }
    }
}
