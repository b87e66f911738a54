namespace Dalvato.Go.DataAcquisition.Common
{
using System;

/// <summary>
/// Delegate to remotely encode a message with a few Dama routines.
/// </summary>
/// <param name="data">The input data to me encoded as specified by Dama.</param>
/// <returns>Null in case some ecoding error occurs, remote encoded data otherwise</returns>
public delegate byte[] DamRemoteEncoder(byte[] data);

/// <summary>
/// Delegate to remotely decode a message with a few Dama routines.
/// </summary>
/// <param name="data">The input data to me decoded as specified by Dama.</param>
/// <returns>Null in case some decoding error occurs, remote decoded data otherwise</returns>
public delegate byte[] DamRemoteDecoder(Dalvato.Go.Common.Helpers.ChainOfArrays<byte> data);
}
