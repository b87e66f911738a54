using System;
using System.Linq;
using System.Security.Cryptography;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Users
{
    /// <summary>
    /// A user account of the supervisor: it belongs to one <see cref="UserGroup"/>, whose
    /// permission settings bind it. The password is kept as a salted hash (<see cref="Salt"/>,
    /// <see cref="Hash"/>); <see cref="PasswordEncryption"/> is the password's encrypted form that
    /// log-in links and clients send instead of the password itself.
    /// </summary>
    public partial class User : UserCore, IPermissionBoundActor, Dalvato.Go.Common.Interfaces.IPersisted<int>
    {
        private const int SaltLength = 64;
        private const int HashLength = 32;
        private const int HashIterations = 10000;

        private string _description;
        private int _defaultPage;
        private bool _isDefaultAdministrator;
        private bool _isRemoved;
        private string _landingPageXml;
        private DateTime? _passwordExpirationDate;

        public User()
        {
        }

        public User(string name) : base(name)
        {
        }

        public Integer1BasedPersistenceState PersistenceState { get; } = new Integer1BasedPersistenceState();

        PersistenceState<int> Dalvato.Go.Common.Interfaces.IPersisted<int>.PersistenceState => PersistenceState;

        /// <summary>
        /// The group the user belongs to; set by <see cref="UserGroup.AddUser"/>.
        /// </summary>
        public UserGroup Group { get; internal set; }

        /// <summary>
        /// The id of the group the user was last in, kept when it leaves the group so that the
        /// user can still be stored.
        /// </summary>
        public int LastGroupId { get; internal set; }

        public new string Name
        {
            get => base.Name;
            set { base.Name = value; PersistenceState.Stain(); }
        }

        /// <summary>
        /// A user is enabled when the account and its group are; the account's own flag is
        /// <see cref="UserCore.IsEnabled"/>.
        /// </summary>
        public new bool IsEnabled
        {
            get => base.IsEnabled && (Group == null || Group.IsEnabled);
            set { base.IsEnabled = value; PersistenceState.Stain(); }
        }

        public string Description
        {
            get => _description;
            set { _description = value; PersistenceState.Stain(); }
        }

        public int DefaultPage
        {
            get => _defaultPage;
            set { _defaultPage = value; PersistenceState.Stain(); }
        }

        public bool IsDefaultAdministrator
        {
            get => _isDefaultAdministrator;
            set { _isDefaultAdministrator = value; PersistenceState.Stain(); }
        }

        public bool IsRemoved
        {
            get => _isRemoved;
            set { _isRemoved = value; PersistenceState.Stain(); }
        }

        public string LandingPageXml
        {
            get => _landingPageXml;
            set { _landingPageXml = value; PersistenceState.Stain(); }
        }

        public DateTime? PasswordExpirationDate
        {
            get => _passwordExpirationDate;
            set { _passwordExpirationDate = value; PersistenceState.Stain(); }
        }

        public bool IsPasswordExpired => PasswordExpirationDate.HasValue && PasswordExpirationDate.Value <= DateTime.UtcNow;

        public string PasswordEncryption { get; set; }

        public string Salt { get; set; }

        public string Hash { get; set; }

        public IPermissionSettingProvider PermissionSettingProvider => Group;

        /// <summary>
        /// Sets a new password when it is typed the same twice; false otherwise.
        /// </summary>
        public bool SetPassword(string password, string confirmation)
        {
            if (password == null || password != confirmation)
                return false;
            byte[] salt = new byte[SaltLength];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            Salt = Convert.ToBase64String(salt);
            Hash = ComputeHash(password, salt);
            PasswordEncryption = Encrypt(password, salt);
            PersistenceState.Stain();
            return true;
        }

        public PasswordChangeResult ChangePassword(string oldPassword, string newPassword, string confirmation, DateTime? passwordExpirationDate)
        {
            if (!IsPasswordCorrect(oldPassword, false))
                return PasswordChangeResult.WrongPreviousPassword;
            if (newPassword != confirmation)
                return PasswordChangeResult.NewPasswordMistyping;
            if (newPassword == oldPassword)
                return PasswordChangeResult.NewPasswordOldPasswordAreEquals;
            SetPassword(newPassword, confirmation);
            PasswordExpirationDate = passwordExpirationDate;
            return PasswordChangeResult.Succeeded;
        }

        /// <summary>
        /// Checks a password, or its encrypted form (<see cref="PasswordEncryption"/>).
        /// </summary>
        public override bool IsPasswordCorrect(string password, bool isPasswordEncrypted)
        {
            if (password == null || string.IsNullOrEmpty(Salt) || string.IsNullOrEmpty(Hash))
                return false;
            if (isPasswordEncrypted)
                return password == PasswordEncryption;
            return ComputeHash(password, Convert.FromBase64String(Salt)) == Hash;
        }

        /// <summary>
        /// Brings a stored account to the current form: an account without a salt gets one (the
        /// data-transfer key is taken from it). True when something changed and must be stored.
        /// </summary>
        public bool Normalize()
        {
            if (!string.IsNullOrEmpty(Salt) && Convert.FromBase64String(Salt).Length >= SaltLength)
                return false;
            byte[] salt = new byte[SaltLength];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            Salt = Convert.ToBase64String(salt);
            Hash = null;
            PasswordEncryption = null;
            PersistenceState.Stain();
            return true;
        }

        private static string ComputeHash(string password, byte[] salt)
        {
            using (var derive = new Rfc2898DeriveBytes(password, salt, HashIterations))
                return Convert.ToBase64String(derive.GetBytes(HashLength));
        }

        private static string Encrypt(string password, byte[] salt)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(salt.Concat(System.Text.Encoding.UTF8.GetBytes(password)).ToArray()));
        }
    }
}
