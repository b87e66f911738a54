/*
 * Lets code that holds instances only as object create and fill compiler configuration, compiler
 * version, dictionary entry, limitation, parameter, visibility and RVD body objects. Each factory
 * takes an int array of arguments and returns a new, empty instance, or null when the arguments do
 * not fit. Each setter casts the instance to its concrete type, converts the boxed value to the
 * property's type and assigns it. Each getter returns the property value as object. A caller must
 * create an object first and then pass that same object to the accessors of its type; any other
 * object type makes the cast throw InvalidCastException.
 */
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Go.DataAcquisition.Engine.Proxies;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
	public static partial class BinarizationOfflineReflection
	{
		/// <summary>
		/// Returns the property as object, so a value-type result is boxed; an instance that is not
		/// a CompilerConfigurationCore throws InvalidCastException.
		/// </summary>
		private static object GetAreParametersFiltered(object instance)
		{
			return ((CompilerConfigurationCore)instance).AreParametersFiltered;
		}

		private static void SetFilterLevel(object instance, object value)
		{
			// Unboxing to int? accepts either null, which stores no level, or a boxed int; a boxed
			// long or short throws InvalidCastException and is not converted, even when its number
			// would fit.
			int? filterLevel = (int?)value;
			((CompilerConfigurationCore)instance).FilterLevel = filterLevel;
		}

		private static object GetFilterLevel(object instance)
		{
			return ((CompilerConfigurationCore)instance).FilterLevel;
		}

		private static void SetForceCRMap(object instance, object value)
		{
			// Like the other configuration flags, this setter takes a nullable bool, so null
			// stores an unset flag instead of failing.
			bool? forceCRMap = (bool?)value;
			((CompilerConfigurationCore)instance).ForceCRMap = forceCRMap;
		}

		private static object GetForceCRMap(object instance)
		{
			return ((CompilerConfigurationCore)instance).ForceCRMap;
		}

		private static void SetUseLightParameters(object instance, object value)
		{
			bool? useLightParameters = (bool?)value;
			((CompilerConfigurationCore)instance).UseLightParameters = useLightParameters;
		}

		private static object GetUseLightParameters(object instance)
		{
			return ((CompilerConfigurationCore)instance).UseLightParameters;
		}

		private static void SetIgnoreMissingProgressive(object instance, object value)
		{
			bool? ignoreMissingProgressive = (bool?)value;
			((CompilerConfigurationCore)instance).IgnoreMissingProgressive = ignoreMissingProgressive;
		}

		private static object GetIgnoreMissingProgressive(object instance)
		{
			return ((CompilerConfigurationCore)instance).IgnoreMissingProgressive;
		}

		private static void SetIgnoreMissingGroups(object instance, object value)
		{
			bool? ignoreMissingGroups = (bool?)value;
			((CompilerConfigurationCore)instance).IgnoreMissingGroups = ignoreMissingGroups;
		}

		private static object GetIgnoreMissingGroups(object instance)
		{
			return ((CompilerConfigurationCore)instance).IgnoreMissingGroups;
		}

		private static void SetIgnoreMissingProperties(object instance, object value)
		{
			bool? ignoreMissingProperties = (bool?)value;
			((CompilerConfigurationCore)instance).IgnoreMissingProperties = ignoreMissingProperties;
		}

		private static object GetIgnoreMissingProperties(object instance)
		{
			return ((CompilerConfigurationCore)instance).IgnoreMissingProperties;
		}

		private static void SetUseLegacyCustomAuthentication(object instance, object value)
		{
			bool? useLegacyCustomAuthentication = (bool?)value;
			((CompilerConfigurationCore)instance).UseLegacyCustomAuthentication = useLegacyCustomAuthentication;
		}

		private static object GetUseLegacyCustomAuthentication(object instance)
		{
			return ((CompilerConfigurationCore)instance).UseLegacyCustomAuthentication;
		}

		private static void SetFixTimeParametersMadness(object instance, object value)
		{
			bool? fixTimeParametersMadness = (bool?)value;
			((CompilerConfigurationCore)instance).FixTimeParametersMadness = fixTimeParametersMadness;
		}

		private static object GetFixTimeParametersMadness(object instance)
		{
			return ((CompilerConfigurationCore)instance).FixTimeParametersMadness;
		}

		private static void SetAllowMultipleResourceID(object instance, object value)
		{
			bool? allowMultipleResourceID = (bool?)value;
			((CompilerConfigurationCore)instance).AllowMultipleResourceID = allowMultipleResourceID;
		}

		private static object GetAllowMultipleResourceID(object instance)
		{
			return ((CompilerConfigurationCore)instance).AllowMultipleResourceID;
		}

		/// <summary>
		/// Factories accept only an empty, non-null argument array: new int[0] yields a fresh
		/// CompilerVersion, while null or new[] { 1 } yields null, so callers must check the result
		/// before handing it to the setters.
		/// </summary>
		private static object CreateCompilerVersion(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new CompilerVersion();
		}

		private static void SetMajor(object instance, object value)
		{
			// Unlike the nullable configuration setters, this one unboxes to a plain int, so a
			// null value throws NullReferenceException and each version part must arrive as a
			// boxed int.
			int major = (int)value;
			((CompilerVersion)instance).Major = major;
		}

		private static object GetMajor(object instance)
		{
			return ((CompilerVersion)instance).Major;
		}

		private static void SetMinor(object instance, object value)
		{
			int minor = (int)value;
			((CompilerVersion)instance).Minor = minor;
		}

		private static object GetMinor(object instance)
		{
			return ((CompilerVersion)instance).Minor;
		}

		private static void SetBuild(object instance, object value)
		{
			int build = (int)value;
			((CompilerVersion)instance).Build = build;
		}

		private static object GetBuild(object instance)
		{
			return ((CompilerVersion)instance).Build;
		}

		private static void SetRevision(object instance, object value)
		{
			int revision = (int)value;
			((CompilerVersion)instance).Revision = revision;
		}

		private static object GetRevision(object instance)
		{
			return ((CompilerVersion)instance).Revision;
		}

		/// <summary>
		/// Same rule as the other factories: only an empty argument array produces an entry.
		/// </summary>
		private static object CreateDictionaryEntry(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new DictionaryEntry();
		}

		private static void SetEntry(object instance, object value)
		{
			// A reference cast, so null is stored as is, and a value of any type other than string
			// throws InvalidCastException.
			string entry = (string)value;
			((DictionaryEntry)instance).Entry = entry;
		}

		private static object GetEntry(object instance)
		{
			return ((DictionaryEntry)instance).Entry;
		}

		private static void SetIndexProxy(object instance, object value)
		{
			// Accepts null or any TypeCodeIndexProxy instance, including a derived one, without
			// checking its contents.
			TypeCodeIndexProxy indexProxy = (TypeCodeIndexProxy)value;
			((DictionaryEntry)instance).IndexProxy = indexProxy;
		}

		private static object GetIndexProxy(object instance)
		{
			return ((DictionaryEntry)instance).IndexProxy;
		}

		private static void SetEntryIndexLegacy(object instance, object value)
		{
			// Nullable like the configuration flags, so both null and a boxed int are accepted
			// here.
			int? entryIndexLegacy = (int?)value;
			((DictionaryEntry)instance).EntryIndexLegacy = entryIndexLegacy;
		}

		/// <summary>
		/// Produces a collection with zero elements rather than a single entry; any entries are
		/// added by the caller afterwards.
		/// </summary>
		private static object CreateDictionaryEntryList(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new List<DictionaryEntry>();
		}

		private static object CreateLimitations(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new Limitations();
		}

		private static void SetLowAddressBound(object instance, object value)
		{
			// Null and arrays of any length pass the cast; nothing here compares this array's
			// length with the one given to SetHighAddressBound.
			uint[] lowAddressBound = (uint[])value;
			((Limitations)instance).LowAddressBound = lowAddressBound;
		}

		private static object GetLowAddressBound(object instance)
		{
			return ((Limitations)instance).LowAddressBound;
		}

		private static void SetHighAddressBound(object instance, object value)
		{
			// The high bound goes through the same cast as the low bound and is stored
			// independently of it.
			uint[] highAddressBound = (uint[])value;
			((Limitations)instance).HighAddressBound = highAddressBound;
		}

		private static object GetHighAddressBound(object instance)
		{
			return ((Limitations)instance).HighAddressBound;
		}

		private static void SetSerialPortSettingsProxy(object instance, object value)
		{
			// Null passes this reference cast; any other object type throws InvalidCastException.
			SerialPortSettingsProxy serialPortSettingsProxy = (SerialPortSettingsProxy)value;
			((Limitations)instance).SerialPortSettingsProxy = serialPortSettingsProxy;
		}

		private static object GetSerialPortSettingsProxy(object instance)
		{
			return ((Limitations)instance).SerialPortSettingsProxy;
		}

		private static void SetSmartAdapterSettingsProxy(object instance, object value)
		{
			SmartAdapterSettingsProxy smartAdapterSettingsProxy = (SmartAdapterSettingsProxy)value;
			((Limitations)instance).SmartAdapterSettingsProxy = smartAdapterSettingsProxy;
		}

		/// <summary>
		/// Returns an RVDImagesBody whose names and archive are filled later through the two
		/// setters that follow.
		/// </summary>
		private static object CreateRvdImagesBody(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new RVDImagesBody();
		}

		private static void SetImagesNames(object instance, object value)
		{
			// The cast needs a List<string> or null; another collection type such as a string
			// array throws InvalidCastException.
			List<string> imagesNames = (List<string>)value;
			((RVDImagesBody)instance).ImagesNames = imagesNames;
		}

		private static object GetImagesNames(object instance)
		{
			return ((RVDImagesBody)instance).ImagesNames;
		}

		private static void SetImagesArchive(object instance, object value)
		{
			// The archive is taken as a raw byte array; this setter does not read or check its
			// contents.
			byte[] imagesArchive = (byte[])value;
			((RVDImagesBody)instance).ImagesArchive = imagesArchive;
		}

		private static object GetImagesArchive(object instance)
		{
			return ((RVDImagesBody)instance).ImagesArchive;
		}

		private static object CreateNumericWriteArgumentSpecification(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new NumericWriteArgumentSpecification();
		}

		private static void SetHasSign(object instance, object value)
		{
			// Unboxing to plain bool means a null value throws NullReferenceException.
			bool hasSign = (bool)value;
			((NumericWriteArgumentSpecification)instance).HasSign = hasSign;
		}

		private static object GetHasSign(object instance)
		{
			return ((NumericWriteArgumentSpecification)instance).HasSign;
		}

		private static void SetPowerOfTen2(object instance, object value)
		{
			// Unboxing needs a boxed sbyte exactly: a boxed int 2 throws InvalidCastException even
			// though 2 lies inside the sbyte range of -128 to 127.
			sbyte powerOfTen = (sbyte)value;
			((NumericWriteArgumentSpecification)instance).PowerOfTen = powerOfTen;
		}

		private static object GetPowerOfTen2(object instance)
		{
			return ((NumericWriteArgumentSpecification)instance).PowerOfTen;
		}

		private static object CreateParametersBody(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new ParametersBody();
		}

		private static void SetParameters(object instance, object value)
		{
			// The cast must match this exact generic type, keyed by uint with
			// ParameterSpecification values; a dictionary with other type arguments throws
			// InvalidCastException.
			SerializableDictionary<uint, ParameterSpecification> parameters = (SerializableDictionary<uint, ParameterSpecification>)value;
			((ParametersBody)instance).Parameters = parameters;
		}

		private static object GetParameters(object instance)
		{
			return ((ParametersBody)instance).Parameters;
		}

		private static void SetPreWriteProgram(object instance, object value)
		{
			// EProgram is cast as a reference, so null is accepted here and also by the post-write
			// and pre-discovery setters.
			EProgram preWriteProgram = (EProgram)value;
			((ParametersBody)instance).PreWriteProgram = preWriteProgram;
		}

		private static object GetPreWriteProgram(object instance)
		{
			return ((ParametersBody)instance).PreWriteProgram;
		}

		private static void SetPostWriteProgram(object instance, object value)
		{
			EProgram postWriteProgram = (EProgram)value;
			((ParametersBody)instance).PostWriteProgram = postWriteProgram;
		}

		private static object GetPostWriteProgram(object instance)
		{
			return ((ParametersBody)instance).PostWriteProgram;
		}

		private static void SetGroups(object instance, object value)
		{
			// Stores the string array as given, including null or an empty array.
			string[] groups = (string[])value;
			((ParametersBody)instance).Groups = groups;
		}

		private static object GetGroups(object instance)
		{
			return ((ParametersBody)instance).Groups;
		}

		/// <summary>
		/// Builds an empty dictionary of exactly the type that SetParameters casts to, so its
		/// result can be passed to that setter.
		/// </summary>
		private static object CreateParameterSpecificationDictionary(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new SerializableDictionary<uint, ParameterSpecification>();
		}

		private static object CreateParametersVisibilitySummary(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new ParametersVisibilitySummary();
		}

		private static void SetVisibilityValues(object instance, object value)
		{
			// Values and Counts are set by separate calls, and neither setter checks that the two
			// arrays have equal length.
			int[] values = (int[])value;
			((ParametersVisibilitySummary)instance).Values = values;
		}

		private static object GetVisibilityValues(object instance)
		{
			return ((ParametersVisibilitySummary)instance).Values;
		}

		private static void SetVisibilityCounts(object instance, object value)
		{
			// Same cast as SetVisibilityValues: only an int array or null is accepted.
			int[] counts = (int[])value;
			((ParametersVisibilitySummary)instance).Counts = counts;
		}

		private static object GetVisibilityCounts(object instance)
		{
			return ((ParametersVisibilitySummary)instance).Counts;
		}

		private static object CreateRvdBody(int[] arguments)
		{
			if (arguments == null || arguments.Length != 0)
			{
				return null;
			}
			return new RVDBody();
		}

		private static void SetItems(object instance, object value)
		{
			// Requires a List<RVDItemSpecification> or null; the list's items are not inspected.
			List<RVDItemSpecification> items = (List<RVDItemSpecification>)value;
			((RVDBody)instance).Items = items;
		}

		private static object GetItems(object instance)
		{
			return ((RVDBody)instance).Items;
		}

		private static void SetPreDiscoveryProgram(object instance, object value)
		{
			EProgram preDiscoveryProgram = (EProgram)value;
			((RVDBody)instance).PreDiscoveryProgram = preDiscoveryProgram;
		}

		private static object GetPreDiscoveryProgram(object instance)
		{
			return ((RVDBody)instance).PreDiscoveryProgram;
		}

		private static void SetImagesBodyPresence(object instance, object value)
		{
			// Unboxing to plain bool, so a null value throws NullReferenceException rather than
			// clearing the flag.
			bool imagesBodyPresence = (bool)value;
			((RVDBody)instance).ImagesBodyPresence = imagesBodyPresence;
		}

		private static object GetImagesBodyPresence(object instance)
		{
			return ((RVDBody)instance).ImagesBodyPresence;
		}
	}
}
