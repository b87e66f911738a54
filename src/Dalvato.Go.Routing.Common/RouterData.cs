/*
 * Base for the configuration data behind a router's UI. Subclasses describe their settings as
 * UIDataItem entries built once in GenerateSeedMap and exposed through SeedMap. The static helpers
 * serve as validator and setter callbacks for choosing a primary and a secondary medium.
 */
using System;
using Dalvato.Go.Common.UIData;
using Dalvato.Go.Common;
using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Routing.Common
    {
    public abstract class RouterData : IUIable, IUIUnifiable
        {
        #region Properties
        /// <summary>
        /// Generated on first access and then cached, so the map is not rebuilt later.
        /// </summary>
        public UIDataItem[]  SeedMap
            {
            get
                {
                if (this._bufferedSeedMap == null)
                    this._bufferedSeedMap = this.GenerateSeedMap();

                return this._bufferedSeedMap;
                }
            }
        #endregion

        #region Private and Protected statements
        protected abstract UIDataItem[] GenerateSeedMap();
        UIDataItem[] _bufferedSeedMap = null;
        #endregion

        #region Constants
        /// <summary>
        /// Matches the two MediaPriority slots, written by SetPrimaryMedium at index 0 and
        /// SetSecondaryMedium at index 1.
        /// </summary>
        protected const int    SIZE_OF_MEDIUM_PRIORITY = 2;
        protected const string PRIMARY_MEDIUM         = "primarymedium";
        protected const string SECONDARY_MEDIUM       = "secondarymedium";
        #endregion

        #region Support methods
        /// <summary>
        /// routerData must implement IMediaPrioritized and portAsObj must be a boxed
        /// MediumCompatibility, as the validators below produce.
        /// </summary>
        protected static void SetPrimaryMedium(IUIable routerData, Object portAsObj)
            {
            (routerData as IMediaPrioritized).MediaPriority[0] = (MediumCompatibility)portAsObj;
            }

        protected static void SetSecondaryMedium(IUIable routerData, Object portAsObj)
            {
            (routerData as IMediaPrioritized).MediaPriority[1] = (MediumCompatibility)portAsObj;
            }

        protected static ErrorCode ValidateSocketMediaCompatibility(String enumAsString, out Object validatedEnum)
            {
            return ValidateGenricMediaCompatibility(enumAsString, out validatedEnum, MediumCompatibility.SocketCompatible);
            }

        protected static ErrorCode ValidatePhoneMediaCompatibility(String enumAsString, out Object validatedEnum)
            {
            return ValidateGenricMediaCompatibility(enumAsString, out validatedEnum, MediumCompatibility.SMS);
            }

        /// <summary>
        /// Parses the enum, then rejects any value with a flag outside filter: it passes only if
        /// masking with filter leaves it unchanged. A rejected value returns an error and sets
        /// validatedEnum to null.
        /// </summary>
        private static ErrorCode ValidateGenricMediaCompatibility(String enumAsString, out Object validatedEnum, MediumCompatibility filter)
            {
            ErrorCode retVal = UIDataFunctionPool.ValidateEnum<MediumCompatibility>(enumAsString, out validatedEnum);
            if (!retVal.IsError)
                {
                MediumCompatibility mediaType = (MediumCompatibility)validatedEnum;
                if ((mediaType & filter) != mediaType)
                    {
                    retVal = new ErrorCode(true, "APP90000");
                    validatedEnum = null;
                    }
                }

            return retVal;
            }
        #endregion
        }
    }
