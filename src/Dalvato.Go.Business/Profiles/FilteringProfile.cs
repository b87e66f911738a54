using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Business.Profiles
{
	/// <summary>
	/// Filtro di visualizzazioni per le risorse sul sito con il quale è associato.
	/// </summary>
	[XmlRoot("profile", Namespace = "")]
	[XmlType(AnonymousType = true)]
	public class FilteringProfile : AdaptiveFilter, IResourceProfile, IEquatable<IResourceProfile>, IEquatable<FilteringProfile>
	{
		/// <summary>Un profilo speciale che non effettua alcun tipo di filtaggio.</summary>
		public static FilteringProfile All
		{
			get
			{
				// A new instance is built on every read, so callers such as NonAlarm can add
				// selectors without altering other copies.
				return new FilteringProfile
				       	{
				       		Name = "All",
				       		Selectors =
				       			{
				       				new AdaptiveSelector {ResourceTypesAsString = "any"}
				       			}
				       	};
			}
		}

		/// <summary>Un profilo che esclude tutti gli allarmi.</summary>
		public static IResourceProfile NonAlarm
		{
			get
			{
				var profile		= All;
				// Placed after the "any" selector, this selector strips alarm resources from the
				// full set.
				var selector	= new AdaptiveSelector	{Type = SelectorType.Remove};
				selector.ResourceTypes.Add(ResourceType.AL);
				profile.Selectors.Add(selector);

				return profile;
			}
		}

		public static FilteringProfile GetProfile(AdaptiveFilter filter, string name)
		{
			return new FilteringProfile
			       	{
			       		Culture		= filter.Culture,
			       		Name		= name,
			       		IsHaccp		= false,
			       		IsReadOnly	= true,
			       		Selectors	= filter.Selectors
			       	};
		}

		public FilteringProfile()
		{ }

		/// <summary>Il nome del file associato a questo profilo.</summary>
		[XmlIgnore]
		public string FileName
		{
			// The name is passed through EpurateCharacters so it can serve as a file name, e.g. a
			// profile name plus ".xml".
			get { return FileSystemHelper.EpurateCharacters(Name, false) + ".xml"; }
		}

		/// <summary>
		/// Ritorna il nome rappresentativo di questo profilo.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		public bool Equals(FilteringProfile other)
		{
			// Identity is the Id alone; two profiles with different names but the same Id are
			// equal.
			return other != null &&
			       Equals(Id, other.Id);
		}

		public bool Equals(IResourceProfile other)
		{
			var profile = other as FilteringProfile;

			// Only FilteringProfile instances can be equal; any other IResourceProfile gives
			// false.
			return profile != null &&
			       Equals(profile);
		}

		public override SiteProjection Project(IGeneralHierarchy hierarchy)
		{
			if (!IsHaccp)
				return base.Project(hierarchy);

			// In HACCP mode, each device keeps either all its analog resources when it has no A3,
			// or only its first analog plus its A3. A device with an A3 but no analog resource
			// contributes nothing.
			var raw		= base.Project(hierarchy);
			var filter	= new List<IGeneralResource>();

			foreach (var device in raw.Devices)
			{
				var res		= raw.ResourceCodomain(device.Coordinates);
				var analog	= res.Where(r => r.ResourceType.IsAnalog()).ToList();
				var first	= res.FirstOrDefault(r => r.ResourceType == ResourceType.A3);

				if (first == null)
				{
					filter.AddRange(analog);
				}
				else if (analog.Count > 0)
				{
					filter.Add(analog[0]);
					filter.Add(first);
				}
			}

			// Membership is tested against the kept list, so a resource outside the list is
			// filtered out.
			return new SiteProjection(hierarchy, resourceFilter: filter.Contains);
		}

		#region Parametri Pubblici
		///<remarks/>
		[XmlAttribute("id")]
		public int Id { get; set; }

		/// <summary>Il profilo è un profilo di accettazione?</summary>
		[XmlAttribute("isHaccp")]
		public bool IsHaccp { get; set; }

		///<remarks/>
		[XmlAttribute("name")]
		public string Name { get; set; }

		///<remarks/>
		[XmlAttribute("isReadOnly")]
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// This is the site id where this profile is loaded from. This field is mainly used to store
		/// the information while being on clone, where the normal _Site reference is a shadow copy.
		/// </summary>
		[XmlIgnore]
		public int SurrogateId { get; set; }
		#endregion
	}
}
