using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.UIData;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants.Enums;
using Xunit;

namespace Dalvato.Tests
{
    public class CommonTests
    {
        [Fact]
        public void AnIntervalAcrossMidnightSplitsIntoOnePiecePerDay()
        {
            var interval = new TimeInterval(new DateTime(2024, 3, 1, 22, 0, 0), TimeSpan.FromHours(4));

            var pieces = interval.SplitOnDays();

            Assert.Equal(2, pieces.Count);
            Assert.Equal(new DateTime(2024, 3, 2), pieces[0].Until);
            Assert.Equal(new DateTime(2024, 3, 2), pieces[1].Since);
            Assert.Equal(new DateTime(2024, 3, 2, 2, 0, 0), pieces[1].Until);
            Assert.True(new TimeInterval(null, null) == TimeInterval.Always);
        }

        private sealed class TestUser : UserCore
        {
            public TestUser() : base("operator") { IsEnabled = true; }
            public override bool IsPasswordCorrect(string password, bool isPasswordEncrypted) => password == "secret";
        }

        private sealed class TestSession : SessionCore
        {
            public TestSession() : base(null) { }
            protected override void SpecializedLinkToUser(UserCore user) { }
            protected override void SpecializedReleaseUser() { }
        }

        [Fact]
        public void AUserLoggedInElsewhereMustBeForcedOutBeforeLoggingInAgain()
        {
            var user = new TestUser();
            Sessioneer.Instance.UserFinder = name => name == user.Name ? user : null;
            var first = new TestSession();
            var second = new TestSession();

            Assert.Equal(AuthenticationResults.WrongPassword, Sessioneer.Instance.AuthenticateSession("operator", "guess", first, false, out _));
            Assert.Equal(AuthenticationResults.Succeded, Sessioneer.Instance.AuthenticateSession("operator", "secret", first, false, out _));
            Assert.Equal(AuthenticationResults.AlreadyLoggedIn, Sessioneer.Instance.AuthenticateSession("operator", "secret", second, false, out UserCore found));

            found.ForceLogout(null);

            Assert.Equal(AuthenticationResults.Succeded, Sessioneer.Instance.AuthenticateSession("operator", "secret", second, false, out _));
            Assert.Same(second, user.LinkedSession);
            Assert.Null(first.LinkedUser);
            Assert.Same(second, Sessioneer.Instance.GetSession<SessionCore>(second.SessionId));
        }

        [Fact]
        public void ATextWithItsCrcTailVerifiesAndAChangedOneDoesNot()
        {
            string script = "SELECT 1\r\nGO\r\n";
            string stamped = PolynomialCrc.AppendCrcTail(script);

            string text = stamped;
            Assert.True(PolynomialCrc.VerifyAndChopCrcTail(ref text));
            Assert.Equal(script, text);

            string changed = stamped.Replace("SELECT 1", "SELECT 2");
            Assert.False(PolynomialCrc.VerifyAndChopCrcTail(ref changed));

            byte[] packet = { (byte)'1', (byte)'2', (byte)'3', (byte)'4', (byte)'5', (byte)'6', (byte)'7', (byte)'8', (byte)'9', 0, 0, 0, 0 };
            var crc = new PolynomialCrc(0xEDB88320, 0xFFFFFFFF);
            crc.ComputeAndAdd32bit(packet, packet.Length, CrcMode.Full);
            Assert.Equal(0xCBF43926u, BitConverter.ToUInt32(packet, 9));
            Assert.True(crc.Verify32Bit(packet, packet.Length, CrcMode.Full));
        }

        private sealed class Port : IUIable
        {
            public uint Value;
            public UIDataItem[] SeedMap => new[]
            {
                new UIDataItem(this, "server", "Server data", null, null, null, UIType.Block, new[]
                {
                    new UIDataItem(this, "port", "Server port", Validate, (o, v) => ((Port)o).Value = (uint)v, "25", UIType.TextBox, null)
                })
            };

            private static ErrorCode Validate(string text, out object value)
            {
                bool ok = uint.TryParse(text, out uint port) && port <= ushort.MaxValue;
                value = port;
                return new ErrorCode(!ok, ok ? null : "APP90000");
            }
        }

        [Fact]
        public void SetFieldStoresAValidValueUnderTheFieldsLabelAndRefusesAnInvalidOne()
        {
            var port = new Port();
            var data = new UIData(new IUIable[] { port });

            Assert.True(UIData.SetField("Server port", "587", data));
            Assert.Equal(587u, port.Value);
            Assert.False(UIData.SetField("Server port", "70000", data));
            Assert.False(UIData.SetField("No such field", "1", data));
            Assert.Equal(587u, port.Value);
        }

        [Fact]
        public void WritingShorterContentOverAnExistingFileLeavesOnlyTheNewContent()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                Assert.True(FileSystemHelper.ManagedWrite(path, "<filter group=\"Temperatures\" />"));
                Assert.True(FileSystemHelper.ManagedWrite(path, "<filter />"));

                Assert.Equal("<filter />", File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        public class Crate
        {
            [XmlAttribute("size")]
            public int Size { get; set; }
        }

        [Fact]
        public void XmlWithADeclarationIsReadUnderTheGivenRootName()
        {
            Crate crate = GenericSerializerXml.Deserialize<Crate>("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<box size=\"3\" />", "Crate");

            Assert.NotNull(crate);
            Assert.Equal(3, crate.Size);
        }

        [Fact]
        public void AnInternationalPhoneNumberOfTwelveDigitsIsValid()
        {
            Assert.False(UIDataFunctionPool.ValidatePhoneNumbers("+393471234567", out object numbers).IsError);
            Assert.Equal(new List<string> { "+393471234567" }, numbers);
        }

        [Fact]
        public void TheLowestFreeValueOfASetAboveZeroIsZero()
        {
            Assert.Equal(0, new RangeSet<int>(new[] { 2, 3, 5 }, i => i + 1).FirstMinimumHole);
        }
    }
}
