using System.Threading;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    /// <summary>
    /// Handles the variable evaluation on a extern thread
    /// </summary>
    public class AsyncProgramRunner
    {
        /// <summary>
        /// Initializes the input objects
        /// </summary>
        /// <param name="program">the program to execute</param>
        /// <param name="workspace">the workspace used by the program</param>
        public AsyncProgramRunner(EProgram program, EWorkspace workspace)
        {
            _program = program;
            _workspace = workspace;
        }

        /// <summary>
        /// Starts the external Thread
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        public bool StartRun()
        {
            // The flag is never reset, so each runner can start only once; later calls return
            // false.
            if (!_running)
            {
                _running = true;

                // The program runs on a new thread, and ExecutionComplete is raised on that
                // thread, not the caller's.
                _thread = new Thread(new ThreadStart(BackgroundRun));
                _thread.Start();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Kills the background thread
        /// </summary>
        public void Kill()
        {
            // Thread.Abort ends the run without the normal completion. The event is then raised
            // with false, and if the thread had already finished it may be raised twice.
            _thread.Abort();
            OnExecutionComplete(false);
        }

        /// <summary>
        /// This event is released when the program is completed
        /// </summary>
        public event System.EventHandler<EventArgs<Pair<bool, EWorkspace>>> ExecutionComplete;

        /// <summary>
        /// Function executed from the background thread
        /// </summary>
        private void BackgroundRun()
        {
            // With no program the run counts as a success and only raises the event.
            bool result = true;

            if (_program != null)
            {
                result = _program.Run(_workspace, AllowFieldAccess.Yes);
            }

            OnExecutionComplete(result);
        }

        /// <summary>
        /// Invokes the ExecutionComplete event
        /// </summary>
        /// <param name="result">event result</param>
        private void OnExecutionComplete(bool result)
        {
            // Only subscribers present when the event is raised are notified; the workspace goes
            // with the result so callers can read the computed values.
            if (ExecutionComplete != null)
            {
                ExecutionComplete(this, new EventArgs<Pair<bool, EWorkspace>>(new Pair<bool, EWorkspace>(result, _workspace)));
            }
        }

        /// <summary>
        /// Stores if another async program is currently running
        /// </summary>
        private bool _running = false;

        /// <summary>
        /// Program to execute
        /// </summary>
        private EProgram _program;

        /// <summary>
        /// used workspace
        /// </summary>
        private EWorkspace _workspace;

        /// <summary>
        /// The external thread
        /// </summary>
        private Thread _thread;
    }
}
