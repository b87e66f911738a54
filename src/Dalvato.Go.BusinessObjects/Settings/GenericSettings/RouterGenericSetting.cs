using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.UIData;
using Dalvato.Go.Constants;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// A strongly-typed setting capable of affecting configurations on the routers.
    /// </summary>
    internal sealed class RouterGenericSetting<T> : GenericSetting<T>, IRouterSettingsModifier
    {
        /// <summary>
        /// All the affected router configurations, each paired with the name of the field to set.
        /// </summary>
        public List<Pair<string, UIData>> AffectedRouters { get; }

        /// <summary>
        /// Create a new instance of a setting capable of affecting router's configurations.
        /// </summary>
        /// <param name="key">Key of the setting.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="deserializer">Method that deserializes a string and returns a value of the requested type.</param>
        public RouterGenericSetting(string key, T defaultValue, Converter<string, T> deserializer) : 
            base(key, defaultValue, deserializer)
        {
            // The list starts empty and is filled by callers; the null checks elsewhere only cover
            // a later reassignment.
            AffectedRouters = new List<Pair<string, UIData>>();
            NeedsReboot = false;
        }

        /// <summary>
        /// The text the routers' field gets for a value: the value's ToString form unless given.
        /// </summary>
        internal Converter<T, string> RouterFieldText { get; set; } = value => value.ToString();

        /// <summary>
        /// Affect the given configuration based on the current settings value.
        /// </summary>
        /// <param name="fieldName">The WOA variable to be set.</param>
        /// <param name="configuration">The configuration in which set the current setting.</param>
        public void Apply(string fieldName, UIData configuration)
        {
            // The value is written in its RouterFieldText form, which must be what the router field
            // expects.
            UIData.SetField(fieldName, RouterFieldText(Value), configuration);
        }

        /// <summary>
        /// Validate the given value against the registered constraints.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <returns>An error message for each detected issue.</returns>
        public override List<string> Validate(object value, string cultureCode)
        {
            // if there are no affected routers, abort right now
            if (AffectedRouters is null)
            {
                // Only the base constraints apply when no router list exists.
                return base.Validate(value, cultureCode);
            }

            var errorMessage = new List<string>(base.Validate(value, cultureCode));

            // One error is added per router configuration that rejects the value, so duplicate
            // messages are possible.
            foreach (Pair<string, UIData> pair in AffectedRouters)
            {
                var fieldName = pair.FirstItem;
                var configuration = pair.SecondItem;

                // value is dereferenced here, so a null value throws.
                if (!UIData.VerifyField(fieldName, value.ToString(), configuration))
                {
                    errorMessage.Add(DictionaryConstants.AN_ERROR_HAS_OCCURRED.Translate(cultureCode));
                }
            }

            return errorMessage;
        }

        /// <summary>
        /// Value of the setting.
        /// <para>After the setter call, it will propagate its new value to all affected routers.</para>
        /// </summary>
        public override T Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Routers are updated before the stored value, so a failure in SetField leaves the
                // setting unchanged.
                AffectRouter(value);

                base.Value = value;
            }
        }

        /// <summary>
        /// Set the given value on all the affected router configurations.
        /// </summary>
        /// <param name="value">Value to set.</param>
        private void AffectRouter(T value)
        {
            // if there are no affected routers, abort right now
            if (AffectedRouters is null)
            {
                return;
            }

            foreach (Pair<string, UIData> pair in AffectedRouters)
            {
                var fieldName = pair.FirstItem;
                var configuration = pair.SecondItem;

                UIData.SetField(fieldName, RouterFieldText(value), configuration);
            }
        }
    }
}
