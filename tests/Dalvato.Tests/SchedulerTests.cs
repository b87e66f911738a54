using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Scheduler.Schedules;
using Xunit;

namespace Dalvato.Tests
{
    public class SchedulerTests
    {
        [Fact]
        public void ADailyScheduleRunsAtItsTimeTodayOrElseTomorrow()
        {
            var daily = new DailySchedule(new Date(2024, 1, 1), new Time(6, 30, 0, 0));

            Assert.Equal(new DateTime(2024, 1, 10, 6, 30, 0), daily.CalculateNextExecutionFrom(new DateTime(2024, 1, 10, 5, 0, 0)));
            Assert.Equal(new DateTime(2024, 1, 11, 6, 30, 0), daily.CalculateNextExecutionFrom(new DateTime(2024, 1, 10, 7, 0, 0)));
        }

        [Fact]
        public void APeriodicScheduleRunsOnTheNextPeriodBoundary()
        {
            var hourly = new PeriodicSchedule(new DateTime(2024, 1, 1, 0, 0, 0), TimeSpan.FromHours(1));

            Assert.Equal(new DateTime(2024, 1, 1, 0, 0, 0), hourly.CalculateNextExecutionFrom(new DateTime(2023, 12, 31, 12, 0, 0)));
            Assert.Equal(new DateTime(2024, 1, 1, 3, 0, 0), hourly.CalculateNextExecutionFrom(new DateTime(2024, 1, 1, 2, 30, 0)));
            Assert.Equal(new DateTime(2024, 1, 1, 4, 0, 0), hourly.CalculateNextExecutionFrom(new DateTime(2024, 1, 1, 3, 0, 0)));
        }

        [Fact]
        public void TheFirstMondayIsTheFirstWhenTheMonthStartsOnAMonday()
        {
            var monthly = new OrdinalWeekMonthlySchedule(new Date(2023, 12, 1), null, new Time(6, 0), DayOfWeek.Monday, WeekOfMonth.First, MonthsOfYear.All);

            Assert.Equal(new DateTime(2024, 1, 1, 6, 0, 0), monthly.CalculateNextExecutionFrom(new DateTime(2023, 12, 15, 0, 0, 0)));
        }

        [Fact]
        public void NoPreviousExecutionLiesInAWindowWithoutARun()
        {
            var hourly = new PeriodicSchedule(new DateTime(2024, 1, 1, 0, 0, 0), TimeSpan.FromHours(1));

            Assert.Null(hourly.CalculatePreviousExecutionTo(new DateTime(2024, 1, 1, 2, 30, 0)));
        }

        [Fact]
        public void AnAnnualScheduleKeepsItsFirstAndLastDayOfTheYear()
        {
            var annual = new AnnualSchedule(new Date(2024, 1, 1), null, new Time(6, 0), new[] { 1, 366 });

            Assert.Equal(new[] { 1, 366 }, annual.AllowedDays.ToList());
        }
    }
}
