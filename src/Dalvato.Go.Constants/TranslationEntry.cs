using System;
using System.Globalization;

namespace Dalvato.Go.Constants {

    /// <summary>
    /// A text that is translated on demand, by module and key, by key only, or by namespace and
    /// text key.
    /// </summary>
    public struct TranslationEntry : IEquatable<TranslationEntry> {

        #region Fields

        /// <summary>
        /// InvariantKey and TextualKey are negative, so they cannot collide with numeric keys
        /// parsed from digits, which are never negative.
        /// </summary>
        public const Int32  InvariantKey = -0001;
        public const Int32  TextualKey = -0002;
        /// <summary>
        /// Void is the default struct value, so _isNotVoid is false and IsVoid returns true.
        /// </summary>
        public static TranslationEntry Void;
        public readonly Int32  Key;
        public readonly Int32? Module;
        public readonly String Namespace;
        public readonly String TextKey;

        // ReSharper disable InconsistentNaming

        /// <summary>
        /// Indicates whether a SetKeyOnlyTranslator has been called
        /// </summary>
        private static Boolean _keyOnlySet;

        /// <summary>
        /// Indicates whether a SetModuleKeyTranslator has been called
        /// </summary>
        private static Boolean _moduleKeySet;

        /// <summary>
        /// Indicates whether a SetNamespaceAndKeyTranslator has been called
        /// </summary>
        private static Boolean _namespaceAndKeySet;

        /// <summary>
        /// Indicates whether a SetStringCodeTranslator has been called
        /// </summary>
        private static Boolean _stringCodeSet;

        // ReSharper restore InconsistentNaming
        private readonly Boolean _isNotVoid;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Namespace entries use TextualKey as their Key, and the text key is also used as the
        /// untranslated fallback.
        /// </summary>
        public TranslationEntry( String @namespace, String key ) {
            this.Namespace = @namespace;
            this.TextKey = key;
            this.Module = null;
            this._isNotVoid = true;
            this.Untranslated = key;
            this.Key = TextualKey;
        }
        /// <summary>
        /// Untranslated is optional here; when it is null, the fallback becomes a
        /// "#culture#module#key#" marker instead.
        /// </summary>
        public TranslationEntry( Int32 module, Int32 key, String untranslated = null ) {
            this.Namespace = null;
            this.TextKey = null;
            this.Module = module;
            this.Key = key;
            this._isNotVoid = true;
            this.Untranslated = untranslated;
        }

