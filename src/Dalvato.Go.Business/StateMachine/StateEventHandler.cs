namespace Dalvato.Go.Business.StateMachine
{
    /// <summary>
    /// Use this delegate to create a state event handler
    /// </summary>
    /// <typeparam name="S">The type of the state action data</typeparam>
    /// <typeparam name="T">The type of the transition action data</typeparam>
    /// <param name="state">The current state</param>
    public delegate void StateEventHandler<S, T>(State<S,T> state);
}
