/*
 * Holds a translation code plus an optional accessory value and its type, and converts it to and
 * from one Separator-delimited string and to a ResourceId. Deserialize reverses Serialize for the
 * three fields, and AsResourceId turns the accessory into an index according to its type. Both
 * operators, both Equals overloads and the IEqualityComparer members all go through one private
 * comparison, which checks the same three fields that the hash code mixes.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.BusinessObjects
{
    public sealed class TranslatableDescription : IEquatable<TranslatableDescription>, IEqualityComparer<TranslatableDescription>
    {
        /// <summary>
        /// Delimits the three serialized fields, so a code or accessory that contains this
        /// character splits into extra pieces on Deserialize and shifts the fields after it.
        /// </summary>
        private static readonly char Separator = Convert.ToChar(0x1d);
        public readonly TypeCodeIndexType AccessoryType;
        public readonly string TranslationCode;
        public readonly string UntranslatedAccessory;

        public TranslatableDescription(string translationCode, string untranslatedAccessory, TypeCodeIndexType accessoryType)
        {
            TranslationCode = translationCode;
            UntranslatedAccessory = untranslatedAccessory;
            AccessoryType = accessoryType;
        }

        public static string AnErrorTranslationCode
        {
            get { return "PCF00065"; }
        }

        public bool HasAccessory
        {
            // True only when the type is not None and the accessory text is non-empty, so the
            // Number type with an empty accessory, which Deserialize produces for a code alone,
            // reports no accessory.
            get { return AccessoryType !=TypeCodeIndexType.None && !string.IsNullOrEmpty(UntranslatedAccessory); }
        }

        public static TranslatableDescription Deserialize(string text)
        {
            // Null or empty input gives null, matching what Serialize returns for a null
            // description.
            if (string.IsNullOrEmpty(text)) return null;

            var data = text.Split(Separator);

            // Missing trailing fields keep these defaults: "ABC" alone gives code "ABC", an empty
            // accessory and type Number, not None; pieces after the third are ignored.
            var code = string.Empty;
            var acces = string.Empty;
            var accesType = TypeCodeIndexType.Number;

            if (data.Length > 0) code = data[0];
            if (data.Length > 1) acces = data[1];
            // The type text goes through EnumHelper.TryParse with Number passed as the fallback
            // value.
            if (data.Length > 2) accesType = EnumHelper.TryParse(data[2], true, TypeCodeIndexType.Number);

            return new TranslatableDescription(code, acces, accesType);
        }

        public static bool operator !=(TranslatableDescription a, TranslatableDescription b)
        {
            return AreEquals(a, b) == false;
        }

        public static bool operator ==(TranslatableDescription a, TranslatableDescription b)
        {
            return AreEquals(a, b);
        }

        /// <summary>
        /// Serialize a <see cref="TranslatableDescription"/>.
        /// It can be deserialized by <see cref="Deserialize"/>.
        /// </summary>
        /// <param name="description">Description (can be null)</param>
        /// <returns>Serialized description</returns>
        public static string Serialize(TranslatableDescription description)
        {
            if (description == null) return null;
            // Concat writes null fields as empty text and the enum by name, so ("ABC", "3",
            // Number) becomes ABC, 3 and Number joined by Separator; a null code or accessory
            // reads back as an empty string.
            return string.Concat(description.TranslationCode, Separator, description.UntranslatedAccessory, Separator, description.AccessoryType);
        }

        public ResourceId AsResourceId()
        {
            // Resource and ParameterKey accessories have no ResourceId form and give null; an enum
            // value outside the listed cases throws.
            switch (AccessoryType)
            {
                case TypeCodeIndexType.None:
                    return new ResourceId(TranslationCode);
                case TypeCodeIndexType.Number:
                    // Number accessories are parsed as integers, and text that does not parse
                    // becomes index 0.
                    return new ResourceId(TranslationCode, new TypeCodeIndex(TryParseExtension.TryParse(UntranslatedAccessory, 0)));
                case TypeCodeIndexType.TranslationCode:
                    return new ResourceId(TranslationCode, new TypeCodeIndex(UntranslatedAccessory));
                case TypeCodeIndexType.Resource:
                    return null;
                case TypeCodeIndexType.ParameterKey:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException("AccessoryType");
            }
        }

        public bool Equals(TranslatableDescription other)
        {
            return AreEquals(this, other);
        }

        public bool Equals(TranslatableDescription x, TranslatableDescription y)
        {
            return AreEquals(x, y);
        }

        public int GetHashCode(TranslatableDescription obj)
        {
            unchecked
            {
                // Mixes the three compared fields by multiplying by 397 and XOR-ing; unchecked
                // lets the product wrap instead of throwing on overflow, and null strings count as
                // 0.
                int result = (int)obj.AccessoryType;
                result = (result * 397) ^ (obj.TranslationCode != null ? obj.TranslationCode.GetHashCode() : 0);
                result = (result * 397) ^ (obj.UntranslatedAccessory != null ? obj.UntranslatedAccessory.GetHashCode() : 0);
                return result;
            }
        }

        public override int GetHashCode()
        {
            return GetHashCode(this);
        }

        public override string ToString()
        {
            // Field order here is code, type, accessory, unlike the serialized order of code,
            // accessory, type.
            return string.Format("{0}/{1}/{2}", TranslationCode, AccessoryType, UntranslatedAccessory);
        }

        static private bool AreEquals(TranslatableDescription x, TranslatableDescription y)
        {
            // The same reference, including both null, is equal, and a single null is not; the
            // strings are then compared by value with ==.
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(null, x)) return false;
            if (ReferenceEquals(null, y)) return false;
            if (x.GetType() != y.GetType()) return false;

            return x.AccessoryType == y.AccessoryType && x.TranslationCode == y.TranslationCode &&
                   x.UntranslatedAccessory == y.UntranslatedAccessory;
        }
    }
}
