/*
 * Finds and builds device templates, and turns a physical device into a template. Two sources are
 * merged: Dalvato templates, meaning persisted ones plus two built-in detection templates, and
 * custom templates from Persistence. When UseCache is set, each source list and the derived base
 * list are loaded once under _sync and reused until ClearCache. CreateFromPhysicalDevice finds the
 * default template for the device's mask, poly and model. If none exists, it makes templates from
 * the driver, clears the caches and looks again. It then fills a deep copy with the device's own
 * aliases, colours, alarm limits and units.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Lean.Profiles;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Serialization;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.ParadigmChange;
using Dalvato.Go.Persistence.Manager.Lean;

namespace Dalvato.Go.Supervisor.LeanTemplates
{
    public sealed class LeanTemplateLibrary
    {
        /// <summary>
        /// Each cache is null until first read and again after ClearCache; it is only used when
        /// UseCache is true.
        /// </summary>
        private List<LeanDeviceTemplate> _baseTemplatesCache;
        private List<LeanDeviceTemplate> _customTemplatesCache;
        private List<LeanDeviceTemplate> _dalvatoTemplatesCache;
        private readonly object _sync = new object();

        public ILeanPersistenceManager Persistence { get; }

        public bool UseCache { get; }

        public LeanTemplateLibrary( ILeanPersistenceManager persistence, bool useCache )
        {
            Persistence = persistence;
            UseCache = useCache;
        }

        /// <summary>
        /// Lists already handed out keep their old contents, because only the fields are reset. The
        /// next read reloads from Persistence.
        /// </summary>
        public void ClearCache()
        {
            lock ( _sync )
            {
                _baseTemplatesCache = null;
                _customTemplatesCache = null;
                _dalvatoTemplatesCache = null;
            }
        }

        #region General
        /// <summary>
        /// Failures add a note to result.NonBlockingProblems and return with template null and
        /// originalTemplateId empty. Callers must check template, not the result alone.
        /// </summary>
        public LeanResult CreateFromPhysicalDevice( PhysicalDevice physical, DriverKeeper driverKeeper, out LeanDeviceTemplate template, out Guid originalTemplateId, LeanResult result = null )
        {
            if ( result == null )
                result = new LeanResult();
            template = null;
            originalTemplateId = Guid.Empty;
            // convert..
            var mask = physical.IdentificationInformation.FirmwareMaskNumber;
            var poly = physical.IdentificationInformation.PolycarbonateNumber;
            // Both numbers are nullable on the physical device, and a template can only be found
            // when both are present.
            if ( mask == null || poly == null )
            {
                result.NonBlockingProblems.Add( string.Format( "Couldn't convert device at '{0}' (model: '{1}', alias: '{2}'): missing mask ({3}) or poly ({4}).",
                    physical.Coordinates, physical.ModelName, physical.LongAlias, mask.HasValue ? mask.Value.ToString() : "null", poly.HasValue ? poly.Value.ToString() : "null" ) );
                return result;
            }

            // get templates' base
            LeanDeviceTemplate physicalTemplate = GetOrCreateDeviceTemplate( physical, driverKeeper, mask.Value, poly.Value );
            if ( physicalTemplate == null )
            {
                result.NonBlockingProblems.Add( string.Format( "Couldn't convert device at '{0}' (model: '{1}', alias: '{2}'): no template for mask/poly {3}/{4}.",
                    physical.Coordinates, physical.ModelName, physical.LongAlias, mask.Value, poly.Value ) );
                return result;
            }
            // A template flagged invalid is still found by lookup, so it has to be rejected here
            // rather than cloned.
            if ( physicalTemplate.AuthoringNotes.IsInvalid )
            {
                result.NonBlockingProblems.Add( string.Format( "Couldn't convert device at '{0}' (model: '{1}', alias: '{2}') because the resulting template would be invalid.",
                    physical.Coordinates, physical.ModelName, physical.LongAlias ) );
                return result;
            }

            originalTemplateId = physicalTemplate.Id;

            // The found template can be a shared cached instance, so the device data below goes
            // into a deep copy.
            template = physicalTemplate.DeepClone();

            // import physical data
            template.Alias = !string.IsNullOrEmpty( physical.LongAlias ) ? physical.LongAlias : null;

            foreach ( var resource in template.GetResources() )
            {
                var physicalResource = physical[resource.Id];
                // A resource of the template that the device does not report is kept but marked
                // offline.
                if ( physicalResource == null )
                    resource.Online = false;
                else
                {
                    resource.ChartColor = ColorConversion.FromHtml( physicalResource.Color );
                    resource.Alias = !string.IsNullOrEmpty( physicalResource.LongAlias ) ? physicalResource.LongAlias : null;
                    resource.AlarmDelay = physicalResource.ComputedAlarmDelay;
                    // A fresh alarm replaces any alarm the template had, so only the device's high
                    // and low thresholds remain.
                    resource.VirtualAlarm = new LeanVirtualAlarm()
                    {
                        High = new LeanAlarmLimit(),
                        Low = new LeanAlarmLimit()
                    };
                    resource.VirtualAlarm.High.Threshold = physicalResource.ThresholdHigh;
                    resource.VirtualAlarm.Low.Threshold = physicalResource.ThresholdLow;
                    resource.Online = physicalResource.IsOnline;

                    // unit of measurement
                    resource.Unit = null;
                    resource.UnitCodeSelected = physicalResource.MeasurementUnitCode;
                }
            }
            return result;
        }
        #endregion

        #region Dalvato
        public bool DeleteDalvatoSystemTemplatesForMask( uint mask )
        {
            // With no persistence there is nothing to delete, and this counts as success.
            if ( Persistence == null )
                return true;
            return Persistence.DeleteDalvatoTemplates( t => t.Model != null && t.Model.MaskId == mask && LeanTemplateFactory.IsDalvatoSystemTemplate( t ), false );
        }

        /// <summary>
        /// Returns null for an unknown id. Otherwise it returns a deep copy, so the caller can edit
        /// it without changing cached templates.
        /// </summary>
        public LeanDeviceTemplate GetACopyOf( Guid id )
        {
            var template = GetAllTemplates().FirstOrDefault( t => t.Id == id );
            return template?.DeepClone();
        }

        public IEnumerable<LeanDeviceTemplate> GetAllTemplates()
        {
            // Either source can return null, for example when cached and Persistence is null, so
            // null becomes empty before Union, which also drops duplicates.
            return ( GetDalvatoTemplates() ?? Enumerable.Empty<LeanDeviceTemplate>() ).Union( GetCustomTemplates() ?? Enumerable.Empty<LeanDeviceTemplate>() );
        }

        public IEnumerable<LeanDeviceTemplate> GetBaseTemplates() // базовые шаблоны
        {
            // Groups all templates by mask and poly and picks one per group by the same priority
            // as GetDefaultTemplateFor.
            IEnumerable<LeanDeviceTemplate> GetBase() 
            {
                return GetAllTemplates().GroupBy( t => t?.Model.MaskAndPoly ).Select( DefaultCandidate );
            }

            if ( UseCache == false )
                return GetBase();
            lock ( _sync )
            {
                if ( _baseTemplatesCache == null )
                    _baseTemplatesCache = GetBase().ToList();
                // Callers get a read-only view of the cached list.
                return _baseTemplatesCache.AsReadOnly();
            }
        }

        public IEnumerable<LeanDeviceTemplate> GetCustomTemplates()
        {
            if ( UseCache == false )
            {
                // Without a cache a missing Persistence gives an empty array. With a cache it
                // gives null, because the cache is never filled.
                return Persistence == null ? new LeanDeviceTemplate[0] : Persistence.GetCustomTemplates();
            }
            lock ( _sync )
            {
                if ( _customTemplatesCache == null && Persistence != null )
                {
                    _customTemplatesCache = new List<LeanDeviceTemplate>();
                    _customTemplatesCache.AddRange( Persistence.GetCustomTemplates() );
                }
                return _customTemplatesCache?.AsReadOnly();
            }
        }

        public LeanDeviceTemplate GetDefaultTemplateFor( ModelIdentification identification )
        {
            return DefaultCandidate( GetTemplatesFor( identification ) );
        }

        public IEnumerable<LeanDeviceTemplate> GetDalvatoTemplates()
        {
            if ( UseCache == false )
            {
                // If Persistence is null this returns an empty array, so the two built-in
                // detection templates are not returned either.
                return Persistence?.GetDalvatoTemplates().Union( InMemoryDalvatoTemplates() ) ?? new LeanDeviceTemplate[0];
            }
            lock ( _sync )
            {
                if ( _dalvatoTemplatesCache == null && Persistence != null )
                {
                    _dalvatoTemplatesCache = new List<LeanDeviceTemplate>();
                    _dalvatoTemplatesCache.AddRange( Persistence.GetDalvatoTemplates().Union( InMemoryDalvatoTemplates() ) );
                }
                return _dalvatoTemplatesCache?.AsReadOnly();
            }
        }

        public IEnumerable<ModelIdentification> GetModels()
        {
            // Yields one model per mask and poly group, taken from that group's chosen template.
            return GetBaseTemplates().Select( t => t.Model );
        }

        public IEnumerable<LeanDeviceTemplate> GetTemplatesFor( ModelIdentification identification )
        {
            return GetAllTemplates().Where( t => t.Model.Equals( identification ) );
        }

        /// <summary>
        /// These two templates exist only in memory and are added to the persisted Dalvato
        /// templates in GetDalvatoTemplates.
        /// </summary>
        public IEnumerable<LeanDeviceTemplate> InMemoryDalvatoTemplates()
        {
            yield return LeanDeviceTemplate.GetMicronetDetectionTemplate();
            yield return LeanDeviceTemplate.GetModbusDetectionTemplate();
        }

        /// <summary>
        /// Picks in order: a Dalvato template marked default, then any default, then any Dalvato
        /// template, then the first one. For example, with a custom default A and a non-default
        /// Dalvato B, A wins. An empty collection gives null.
        /// </summary>
        private LeanDeviceTemplate DefaultCandidate( IEnumerable<LeanDeviceTemplate> collection )
        {
            var list = collection.ToList();
            var defaultCustom = list.FirstOrDefault( t => t.IsDalvatoTemplate && t.IsDefault );
            if ( defaultCustom != null )
                return defaultCustom;
            var custom = list.FirstOrDefault( t => t.IsDefault );
            if ( custom != null )
                return custom;
            var dalvato = list.FirstOrDefault( t => t.IsDalvatoTemplate );
            if ( dalvato != null )
                return dalvato;
            return list.FirstOrDefault();
        }

        private LeanDeviceTemplate GetOrCreateDeviceTemplate( IGeneralDevice device, DriverKeeper driverKeeper, uint mask, uint poly )
        {
            // Convert.ToUInt16 throws OverflowException if mask or poly is above 65535.
            ModelIdentification identification = new ModelIdentification { PolyId = Convert.ToUInt16( poly ), MaskId = Convert.ToUInt16( mask ), ModelName = device.ModelName };
            IEnumerable<LeanDeviceTemplate> candidates = GetTemplatesFor( identification );
            LeanDeviceTemplate template = DefaultCandidate( candidates );
            if ( template != null )
                return template;
            // With no driver source, a device with no existing template cannot be converted.
            if ( driverKeeper == null )
                return null;
            var driver = driverKeeper.GetDriver( mask, poly ).Item1;
            if ( driver == null )
                return null;
            // The driver's binary parts for all models are loaded before the factory makes and
            // saves templates from it.
            driver.LoadBinaryDriverParts( DriverParts.AllModels );
            var factory = new LeanTemplateFactory();
            var created = factory.CreateAndSaveTemplatesFromDriver( driver );
            // Zero created templates means the driver gave nothing to fall back on.
            if ( created == 0 )
                return null;
            // The caches were filled before these templates existed, so they are dropped to let
            // the next lookup reload and find them.
            ClearCache();
            candidates = GetTemplatesFor( identification );
            template = DefaultCandidate( candidates );
            return template;
        }

        
        #endregion
    }
}
