/*
 * Flags set of outcomes when a caller asks to use a business function. Succeded is 0, so success
 * means no failure bit is set, and failures can combine; for example, FailedByPermissions |
 * FailedByBusinessFunctionDisabled gives 6.
 */
using System;

namespace Dalvato.Go.Constants.Enums
{
    [FlagsAttribute]
    public enum BusinessFunctionAccessingResult
    {
        /// <summary>
        /// Because this is zero, HasFlag(Succeded) is true for every value, so test for success
        /// with == instead.
        /// </summary>
        Succeded = 0,
        FailedByConcurrency = 1,
        FailedByPermissions = 2,
        FailedByBusinessFunctionDisabled = 4,

        // The names the business functions (030) give the same results.
        [System.Xml.Serialization.XmlIgnore] Ok = Succeded,
        [System.Xml.Serialization.XmlIgnore] Success = Succeded,
        [System.Xml.Serialization.XmlIgnore] Locked = FailedByConcurrency,
        [System.Xml.Serialization.XmlIgnore] PermissionDenied = FailedByPermissions,
        [System.Xml.Serialization.XmlIgnore] NotAvailable = FailedByBusinessFunctionDisabled,
        [System.Xml.Serialization.XmlIgnore] Allowed = Succeded,
        [System.Xml.Serialization.XmlIgnore] FunctionIsLockedByOtherActors = FailedByConcurrency,
        UserIsLockedByOtherFunctions = 8,
    }
}
