/*
 * Defines three XML-serialized scheduled actions: data export, parameter writing and device
 * command. Each keeps its XML form in string or primitive attributes and exposes typed [XmlIgnore]
 * views that convert on every get and set. ScheduledDataExport also keeps static state shared by
 * all instances: a profile lookup delegate installed through SetDelegates, and a lazily built map
 * between 1-based indexes and undersampling periods longer than the archive registration interval.
 * ReloadUndersamplingMap clears that map so the next read rebuilds it, and the period index
 * property and the daily and weekly index lists all read through it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.DataTypes;

#endregion

namespace Dalvato.Go.Business.ScheduledActions.Actions
{
	//- ------------------------------------------------------------------------------------------------------------------------------------

	[XmlType(AnonymousType = true)]
	public class ScheduledDataExport : ScheduledAction
	{
		/// <summary>
		/// Periods offered for daily exports. Together with WeeklyUndersamplings they form the
		/// candidate list behind Undersamplings and the index map.
		/// </summary>
		public static readonly Set<TimeSpan> DailyUndersamplings = new Set<TimeSpan>{
			TimeSpan.FromMinutes(5),
			TimeSpan.FromMinutes(15),
			TimeSpan.FromMinutes(30),
			TimeSpan.FromHours(1),
			TimeSpan.FromHours(2),
			TimeSpan.FromHours(3),
			TimeSpan.FromHours(4),
			TimeSpan.FromHours(6),
			TimeSpan.FromHours(12)
		};
		public static readonly Set<TimeSpan> WeeklyUndersamplings = new Set<TimeSpan>{
			TimeSpan.FromMinutes(30),
			TimeSpan.FromHours(1),
			TimeSpan.FromHours(2),
			TimeSpan.FromHours(3),
			TimeSpan.FromHours(4),
			TimeSpan.FromHours(6),
			TimeSpan.FromHours(12),
			TimeSpan.FromHours(24)
		};

		public override string ActionTypeName
		{
			get	{
					return "Data Export";
				}
		}

		bool _exportVariations;

		[XmlElement("emailRecipients")]
		public DataExportEmailRecipients EmailRecipients { get; set; }

		[XmlElement("folder")]
		public DataExportFolder Folder { get; set; }

		[XmlAttribute("csv")]
		public bool ExportCsv { get; set; }

		[XmlAttribute("pdf")]
		public bool ExportPdf { get; set; }

		[XmlAttribute("period")]
		public ExportPeriodType ExportPeriod { get; set; }

		[XmlAttribute("print")]
		public bool ExportPrint { get; set; }

		[XmlAttribute("exportVariations")]
		public bool ExportVariations
		{
			// Reads true only when the stored flag is set and the undersampling period is zero.
			// Because an empty UndersamplingPeriodAsString reads as 1 hour, the flag stays false
			// unless the period string was explicitly set to a zero duration such as "PT0S".
			get { return _exportVariations && UndersamplingPeriod == TimeSpan.Zero; }
			set { _exportVariations = value; }
		}

		[XmlAttribute("lastExport")]
		public string LastExportAsString { get; set; }

		[XmlAttribute("profileName")]
		public string ProfileName { get; set; }

		[XmlAttribute("profileType")]
		public ProfileType ProfileType { get; set; }

		[XmlAttribute("undersamplingPeriod")]
		public String UndersamplingPeriodAsString { get; set; }

		[XmlIgnore]
		public string EmailAddresses { get { return EmailRecipients != null ? EmailRecipients.Addresses : null; } }

		[XmlIgnore]
		public string FolderPath { get { return Folder != null ? Folder.Path : null; } }
		[XmlIgnore]
		public DateTime? LastExport
		{
			get
			{
				// Unspecified mode keeps the stored time as written, with no time zone conversion;
				// an empty or null string reads as no export yet.
				return string.IsNullOrEmpty(LastExportAsString) ? default(DateTime?) : XmlConvert.ToDateTime(LastExportAsString, XmlDateTimeSerializationMode.Unspecified);
			}
			set
			{
				LastExportAsString = value != null ? XmlConvert.ToString(value.Value, XmlDateTimeSerializationMode.Unspecified) : null;
			}
		}

		[XmlIgnore]
		public IResourceProfile Profile 
		{
			// Looked up through the static retriever on every read, with no caching. The result is
			// null when there is no profile name or SetDelegates has not been called.
			get { return string.IsNullOrEmpty(ProfileName)  ? null : (_profileRetriever != null ? _profileRetriever(ProfileType, ProfileName) : null); }
		}

		static readonly object UndersamplingMapSynch = new object();
		/// <summary>
		/// Shared by all instances and installed once through SetDelegates.
		/// </summary>
		static Func<ProfileType, string, IResourceProfile> _profileRetriever;
		static Map<int, TimeSpan> _undersamplingMap = null;
		/// <summary>
		/// Cached union of the daily and weekly periods, filled on the first read of
		/// Undersamplings.
		/// </summary>
		static Set<TimeSpan> _undersamplings;


		/** <summary>Retrieves an indexed map on {index, undersamplingPeriod}.</summary> **/
		public static Map<int, TimeSpan> UndersamplingMap
		{
			get
			{
				lock (UndersamplingMapSynch)
				{
					if (_undersamplingMap != null)
						return _undersamplingMap;
					else
					{
						// Starts from the pair 0 and TimeSpan.Zero, so the loop below numbers the
						// real periods from 1.
						_undersamplingMap = new Map<int, TimeSpan>(0, TimeSpan.Zero);

						int index = 1;
						// Candidates are taken in ascending order, and only periods strictly
						// longer than the registration interval current at build time get an
						// index. With a 10-minute interval, 5 min is skipped, 15 min becomes index
						// 1 and the next longer period becomes index 2.
						foreach (TimeSpan undersampledPeriod in from t in ScheduledDataExport.Undersamplings orderby t select t)
							if (undersampledPeriod > Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.ArchiveControl.Value.RegistrationInterval)
								_undersamplingMap.Add(index++, undersampledPeriod);

						return _undersamplingMap;
					}
				}
			}
		}		// UndersamplingMap



		/** <summary>Flushes the undersampling map: this enables you to create a new UndersamplingMap that might reflect 
		 * a new Registration Interval value</summary> **/
		public static void ReloadUndersamplingMap()
		{
			// Reading UndersamplingMap here builds the map if it was null. Clearing the field then
			// makes the next read rebuild it from the registration interval in force at that time.
			lock (UndersamplingMap)
				 _undersamplingMap = null;
		}


		[XmlIgnore]
		public TimeSpan UndersamplingPeriod
		{
			set
			{
				UndersamplingPeriodAsString = XmlConvert.ToString(value);
			}
			get
			{
				// An empty string reads as 1 hour. Otherwise the text is an XML duration, so
				// "PT15M" gives 15 minutes, and the setter writes that same form.
				return string.IsNullOrEmpty(UndersamplingPeriodAsString) ? TimeSpan.FromHours(1) : XmlConvert.ToTimeSpan(UndersamplingPeriodAsString);
			}
		}

		[XmlIgnore]
		public int UndersamplingPeriodIndex
		{
			set
			{
				// Both directions go through the current map. After ReloadUndersamplingMap with a
				// different registration interval, the same index can stand for a different
				// period.
				UndersamplingPeriod = UndersamplingMap[value];
			}
			get
			{
				return UndersamplingMap[UndersamplingPeriod];
			}
		}

		public static IEnumerable<int> DailyUndersamplingIndexes
		{
			get	
			{ 
				// Recomputed on every read by translating each daily period into its map index.
				return new Set<int>(DailyUndersamplings.Select(x => UndersamplingMap[x]));
			}
		}

		public static IEnumerable<int> WeeklyUndersamplingIndexes
		{
			get { return new Set<int>(WeeklyUndersamplings.Select(x => UndersamplingMap[x])); }
		}

		public static IEnumerable<TimeSpan> Undersamplings
		{
			// The union is computed once and cached without a lock; later changes to the daily or
			// weekly sets are not reflected.
			get { return _undersamplings != null ? _undersamplings : (_undersamplings = ScheduledDataExport.DailyUndersamplings + ScheduledDataExport.WeeklyUndersamplings); }
		}

		public override string ToString()
		{
			return string.Format("Data export using {0} profile {1}", ProfileType, ProfileName);
		}

		public static void SetDelegates(Func<ProfileType, string, IResourceProfile> profileRetriever)
		{
			_profileRetriever = profileRetriever;
		}

		public override SiteProjection Project(IGeneralHierarchy hierarchy)
		{
			// Yields no projection when Profile cannot be resolved.
			return Profile == null ? null : Profile.Project(hierarchy);
		}
	}	// class ScheduledDataExport 



	//- ------------------------------------------------------------------------------------------------------------------------------------

	[XmlType(AnonymousType = true)]
	public class ScheduledParameterWriting : ScheduledActionWithFilter
	{
		[XmlElement("parameters")]
		public ParameterCollectionDescription Parameters { get; set; }

		public override string ActionTypeName
		{
			get { return "Parameter Writing"; }
		}

		public override string ToString()
		{
			// Shows the map file name when a parameter map is set, otherwise the number of writes,
			// so three writes give "3 parameter(s)". Parameters must be non-null.
			return Parameters.Map != null ? "Map #" + Parameters.Map.FileName : string.Format("{0} parameter(s)", Parameters.Write.Count);
		}
	}


	//- ------------------------------------------------------------------------------------------------------------------------------------

	[XmlType(AnonymousType = true)]
	public class ScheduledCommand : ScheduledActionWithFilter
	{
		public override string ActionTypeName
		{
			get { return "Device Command"; }
		}

		/// <summary>
		/// Placeholder id that CommandId returns when no usable id is stored.
		/// </summary>
		static readonly ResourceId FakeCommand;

		[XmlAttribute("arguments")]
		public string ArgumentsAsString { get; set; }

		[XmlAttribute("id")]
		public string IdAsString { get; set; }


		[XmlIgnore]
		public List<string> Arguments
		{
			// The stored text is split on '|', so "a|b" gives ["a", "b"]. Each read builds a new
			// list, so edits to it are only stored if the list is assigned back.
			get { return !string.IsNullOrEmpty(this.ArgumentsAsString) ? this.ArgumentsAsString.Split('|').ToList() : new List<string>(); }
			set
			{
				// A null or empty list stores null, so the XML attribute is left out. A non-empty
				// list is stored in the '|'-separated form that the getter splits.
				if (!(value == null || value.Count == 0))
					this.ArgumentsAsString = value.Listing("|");
				else
					this.ArgumentsAsString = null;
			}
		}		// Arguments

		[XmlIgnore]
		public ResourceId CommandId
		{
			set { IdAsString = value.ToString(); }
			// Falls back to FakeCommand both when the id text is empty and when ResourceId.Parse
			// returns null.
			get { return string.IsNullOrEmpty(IdAsString) ? FakeCommand : ResourceId.Parse(IdAsString) ?? FakeCommand; }
		}

		
		static ScheduledCommand()
		{
			// Builds the shared placeholder once, before the first use of the type.
			FakeCommand = new ResourceId("FNC99999", default(int?), new TypeCodeIndex("FAKE"));
		}
	}   // ScheduledCommand
}	// Dalvato.Go.Business.ScheduledActions.Actions
