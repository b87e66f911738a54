using System;

namespace Dalvato.Go.Constants.Enums
{
    public enum TypeCodeIndexType
    {
        /// <summary>
        /// Explicit values keep stored numbers stable.
        /// </summary>
        None = 0,
        String = 1,
        Number = 2,
        StringCode = 3,
        StringResource = 4,
        // The names the translation code reads for the same kinds: no index, a literal text index,
        // a free (numeric) content index.
        Undefined = None,
        Literal = String,
        FreeContent = Number,
        // Accessory kinds of translatable descriptions.
        TranslationCode = 5,
        Resource = 6,
        ParameterKey = 7,
        Id = 8,
        IdAsPrefix = 9,
        ALM = 10,
        TYP = 11,
        INSTANCE_IDENTIFIER = 12,
        DiscreteAndAnalog = 13
    }
}
