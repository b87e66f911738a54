/*
 * Names of trace scopes, plus one debug flow tag. Each scope is a string array, which lets a scope
 * carry several names, as AcAndDam carries both AlarmComputer and DAM.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Constants
{
    public static class TraceScopes
    {
        /// <summary>
        /// A single string, unlike the scope arrays below.
        /// </summary>
        public const String DebugFlowTag = "Flow";

        /// <summary>
        /// readonly fixes only the array reference; the elements of these shared arrays can still
        /// be reassigned.
        /// </summary>
        public static readonly String[] ModbusTCP = { "ModbusTCP" };
        public static readonly String[] Dam = { "DAM" };
        /// <summary>
        /// Holds the same names as AlarmComputer and Dam together.
        /// </summary>
        public static readonly String[] AcAndDam = { "AlarmComputer", "DAM" };
        public static readonly String[] AcquisitionsActivity = { "AcquisitionsActivity" };
        public static readonly String[] AlarmComputer = { "AlarmComputer" };
        public static readonly String[] Alarms = { "Alarms" };
        public static readonly String[] Algorithms = { "Algorithms" };
        public static readonly String[] Dictionary = { "Dictionary" };
        public static readonly String[] Discovery = { "Discovery" };
        /// <summary>
        /// Field names and their strings differ in places: Initialization holds Init, and
        /// UserScheduler holds Scheduler.
        /// </summary>
        public static readonly String[] Initialization = { "Init" };
        public static readonly String[] Layout = { "Layout" };
        public static readonly String[] OfflineDiscovery = { "OfflineDiscovery" };
        public static readonly String[] Persistence = { "Persistence" };
        public static readonly String[] Reboot = { "Reboot" };
        public static readonly String[] Routers = { "Routers" };
        public static readonly String[] Security = { "Security" };
        public static readonly String[] Services = { "Services" };
        public static readonly String[] User = { "User" };
        public static readonly String[] UserActivity = { "UserActivity" };
        public static readonly String[] UserScheduler = { "Scheduler" };
        public static readonly String[] Web = { "Web" };
    }
}
