/*
 * Stores a callback together with its CompilerConfiguration, so that the parameterless
 * ThreadFunction can serve as a thread entry point and call the callback with the stored
 * configuration.
 */
using System.Windows.Forms;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.GUI
{
    public delegate void CompilerThreadFunction(CompilerConfiguration e);
    public class CompilerParametrizedThread
    {
        private CompilerThreadFunction _MyFunc;
        private CompilerConfiguration _Conf;
        public CompilerParametrizedThread(CompilerThreadFunction func, CompilerConfiguration conf)
        {
            _MyFunc = func;
            _Conf = conf;
        }
        public void ThreadFunction()
        {
            _MyFunc(_Conf);
        }
    }
}
