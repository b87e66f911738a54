/*
 * Renders resource data into PDF files with QuestPDF. It produces either a single table of each
 * device's current resource values, or paginated historical tables with one page section per
 * pillar of each site. Both paths build Letter pages whose orientation, margin, fonts and row
 * colours come from the ReportTemplate, and both share the same header and footer layout. Each
 * then writes the file once and waits five seconds if writing throws. The footer carries a
 * nine-character session code derived from the hash of the generation time, drawn as a grid of
 * line glyphs on a SkiaSharp canvas and also printed as text; template colours pass through
 * AlignColor, and both constructors change QuestPDF settings for the whole process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using QuestPDF.Drawing;
using QuestPDF.Elements;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Historical.Reports
{
   /// <summary>
   /// Document is shared instance state: each Do method assigns it and then calls GeneratePdf on
   /// it, while Template and Culture stay fixed for the lifetime of the instance.
   /// </summary>
   public class DataExportQuestPdfFile
   {
      public DataExportQuestPdfFile(ReportTemplate template, CultureInfo culture)
      {
         // A null culture falls back to the system language setting, so every date, value and
         // dictionary lookup below has a culture.
         Culture = culture ?? Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.SystemLanguage.Culture;
         Template = template;

         // CalculateLayout writes static QuestPDF settings, so constructing any instance changes
         // them for every document generated in the process.
         CalculateLayout();
      }

      /// <summary>
      /// Matches colours written as three whitespace-separated decimal components, such as "200 100
      /// 0"; the 0 to 255 range is checked afterwards in AlignColor, not by the pattern.
      /// </summary>
      private static Regex DecimalColorRegex { get; }
      private static string DefaultFontFamilyName => ReportFont.DefaultFontFamilyName;
      /// <summary>
      /// Built once in the static constructor from the default report font and used as the fallback
      /// text style behind template font families.
      /// </summary>
      private static readonly TextStyle DefaultFontFamilyStyle;
      private const string BorderColor = "#C0C0C0";
      /// <summary>
      /// The stamp is drawn as a 3 by 3 grid of glyphs, so the code text must hold exactly nine
      /// characters by the time StampSession indexes it.
      /// </summary>
      private const int StampLength = 9;
      private static Regex HexColorRegex { get; }
      /// <summary>
      /// Re-read from the template on every access and normalized by AlignColor; the literal is the
      /// hex value used when the template colour cannot be parsed.
      /// </summary>
      private string BackColorEvenRows => AlignColor(Template.TableRows.Even, "#C8C8C8");
      private string BackColorHeader => AlignColor(Template.TableHeader.BackColor, "#646464");
      private string BackColorOddRows => AlignColor(Template.TableRows.Odd, "#FFFFFF");
      private CultureInfo Culture { get; }
      /// <summary>
      /// Assigned by DoFlashPdf or DoHistoricalPdf just before GeneratePdf is called on it.
      /// </summary>
      private Document Document { get; set; }

      private ReportTemplate Template { get; }

      /// <summary>
      /// Runs once before the type is first used: it builds both colour patterns, sets the QuestPDF
      /// licence type and prepares the fallback font style.
      /// </summary>
      static DataExportQuestPdfFile()
      {
         DecimalColorRegex = new Regex(@"^(?<R>\d+)\s+(?<G>\d+)\s+(?<B>\d+)$");
         // Accepts exactly six hex digits with or without a leading '#'; short forms such as
         // "#FFF" do not match and go on to the decimal check.
         HexColorRegex = new Regex(@"^#?(?<R>[0-9a-fA-F]{2})(?<G>[0-9a-fA-F]{2})(?<B>[0-9a-fA-F]{2})$");

         // QuestPDF needs a licence type before it generates documents; the setting is static and
         // applies process-wide.
         QuestPDF.Settings.License = QuestPDF.Infrastructure.LicenseType.Professional;

         DefaultFontFamilyStyle = TextStyle.Default.FontFamily(DefaultFontFamilyName);
      }

      /// <summary>Produces a PDF document/file with the current values of the resources of a given site. Returns whether or not the operation succeeded.</summary>
      /// <param name="profile">The profile used to select the resources.</param>
      /// <param name="outputPath">Where to output the file generated.</param>
      /// <returns>Whether or not it succeeded.</returns>
      public bool DoFlashPdf(IResourceProfile profile, IGeneralHierarchy site, string outputPath, bool fallBack)
      {
         // The start time is hashed by GetStamp to form the footer code.
         var stampSession = DateTime.Now;

         // A null profile selects every resource through FilteringProfile.All.
         if (profile == null)
            profile = FilteringProfile.All;

         SiteProjection resourceProfileProjection = profile.Project(site);

         // For HACCP profiles the projection is narrowed by a predicate that keeps only analog
         // resource types.
         if (profile.IsHaccp)
            resourceProfileProjection = resourceProfileProjection.Refinement(null, null, r => SiteConfigurationHelper.IsAnalog(r.ResourceType));

         try
         {
            // Set before Devices and ResourceCodomain are read inside the page content below.
            resourceProfileProjection.RemoveEmptyItems = true;

            // ReSharper disable once InconsistentNaming
            var stampLabel = GetStamp(stampSession);
            // The "F" pattern gives the culture's full date and long time, printed in the footer
            // as the generation time.
            var now = DateTime.Now.ToString("F", Culture);

            // A single page definition; QuestPDF spreads its content over as many Letter pages as
            // needed and repeats the header and footer on each.
            Document = Document.Create(container =>
            {
               container.Page(page =>
               {
                  // The template orientation picks portrait or landscape Letter.
                  var isVertical = Template.Orientation == System.Windows.Controls.Orientation.Vertical;

                  page.Size(isVertical ? PageSizes.Letter.Portrait() : PageSizes.Letter.Landscape());
                  page.Margin(Template.Margin);
                  // Only the font size is set here, so this report keeps QuestPDF's default
                  // family, while historical pages use the template's family.
                  page.DefaultTextStyle(x => x.FontSize(Template.TableHeader.Font.Size));
                  page.PageColor(Colors.White);

                  // Adds a page header only when the template supplies a title line or a logo.
                  RenderHeader(page);

                  page.Content()
                      .Border(1)
                      .BorderColor(BorderColor)
                      .Column(bodyColumn =>
                              {
                                 bodyColumn.Item().Table(table =>
                                                         {
                                                            // Four equal columns hold two name/value pairs per
                                                            // table row.
                                                            table.ColumnsDefinition(columns =>
                                                                                    {
                                                                                       columns.RelativeColumn(3);
                                                                                       columns.RelativeColumn(3);
                                                                                       columns.RelativeColumn(3);
                                                                                       columns.RelativeColumn(3);
                                                                                    });

                                                            // Read once, because each property access re-parses
                                                            // the template colour.
                                                            var backColorHeader = BackColorHeader;

                                                            // For each device the table gets one header-coloured
                                                            // row with the device name and three empty cells,
                                                            // followed by its resources in pairs.
                                                            foreach (var device in resourceProfileProjection.Devices)
                                                            {
                                                               var rName = Presentation.Presentation.Facade.DeviceName(device, NamingPriority.LongAliasThenLongName);

                                                               table.Cell()
                                                                         .Background(backColorHeader)
                                                                         .Text(rName);

                                                               table.Cell()
                                                                         .Background(backColorHeader)
                                                                         .Text(string.Empty);

                                                               table.Cell()
                                                                         .Background(backColorHeader)
                                                                         .Text(string.Empty);

                                                               table.Cell()
                                                                         .Background(backColorHeader)
                                                                         .Text(string.Empty);

                                                               var resources = resourceProfileProjection.ResourceCodomain(device.Coordinates);

                                                               // columnsCount counts the pairs placed in the
                                                               // current row, and each device starts with the
                                                               // odd-row colour. Example: with five resources, r1
                                                               // and r2 use the odd colour, r3 and r4 the even
                                                               // colour, and r5 the odd colour again plus padding.
                                                               var columnsCount = 0;
                                                               var isEven = false;
                                                               var backColorItem = BackColorOddRows;

                                                               foreach (var resource in resources)
                                                               {
                                                                  // Reached when the previous row already holds two
                                                                  // pairs, so a new row begins and its colour
                                                                  // alternates.
                                                                  if (columnsCount == 2)
                                                                  {
                                                                     columnsCount = 0;
                                                                     isEven = !isEven;
                                                                     backColorItem = isEven ? BackColorEvenRows : BackColorOddRows;
                                                                  }

                                                                  // Each value is formatted with its measurement unit
                                                                  // through the "{0} ({1})" pattern; Fallback is taken
                                                                  // from the caller's argument.
                                                                  var resourceOptions = ValuePresentationOptions.WithMeasurementUnit(Culture, "{0} ({1})");
                                                                  resourceOptions.Fallback = fallBack;

                                                                  var rrName = Presentation.Presentation.Facade.ResourceName(Culture, resource, NamingPriority.LongAliasThenLongName);
                                                                  var value = Presentation.Presentation.Facade.Value(resource.CurrentValue, resourceOptions);

                                                                  table.Cell()
                                                                        .Background(backColorItem)
                                                                        .Text(rrName);

                                                                  table.Cell()
                                                                        .Background(backColorItem)
                                                                        .Text(value);

                                                                  columnsCount++;
                                                               }

                                                               // With an odd count the last row holds a single
                                                               // pair, so two blank cells in the same colour
                                                               // complete it. Without them, the next device's name
                                                               // cell would land in the third column.
                                                               if (resources.Count % 2 != 0)
                                                               {
                                                                  table.Cell()
                                                                        .Background(backColorItem)
                                                                        .Text(string.Empty);

                                                                  table.Cell()
                                                                        .Background(backColorItem)
                                                                        .Text(string.Empty);
                                                               }
                                                            }
                                                         });
                              });

                  // The footer is split 2:1:1: the stamp and site info, then the legend, then the
                  // page numbering aligned right.
                  page.Footer()
                      .PaddingTop(5)
                      .Row(row =>
                           {
                              row.RelativeItem(2)
                                 .AlignMiddle()
                                 .Row(y =>
                                      {
                                         // The stamp column is fixed at 100 points wide; the drawn
                                         // stamp sits above the same code printed as text.
                                         y.ConstantItem(100)
                                          .AlignMiddle()
                                          .Column(c =>
                                                  {
                                                     c.Item()
                                                      .Layers(l => { WriteStamp(l, stampLabel); });

                                                     c.Item()
                                                      .Text(text =>
                                                            {
                                                               text.Span(stampLabel);
                                                               text.Element()
                                                                   .PaddingBottom(40);
                                                            });
                                                  });

                                         // Prints the site name and generation time through the
                                         // WriteInfo overload without an interval.
                                         y.RelativeItem()
                                          .AlignMiddle()
                                          .Column(c => { WriteInfo(c, Culture, now); });
                                      });

                              row.RelativeItem()
                                 .AlignMiddle()
                                 .Column(WriteLegend);

                              row.RelativeItem()
                                 .AlignMiddle()
                                 .AlignRight()
                                 .Column(WriteFooter);
                           });
               });
            });

            // attempt starts at 1, so the loop tries once. On an exception it sleeps five seconds,
            // drops attempt to zero and the method returns false; a larger start value would give
            // more tries with the same pause.
            var done = false;
            var attempt = 1;

            do
            {
               try
               {
                  Document.GeneratePdf(outputPath);
                  done = true;
               }
               catch
               {
                  System.Threading.Thread.Sleep(5000);
                  attempt--;
               }
            } while (!done && attempt > 0);

            // True only when GeneratePdf completed without throwing.
            return done;
         }
         catch (Exception e)
         {
            // Failures while projecting or building the document are traced and reported as false
            // instead of being thrown to the caller.
            Tracer.Trace(TraceLevel.Untraceable, "Error while producing PDF file.", e);
            return false;
         }
      }

      /// <summary>
      /// Reads the request in full into a paginated matrix, then adds one page definition per
      /// pillar of every site matrix. An empty result instead gives one courtesy page showing the
      /// requested interval.
      /// </summary>
      public bool DoHistoricalPdf(IHistoricalDataRequest request, string outputPath)
      {
         DataExportPdfFile.PaginatedWholeMatrix data;

         try
         {
            // Typed as object to match GetStamp, which hashes it into the footer code.
            object stampSession = DateTime.Now;

            // ReSharper disable once InconsistentNaming
            var stampLabel = GetStamp(stampSession);

            // The request is rewound here, and LoadData rewinds it again before pulling.
            request.Rewind();

            // The template's column count limits the resource columns per table;
            // CreateDataTableReportHistorical adds the time column on top of it.
            data = LoadData(Culture, request, Template.TableHeader.NumberOfColumns);
            var now = DateTime.Now.ToString("F", Culture);

            Document = Document.Create(container =>
            {
               // When HasData is false, a single courtesy page with the no-data message and the
               // interval replaces the tables.
               if (!data.HasData)
               {
                  GeneralPageSettings(request, container, stampLabel, now, true);
               }
               else
               {
                  // Each pillar becomes its own page definition, so its table starts on a new page
                  // under its own header row.
                  foreach (var paginatedSiteMatrix in data.PaginatedSiteMatrixes)
                  {
                     foreach (var paginatedSitePillar in paginatedSiteMatrix.Pillars)
                     {
                        GeneralPageSettings(request, container, stampLabel, now, false, paginatedSitePillar);
                     }
                  }
               }
            });

            // Single attempt with a five-second pause on failure, as in DoFlashPdf.
            var done = false;
            var attempt = 1;

            do
            {
               try
               {
                  Document.GeneratePdf(outputPath);
                  done = true;
               }
               catch
               {
                  System.Threading.Thread.Sleep(5000);
                  attempt--;
               }
            } while (!done && attempt > 0);

            return done;
         }
         catch (Exception e)
         {
            Tracer.Trace(TraceLevel.Untraceable, "Error while producing PDF file.", e);
            return false;
         }
      }

      /// <summary>
      /// A hex value is returned exactly as given, with or without '#', while "R G B" decimal text
      /// is converted to six hex digits and anything else returns the fallback. Example: "200 100
      /// 0" gives "C86400", "300 0 0" gives the fallback, and a fallback that is not hex itself
      /// becomes "FFFFFF".
      /// </summary>
      private string AlignColor(string color, string fallback)
      {
         if (HexColorRegex.IsMatch(color)) return color;

         if (!HexColorRegex.IsMatch(fallback)) fallback = "FFFFFF";

         var match = DecimalColorRegex.Match(color);

         if (!match.Success) return fallback;

         var r = int.Parse(match.Groups["R"].Value);
         var g = int.Parse(match.Groups["G"].Value);
         var b = int.Parse(match.Groups["B"].Value);

         // Out-of-range components return the fallback here, so Color.FromArgb, which throws above
         // 255, is never reached with them.
         if (!Utilities.InBetween(r, 0, 0xff)) return fallback;
         if (!Utilities.InBetween(g, 0, 0xff)) return fallback;
         if (!Utilities.InBetween(b, 0, 0xff)) return fallback;

         var backColor = Color.FromArgb(r, g, b);

         // "X2" writes each byte as two upper-case digits, so 5 becomes "05" and the result is
         // always six characters without '#'.
         return backColor.R.ToString("X2") + backColor.G.ToString("X2") + backColor.B.ToString("X2");
      }

      /// <summary>
      /// Both settings are static and affect every document generated in the process, not only this
      /// instance's.
      /// </summary>
      private void CalculateLayout()
      {
         // Sets the number of pages QuestPDF may produce before it reports a layout exception.
         QuestPDF.Settings.DocumentLayoutExceptionThreshold = 2000;
         // Text is rendered even when its font lacks glyphs for some characters, instead of
         // QuestPDF failing the document.
         QuestPDF.Settings.CheckIfAllTextGlyphsAreAvailable = false;
      }

      /// <summary>
      /// Creates the historical data table.
      /// </summary>
      /// <param name="table">The table</param>
      /// <param name="paginatedData">The model to print</param>
      private void CreateDataTableReportHistorical(TableDescriptor table, DataExportPdfFile.PaginatedSitePillar paginatedData)
      {
         // One time column plus NumberOfColumns data columns; the time column weighs 2, so with 4
         // data columns it takes 2/6 of the width.
         var columns = Template.TableHeader.NumberOfColumns + 1;
         var widths = new double[columns];

         widths[0] = 2;

         for (var i = 1; i < columns; i++)
         {
            widths[i] = 1.0;
         }

         table.ColumnsDefinition(columns =>
                                 {
                                    foreach (var width in widths)
                                    {
                                       columns.RelativeColumn((float)width);
                                    }
                                 });

         // The first title joins the localized time and date labels in the same "time (date)" form
         // used by the first cell of each row.
         var header = Utilities.Singleton(DictionaryConstants.TIME_AS_HOUR[Culture] + " (" + DictionaryConstants.DATE[Culture] + ")");

         // Each resource title is the device name followed by the resource name, both chosen short
         // alias first to keep headers narrow.
         header.AddRange(paginatedData.Resources.Select(r =>
                                                        {
                                                           var resourceDevice = Presentation.Presentation.Facade.DeviceName(r.Device, NamingPriority.ShortAliasThenAliasThenLongName);
                                                           var resourceResource = Presentation.Presentation.Facade.ResourceName(Culture, r, NamingPriority.ShortAliasThenAliasThenLongName);

                                                           return resourceDevice + " " + resourceResource;
                                                        }));

         // Blank titles fill columns a pillar leaves unused, so the header stays exactly one row.
         while (header.Count < columns)
         {
            header.Add("");
         }

         // Titles placed in table.Header repeat at the top of every page the table spans.
         table.Header(head =>
                      {
                         foreach (var title in header)
                         {
                            head.Cell()
                                .Element(TableHeaderCellStyle)
                                .Text(title);
                         }
                      });

         // Rows alternate starting with the even-row colour, whereas DoFlashPdf starts each device
         // with the odd-row colour.
         var isEven = true;
         // stale holds the date last printed; DateTime.MinValue guarantees that the first row
         // shows its date.
         var stale = DateTime.MinValue;

         foreach (var row in paginatedData.Rows)
         {
            var backColor = isEven ? BackColorEvenRows : BackColorOddRows;

            var timeStamp = row.Timestamp.ToString(Template.TableRows.TimeFormat, Culture);
            var timeAsHour = timeStamp + " (" + row.Timestamp.ToString(Template.TableRows.DateFormat, Culture) + ")";

            // The tuple assigns stale and yields the full text in one expression, so the date
            // appears only on the first row of each new day. Example: rows at 23:50 and at 00:10
            // the next day both show a date, and a following row at 00:20 shows only the time.
            var content = row.Timestamp.Date != stale.Date ? (stale = row.Timestamp.Date, timeAsHour).Item2 : timeStamp;

            table.Cell()
                  .Element(TableRowCellStyle)
                  .Background(backColor)
                  .Text(content);

            // Cells flow in order, so each row must supply one value per data column to stay
            // aligned under the headers.
            foreach (var data in row.Data)
            {
               // A matching template custom value replaces the raw text with its Substitute, which
               // the footer legend explains.
               var custom = Template.CheckCustomValue(data);
               var substitute = custom == null ? data : custom.Substitute;

               table.Cell()
                     .Element(TableRowCellStyle)
                     .Background(backColor)
                     .Text(substitute);
            }

            isEven = !isEven;
         }
      }

      /// <summary>
      /// Adds one page definition: a courtesy page when courtesyPage is true, otherwise a bordered
      /// table for paginatedData, which must then be non-null.
      /// </summary>
      private void GeneralPageSettings(IHistoricalDataRequest request, IDocumentContainer container, string stampLabel, string now, bool courtesyPage, DataExportPdfFile.PaginatedSitePillar paginatedData = null)
      {
         container.Page(page =>
                        {
                           var isVertical = Template.Orientation == System.Windows.Controls.Orientation.Vertical;

                           page.Size(isVertical ? PageSizes.Letter.Portrait() : PageSizes.Letter.Landscape());
                           page.Margin(Template.Margin);
                           // The template header font family is used here, with the default family
                           // style as fallback.
                           page.DefaultTextStyle(x => x.FontSize(Template.TableHeader.Font.Size).FontFamily(Template.TableHeader.Font.Family).Fallback(DefaultFontFamilyStyle));
                           page.PageColor(Colors.White);

                           RenderHeader(page);

                           if (courtesyPage)
                           {
                              var noData = DictionaryConstants.NO_DATA_TO_EXPORT[Culture];
                              // The interval comes from the request's absolute Since and Until,
                              // the same values the footer prints.
                              var since = DateTimeHelper.ToShortDateLongTime(request.BaseProfile.Absolute.Since, Culture);
                              var until = DateTimeHelper.ToShortDateLongTime(request.BaseProfile.Absolute.Until, Culture);

                              var interval = DictionaryConstants.INTERVAL[Culture] + " " + since + " - " + until;

                              page.Content()
                                  .AlignCenter()
                                  .AlignMiddle()
                                  .Text(text =>
                                        {
                                           text.Line(noData)
                                               .FontSize(25);

                                           text.Line(interval)
                                               .FontSize(20);
                                        });
                           }
                           else
                           {
                              page.Content()
                                  .Border(1)
                                  .BorderColor(BorderColor)
                                  .Column(bodyColumn =>
                                          {
                                             bodyColumn.Item()
                                                       .Table(table =>
                                                              {
                                                                 CreateDataTableReportHistorical(table, paginatedData);
                                                              });
                                          });
                           }

                           // The same footer as DoFlashPdf, except that WriteInfo also prints the
                           // requested interval.
                           page.Footer()
                               .PaddingTop(5)
                               .Row(row =>
                                    {
                                       row.RelativeItem(2)
                                          .AlignMiddle()
                                          .Row(y =>
                                               {
                                                  y.ConstantItem(100)
                                                   .AlignMiddle()
                                                   .Column(c =>
                                                           {
                                                              c.Item()
                                                               .AlignMiddle()
                                                               .Layers(l => { WriteStamp(l, stampLabel); });

                                                              c.Item()
                                                               .AlignMiddle()
                                                               .Text(text =>
                                                                     {
                                                                        text.Span(stampLabel);
                                                                        text.Element()
                                                                            .PaddingBottom(40);
                                                                     });
                                                           });

                                                  y.RelativeItem()
                                                   .AlignMiddle()
                                                   .Column(c => { WriteInfo(c, Culture, now, request); });
                                               });

                                       row.RelativeItem()
                                          .AlignMiddle()
                                          .Column(WriteLegend);

                                       row.RelativeItem()
                                          .AlignMiddle()
                                          .AlignRight()
                                          .Column(WriteFooter);
                                    });
                        });
      }

      /// <summary>
      /// Turns the session object's hash code into the footer code, or null for a null session.
      /// Convert.ToString(int, 16) yields at most eight hex digits, so the code is always padded:
      /// for example, "1A2B3C4D" gets one more character cut by Right from the decimal text of that
      /// string's own hash.
      /// </summary>
      private string GetStamp(object session)
      {
         if (session == null) return null;

         var coded = Convert.ToString(session.GetHashCode(), 16).ToUpperInvariant();

         if (coded.Length > StampLength)
            coded = coded.Right(StampLength);

         if (coded.Length < StampLength) coded += Convert.ToString(coded.GetHashCode()).Right(StampLength - coded.Length);

         return coded;
      }

      /// <summary>
      /// Draws a polyline, or a filled polygon, on a grid scaled to a 32-unit square: point (X, Y)
      /// plus the offsets maps to ((X+xOffset)*unitX, 32-(Y+yOffset)*unitY), which flips Y so that
      /// larger values sit higher. Example: with 8 divisions each unit is 4, so (1, 2) at offsets
      /// (2, 6) lands at (12, 0), the top edge.
      /// </summary>
      private void GridPoly(SKCanvas rect, int hDivisions, int vDivisions, List<SKPoint> points, bool closed, bool filled, int xOffset, int yOffset)
      {
         const int sideLength = 32;
         // Integer division: a division count that does not divide 32 truncates the unit, for
         // example 5 gives 6.
         var unitX = sideLength / hDivisions;
         var unitY = sideLength / vDivisions;
         var offsetX = 0;
         var offsetY = 0f;
         // Working on a copy leaves the caller's list unchanged when points are appended below.
         var newPoints = points.ToList();

         // Closed shapes get their first two points appended, and only the outline pass receives
         // this list, so its polygon line returns to the start.
         if (closed)
         {
            newPoints.Add(newPoints[0]);
            newPoints.Add(newPoints[1]);
         }

         var newTransformedPoints = new List<SKPoint>();

         foreach (var point in points)
            newTransformedPoints.Add(new SKPoint(offsetX + ((point.X + xOffset) * unitX), (sideLength - (offsetY + ((point.Y + yOffset) * unitY)))));

         using var paint = new SKPaint
         {
            Color = SKColors.Black,
            StrokeWidth = 1,
            IsStroke = true
         };

         // Filled shapes are drawn as an even-odd path closed by path.Close, and are then outlined
         // by a second call.
         if (filled)
         {
            using var fillPaint = new SKPaint
            {
               IsAntialias = true,
               Style = SKPaintStyle.StrokeAndFill,
               Color = SKColors.Black,
               StrokeWidth = 1
            };

            var path = new SKPath { FillType = SKPathFillType.EvenOdd };

            path.MoveTo(newTransformedPoints[0]);

            for (var i = 1; i < newTransformedPoints.Count; ++i)
               path.LineTo(newTransformedPoints[i]);

            path.Close();

            rect.DrawPath(path, fillPaint);
         }
         else
         {
            // Polygon point mode joins each consecutive pair of points with a line and does not
            // close the shape by itself.
            rect.DrawPoints(
                            SKPointMode.Polygon,
                            newTransformedPoints.ToArray(),
                            paint);
         }

         // The recursive call passes filled as false, so it draws only the outline and does not
         // recurse again.
         if (filled)
            GridPoly(rect, hDivisions, vDivisions, newPoints, closed, false, xOffset, yOffset);
      }

      /// <summary>
      /// Reads the whole request into a PaginatedWholeMatrix, starting a new site matrix whenever
      /// the hierarchy differs from the previous coalescence. A site that reappears after another
      /// one therefore gets a second matrix rather than being merged.
      /// </summary>
      private DataExportPdfFile.PaginatedWholeMatrix LoadData(CultureInfo culture, IHistoricalDataRequest request, int columns)
      {
         request.Rewind();

         var result = new DataExportPdfFile.PaginatedWholeMatrix(culture, request, columns);

         var currentSite      = (IGeneralHierarchy)null;
         var currentPillarOne = (DataExportPdfFile.PaginatedSiteMatrix)null;

         // Int32.MaxValue asks for every coalescence in a single pull.
         foreach (var coalescence in request.Pull(Int32.MaxValue))
         {
            if (!Equals(currentSite, coalescence.Hierarchy))
            {
               currentSite = coalescence.Hierarchy;
               currentPillarOne = result.NewSiteMatrix(currentSite);
            }

            // If NewSiteMatrix returned null, coalescences of that site are skipped until the
            // hierarchy changes again.
            currentPillarOne?.AddCoalescence(coalescence);
         }

         return result;
      }

      /// <summary>
      /// Builds a header row from an optional left logo, up to three centred title lines and an
      /// optional right logo. Each present part is a RelativeItem, so the parts share the width
      /// equally.
      /// </summary>
      private void RenderHeader(PageDescriptor page)
      {
         var titleLine1 = Template.CustomHeader?.TitleLine1;
         var titleLine2 = Template.CustomHeader?.TitleLine2;
         var titleLine3 = Template.CustomHeader?.TitleLine3;

         var logoLeft = Template.CustomHeader?.LogoLeft;
         var logoRight = Template.CustomHeader?.LogoRight;

         // When all five values are null or empty, no header is added and the content starts at
         // the top margin.
         var noHeaderInfo = new[] { titleLine1, titleLine2, titleLine3, logoLeft, logoRight }.All(x => string.IsNullOrEmpty(x));

         if (noHeaderInfo) return;

         page.Header()
             .PaddingBottom(5)
             .Row(row =>
                  {
                     if (!string.IsNullOrEmpty(logoLeft))
                     {
                        // Logo names are resolved relative to the report-template customization
                        // folder.
                        var leftImagePath = Path.Combine(Dalvato.Go.Common.Paths.ReportTemplateCustomizationFolder, logoLeft);

                        // A missing file drops that logo without error and leaves more width to
                        // the title column.
                        if (File.Exists(leftImagePath))
                        {
                           // Logos are 20 points tall and scaled to fit that height.
                           row.RelativeItem()
                              .AlignMiddle()
                              .Height(20)
                              .AlignLeft()
                              .Image(leftImagePath, ImageScaling.FitHeight);
                        }
                     }

                     // The title column is added even when every title line is empty, so that a
                     // logo stays at its own edge.
                     row.RelativeItem()
                        .AlignMiddle()
                        .AlignCenter()
                        .Column(col =>
                                {
                                   if (!string.IsNullOrEmpty(titleLine1))
                                   {
                                      col.Item()
                                         .AlignCenter()
                                         .Text(titleLine1)
                                         .Bold();
                                   }

                                   if (!string.IsNullOrEmpty(titleLine2))
                                   {
                                      col.Item()
                                         .AlignCenter()
                                         .Text(titleLine2);
                                   }

                                   if (!string.IsNullOrEmpty(titleLine3))
                                   {
                                      col.Item()
                                         .AlignCenter()
                                         .Text(titleLine3);
                                   }
                                });

                     if (!string.IsNullOrEmpty(logoRight))
                     {
                        var rightImagePath = Path.Combine(Dalvato.Go.Common.Paths.ReportTemplateCustomizationFolder, logoRight);

                        if (File.Exists(rightImagePath))
                        {
                           row.RelativeItem()
                              .AlignMiddle()
                              .Height(20)
                              .AlignRight()
                              .Image(rightImagePath, ImageScaling.FitHeight);
                        }
                     }
                  });
      }

      /// <summary>
      /// Draws one glyph in a 2 by 2 cell whose lower-left grid point is (xOff, yOff), using the
      /// points a (top middle), b (left middle), c (centre), d (right middle) and e (bottom
      /// middle). Arrows are open strokes, digits and hex letters combine filled shapes and
      /// strokes, and any other character draws nothing.
      /// </summary>
      private void StampPart(SKCanvas canvas, char glyph, int xOff, int yOff)
      {
         var a = new SKPoint(1, 2);
         var b = new SKPoint(0, 1);
         var c = new SKPoint(1, 1);
         var d = new SKPoint(2, 1);
         var e = new SKPoint(1, 0);

         switch (glyph)
         {
            case '^':
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, a, d }, false, false, xOff, yOff);
               break;
            case '>':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, d, e }, false, false, xOff, yOff);
               break;
            case 'v':
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, e, d }, false, false, xOff, yOff);
               break;
            case '<':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, b, e }, false, false, xOff, yOff);
               break;
            case '0':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, d, e, b }, true, true, xOff, yOff);
               break;
            case '1':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, d, b }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { c, e }, false, false, xOff, yOff);
               break;
            case '2':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, c, b }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { c, e, d }, false, false, xOff, yOff);
               break;
            case '3':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, d, e }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, c }, false, false, xOff, yOff);
               break;
            case '4':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, b, c }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { d, c, e }, false, false, xOff, yOff);
               break;
            case '5':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, c, d }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, e, c }, false, false, xOff, yOff);
               break;
            case '6':
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, d, e }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, b }, false, false, xOff, yOff);
               break;
            case '7':
               GridPoly(canvas, 8, 8, new List<SKPoint> { c, d, e }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, a, d }, false, false, xOff, yOff);
               break;
            case '8':
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, d, e }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, a, d }, false, false, xOff, yOff);
               break;
            case '9':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, d, b }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { d, e }, false, false, xOff, yOff);
               break;
            // Letters are matched in either case, so upper- and lower-case hex digits draw the
            // same glyph.
            case 'A':
            case 'a':
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, d, a, b, e }, false, false, xOff, yOff);
               break;
            case 'B':
            case 'b':
               GridPoly(canvas, 8, 8, new List<SKPoint> { c, d, e }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, a, c }, false, false, xOff, yOff);
               break;
            case 'C':
            case 'c':
               GridPoly(canvas, 8, 8, new List<SKPoint> { d, a, b, e }, false, false, xOff, yOff);
               break;
            case 'D':
            case 'd':
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, c, e }, true, true, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { c, a, d }, false, false, xOff, yOff);
               break;
            case 'E':
            case 'e':
               GridPoly(canvas, 8, 8, new List<SKPoint> { a, b, e }, false, false, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, d }, false, false, xOff, yOff);
               break;
            case 'F':
            case 'f':
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, a, d }, false, false, xOff, yOff);
               GridPoly(canvas, 8, 8, new List<SKPoint> { b, c, e }, true, true, xOff, yOff);
               break;
         }
      }

      /// <summary>
      /// Draws the stamp into a 32 by 32 square: first eight arrows, two per side, pointing outward
      /// from the top, right, bottom and left edges, then the nine code characters in a 3 by 3
      /// grid.
      /// </summary>
      private void StampSession(SKCanvas canvas, string stamp)
      {
         if (string.IsNullOrEmpty(stamp)) return;

         // Normalized the same way as in GetStamp, so a nine-character code from GetStamp passes
         // through unchanged.
         if (stamp.Length > StampLength)
            stamp = stamp.Right(StampLength);

         if (stamp.Length < StampLength) stamp += Convert.ToString(stamp.GetHashCode()).Right(StampLength - stamp.Length);

         StampPart(canvas, '^', 2, 6);
         StampPart(canvas, '^', 4, 6);
         StampPart(canvas, '>', 6, 4);
         StampPart(canvas, '>', 6, 2);
         StampPart(canvas, 'v', 2, 0);
         StampPart(canvas, 'v', 4, 0);
         StampPart(canvas, '<', 0, 4);
         StampPart(canvas, '<', 0, 2);

         for (var y = 0; y < 3; y++)
         {
            for (var x = 0; x < 3; x++)
            {
               // Character y*3+x goes to column x and to row 2-y counted from the bottom, so
               // stamp[0] is drawn top-left and stamp[8] bottom-right. Example: x=1, y=0 gives
               // offsets (3, 5).
               StampPart(canvas, stamp[y * 3 + x], 1 + (x * 2), 1 + ((2 - y) * 2));
            }
         }
      }

      /// <summary>
      /// Header cells use the template header font with the default fallback and the header
      /// background colour.
      /// </summary>
      private IContainer TableHeaderCellStyle(IContainer container)
      {
         return container.DefaultTextStyle(x => x.FontSize(Template.TableHeader.Font.Size).FontFamily(Template.TableHeader.Font.Family).Fallback(DefaultFontFamilyStyle))
                          .BorderColor("#000000")
                          .Background(BackColorHeader);
      }

      /// <summary>
      /// Row cells use the template row font; callers set the background per row.
      /// </summary>
      private IContainer TableRowCellStyle(IContainer container)
      {
         return container.DefaultTextStyle(x => x.FontSize(Template.TableRows.Font.Size).FontFamily(Template.TableRows.Font.Family).Fallback(DefaultFontFamilyStyle))
                          .BorderColor("#000000");
      }

      /// <summary>
      /// The current page is passed through PAGE_X_OF_Y with a space in its second slot, and the
      /// total-pages span follows immediately after that text.
      /// </summary>
      private void WriteFooter(ColumnDescriptor column)
      {
         column.Item()
                .Text(text =>
                      {
                         text.CurrentPageNumber()
                             .Format(currentPage => string.Format(DictionaryConstants.PAGE_X_OF_Y[Culture], currentPage, " "));

                         text.TotalPages();
                      });
      }

      /// <summary>
      /// Prints the plant name after the localized site label, then the generation time; a null
      /// time prints as empty text.
      /// </summary>
      private void WriteInfo(ColumnDescriptor column, CultureInfo culture, string now)
      {
         column.Item()
                .Text($"{DictionaryConstants.SITE[culture]}: {Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.PlantName}");

         column.Item()
                .Text(now ?? "");
      }

      /// <summary>
      /// Extends the basic info with the request's absolute interval, with the TO label
      /// capitalized.
      /// </summary>
      private void WriteInfo(ColumnDescriptor column, CultureInfo culture, string now, IHistoricalDataRequest request)
      {
         var since = DateTimeHelper.ToShortDateLongTime(request.BaseProfile.Absolute.Since, culture);
         var until = DateTimeHelper.ToShortDateLongTime(request.BaseProfile.Absolute.Until, culture);

         column.Item()
                .Text($"{DictionaryConstants.SITE[culture]}: {Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.PlantName}");

         column.Item()
                .Text(now ?? "");

         column.Item()
                .Text(DictionaryConstants.FROM[culture] + ": " + since);

         column.Item()
                .Text(StringHelper.Capitalize(DictionaryConstants.TO[culture]) + ": " + until);
      }

      /// <summary>
      /// Groups template custom values that concord with an earlier one, prints each group's
      /// substitute with its originals sorted and joined by "/", and joins the groups, sorted by
      /// their first original, with " - ". Example: originals "x" and "y" sharing substitute "S",
      /// plus "z" for "T", give "S: x/y - T: z".
      /// </summary>
      private void WriteLegend(ColumnDescriptor c)
      {
         var equivalentCustoms = new Dictionary<CustomValue, List<string>>();

         foreach (var custom in Template.CustomValues)
         {
            // Linear search: a custom value joins the first existing group it concords with, and
            // the first member seen stays the group's key.
            var kvp = equivalentCustoms.Keys.FirstOrDefault(v => v.ConcordsWith(custom));

            if (kvp != null)
            {
               equivalentCustoms[kvp].Add(custom.Original);
            }
            else
            {
               equivalentCustoms.Add(custom, new List<string> { custom.Original });
            }
         }

         var legend = "";
         var isFirst = true;

         foreach (var equivalentCustom in equivalentCustoms.OrderBy(s => s.Key.Original))
         {
            var custom = equivalentCustom.Key;

            var originals = "";
            var i = 0;

            foreach (var str in equivalentCustom.Value.OrderBy(s => s))
            {
               if (i != 0) originals += "/";
               originals += str;
               i++;
            }

            if (!isFirst) legend += " - ";
            legend += custom.Substitute + ": " + originals;
            isFirst = false;
         }

         // With no custom values the legend is an empty text.
         c.Item()
           .Text(legend);
      }

      /// <summary>
      /// QuestPDF layers need exactly one primary layer; here the canvas layer draws the stamp, and
      /// the primary layer only contributes 1 point of padding.
      /// </summary>
      private void WriteStamp(LayersDescriptor layers, string stampLabel)
      {
         layers.Layer()
                .Canvas((canvas, _) => { StampSession(canvas, stampLabel); });

         layers.PrimaryLayer()
                .PaddingVertical(1)
                .PaddingHorizontal(1);
      }
   }
}
