namespace Dalvato.Go.BusinessObjects
{
  using System;
  using System.Collections.Generic;

  using Common.Helpers;

  /// <summary>
  /// A semantic for <see cref="TimeSpan"/> hierarchical printing.
  /// </summary>
  public struct TimeSpanFormat
  {
    public bool FirstNonZero;
    public bool FractionalLastElement;
    public TimeSpanElement From;
    public bool HideIfZero;
    public TimeSpan LowerLimit;
    public TimeSpanElement To;
    public TimeSpan UpperLimit;
    public bool UseIsUnits;
    /// <summary>
    /// Gets a days-to-seconds format that hides zero elements.
    /// </summary>
    public static TimeSpanFormat Compact = new TimeSpanFormat(TimeSpanElement.Days, TimeSpanElement.Seconds, false, true);

    /// <summary>
    /// Checks if <paramref name="n"/> is +1.
    /// </summary>
    public static bool IsOne( double n, double epsilon = 0.01)
    {
      return Math.Abs(n - 1) < epsilon;
    }
    /// <summary>
    /// Checks if <paramref name="n"/> is 0.
    /// </summary>
    public static bool IsZero(double n, double epsilon = 0.01)
    {
      return Math.Abs(n - 0) < epsilon;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TimeSpanFormat" /> struct.
    /// </summary>
    /// <param name="from">From.</param>
    /// <param name="to">To.</param>
    /// <param name="firstNonZero">if set to <c>true</c> [first non zero].</param>
    /// <param name="hideIfZero">if set to <c>true</c> [hide if zero].</param>
    public TimeSpanFormat(TimeSpanElement from, TimeSpanElement to, bool firstNonZero, bool hideIfZero)
    {
      // The bounds are swapped if needed, so the Breakdown loop always runs from the larger unit
      // down to the smaller.
      this.From = (TimeSpanElement)Math.Min((int)from, (int)to);
      this.To   = (TimeSpanElement)Math.Max((int)from, (int)to);

      this.FirstNonZero = firstNonZero;
      this.HideIfZero   = hideIfZero;

      this.LowerLimit          = TimeSpan.Zero;
      this.UpperLimit          = TimeSpan.MaxValue;
      this.UseIsUnits          = false;
      this.FractionalLastElement = false;
    }

    /// <summary>
    /// Decomposes a <see cref="TimeSpan"/> by format criteria.
    /// </summary>
    /// <param name="span">The <see cref="TimeSpan"/> to decompose</param>
    /// <returns>A lookup dictionary containing the time span representation.</returns>
    public Dictionary<TimeSpanElement, double> Breakdown(TimeSpan span)
    {
      // The sign is dropped, so negative spans break down like positive ones.
      span = DateTimeHelper.Abs( span );

      Dictionary<TimeSpanElement,double> result = new Dictionary<TimeSpanElement, double>();

      // The 'hide isZero' can be applied if at least a non zero has been found
      bool nonZeroFound = false;
      for (TimeSpanElement i = From; i <= To; i++)
      {
        double ts;
        // Only the last element may be fractional; it takes the whole remainder, for example 1 h
        // 30 min with To = Hours gives 1.5.
        bool dec = FractionalLastElement && i == To;
        switch (i)
        {
          case TimeSpanElement.Years:
            ts = dec ? span.TotalYears() : span.Years();
            // A year is taken as 365 days and a month (below) as 30 days, so what remains for
            // smaller units follows these fixed lengths.
            span -= TimeSpan.FromDays( 365 * ts );
            break;
          case TimeSpanElement.Months:
            ts = dec ? span.TotalMonths() : span.Months();
            span -= TimeSpan.FromDays( 30 * ts );
            break;
          case TimeSpanElement.Days:
            ts = dec ? span.TotalDays : span.Days;
            span -= TimeSpan.FromDays(ts);
            break;
          case TimeSpanElement.Hours:
            ts = dec ? span.TotalHours : span.Hours;
            span -= TimeSpan.FromHours(ts);
            break;
          case TimeSpanElement.Minutes:
            ts = dec ? span.TotalMinutes : span.Minutes;
            span -= TimeSpan.FromMinutes(ts);
            break;
          case TimeSpanElement.Seconds:
            ts = dec ? span.TotalSeconds : span.Seconds;
            span -= TimeSpan.FromSeconds(ts);
            break;
          case TimeSpanElement.Milliseconds:
            ts = dec ? span.TotalMilliseconds : span.Milliseconds;
            span -= TimeSpan.FromMilliseconds(ts);
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }

        bool isZero = IsZero(ts);

        if (!isZero) nonZeroFound = true;

        // Leading zero elements are skipped until the first nonzero one is found.
        bool skip = FirstNonZero && !nonZeroFound;
        if (HideIfZero && isZero) skip = true;
        // If every element is zero, the last one is still kept, so the result is never empty: a
        // zero span with Compact gives {Seconds: 0}.
        if (i == To && !nonZeroFound) skip = false;

        if (!skip)
        {
          result.Add(i, ts);
        }
      }

      return result;
    }
  }
}
