using System;
using System.Globalization;
using System.Linq;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// A permission: an id, the range of its levels and which end of the range is stricter. Its
    /// level on some providers (user groups, the licence) is the strictest of the levels they set;
    /// a permission the licence grants is always bound by the licence too, and a permission no
    /// provider sets is at its strictest level.
    /// </summary>
    public sealed class Permission
    {
        public Permission(int id, TranslationEntry description, PermissionOrder order, int minimumLevel, int maximumLevel, bool isLicensed = false)
        {
            Id = id;
            IsLicensed = isLicensed;
            Description = description;
            Order = order;
            MinimumLevel = minimumLevel;
            MaximumLevel = maximumLevel;
            Translator = culture => Description.Translate(culture ?? CultureInfo.InvariantCulture);
        }

        public int Id { get; }

        /// <summary>Whether the licence grants this permission.</summary>
        public bool IsLicensed { get; }

        public TranslationEntry Description { get; }

        public PermissionOrder Order { get; }

        public int MinimumLevel { get; }

        public int MaximumLevel { get; }

        /// <summary>The level that grants the most.</summary>
        public int BestLevel => Order == PermissionOrder.LowerIsStricter ? MaximumLevel : MinimumLevel;

        /// <summary>The level that grants the least.</summary>
        public int StrictestLevel => Order == PermissionOrder.LowerIsStricter ? MinimumLevel : MaximumLevel;

        /// <summary>The description of the permission in a culture.</summary>
        public Func<CultureInfo, string> Translator { get; }

        /// <summary>
        /// The level of this permission on the providers: the strictest level their settings give.
        /// The licence is consulted for licensed permissions even when not given, and a licence
        /// without a setting gives the strictest level; with no setting at all the level is the
        /// strictest one.
        /// </summary>
        public int EvaluateOn(params IPermissionSettingProvider[] providers)
        {
            var all = (providers ?? new IPermissionSettingProvider[0]).Where(p => p != null).ToList();
            if (IsLicensed && !all.Contains(LicenseWrapper.Instance))
            {
                all.Add(LicenseWrapper.Instance);
            }

            int? level = null;
            foreach (var provider in all.OrderByDescending(p => p.PermissionSettingPriority))
            {
                var setting = provider.PermissionSettings?.FirstOrDefault(s => s.Permission != null && s.Permission.Id == Id);
                if (setting == null && !(provider is LicenseWrapper))
                {
                    continue;
                }

                var given = setting == null ? StrictestLevel : Clip(setting.Level);
                level = level == null ? given : Stricter(level.Value, given);
            }

            return level ?? StrictestLevel;
        }

        /// <summary>
        /// Whether the actor's settings give this permission at least the required level.
        /// </summary>
        public bool IsPermissionBoundActorAllowed(Functions.IPermissionBoundActor actor, int requiredLevel)
        {
            int level = EvaluateOn(actor.PermissionSettingProvider);
            return Stricter(level, requiredLevel) == requiredLevel;
        }

        /// <summary>The stricter of two levels.</summary>
        public int Stricter(int a, int b) => Order == PermissionOrder.LowerIsStricter ? Math.Min(a, b) : Math.Max(a, b);

        /// <summary>Brings a level inside the range of this permission.</summary>
        public int Clip(int level) => Math.Max(MinimumLevel, Math.Min(MaximumLevel, level));

        public override string ToString() => Id.ToString(CultureInfo.InvariantCulture);
    }
}
