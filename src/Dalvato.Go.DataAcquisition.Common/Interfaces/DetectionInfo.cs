namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
using System;

using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;

/// <summary>
/// Interface Key detection processor.
/// Meant to detect the type of interface key that is inserted in the provided serial key.
/// </summary>
[Flags]
public enum DetectionInfo
{
    /// <summary>
    /// With no flag set the value is 0. HasFlag(NotAvailable) is always true, so test for it with
    /// ==. Both flags together give 3.
    /// </summary>
    NotAvailable = 0,

    /// <summary>
    /// Signals possible detection errors made by the algorithm [ -> Suspected] .
    /// Typically, detection errors are due to some test that is performed twice (or more) on different interface
    /// keys that requires a type of initialization.
    /// Errors is a boolean flag variable that can assume 2 values:
    /// true:  error founds
    /// false: no detection errors
    /// It is set on/off by the object that detect the IK
    /// </summary>
    DetectionErrors = 0x0001,

    /// <summary>
    /// Flag to specify a positive key recognition
    /// </summary>
    DetectionOK = 0x0002,
}
}
