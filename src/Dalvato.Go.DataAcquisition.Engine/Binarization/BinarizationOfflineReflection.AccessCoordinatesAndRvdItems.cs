/*
 * Gives code in this partial class typed access to properties of driver, RVD and write
 * specifications, and factories for those objects and for the serializable dictionaries they use.
 * Every setter casts its target and its value to exact declared types and assigns; every getter
 * casts the target and returns the property as object, so all accessors share two uniform shapes.
 * Each Create method returns a new default instance only for an empty index array and returns null
 * otherwise. An object from a Create method has the type that the matching accessors cast their
 * target to, so it can be passed straight to them. No state is kept here.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Go.Trace;
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
  public static partial class BinarizationOfflineReflection
  {

	#region Private static methods to set children attributes

	#region Methods on type: DataAcquisition/Drivers/AccessCoordinates

	/// <summary>
	/// Casting b to UInt16 is an unboxing conversion, so b must hold a boxed ushort. A boxed int
	/// such as 8 throws InvalidCastException even though 8 fits in 16 bits, and a null b throws
	/// NullReferenceException.
	/// </summary>
	private static void SetAccessCoordinatesBitCount(object o, object b)
	{
	  // A target of any other type fails at this cast with InvalidCastException before anything is
	  // assigned, so a mismatched call makes no change.
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  System.UInt16 val = (System.UInt16)b;
	  obj.BitCount = val;
	}


	/// <summary>
	/// The ushort comes back boxed, so a caller must unbox it as UInt16 first; unboxing it straight
	/// to int throws InvalidCastException.
	/// </summary>
	private static object GetAccessCoordinatesBitCount(object o)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  return obj.BitCount;
	}


	/// <summary>
	/// b must already hold a MemoryAddress. No conversion from another representation, such as a
	/// number or string, is attempted, so anything else throws InvalidCastException.
	/// </summary>
	private static void SetAccessCoordinatesMemoryAddress(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddress val = (DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddress)b;
	  obj.MemoryAddress = val;
	}


	private static object GetAccessCoordinatesMemoryAddress(object o)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  return obj.MemoryAddress;
	}


	/// <summary>
	/// This pair is named CanSkipReadback but reads and writes the property CanISkipReadback, so a
	/// search for only one of the two names misses the other.
	/// </summary>
	private static void SetAccessCoordinatesCanSkipReadback(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  System.Boolean val = (System.Boolean)b;
	  // b must be a boxed bool. Values such as 1 or the string "true" are not converted and throw
	  // InvalidCastException.
	  obj.CanISkipReadback = val;
	}


	private static object GetAccessCoordinatesCanSkipReadback(object o)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  return obj.CanISkipReadback;
	}


	/// <summary>
	/// A byte array of any length, zero included, is assigned as given, and because Byte[] is a
	/// reference type a null b casts without error and is assigned as null.
	/// </summary>
	private static void SetAccessCoordinatesReadbackEmulationFillingData(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  System.Byte[] val = (System.Byte[])b;
	  obj.ReadbackEmulationFillingData = val;
	}


	/// <summary>
	/// Returns the array reference that the property yields; this method adds no copy and no null
	/// check.
	/// </summary>
	private static object GetAccessCoordinatesReadbackEmulationFillingData(object o)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  return obj.ReadbackEmulationFillingData;
	}


	private static void SetAccessCoordinatesIsSpecialLittleEndian(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  System.Boolean val = (System.Boolean)b;
	  obj.IsSpecialLittleEndian = val;
	}


	/// <summary>
	/// The result is a boxed bool and must be unboxed as bool, not as an integer.
	/// </summary>
	private static object GetAccessCoordinatesIsSpecialLittleEndian(object o)
	{
	  DataAcquisition.Engine.Drivers.AccessCoordinates obj = (DataAcquisition.Engine.Drivers.AccessCoordinates)o;
	  return obj.IsSpecialLittleEndian;
	}

	#endregion Methods on type: DataAcquisition/Drivers/AccessCoordinates

	#region Methods on type: DataAcquisition/Drivers/NumericParameterSpecification

	/// <summary>
	/// The condition is a lifted nullable comparison. For a null array indices?.Length is null,
	/// null == 0 is false, and the method returns null rather than throwing. Traced: new int[0]
	/// gives a new NumericParameterSpecification, new[] { 2 } gives null, and null gives null.
	/// </summary>
	private static object CreateNumericParameterSpecification(int[] indices)
	{
	  // Each qualifying call builds a new instance, so two calls never return the same object.
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.NumericParameterSpecification() 
		: null;
	}

	/// <summary>
	/// Stores the ECondition on MultiplicatorCondition without inspecting it; a null reaching this
	/// setter is passed on to the property as is.
	/// </summary>
	private static void SetNumericParameterSpecificationMultiplicatorCondition(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.NumericParameterSpecification obj = (DataAcquisition.Engine.Drivers.NumericParameterSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.ECondition val = (DataAcquisition.Engine.Drivers.Expressions.ECondition)b;
	  obj.MultiplicatorCondition = val;
	}


	private static object GetNumericParameterSpecificationMultiplicatorCondition(object o)
	{
	  DataAcquisition.Engine.Drivers.NumericParameterSpecification obj = (DataAcquisition.Engine.Drivers.NumericParameterSpecification)o;
	  return obj.MultiplicatorCondition;
	}


	/// <summary>
	/// The value is a signed byte, so only -128 to 127 fit, and b must be a boxed sbyte. A boxed
	/// int -3 throws InvalidCastException, while (sbyte)-3 boxed succeeds.
	/// </summary>
	private static void SetNumericParameterSpecificationValueMultiplicatorLegacy(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.NumericParameterSpecification obj = (DataAcquisition.Engine.Drivers.NumericParameterSpecification)o;
	  System.SByte val = (System.SByte)b;
	  obj.ValueMultiplicatorLegacy = val;
	}

	#endregion Methods on type: DataAcquisition/Drivers/NumericParameterSpecification

	#region Methods on type: DataAcquisition/Drivers/NumericResourceSpecification

	/// <summary>
	/// Follows the same index rule as the numeric parameter factory: only a non-null, zero-length
	/// array yields an instance.
	/// </summary>
	private static object CreateNumericResourceSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.NumericResourceSpecification() 
		: null;
	}

	private static void SetNumericResourceSpecificationMultiplicatorCondition(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.NumericResourceSpecification obj = (DataAcquisition.Engine.Drivers.NumericResourceSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.ECondition val = (DataAcquisition.Engine.Drivers.Expressions.ECondition)b;
	  obj.MultiplicatorCondition = val;
	}


	/// <summary>
	/// Returns MultiplicatorCondition as stored, with no evaluation here.
	/// </summary>
	private static object GetNumericResourceSpecificationMultiplicatorCondition(object o)
	{
	  DataAcquisition.Engine.Drivers.NumericResourceSpecification obj = (DataAcquisition.Engine.Drivers.NumericResourceSpecification)o;
	  return obj.MultiplicatorCondition;
	}


	private static void SetNumericResourceSpecificationValueMultiplicatorLegacy(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.NumericResourceSpecification obj = (DataAcquisition.Engine.Drivers.NumericResourceSpecification)o;
	  System.SByte val = (System.SByte)b;
	  obj.ValueMultiplicatorLegacy = val;
	}


	/// <summary>
	/// Returns the sbyte boxed. To get an int, unbox first and then widen, as in (int)(sbyte)value;
	/// (int)value throws InvalidCastException.
	/// </summary>
	private static object GetNumericResourceSpecificationValueMultiplicatorLegacy(object o)
	{
	  DataAcquisition.Engine.Drivers.NumericResourceSpecification obj = (DataAcquisition.Engine.Drivers.NumericResourceSpecification)o;
	  return obj.ValueMultiplicatorLegacy;
	}

	#endregion Methods on type: DataAcquisition/Drivers/NumericResourceSpecification

	#region Methods on type: DataAcquisition/Drivers/ParameterSetLookupToTwin

	/// <summary>
	/// Builds an empty SerializableDictionary with NumericDataValue keys and string values; any
	/// entries are added by the caller. A null or non-empty index array yields null.
	/// </summary>
	private static object CreateNumericDataValueStringDictionary(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new Dalvato.Go.DataAcquisition.Common.SerializableDictionary<DataAcquisition.Engine.DataModels.NumericDataValue, System.String>() 
		: null;
	}

	#endregion Methods on type: DataAcquisition/Drivers/ParameterSetLookupToTwin

	#region Methods on type: DataAcquisition/Drivers/ResourceMapLookupToTwin

	/// <summary>
	/// This factory and the next two differ only in their generic arguments. The result is typed
	/// only as object, so picking the wrong one shows up only when the object is later cast to the
	/// dictionary type it is assigned to.
	/// </summary>
	private static object CreateIdentityCodeIntDictionary(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new Dalvato.Go.DataAcquisition.Common.SerializableDictionary<DataAcquisition.Engine.Drivers.Detection.IdentityCode, System.Int32>() 
		: null;
	}


	/// <summary>
	/// Keys are IdentityCode, as in the previous factory, but values are DataValue objects instead
	/// of Int32.
	/// </summary>
	private static object CreateIdentityCodeDataValueDictionary(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new Dalvato.Go.DataAcquisition.Common.SerializableDictionary<DataAcquisition.Engine.Drivers.Detection.IdentityCode, DataAcquisition.Engine.DataModels.DataValue>() 
		: null;
	}


	/// <summary>
	/// Here DataValue is the key rather than the value, the reverse of the previous factory, and
	/// each key maps to a DictionaryEntry.
	/// </summary>
	private static object CreateDataValueDictionaryEntryDictionary(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new Dalvato.Go.DataAcquisition.Common.SerializableDictionary<DataAcquisition.Engine.DataModels.DataValue, DataAcquisition.Engine.Drivers.DictionaryEntry>() 
		: null;
	}

	#endregion Methods on type: DataAcquisition/Drivers/ResourceMapLookupToTwin

	#region Methods on type: DataAcquisition/Drivers/StringParameterSpecification

	/// <summary>
	/// Returns a new StringParameterSpecification for an empty index array, and null for a null or
	/// non-empty one.
	/// </summary>
	private static object CreateStringParameterSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.StringParameterSpecification() 
		: null;
	}

	/// <summary>
	/// StringLength is stored as given, with no range check in this method, so zero or negative
	/// values pass through; b must be a boxed int, and a boxed long such as 10L throws
	/// InvalidCastException.
	/// </summary>
	private static void SetStringParameterSpecificationStringLength(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.StringParameterSpecification obj = (DataAcquisition.Engine.Drivers.StringParameterSpecification)o;
	  System.Int32 val = (System.Int32)b;
	  obj.StringLength = val;
	}


	private static object GetStringParameterSpecificationStringLength(object o)
	{
	  DataAcquisition.Engine.Drivers.StringParameterSpecification obj = (DataAcquisition.Engine.Drivers.StringParameterSpecification)o;
	  return obj.StringLength;
	}

	#endregion Methods on type: DataAcquisition/Drivers/StringParameterSpecification

	#region Methods on type: DataAcquisition/Drivers/StringResourceSpecification

	private static object CreateStringResourceSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.StringResourceSpecification() 
		: null;
	}

	/// <summary>
	/// Same rules as the parameter variant: b must be a boxed int, and no range check is made here.
	/// </summary>
	private static void SetStringResourceSpecificationStringLength(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.StringResourceSpecification obj = (DataAcquisition.Engine.Drivers.StringResourceSpecification)o;
	  System.Int32 val = (System.Int32)b;
	  obj.StringLength = val;
	}


	/// <summary>
	/// Returns the stored StringLength boxed as int.
	/// </summary>
	private static object GetStringResourceSpecificationStringLength(object o)
	{
	  DataAcquisition.Engine.Drivers.StringResourceSpecification obj = (DataAcquisition.Engine.Drivers.StringResourceSpecification)o;
	  return obj.StringLength;
	}

	#endregion Methods on type: DataAcquisition/Drivers/StringResourceSpecification

	#region Methods on type: DataAcquisition/Drivers/WriteSpecification

	/// <summary>
	/// The factory assigns none of the WriteSpecification fields; its Id, value-building program,
	/// access coordinates and access condition are filled in through the setter and getter pairs
	/// that follow.
	/// </summary>
	private static object CreateWriteSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.WriteSpecification() 
		: null;
	}

	/// <summary>
	/// WriteSpecification.Id takes a string, while RVDItemSpecification.Id further down takes a
	/// uint; passing either setter the other's kind of value throws InvalidCastException.
	/// </summary>
	private static void SetWriteSpecificationId(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.WriteSpecification obj = (DataAcquisition.Engine.Drivers.WriteSpecification)o;
	  System.String val = (System.String)b;
	  obj.Id = val;
	}


	private static object GetWriteSpecificationId(object o)
	{
	  DataAcquisition.Engine.Drivers.WriteSpecification obj = (DataAcquisition.Engine.Drivers.WriteSpecification)o;
	  return obj.Id;
	}


	/// <summary>
	/// Stores the EProgram on ValueBuildingProgram as given; this method does not run or check it.
	/// </summary>
	private static void SetWriteSpecificationValueBuildingProgram(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.WriteSpecification obj = (DataAcquisition.Engine.Drivers.WriteSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.EProgram val = (DataAcquisition.Engine.Drivers.Expressions.EProgram)b;
	  obj.ValueBuildingProgram = val;
	}


	private static object GetWriteSpecificationValueBuildingProgram(object o)
	{
	  DataAcquisition.Engine.Drivers.WriteSpecification obj = (DataAcquisition.Engine.Drivers.WriteSpecification)o;
	  return obj.ValueBuildingProgram;
	}


	/// <summary>
	/// Links a WriteSpecification to an AccessCoordinates object, the type whose accessors open
	/// this file. The getter below returns that linked object, so those accessors can then be
	/// applied to it.
	/// </summary>
	private static void SetWriteSpecificationValueAccessCoordinates(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.WriteSpecification obj = (DataAcquisition.Engine.Drivers.WriteSpecification)o;
	  DataAcquisition.Engine.Drivers.AccessCoordinates val = (DataAcquisition.Engine.Drivers.AccessCoordinates)b;
	  obj.ValueAccessCoordinates = val;
	}


	private static object GetWriteSpecificationValueAccessCoordinates(object o)
	{
	  DataAcquisition.Engine.Drivers.WriteSpecification obj = (DataAcquisition.Engine.Drivers.WriteSpecification)o;
	  return obj.ValueAccessCoordinates;
	}


	/// <summary>
	/// Stores the ECondition on AccessCondition as given, just as MultiplicatorCondition is stored
	/// on the numeric specifications.
	/// </summary>
	private static void SetWriteSpecificationAccessCondition(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.WriteSpecification obj = (DataAcquisition.Engine.Drivers.WriteSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.ECondition val = (DataAcquisition.Engine.Drivers.Expressions.ECondition)b;
	  obj.AccessCondition = val;
	}


	private static object GetWriteSpecificationAccessCondition(object o)
	{
	  DataAcquisition.Engine.Drivers.WriteSpecification obj = (DataAcquisition.Engine.Drivers.WriteSpecification)o;
	  return obj.AccessCondition;
	}

	#endregion Methods on type: DataAcquisition/Drivers/WriteSpecification

	#region Methods on type: DataAcquisition/Drivers/RVD/RVDRefresherItemSpecification

	/// <summary>
	/// Returns a new RVDRefresherItemSpecification for an empty index array, and null for a null or
	/// non-empty one.
	/// </summary>
	private static object CreateRvdRefresherItemSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification() 
		: null;
	}

	/// <summary>
	/// RefreshTime is an unsigned 32-bit value, so b must be a boxed uint: 500 boxed as int throws
	/// InvalidCastException, while 500u succeeds.
	/// </summary>
	private static void SetRvdRefresherItemSpecificationRefreshTime(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification)o;
	  System.UInt32 val = (System.UInt32)b;
	  obj.RefreshTime = val;
	}


	private static object GetRvdRefresherItemSpecificationRefreshTime(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification)o;
	  return obj.RefreshTime;
	}


	/// <summary>
	/// Stores the EProgram on RefreshProgram as given, separate from RefreshTime; setting one
	/// leaves the other as it was.
	/// </summary>
	private static void SetRvdRefresherItemSpecificationRefreshProgram(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.EProgram val = (DataAcquisition.Engine.Drivers.Expressions.EProgram)b;
	  obj.RefreshProgram = val;
	}


	private static object GetRvdRefresherItemSpecificationRefreshProgram(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDRefresherItemSpecification)o;
	  return obj.RefreshProgram;
	}

	#endregion Methods on type: DataAcquisition/Drivers/RVD/RVDRefresherItemSpecification

	#region Methods on type: DataAcquisition/Drivers/RVD/RVDItemSpecification

	/// <summary>
	/// Id here is a uint, so a boxed int, or a string as used for WriteSpecification.Id, throws
	/// InvalidCastException.
	/// </summary>
	private static void SetRvdItemSpecificationId(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification)o;
	  System.UInt32 val = (System.UInt32)b;
	  obj.Id = val;
	}


	private static object GetRvdItemSpecificationId(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification)o;
	  return obj.Id;
	}


	/// <summary>
	/// Label takes a string; since the cast is to a reference type, null is assigned as null, and
	/// empty text is kept as given.
	/// </summary>
	private static void SetRvdItemSpecificationLabel(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification)o;
	  System.String val = (System.String)b;
	  obj.Label = val;
	}


	private static object GetRvdItemSpecificationLabel(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification)o;
	  return obj.Label;
	}


	/// <summary>
	/// Existence holds an ECondition, stored here without being evaluated.
	/// </summary>
	private static void SetRvdItemSpecificationExistence(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.ECondition val = (DataAcquisition.Engine.Drivers.Expressions.ECondition)b;
	  obj.Existence = val;
	}


	private static object GetRvdItemSpecificationExistence(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RVDItemSpecification)o;
	  return obj.Existence;
	}

	#endregion Methods on type: DataAcquisition/Drivers/RVD/RVDItemSpecification

	#region Methods on type: DataAcquisition/Drivers/RVD/RvdInitializationItemSpecification

	/// <summary>
	/// Returns a new RvdInitializationItemSpecification for an empty index array, and null for a
	/// null or non-empty one.
	/// </summary>
	private static object CreateRvdInitializationItemSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification() 
		: null;
	}

	/// <summary>
	/// RvdEnable and RvdDisable are separate EProgram slots, each with its own setter; these
	/// methods never write to both at once.
	/// </summary>
	private static void SetRvdInitializationItemSpecificationRvdEnable(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.EProgram val = (DataAcquisition.Engine.Drivers.Expressions.EProgram)b;
	  obj.RvdEnable = val;
	}


	private static object GetRvdInitializationItemSpecificationRvdEnable(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification)o;
	  return obj.RvdEnable;
	}


	private static void SetRvdInitializationItemSpecificationRvdDisable(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.EProgram val = (DataAcquisition.Engine.Drivers.Expressions.EProgram)b;
	  obj.RvdDisable = val;
	}


	private static object GetRvdInitializationItemSpecificationRvdDisable(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.RvdInitializationItemSpecification)o;
	  return obj.RvdDisable;
	}

	#endregion Methods on type: DataAcquisition/Drivers/RVD/RvdInitializationItemSpecification

	#region Methods on type: DataAcquisition/Drivers/RVD/BackgroundItemSpecification

	/// <summary>
	/// Returns a new BackgroundItemSpecification for an empty index array, and null for a null or
	/// non-empty one.
	/// </summary>
	private static object CreateBackgroundItemSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification() 
		: null;
	}

	/// <summary>
	/// XOffset and YOffset are set through separate calls. Any Int32, negative included, is stored
	/// as given by this method.
	/// </summary>
	private static void SetBackgroundItemSpecificationXOffset(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification)o;
	  System.Int32 val = (System.Int32)b;
	  obj.XOffset = val;
	}


	private static object GetBackgroundItemSpecificationXOffset(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification)o;
	  return obj.XOffset;
	}


	private static void SetBackgroundItemSpecificationYOffset(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification)o;
	  System.Int32 val = (System.Int32)b;
	  obj.YOffset = val;
	}


	/// <summary>
	/// Both offset getters return the value boxed as int.
	/// </summary>
	private static object GetBackgroundItemSpecificationYOffset(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.BackgroundItemSpecification)o;
	  return obj.YOffset;
	}

	#endregion Methods on type: DataAcquisition/Drivers/RVD/BackgroundItemSpecification

	#region Methods on type: DataAcquisition/Drivers/RVD/PublicRVDItem

	/// <summary>
	/// XPos and YPos are plain Int32 values. Each needs its own call, and b must be a boxed int for
	/// either.
	/// </summary>
	private static void SetPublicRvdItemXPos(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.PublicRVDItem obj = (DataAcquisition.Engine.Drivers.RVD.PublicRVDItem)o;
	  System.Int32 val = (System.Int32)b;
	  obj.XPos = val;
	}


	private static object GetPublicRvdItemXPos(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.PublicRVDItem obj = (DataAcquisition.Engine.Drivers.RVD.PublicRVDItem)o;
	  return obj.XPos;
	}


	private static void SetPublicRvdItemYPos(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.PublicRVDItem obj = (DataAcquisition.Engine.Drivers.RVD.PublicRVDItem)o;
	  System.Int32 val = (System.Int32)b;
	  obj.YPos = val;
	}


	private static object GetPublicRvdItemYPos(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.PublicRVDItem obj = (DataAcquisition.Engine.Drivers.RVD.PublicRVDItem)o;
	  return obj.YPos;
	}


	/// <summary>
	/// OnOrDownImage is held as a string; this method neither checks it nor loads anything from it,
	/// and null is assigned as null.
	/// </summary>
	private static void SetPublicRvdItemOnOrDownImage(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.PublicRVDItem obj = (DataAcquisition.Engine.Drivers.RVD.PublicRVDItem)o;
	  System.String val = (System.String)b;
	  obj.OnOrDownImage = val;
	}


	private static object GetPublicRvdItemOnOrDownImage(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.PublicRVDItem obj = (DataAcquisition.Engine.Drivers.RVD.PublicRVDItem)o;
	  return obj.OnOrDownImage;
	}


	/// <summary>
	/// OffOrUpImage follows the same string rule as OnOrDownImage, and the two are stored
	/// independently.
	/// </summary>
	private static void SetPublicRvdItemOffOrUpImage(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.PublicRVDItem obj = (DataAcquisition.Engine.Drivers.RVD.PublicRVDItem)o;
	  System.String val = (System.String)b;
	  obj.OffOrUpImage = val;
	}


	private static object GetPublicRvdItemOffOrUpImage(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.PublicRVDItem obj = (DataAcquisition.Engine.Drivers.RVD.PublicRVDItem)o;
	  return obj.OffOrUpImage;
	}

	#endregion Methods on type: DataAcquisition/Drivers/RVD/PublicRVDItem

	#region Methods on type: DataAcquisition/Drivers/RVD/BufferDisplayPrereadSpecification

	/// <summary>
	/// Returns a new BufferDisplayPrereadSpecification for an empty index array, and null for a
	/// null or non-empty one.
	/// </summary>
	private static object CreateBufferDisplayPrereadSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.RVD.BufferDisplayPrereadSpecification() 
		: null;
	}

	/// <summary>
	/// Stores the EProgram on PrereadProgram as given; the getter below returns the same stored
	/// value.
	/// </summary>
	private static void SetBufferDisplayPrereadSpecificationPrereadProgram(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.BufferDisplayPrereadSpecification obj = (DataAcquisition.Engine.Drivers.RVD.BufferDisplayPrereadSpecification)o;
	  DataAcquisition.Engine.Drivers.Expressions.EProgram val = (DataAcquisition.Engine.Drivers.Expressions.EProgram)b;
	  obj.PrereadProgram = val;
	}


	private static object GetBufferDisplayPrereadSpecificationPrereadProgram(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.BufferDisplayPrereadSpecification obj = (DataAcquisition.Engine.Drivers.RVD.BufferDisplayPrereadSpecification)o;
	  return obj.PrereadProgram;
	}

	#endregion Methods on type: DataAcquisition/Drivers/RVD/BufferDisplayPrereadSpecification

	#region Methods on type: DataAcquisition/Drivers/RVD/ButtonItemSpecification

	/// <summary>
	/// Returns a new ButtonItemSpecification for an empty index array, and null for a null or
	/// non-empty one.
	/// </summary>
	private static object CreateButtonItemSpecification(int[] indices)
	{
	  return (indices?.Length == 0)
		? (object)new DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification() 
		: null;
	}

	/// <summary>
	/// XDim is stored as any Int32, with no range check in this method; b must be a boxed int.
	/// </summary>
	private static void SetButtonItemSpecificationXDim(object o, object b)
	{
	  DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification)o;
	  System.Int32 val = (System.Int32)b;
	  obj.XDim = val;
	}


	private static object GetButtonItemSpecificationXDim(object o)
	{
	  DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification obj = (DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification)o;
	  return obj.XDim;
	}

	#endregion Methods on type: DataAcquisition/Drivers/RVD/ButtonItemSpecification
	#endregion Private static methods to set children attributes
  }
}
