using System;
using System.IO;
using System.Linq;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Xunit;

namespace Dalvato.Tests
{
    // Driver files as the algorithm manager (020) rewrites them.
    public class DriverFileTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "dalvato-drv-" + Guid.NewGuid().ToString("N"));

        public DriverFileTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void AMaskIsWrittenIntoADriverFileOnlyWhenItCarriesNone()
        {
            string file = Path.Combine(_folder, "algo.bin");
            Driver driver = DataAcquisitionTests.BuildDriver();
            driver.Anagraphics.MaskNumber = null;
            driver.SaveBinary(file);

            Driver.InjectMaskIfNotPresent(file, 77, out uint? previousMask, out bool previousDelta);
            Assert.Null(previousMask);
            var loaded = new Driver();
            Assert.True(loaded.LoadBinaryDriverParts(file, DriverParts.Anagraphics | DriverParts.AutoAcquisitionBody));
            Assert.Equal(77u, loaded.Anagraphics.MaskNumber);
            Assert.Equal(2, loaded.AutoAcquisitionBody.Resources.Count);

            Driver.InjectMaskIfNotPresent(file, 88, out previousMask, out previousDelta);
            Assert.Equal(77u, previousMask);
            Assert.True(previousDelta);
            Assert.Equal(77u, Driver.TryCreateFromFile(new FileInfo(file)).driver.Anagraphics.MaskNumber);
        }

        static RpnValue Number(int value)
        {
            var item = new RpnValue();
            item.ConfigureFromString(value.ToString());
            return item;
        }

        [Fact]
        public void ComparisonAndLogicOperatorsOfAConditionSolveAfterTheDriverFileRoundTrip()
        {
            string file = Path.Combine(_folder, "cond.bin");
            Driver driver = DataAcquisitionTests.BuildDriver();
            // "(3 > 2) AND (3 < 2)" and "3 == 3", in the postfix order the conditions are stored in
            driver.AutoAcquisitionBody.Resources[1].ExistenceCondition = new ECondition { Expression = new RpnItemList { Number(3), Number(2), new RpnOperatorGreaterThan(), Number(3), Number(2), new RpnOperatorLessThan(), new RpnOperatorAnd() } };
            driver.AutoAcquisitionBody.Resources[2].ExistenceCondition = new ECondition { Expression = new RpnItemList { Number(3), Number(3), new RpnOperatorEquals() } };
            driver.SaveBinary(file);

            var loaded = new Driver();
            Assert.True(loaded.LoadBinaryDriverParts(file, DriverParts.AutoAcquisitionBody));
            var workspace = new EWorkspace(null);
            Assert.False(loaded.AutoAcquisitionBody.Resources[1].ExistenceCondition.Solve(workspace));
            Assert.True(loaded.AutoAcquisitionBody.Resources[2].ExistenceCondition.Solve(workspace));
            Assert.IsType<RpnOperatorAnd>(loaded.AutoAcquisitionBody.Resources[1].ExistenceCondition.Expression.Last());
        }

        [Fact]
        public void AGasPressureAboveItsTableGivesTheHighestTemperatureInHundredths()
        {
            var stack = new RpnItemStack();
            stack.Push(Number(50000));

            Assert.True(new RpnOperatorEWCM900Table(EWCM9000Tables.R717 | EWCM9000Tables.ToCelsius).Solve(stack, new EWorkspace(null)));
            Assert.Equal(88m, (decimal)stack.PopValue().GetValue());
        }
    }
}
