/*
 * Options object holding one flag, RegenerateLogicalDevices, for supervisor initialization.
 */
using System;

namespace Dalvato.Go.Supervisor
{
    public class SupervisorInitializationOptions
    {
        public Boolean RegenerateLogicalDevices { get; set; }
    }
}
