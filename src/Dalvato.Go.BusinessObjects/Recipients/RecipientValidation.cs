namespace Dalvato.Go.BusinessObjects.Recipients
{
    using System;
    using System.Security.Cryptography;
    using Common.DataTypes;
    using Common.Helpers;
    using Common.Interfaces;

    /// <summary>
    ///     Encapsulating type for data representing a destination (e.g. email recipient), for which a minimum of
    ///     confirmation of existence (e.g. link sent) often is required before scenario validation.
    /// </summary>
    public class RecipientValidation : IPersisted<Pair<string, short>>
    {
        private DateTime? _lastFailureAt;
        private string _randomCode;
        private DateTime? _validatedAt;

        /// <summary>
        /// Creates the recipient validation instance.
        /// </summary>
        /// <param name="emailAddress">The email address.</param>
        /// <param name="with10MbAttachment">if set to <c>true</c> email validation is done with a 10Mb attachment.</param>
        public static RecipientValidation CreateEmailValidation(string emailAddress, bool with10MbAttachment = true)
        {
            // Lower-casing and trimming first makes " User@Host " and "user@host" give the same
            // Value, and so the same persistence key.
            emailAddress = emailAddress.ToLowerInvariant().Trim();

            // The default is the 10 Mb attachment variant; only an explicit false selects the
            // plain e-mail check.
            return with10MbAttachment ? new RecipientValidation(emailAddress, RecipientValidationType.EmailWith10MbAttachment) :
                new RecipientValidation(emailAddress, RecipientValidationType.EmailWithNoAttachment);
        }

        public RecipientValidation(string value, RecipientValidationType type)
        {
            Value = value;
            Type = type;

            // The key pairs the value with the numeric type, so one address can be tracked once
            // per validation type.
            PersistenceState = new PersistenceState<Pair<string, short>>(new Pair<string, short>(value, (short)type), true);
        }

        /// <summary>
        ///     Generates validation code.
        /// </summary>
        public string GenerateCode()
        {
            // The alphabet leaves out look-alike characters such as I, O, 0, 1 and l, so a code
            // typed by hand is less likely to be misread.
            const string chars = "ABCDEFGHJKLMNPRSTUVWXYZ23456789abcdefghijkmnopqrstuvwxyz";

            var code = new char[10];

            using (var generator = RandomNumberGenerator.Create())
            {
                var buffer = new byte[4];

                // Each of the 10 characters gets a fresh 4-byte draw from the cryptographic
                // generator, reduced modulo the alphabet length.
                for (int i = 0; i < code.Length; i++)
                {
                    generator.GetBytes(buffer);
                    code[i] = chars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length)];
                }
            }

            var randomCode = new string(code);

            // Going through the property truncates to 10 characters and marks the object dirty, so
            // a new code is always persisted.
            RandomCode = randomCode;

            return randomCode;
        }
        /// <summary>
        ///     Gets or sets the last failure at.
        /// </summary>
        public DateTime? LastFailureAt
        {
            get
            {
                return _lastFailureAt;
            }
            set
            {
                // Set
                _lastFailureAt = value;

                // Stain
                PersistenceState.Stain();
            }
        }

        /// <summary>
        /// Gets the storage representation.
        /// </summary>
        public PersistenceState<Pair<string, short>> PersistenceState { get; }

        /// <summary>
        ///     Gets or sets the random code.
        /// </summary>
        public string RandomCode
        {
            get
            {
                // Reading truncates to 10 characters, and a null stored code stays null.
                return _randomCode == null ? null : StringHelper.Left(_randomCode, 10);
            }
            set
            {
                // Set
                _randomCode = StringHelper.Left(value, 10);

                // Stain
                PersistenceState.Stain();
            }
        }

        /// <summary>
        ///     Gets the state.
        /// </summary>
        public ValidationState State
        {
            get
            {
                if (ValidatedAt != null)
                {
                    // A failure at the same instant as the validation counts as a failure, because
                    // the comparison is >=.
                    return LastFailureAt != null && LastFailureAt >= ValidatedAt
                        ? ValidationState.ValidatedThenFailed
                        : ValidationState.Validated;
                }

                return ValidationState.NeverValidated;
            }
        }

        /// <summary>
        ///     Gets the type of the recipient validation.
        /// </summary>
        public RecipientValidationType Type { get; }

        /// <summary>
        ///     Gets or sets the validated at.
        /// </summary>
        public DateTime? ValidatedAt
        {
            get
            {
                return _validatedAt;
            }
            set
            {
                // Set
                _validatedAt = value;

                // Stain
                PersistenceState.Stain();
            }
        }

        /// <summary>
        ///     Gets the value.
        /// </summary>
        public string Value { get; }
    }
}
