using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// A resource of the plant as every hierarchy (compact, lean, composite) shows it.
    /// </summary>
    public interface IGeneralResource : IComparable<IGeneralResource>
    {
        ResourceCategory Category { get; }
        string Color { get; set; }
        TimeSpan? ComputedAlarmDelay { get; set; }
        ResourceCoordinates Coordinates { get; }
        IGeneralValue CurrentValue { get; }
        TranslatableDescription Description { get; }
        IGeneralDevice Device { get; }
        DataValueStructure HistoricalMetadata { get; }
        ResourceId Id { get; }
        decimal Index { get; }
        bool IsAlarm { get; }
        bool IsHaccp { get; }
        bool IsNoLink { get; }
        bool IsOnline { get; set; }
        bool IsVirtual { get; }
        IEnumerable<ResourceLabel> Labels { get; }
        string LongAlias { get; set; }
        string MeasurementUnit { get; }
        string MeasurementUnitCode { get; }
        IEnumerable<string> MeasurementUnitCodeList { get; }
        string P0435Label { get; }
        ResourceType ResourceType { get; }
        string ShortAlias { get; set; }
        string ShortName { get; }
        decimal? ThresholdHigh { get; set; }
        decimal? ThresholdLow { get; set; }
        TranslationEntry Translation { get; }
        bool UsesShortAlias { get; }
        DataValueType ValueType { get; }
    }
}
