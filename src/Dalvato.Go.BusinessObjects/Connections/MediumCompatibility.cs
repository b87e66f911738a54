/*
 * Bit flags naming transport media, so one value can hold several media combined with bitwise OR.
 */
using System;

namespace Dalvato.Go.BusinessObjects.Connections
{
	[Flags]
	public enum MediumCompatibility
	{
		None = 0,
		NativeEthernet = 1<<0,
		DialUpPSTN = 1<<2,
		DialUpGSM = 1<<3,
		GPRS = 1<<4,
		SMS = 1<<6,
		PhonePSTN = 1<<7,
		PhoneGSM = 1<<8,
		
		All = NativeEthernet | DialUpPSTN | DialUpGSM | GPRS | SMS | PhonePSTN | PhoneGSM,
		/// <summary>
		/// A test such as (value &amp; SocketCompatible) != 0 accepts any socket-capable medium in
		/// one step.
		/// </summary>
		SocketCompatible = (NativeEthernet | DialUpPSTN | DialUpGSM | GPRS),
		PhoneCompatible = (PhonePSTN | PhoneGSM)
	}
}
