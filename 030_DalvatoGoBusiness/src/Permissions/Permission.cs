using System;
using System.Globalization;
using System.Linq;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// A permission: an id, the range of its levels and which end of the range is stricter. Its
    /// level for a user group or for the licence is the one the first provider (by priority) sets;
    /// a permission no provider sets is at its strictest level.
    /// </summary>
    public sealed class Permission
    {
        public Permission(int id, TranslationEntry description, PermissionOrder order, int minimumLevel, int maximumLevel)
        {
            Id = id;
            Description = description;
            Order = order;
            MinimumLevel = minimumLevel;
            MaximumLevel = maximumLevel;
            Translator = culture => Description.Translate(culture ?? CultureInfo.InvariantCulture);
        }

        public int Id { get; }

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
        /// The level of this permission as the providers set it: the setting of the provider with
        /// the highest priority wins; with no setting the level is the strictest one.
        /// </summary>
        public int EvaluateOn(params IPermissionSettingProvider[] providers)
        {
            var setting = (providers ?? new IPermissionSettingProvider[0])
                .Where(p => p != null)
                .OrderByDescending(p => p.PermissionSettingPriority)
                .Select(p => p.PermissionSettings?.FirstOrDefault(s => s.Permission != null && s.Permission.Id == Id))
                .FirstOrDefault(s => s != null);

            return setting == null ? StrictestLevel : Clip(setting.Level);
        }

        /// <summary>Brings a level inside the range of this permission.</summary>
        public int Clip(int level) => Math.Max(MinimumLevel, Math.Min(MaximumLevel, level));

        public override string ToString() => Id.ToString(CultureInfo.InvariantCulture);
    }
}
