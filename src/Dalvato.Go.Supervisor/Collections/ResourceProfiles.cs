using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Supervisor.Collections
{
    /// <summary>
    /// Encapsulate the collection of resource profiles, including historical ones
    /// </summary>
    public sealed class ResourceProfiles : SynchronizedList<IResourceProfile>
    {
        public IEnumerable<FilteringProfile> Filtering
        {
            get
            {
                return this.OfType<FilteringProfile>();
            }
        }

        public IEnumerable<HistoricalDataProfile> Historicals
        {
            get
            {
                return this.OfType<HistoricalDataProfile>();
            }
        }

        internal ResourceProfiles()
        {
            this.LoadHistoricals();
            this.LoadFiltering();

            // Surrogate ids are assigned by position after both loads, historicals first and then
            // filters, so they run 0..Count-1 and are not stored with the profile.
            for (int surrogate = 0; surrogate < this.InternalList.Count; surrogate++)
            {
                this.InternalList[surrogate].SurrogateId = surrogate;
            }
        }

        /// <summary>
        /// Search and return the profile with the provided name, if found; null otherwise
        /// </summary>
        /// <param name="profileName">Profile name</param>
        /// <returns>The profile if found; null otherwise</returns>
        public IResourceProfile GetByName(string profileName)
        {
            // An exact, case-sensitive match wins; only when none exists does a case-insensitive
            // match get tried, so "Kit" beats "KIT" when both are present.
            IResourceProfile candidate = this.FirstOrDefault(delegate(IResourceProfile p) { return string.Equals(p.Name, profileName); });
            return candidate ?? this.FirstOrDefault(delegate(IResourceProfile p) { return string.Equals(p.Name, profileName, StringComparison.InvariantCultureIgnoreCase); });
        }

        /// <summary>
        /// Given a historical profile, return a new one, derived from it, but that can be saved without conflicts
        /// </summary>
        /// <param name="profile">The source profile</param>
        /// <returns>The derived profile</returns>
        public HistoricalDataProfile GetHistoricalDraftFrom(IResourceProfile profile)
        {
            FilteringProfile filtering = profile as FilteringProfile;

            if (filtering != null)
            {
                // The filter is projected onto the current hierarchy, so the draft holds only the
                // resource coordinates that exist there now.
                AdaptiveFilter source = filtering;
                var projection = source.Project(TheSupervisor.Instance.GetCurrentHierarchy());

                HistoricalDataProfile projected = HistoricalDataProfile.CreateRelative(projection.ResourceCoordinates, HistoricalIntervalType.LastDay);
                {
                    projected.IsHaccp = filtering.IsHaccp;
                    projected.IsReadOnly = filtering.IsReadOnly;
                    projected.Name = filtering.Name;
                    // The draft keeps the filter's name and surrogate id, so saving it through
                    // Introduce overwrites the filter's slot unless that slot is read-only.
                    projected.SurrogateId = filtering.SurrogateId;
                }
                return projected;
            }

            HistoricalDataProfile historical = profile as HistoricalDataProfile;
            // A historical profile is deep-cloned so edits to the draft do not touch the stored
            // one; any other input gives an empty relative day profile.
            return historical != null ? historical.DeepClone() : HistoricalDataProfile.CreateRelative(null, HistoricalIntervalType.LastDay);
        }

        /// <summary>
        /// Search and return the profile that has the provided surrogate Id
        /// </summary>
        /// <param name="surrogateId">The original surrogate Id</param>
        /// <returns>If found, the profile; null otherwise</returns>
        public IResourceProfile GetProfile(int surrogateId)
        {
            return this.FirstOrDefault(delegate(IResourceProfile p) { return p.SurrogateId == surrogateId; });
        }

        /// <summary>
        /// Add an item to this collection
        /// </summary>
        /// <param name="item">The item to add</param>
        /// <returns>True if item added</returns>
        public override bool Introduce(IResourceProfile item)
        {
            // Names clash when they match after trimming, with case kept, so "Kit " and "Kit"
            // clash but "kit" and "Kit" do not.
            IResourceProfile candidate = this.FirstOrDefault(delegate(IResourceProfile p) { return p.Name.Trim().Equals(item.Name.Trim()); });

            // No conflicts
            if (candidate == null)
            {
                item.SurrogateId = GetNextGoodSurrogateId();
                return Persist(item) && base.Introduce(item);
            }

            // It conflicts, but we can overwrite:
            if (!candidate.IsReadOnly)
            {
                // Remove runs before the new item is stored; if Persist then fails, the old
                // profile is already gone and the new one is not added.
                Remove(candidate);
                // The replacement takes over the old surrogate id, so lookups by id still find the
                // profile that now has this name.
                item.SurrogateId = candidate.SurrogateId;
                return Persist(item) && base.Introduce(item);
            }

            // It conflicts and we CANT overwrite
            return false;
        }

        /// <summary>
        /// Return the next profile name available to use
        /// </summary>
        /// <param name="seed">The seed name</param>
        /// <returns>Seed if not used; otherwise, like, Name x, such that x is pot not used</returns>
        public string NextAvailableName(string seed)
        {
            int iteration = 0;
            string candidateName = seed.Trim();

            // The loop matches names after trimming, with case kept, the same rule Introduce uses
            // for clashes.
            while (this.Any(profile => profile.Name.Trim().Equals(candidateName)))
            {
                ++iteration;
                // Numbering starts at 1: with "Kit" and "Kit 1" taken, a seed of "Kit" gives "Kit
                // 2".
                candidateName = string.Format("{0} {1}", seed.Trim(), iteration);
            }
            return candidateName;
        }

        /// <summary>
        /// Remove an item from this collection
        /// </summary>
        /// <param name="item">The item to remove</param>
        /// <returns>True if item removed</returns>
        public override bool Remove(IResourceProfile item)
        {
            HistoricalDataProfile historical = item as HistoricalDataProfile;
            if (historical != null)
            {
                // Read-only profiles are never deleted and stay in the list.
                if (historical.IsReadOnly) return false;
                PersistenceManager.Instance.DeleteProfile(historical);
                return base.Remove(item);
            }

            FilteringProfile filtering = item as FilteringProfile;
            if (filtering != null)
            {
                if (filtering.IsReadOnly) return false;
                // The list entry is removed only when the file deletion reports success, so a file
                // that stays on disk keeps its profile listed.
                return FileSystemHelper.SafeDelete(Path.Combine(Paths.FilteringProfilesFolder, filtering.FileName), false) && base.Remove(item);
            }
            // Profiles of any other type are never removed.
            return false;
        }

        /// <summary>
        /// When a profile *D2 is copied to customer's, then we may face the name problem again.
        /// Example: "Generic Profile" copied to customer becomes "Generic Profile.1".
        /// Then, when this customer hierarchy is open, the filtering uses "Generic Profile.1" instead of "Generic Profile".
        /// This method fixes this, which can be involved in the *D2 "restore Profiles" action, but also in AddPermanentResource action.
        /// </summary>
        /// <param name="candidateName">The candidate name</param>
        /// <param name="defaultName">The default name</param>
        /// <returns></returns>
        public string SafeName(string candidateName, string defaultName)
        {
            IResourceProfile candidate = GetByName(candidateName);
            // Only a read-only match forces a new name; a writable profile with the same name is
            // left to be overwritten by Introduce.
            return (candidate != null && candidate.IsReadOnly) ? NextAvailableName(defaultName) : candidateName;
        }

        /// <summary>
        /// Modifies some values of this supposedly copied item to match what we expect of a new one
        /// </summary>
        /// <param name="copy">The copy (previously this)</param>
        public void SetAsNew(IResourceProfile copy)
        {
            copy.SurrogateId = GetNextGoodSurrogateId();
        }

        /// <summary>
        /// Return the first surrogate that is not already in use; zero if list is empty
        /// </summary>
        /// <returns></returns>
        private int GetNextGoodSurrogateId()
        {
            if (this.InternalList.Count <= 0) return 0;
            // One above the highest id in use rather than the first gap, so ids freed by Remove
            // are never reused; with ids 0, 1 and 4 the next is 5.
            return this.InternalList.Max(profile => profile.SurrogateId) + 1;
        }

        private static bool Persist(IResourceProfile profile)
        {
            HistoricalDataProfile historical = profile as HistoricalDataProfile;
            if (historical != null)
            {
                PersistenceManager.Instance.SaveProfile(historical);
                return true;
            }

            FilteringProfile filtering = profile as FilteringProfile;
            // Only the two known profile types can be stored; any other type makes Persist return
            // false, so Introduce rejects it.
            return filtering != null && GenericSerializerXml.Write(filtering, Path.Combine(Paths.FilteringProfilesFolder, filtering.FileName));
        }

        private void LoadFiltering()
        {
            DirectoryInfo folder = new DirectoryInfo(Paths.FilteringProfilesFolder);

            // Make sure the folder exists; if not, create it, even though the user will not be able to see it
            if (!folder.Exists)
            {
                // Created before GetFiles because listing a missing folder would throw.
                FileSystemHelper.BrandNewFolder(Paths.FilteringProfilesFolder, true);
            }

            // Load each XML file inside the folder
            foreach (FileInfo file in folder.GetFiles("*.xml"))
            {
                FilteringProfile profile  = GenericSerializerXml.Read<FilteringProfile>(file.FullName);
                // Contains compares with the profile's own equality, so a file equal to a profile
                // already loaded is skipped.
                if (profile != null && !InternalList.Contains(profile))
                {
                    InternalList.Add(profile);
                }
            }
        }

        private void LoadHistoricals()
        {
            this.InternalList.AddRange(PersistenceManager.Instance.LoadProfiles().Cast<IResourceProfile>());
        }
    }
}
