/*
 * Runs one DriverCompiler job at a time on a background thread and re-raises its
 * CompilingTerminated and PercentageUpdate events with itself as sender. Run, RunAll and
 * LoadDictionary each create a fresh compiler, wire its events and start a thread that calls the
 * matching compiler method. They return false while the thread field of an earlier job is still
 * set. The job clears that field once the compiler method returns, which turns IsRunning false,
 * and LastResult keeps that compiler for reading results.
 */
using System;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Processors;
using System.Threading;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.GUI
{
    public class CompilerThread
    {
        public event EventHandler CompilingTerminated;
        public event EventHandler PercentageUpdate;
        private Thread _T; // compiler thread
        private DriverCompiler _Compiler; // used to track percentage and to return elaboration results
        public CompilerThread(){}
        private Boolean runThread(CompilerThreadFunction func, CompilerConfiguration conf)
        {
            if (_T != null) return false; // if a thread is still running, returns false
            _Compiler = new DriverCompiler();
            // The handlers are attached before the thread starts, so no event from the new job can
            // be missed.
            _Compiler.CompilingTerminated += new EventHandler(myCompiler_CompilingTerminated);
            _Compiler.PercentageUpdate += new EventHandler(myCompiler_PercentageUpdate);
            CompilerParametrizedThread cpt = new CompilerParametrizedThread(func, conf);
            _T = new Thread(cpt.ThreadFunction);
            // A background thread lets the process exit without waiting for a compile in progress.
            _T.IsBackground = true;
            _T.Start();
            return true;
        }
        public Boolean Run(CompilerConfiguration configuration)
        {
            return runThread(runCompiling, configuration);
        }
        public Boolean RunAll(CompilerConfiguration configuration)
        {
            return runThread(runCompilingAll, configuration);
        }
        public Boolean LoadDictionary(CompilerConfiguration configuration)
        {
            return runThread(runLoadDictionary, configuration);
        }
        private void myCompiler_PercentageUpdate(object sender, EventArgs e)
        {
            raisePercentageUpdate();
        }
        private void myCompiler_CompilingTerminated(object sender, EventArgs e)
        {
            raiseCompilingTerminated();
        }

        private void raiseCompilingTerminated()
        {
            if (CompilingTerminated != null) CompilingTerminated(this, new EventArgs());
        }
        private void raisePercentageUpdate()
        {
            if (PercentageUpdate != null) PercentageUpdate(this, new EventArgs());
        }
        /// <summary>
        /// _T is cleared only after the compiler call returns, so IsRunning stays true for the
        /// whole call.
        /// </summary>
        private void runCompiling(CompilerConfiguration cpt)
        {
            _Compiler.Run(cpt);
            _T = null;
        }
        private void runCompilingAll(CompilerConfiguration cpt)
        {
            _Compiler.RunAll(cpt);
            _T = null;
        }
        private void runLoadDictionary(CompilerConfiguration cpt)
        {
            _Compiler.CompileDictionary(cpt);
            _T = null;
        }
        public Boolean IsRunning // read-only property 
        {
            get
            {
                return _T != null;
            }
        }
        /// <summary>
        /// This is replaced at the start of each new job, so reading it during a job yields the
        /// running compiler, not the previous job's results.
        /// </summary>
        public DriverCompiler LastResult // read-only property
        {
            get
            {
                return _Compiler;
            }
        }


    }
}