        /// <summary>
        /// Key-only entries have no module, so Translate sends them to the KeyOnly translator or to
        /// the "#culture#_#key#" marker.
        /// </summary>
        public TranslationEntry( Int32 key ) {
            this.Namespace = null;
            this.TextKey = null;
            this.Module = null;
            this.Key = key;
            this._isNotVoid = true;
            this.Untranslated = null;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Indicates if this entry is null or not
        /// </summary>
        public Boolean IsVoid {
            get { return ! this._isNotVoid; }
        }
        /// <summary>
        /// Gets or sets the base text untranslated
        /// </summary>
        public String Untranslated { get; set; }

        #endregion Properties

        #region Indexers

        /// <summary>
        /// Translates this entry into the desired culture
        /// </summary>
        /// <param name="culture">Desired culture to translate into</param>
        /// <returns>Translated text</returns>
        public String this[ CultureInfo culture ] {
            get { return Translate( culture ); }
        }
        /// <summary>
        /// Translates this entry into the desired culture
        /// </summary>
        /// <param name="cultureCode">Culture code to translate into</param>
        /// <returns>Translated text</returns>
        public String this[ String cultureCode ] {
            get { return Translate( cultureCode ); }
        }

        #endregion Indexers

        #region Impositions

        /// <summary>
        /// String code translations are by now lower level than the numeric ones:
        /// they take precedence, and will be evaded if a numerical code is found.
        /// The load order for a given string will be:
        /// 1 - from the modules
        /// 2 - from the string tables
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static implicit operator TranslationEntry( String text ) {
            // The text is read one character at a time. Digits before the first comma build the
            // module and digits after it build the key; every other character is skipped. For
            // example, "12,345" gives module 12 and key 345, and "7" gives a key-only entry with
            // key 7.
            var moduleCode = 0;
            var keyCode    = 0;
            var keyPresent = false;
            var digitPresent = false;

            foreach ( var c in text ) {
                if( Char.IsDigit( c ) ) {
                    digitPresent = true;
                    if ( keyPresent ) {
                        // There is no overflow check, so long digit runs will wrap around as Int32
                        // values.
                        keyCode = keyCode * 10 + Convert.ToInt32( c ) - '0';
                    }
                    else {
                        moduleCode = moduleCode * 10 + Convert.ToInt32( c ) - '0';
                    }
                }
                if ( c == ',' ) {
                    keyPresent = true;
                }
            }

            if ( ! digitPresent ) { return Invariant( text ); }
            // Without a comma, the digits become the key, not the module, even though they were
            // collected in moduleCode.
            return keyPresent ? new TranslationEntry( moduleCode, keyCode ) : new TranslationEntry( moduleCode );

        }

        #endregion Impositions

        #region Public Methods

        /// <summary>
        /// Creates a Translation entry untranslatable
        /// </summary>
        /// <param name="text">Text to be displayed unchanged</param>
        /// <returns></returns>
        public static TranslationEntry Invariant( String text ) {
            // Invariant entries skip every translator and return their text unchanged.
            return new TranslationEntry( InvariantKey ){ Untranslated = text };
        }

        /// <summary>
        /// Determined if two entries are not equal
        /// </summary>
        /// <param name="a">First element</param>
        /// <param name="b">Element to compare with</param>
        /// <returns>True if they are morally different</returns>
        public static bool operator !=( TranslationEntry a, TranslationEntry b ) { return ! ( a == b ); }

        /// <summary>
        /// Determines if two entries are equal
        /// </summary>
        /// <param name="a">First element</param>
        /// <param name="b">Element to compare with</param>
        /// <returns>True if they are morally equal</returns>
        public static Boolean operator ==( TranslationEntry a, TranslationEntry b ) { return a.Equals( b ); }

        /// <summary>
        /// Assign the translator for KeyOnly functions
        /// </summary>
        /// <param name="translator"></param>
        public static void SetKeyOnlyTranslator( TranslatorKeyOnly translator ) {
            // A null translator clears the flag, so Translate goes back to the fallback text.
            _keyOnlySet = translator != null;
            KeyOnly = translator;
        }

        /// <summary>
        /// Assign the translator for ModuleKey functions
        /// </summary>
        /// <param name="translator"></param>
        public static void SetModuleKeyTranslator( TranslatorModuleKey translator ) {
            _moduleKeySet = translator != null;
            ModuleKey = translator;
        }

        /// <summary>
        /// Assign the translator for NamespaceAAndKey functions
        /// </summary>
        /// <param name="translator"></param>
        public static void SetNamespaceAndKeyTranslator( TranslatorNamespaceAndKey translator ) {
            _namespaceAndKeySet = translator != null;
            NamespaceAndKey = translator;
        }

        /// <summary>
        /// Assign the translator for StringCode functions
        /// </summary>
        /// <param name="translator"></param>
        public static void SetStringCodeTranslator( TranslatorStringCode translator ) {
            _stringCodeSet = translator != null;
            StringCode = translator;
        }

        public static String TranslateCode(String code,String cultureCode ) {
            // If no string code translator has been set, the code itself is returned.
            return ( StringCode == null ? code : StringCode( cultureCode, code, null ) ).Inject();
        }

        #endregion Public Methods

        #region Overrides

        /// <summary>
        /// Determines whether this instance and another specified translationCode object have the same value.
        /// </summary>
        /// <returns>
        /// true if the value of the value parameter is the same as the value of this instance; otherwise, false.
        /// </returns>
        /// <param name="obj">The translationCode to compare to this instance.</param>
        public override bool Equals( Object obj ) {
            // A boxed value of any other type, or null, is never equal.
            if ( obj == null ) { return false; }
            if ( obj is TranslationEntry ) {
                return Equals( ( TranslationEntry )obj );
            }
            return false;
        }

        /// <summary>
        /// Returns a bool telling whether the two object are equals.
        /// </summary>
        /// <returns>
        /// bool true or false
        /// </returns>
        /// <param name="other">TranslationEntry to be compared</param>
        public bool Equals( TranslationEntry other ) {
            // Equality compares the void state, Key, Module, Namespace, TextKey and Untranslated.
            return other._isNotVoid.Equals( _isNotVoid ) && other.Key == Key && other.Module.Equals( Module ) && String.Equals( other.Namespace, Namespace ) && String.Equals( other.TextKey, TextKey ) && String.Equals( other.Untranslated, Untranslated );
        }

        /// <summary>
        /// Calculates a reasonably unique integer to represent the values of this instance.
        /// </summary>
        public override int GetHashCode() {
            // The hash mixes in Namespace, TextKey and Untranslated, which Equals also compares.
            var hashCode = Key;
            hashCode = ( hashCode * 397 ) ^ Module.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ ( Namespace != null ? Namespace.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( TextKey != null ? TextKey.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ _isNotVoid.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ ( Untranslated != null ? Untranslated.GetHashCode() : 0 );
            return hashCode;
        }

        /// <summary>
        /// Translates the content of this translation entry into the selected culture
        /// </summary>
        /// <param name="cultureCode">The selected culture code, like en-GB, it-IT, es-ES, etc.</param>
        /// <returns>The input translated in the selected culture</returns>
        public String Translate( String cultureCode ) {
            // The checks run in this order because both special keys are negative and must be
            // handled before the module or key-only lookup.
            if ( Key == InvariantKey ) { return Untranslated; }
            // If no translator is set, the result is Untranslated or, when that is null,
            // "Namespace.TextKey".
            if ( Key == TextualKey ) { return ( _namespaceAndKeySet ? NamespaceAndKey( cultureCode, Namespace, TextKey, Untranslated ) : Untranslated ?? Namespace + "." + TextKey ).Inject(); }
            // A null Module selects the key-only path; any Module value, including 0, selects the
            // module-and-key path.
            return Module == null ?
                ( _keyOnlySet ?
                    KeyOnly( cultureCode, Key, Untranslated ) :
                    Untranslated ?? String.Format( "#{0}#_#{1}#", cultureCode, Key ) ).Inject() :
                ( _moduleKeySet ?
                    ModuleKey( cultureCode, Module.Value, Key, Untranslated ) :
                    Untranslated ?? String.Format( "#{0}#{1}#{2}#", cultureCode, Module.Value, Key ) ).Inject();
        }

        /// <summary>
        /// Translates the content of this translation entry into the selected culture
        /// </summary>
        /// <param name="culture">The selected <see cref="CultureInfo">culture</see>.</param>
        /// <returns>The input translated in the selected culture</returns>
        public String Translate( CultureInfo culture ) { return Translate( culture.Name ); }

        #endregion Overrides

        public delegate String TranslatorKeyOnly( String cultureCode, int key, String fallback );
        public delegate String TranslatorModuleKey( String cultureCode, int module, int key, String fallback );
        public delegate String TranslatorNamespaceAndKey( String cultureCode, String @namespace, String key, String fallback );
        public delegate String TranslatorStringCode( String cultureCode, String code, String fallback );

        private static TranslatorKeyOnly KeyOnly { get; set; }
        private static TranslatorModuleKey ModuleKey { get; set; }
        private static TranslatorNamespaceAndKey NamespaceAndKey { get; set; }
        private static TranslatorStringCode StringCode { get; set; }
    }

    /// <summary>
    /// TranslationHelper
    /// </summary>
    public static class TranslationHelper {
       /// <summary>
       /// This flag is false, so Inject returns its input unchanged.
       /// </summary>
       private static readonly Boolean injectScript = false;
        /// <summary>
        /// Appends a marker tag to the string when injection is enabled
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static String Inject(this String s){ return injectScript ? s + "<a/>" : s; }
    }
}
