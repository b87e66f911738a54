using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

    /// <summary>
    /// A rule of a driver's detection sequence: the command that asks a device for one of its
    /// identity codes, and the test of the answer.
    /// </summary>
    [Serializable]
    [ArchiveType(20101)]
    public abstract class DetectionRule
    {
        private const uint IDENTITY_CODE_CLASS_PID = 1;
        private const uint IDENTITY_CODE_TYPE_PID = 2;

        [ArchiveProperty(IDENTITY_CODE_CLASS_PID)]
        public IdentityCodeClass IdentityCodeClass { get; set; }

        /// <summary>
        /// The kind of identity code (ASCII or binary) the answer carries.
        /// </summary>
        [ArchiveProperty(IDENTITY_CODE_TYPE_PID)]
        public Type IdentityCodeType { get; set; }

        /// <summary>
        /// The command that asks the device at the given coordinates for the code.
        /// </summary>
        public CommandCodec GenerateIdentificationCommand(NetworkCoordinates networkCoordinates)
        {
            return SpecializedGenerateIdentificationCommand(networkCoordinates);
        }

        protected abstract CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates);

        /// <summary>
        /// Whether the decoded answer satisfies the rule.
        /// </summary>
        public abstract bool IsSatisfied(byte[] receivedData, EWorkspace workspace);

        /// <summary>
        /// The identity code the decoded answer carries, or null.
        /// </summary>
        public abstract IdentityCode AsIdentityCode(byte[] receivedData, EWorkspace workspace);
    }

    /// <summary>
    /// A rule satisfied when the code read at fixed positions of the answer is one of the values
    /// to match (any value when there are none).
    /// </summary>
    [Serializable]
    [ArchiveType(20102)]
    public abstract class StandardDetectionRule : DetectionRule
    {
        private const uint VALUES_TO_MATCH_PID = 10;

        protected StandardDetectionRule()
        {
            HardcodedInitializationsIfAny();
        }

        protected StandardDetectionRule(uint[] valuesToMatch) : this()
        {
            ValuesToMatch = valuesToMatch;
        }

        [ArchiveProperty(VALUES_TO_MATCH_PID)]
        public uint[] ValuesToMatch { get; set; }

        protected DetectionMatchKeyBuilder MatchKeyBuilder { get; set; }

        protected abstract uint? ConvertMatchKeyValueToUInt32(byte[] keyValue);

        protected abstract void HardcodedInitializations();

        protected abstract int[] MatchKeyPositionsToMatch { get; }

        public override bool IsSatisfied(byte[] receivedData, EWorkspace workspace)
        {
            uint? value = ConvertMatchKeyValueToUInt32(GetMatchKey(receivedData));
            if (value == null)
            {
                return false;
            }

            if (ValuesToMatch == null || ValuesToMatch.Length == 0)
            {
                return true;
            }

            return Array.IndexOf(ValuesToMatch, value.Value) >= 0;
        }

        public override IdentityCode AsIdentityCode(byte[] receivedData, EWorkspace workspace)
        {
            byte[] key = GetMatchKey(receivedData);
            if (key == null || IdentityCodeType == null)
            {
                return null;
            }

            IdentityCode code = (IdentityCode)Activator.CreateInstance(IdentityCodeType);
            code.AsBytes = key;
            code.IdentityCodeClass = IdentityCodeClass;
            return code;
        }

        private byte[] GetMatchKey(byte[] receivedData)
        {
            if (MatchKeyBuilder == null)
            {
                MatchKeyBuilder = new DetectionMatchKeyBuilder(MatchKeyPositionsToMatch);
            }

            return MatchKeyBuilder.Build(receivedData);
        }

        /// <summary>
        /// Rules that have no built-in settings (the custom rule) throw from
        /// HardcodedInitializations; theirs come from the constructor or the archive.
        /// </summary>
        private void HardcodedInitializationsIfAny()
        {
            try
            {
                HardcodedInitializations();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Takes the bytes at the given positions of an answer, in order; null when the answer is
    /// too short.
    /// </summary>
    public class DetectionMatchKeyBuilder
    {
        private readonly int[] _positions;

        public DetectionMatchKeyBuilder(int[] positions)
        {
            _positions = positions ?? new int[0];
        }

        public byte[] Build(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            byte[] key = new byte[_positions.Length];
            for (int i = 0; i < _positions.Length; i++)
            {
                if (_positions[i] >= data.Length)
                {
                    return null;
                }

                key[i] = data[_positions[i]];
            }

            return key;
        }
    }
}
