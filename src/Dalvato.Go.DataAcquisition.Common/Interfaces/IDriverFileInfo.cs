/*
 * Describes a driver file on disk: its path, whether it is a driver, and whether it is in use or
 * offline. It also holds an optional id and protocol and the list of models.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
using System;
using System.Collections.Generic;

using Dalvato.Go.Constants.Enums;

public interface IDriverFileInfo
{
    /// <summary>
    /// Driver ID 
    /// </summary>
    Guid? Id { get; }

    bool IsItADriver { get; }

    bool IsItInUse { get; }

    bool IsOffline { get; }

    List<string> Models { get; }

    /// <summary>
    /// Driver network protocol
    /// </summary>
    NetworkProtocol? NetworkProtocol { get; }

    string Path { get; }
}
}
