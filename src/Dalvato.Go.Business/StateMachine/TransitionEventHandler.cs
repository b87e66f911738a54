namespace Dalvato.Go.Business.StateMachine
{
    /// <summary>
    /// Use this delegate to create a transition event handler
    /// </summary>
    /// <typeparam name="S">The type of the state action data</typeparam>
    /// <typeparam name="T">The type of the transition action data</typeparam>
    /// <param name="transition">The current transition</param>
    public delegate void TransitionEventHandler<S,T>(Transition<S, T> transition);
}
