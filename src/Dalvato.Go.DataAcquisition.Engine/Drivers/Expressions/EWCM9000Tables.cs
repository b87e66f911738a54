namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
	using System;
	using Dalvato.Go.DataAcquisition.Engine.Binarization;

	/// <summary>
	/// Enumerates the EWCM 9000 tables 'o the gas.
	/// NoTable should be specified when a method is invoked that does not
	/// require such settings to be specified (e.g ConvertGasPressureUnit).
	/// NoConversion should be specified when a method is invoked that does
	/// not require conversions to be specified
	/// (e.g LookupGasData, LookupPoints).
	/// </summary>
	[Serializable, Flags, ArchiveType(15246U)]
	public enum EWCM9000Tables {
		/// <summary>
		/// The low six bits select tables and bits 64 to 256 select unit conversions. A value may
		/// combine one of each kind.
		/// </summary>
		None			=  0,
		Temperature		=  1,
		R22				=  2,
		R134A			=  4,
		R404A			=  8,
		R502			= 16,
		R717			= 32,
		ToCelsius		= 64,
		ToFahrenheit	= 128,
		ToBar			= 256,
		AllTables = Temperature | R22 | R134A | R404A | R502 | R717,
		AllConversions = ToCelsius | ToFahrenheit | ToBar,
		/// <summary>
		/// Equals AllTables | AllConversions, which is 511.
		/// </summary>
		AllFlags = ToBar | ToFahrenheit | ToCelsius | R717 | R502 | R404A | R134A | R22 | Temperature
	}
}
