/*
 * Starts PDF exports through DataExportQuestPdfFile and defines the column pagination used for
 * historical tables. A PaginatedWholeMatrix holds the culture, request and page width; each site
 * gets a PaginatedSiteMatrix whose constructor splits that site's visible resources into pillars,
 * column groups no wider than MaxColumnsPerPage. Coalescences are then fed to AddCoalescence,
 * which adds timestamped rows to the pillars that have data and fills the cells.
 */
namespace Dalvato.Go.Business.Data.Historical.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Dalvato.Go.Business.Data.Historical;
    using Dalvato.Go.Business.Network;
    using Dalvato.Go.Business.Presentation;
    using Dalvato.Go.Business.Profiles;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Common.DataTypes;

    /// <summary>
    /// Pdf data export support class
    /// </summary>
    public static class DataExportPdfFile
    {
        /// <summary>
        /// Both entry points build a fresh DataExportQuestPdfFile for the template and culture and
        /// return whatever its export method reports.
        /// </summary>
        public static bool ExportFlash(IResourceProfile profile, IGeneralHierarchy hierarchy, ReportTemplate template, CultureInfo culture, string outputFilePath, bool fallback)
        {
            DataExportQuestPdfFile questPdfFile = new DataExportQuestPdfFile(template, culture);
            return questPdfFile.DoFlashPdf(profile, hierarchy, outputFilePath, fallback);
        }

        public static bool ExportHistorical(IHistoricalDataRequest request, ReportTemplate template, CultureInfo culture, string outputFilePath)
        {
            DataExportQuestPdfFile questPdfFile = new DataExportQuestPdfFile(template, culture);
            return questPdfFile.DoHistoricalPdf(request, outputFilePath);
        }

        /// <summary>
        /// One table row of one pillar; Data has MaxColumns cells, indexed by the pillar's column
        /// map, and cells that get no value stay null.
        /// </summary>
        public class PaginatedDataRow
        {
            public string [] Data;

            public DateTime Timestamp;
        }

        public class PaginatedSiteMatrix
        {
            /// <summary>
            /// Pillars in creation order; within each, devices keep the projection's order.
            /// </summary>
            internal readonly List<PaginatedSitePillar> Pillars = new List<PaginatedSitePillar>();

            public PaginatedSiteMatrix(PaginatedWholeMatrix wholeMatrix, IGeneralHierarchy site)
            {
                Map = new Dictionary<ResourceCoordinates, PaginatedSitePillar>();
                ParentWholeMatrix = wholeMatrix;
                // Only resources in the request's visible profile enter the projection, and
                // RemoveEmptyItems is set on it.
                Projection = new SiteProjection(site, resourceFilter: r => ParentWholeMatrix.Request.ComputedProfile.Visible.Contains(r.Coordinates))
                {
                        RemoveEmptyItems = true
                };
                foreach (IGeneralDevice device in Projection.Devices)
                {
                    List<IGeneralResource> resources = Projection.ResourceCodomain(device.Coordinates).AsList();
                    // Worked case with 4 columns: device A with 3 resources fills pillar 1,
                    // leaving 1. Device B with 2 does not fit, so StartDevice returns null, a new
                    // pillar is opened and B goes there whole.
                    List<IGeneralResource> resourcesToGo = StartDevice(resources);
                    if (resourcesToGo == null)
                    {
                        NextPillar();
                        resourcesToGo = StartDevice(resources);
                    }

                    // A device wider than a page spills over. With 4 columns and 6 resources on an
                    // empty pillar, 4 are placed and the loop opens one more pillar for the last
                    // 2.
                    while (resourcesToGo != null && resourcesToGo.Count > 0)
                    {
                        NextPillar();
                        resourcesToGo = ContinueDevice(resourcesToGo);
                    }
                }
            }

            /// <summary>
            /// Back link for the attached global whole matrix.
            /// </summary>
            public PaginatedWholeMatrix ParentWholeMatrix
            {
                get;
            }

            /// <summary>
            /// Called once per coalescence after construction, since the pillars and maps must
            /// already exist.
            /// </summary>
            public void AddCoalescence(IHistoricalCoalescence coalescence)
            {
                // A site with no visible resources takes no rows.
                ReadOnlySortedList<ResourceCoordinates> subSet = Projection.ResourceCoordinates;
                if (subSet.Count == 0)
                {
                    return;
                }

                foreach (ResourceCoordinates resourceCoordinates in subSet)
                {
                    // Resources that were not placed in a pillar are ignored.
                    if (!Map.ContainsKey(resourceCoordinates))
                    {
                        continue;
                    }

                    PaginatedSitePillar pillar = Map [resourceCoordinates];
                    // The test covers all resources of the pillar, so a pillar without data for
                    // this coalescence gets no row at all.
                    bool isDataOnThisPillar = coalescence.HasResourceDataOn(pillar.Resources.Select(r => r.Coordinates));
                    if (!isDataOnThisPillar)
                    {
                        continue;
                    }

                    // A new row starts only when the timestamp is later than the current row's;
                    // coalescences with an equal or earlier timestamp write into the current row,
                    // so the other resources of the same pillar fill the row their first resource
                    // opened.
                    PaginatedDataRow pdr = pillar.CurrentRow == null || pillar.CurrentRow.Timestamp < coalescence.Timestamp ? pillar.AddRow(coalescence.Timestamp) : pillar.CurrentRow;
                    // Column index fixed at construction, 0 up to MaxColumns - 1 within the
                    // pillar.
                    int position = pillar.Map [resourceCoordinates];
                    HistoricalResourceValue resourceValue = coalescence [resourceCoordinates];
                    HistoricalDeviceValue deviceValue = coalescence [resourceCoordinates.DeviceCoordinates];
                    IGeneralResource res = Projection [resourceCoordinates];
                    // Values use the whole matrix's culture with the usual presentation options.
                    string value = Presentation.Facade.Value(resourceValue, deviceValue, res, ValuePresentationOptions.Usual(ParentWholeMatrix.Culture));
                    pdr.Data [position] = value;
                }
            }

            public override string ToString()
            {
                return Pillars.Count + " pillars";
            }

            private PaginatedSitePillar CurrentPillar
            {
                get;
                set;
            }

            private Dictionary<ResourceCoordinates, PaginatedSitePillar> Map
            {
                get;
            }

            private SiteProjection Projection
            {
                get;
            }

            /// <summary>
            /// Fills the current pillar from the front of the list, registering each resource in
            /// both maps, and returns what did not fit for the next pillar.
            /// </summary>
            private List<IGeneralResource> ContinueDevice(List<IGeneralResource> resources)
            {
                // Remaining is read before AddRange changes it, so the head and tail split the
                // list exactly.
                List<IGeneralResource> head = resources.Take(CurrentPillar.Remaining).ToList();
                List<IGeneralResource> tail = resources.Skip(CurrentPillar.Remaining).ToList();
                int index = CurrentPillar.Resources.Count;
                CurrentPillar.Resources.AddRange(head);
                foreach (IGeneralResource res in head)
                {
                    Map.Add(res.Coordinates, CurrentPillar);
                    CurrentPillar.Add(res.Coordinates, index);
                    index++;
                }

                return tail;
            }

            /// <summary>
            /// The new pillar becomes the target of every later StartDevice and ContinueDevice
            /// call.
            /// </summary>
            private void NextPillar()
            {
                CurrentPillar = new PaginatedSitePillar(this);
                Pillars.Add(CurrentPillar);
            }

            /// <summary>
            /// Puts the start of a device into the current pillar, opening the first pillar on the
            /// first call; returns the resources left over, or null when nothing was placed.
            /// </summary>
            private List<IGeneralResource> StartDevice(List<IGeneralResource> resources)
            {
                if (CurrentPillar == null)
                {
                    NextPillar();
                }

                // On an empty pillar a device always starts here, even when it is wider than a
                // page.
                bool bBegining = CurrentPillar.Resources.Count == 0;
                List<IGeneralResource> head = resources.Take(CurrentPillar.Remaining).ToList();
                List<IGeneralResource> tail = resources.Skip(CurrentPillar.Remaining).ToList();
                // A device is not split across a pillar that already holds other devices; null
                // tells the caller to open a new pillar and try again.
                if (!bBegining && tail.Count > 0)
                {
                    return null;
                }

                int index = CurrentPillar.Resources.Count;
                CurrentPillar.Resources.AddRange(head);
                foreach (IGeneralResource r in head)
                {
                    // Dictionary.Add throws if the same coordinates are placed twice in a site.
                    Map.Add(r.Coordinates, CurrentPillar);
                    CurrentPillar.Add(r.Coordinates, index);
                    index++;
                }

                return tail;
            }
        }

        public class PaginatedSitePillar
        {
            /// <summary>
            /// Row that AddCoalescence writes into until a later timestamp opens a new one; null
            /// before the first row.
            /// </summary>
            public PaginatedDataRow CurrentRow;
            /// <summary>
            /// Maps each resource in this pillar to its column index in PaginatedDataRow.Data.
            /// </summary>
            internal readonly Dictionary<ResourceCoordinates, int> Map = new Dictionary<ResourceCoordinates, int>();
            internal readonly List<IGeneralResource> Resources = new List<IGeneralResource>();

            internal readonly List<PaginatedDataRow> Rows = new List<PaginatedDataRow>();

            public PaginatedSitePillar(PaginatedSiteMatrix parentSiteMatrix)
            {
                ParentSiteMatrix = parentSiteMatrix;
            }

            /// <summary>
            /// Free columns left; it reaches 0 when the pillar is full and never goes below, since
            /// head sizes come from this value.
            /// </summary>
            public int Remaining => MaxColumns - Resources.Count;

            public void Add(ResourceCoordinates coordinates, int index)
            {
                Map.Add(coordinates, index);
            }

            public PaginatedDataRow AddRow(DateTime timestamp)
            {
                // Each row gets the full page width of cells, even when the pillar holds fewer
                // resources.
                CurrentRow = new PaginatedDataRow
                {
                        Timestamp = timestamp,
                        Data = new string [MaxColumns]
                };
                Rows.Add(CurrentRow);
                return CurrentRow;
            }

            public override string ToString()
            {
                return $"{MaxColumns} columns, {Rows.Count} rows";
            }

            /// <summary>
            /// Read through both back links, so every pillar of every site shares one page width.
            /// </summary>
            private int MaxColumns => ParentSiteMatrix.ParentWholeMatrix.MaxColumnsPerPage;

            /// <summary>
            /// Back link for the attached site matrix.
            /// </summary>
            private PaginatedSiteMatrix ParentSiteMatrix
            {
                get;
            }
        }

        public class PaginatedWholeMatrix
        {
            internal readonly List<PaginatedSiteMatrix> PaginatedSiteMatrixes = new List<PaginatedSiteMatrix>();

            public PaginatedWholeMatrix(CultureInfo culture, IHistoricalDataRequest request, int columnsPerPage)
            {
                Culture = culture;
                Request = request;
                MaxColumnsPerPage = columnsPerPage;
            }

            /// <summary>
            /// Get the rendering culture.
            /// </summary>
            public CultureInfo Culture
            {
                get;
            }

            /// <summary>
            /// True once any site matrix has been created, even one without rows.
            /// </summary>
            public bool HasData => PaginatedSiteMatrixes.Count > 0;

            public int MaxColumnsPerPage
            {
                get;
            }

            /// <summary>
            /// Get the request.
            /// </summary>
            public IHistoricalDataRequest Request
            {
                get;
            }

            /// <summary>
            /// Building the site matrix performs all column pagination for that site at once.
            /// </summary>
            public PaginatedSiteMatrix NewSiteMatrix(IGeneralHierarchy site)
            {
                PaginatedSiteMatrix newSiteMatrix = new PaginatedSiteMatrix(this, site);
                PaginatedSiteMatrixes.Add(newSiteMatrix);
                return newSiteMatrix;
            }

            public override string ToString()
            {
                return $"{MaxColumnsPerPage} columns, {PaginatedSiteMatrixes.Count} sites";
            }
        }
    }
}
