using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.BinarizationTools
{
    /// <summary>
    /// Questo tool analizza gli assembly alla ricerca di classi che contengono l'attributo
    /// <c>ArchiveTypeAttribute</c> generando un dizionario inverso da usarsi in fase di ricostruzione
    /// dell'archivio.
    /// </summary>
    public static class TypeArchiveAnalyzer
    {
        /// <summary>
        /// These three maps are filled only through Add, so a code present in one is present in all
        /// three, and each type has exactly one code.
        /// </summary>
        private static Dictionary<uint, Type> _decodingDictionary;
        private static Dictionary<Type, uint> _typeToCodeDictionary;
        private static Dictionary<uint, BinarizationCategory> _categoriesDictionary;
        /// <summary>
        /// Starting size for the two main maps, so filling them rarely or never has to grow them.
        /// </summary>
        internal const int InitialCapacity = 8192;

        /// <summary>
        /// Costruttore statico che inizializza il tool al primo utilizzo.
        /// </summary>
        static TypeArchiveAnalyzer()
        {
            // If Initialize throws here, every later use of this class fails with a
            // TypeInitializationException that wraps the original error.
            Initialize();
        }

        /// <summary>
        /// Verifica la presenza di una determinata chiave all'interno del dizionario di
        /// decodica.
        /// </summary>
        /// <param name="key">Chiave di cui verificare la presenza.</param>
        /// <returns>Vero se la chiave è presente all'interno del dizionario, Falso altrimenti.</returns>
        public static bool ContainsEncodingKey(uint key)
        {
            return _decodingDictionary.ContainsKey(key);
        }

        /// <summary>
        /// Restituisce la tipologia di classe di una determinata chiave.
        /// </summary>
        /// <param name="key">Chiave della quale ottenere il tipo di classe.</param>
        /// <returns>
        /// Il tipo di classe corrispondente alla chiave fornita.<br/>
        /// <c>null</c> se la chiave non esiste all'interno del dizionario.
        /// </returns>
        public static Type GetType(uint key)
        {
            // This returns null for an unknown key, while GetCategory(uint) throws for one.
            if (ContainsEncodingKey(key) == false)
            {
                return null;
            }

            return _decodingDictionary[key];
        }

        /// <summary>
        /// Verifica la presenza di una determinata classe all'interno del dizionario di
        /// codifica.
        /// </summary>
        /// <param name="type">Classe di cui verificare la presenza.</param>
        /// <returns>Vero se la classe è presente all'interno del dizionario, Falso altrimenti.</returns>
        public static bool ContainsType(Type type)
        {
            return _typeToCodeDictionary.ContainsKey(type);
        }

        /// <summary>
        /// Restituisce la chiave di codifica di una determinata classe.<br/>
        /// Se la classe non è stata definita viene generata una eccezione.
        /// </summary>
        /// <param name="type">Classe della quale ottenere la chiave di codifica.</param>
        /// <returns>La chiave di codifica coinrispondente alla classe fornita.</returns>
        public static uint GetEncodingKey(Type type)
        {
            // A null type makes ContainsKey throw ArgumentNullException before the message below
            // is built.
            if (ContainsType(type) == false)
            {
                string message = string.Format(Strings.Errors.ARCHIVE_TYPE_IS_NOT_DEFINED,
                    type.ToString());
                // The mismatch is logged before the throw, so the log has it even if a caller
                // catches the exception.
                EngineLog.AddMessage
                    (EngineLogClass.ArchiveExceptionMismatch, message);
                throw new Exception(message);
            }

            return _typeToCodeDictionary[type];
        }

        /// <summary>
        /// An unknown key throws KeyNotFoundException here, so check it with ContainsEncodingKey
        /// first.
        /// </summary>
        public static BinarizationCategory GetCategory(uint key)
        {
            return _categoriesDictionary[key];
        }

        /// <summary>
        /// Questo metodo analizza gli assembly in cerca di classe descritte da
        /// <c>ArchiveTypeAttribute</c> popolando il dizionario standard e quello inverso.
        /// </summary>
        /// <remarks>
        /// Se il dizionario è stato già popolato va svuotato prima di ripopolarlo.
        /// </remarks>
        public static void Initialize()
        {
            // Codice di decodifica senza sovrallocazione.
            _decodingDictionary = new Dictionary<uint, Type>(InitialCapacity);
            // New instances replace the old maps, so a second call rebuilds them from scratch and
            // does not add to them.
            _typeToCodeDictionary = new Dictionary<Type, uint>(InitialCapacity);
            _categoriesDictionary = new Dictionary<uint, BinarizationCategory>();

            // Determinazione codici di serializzazione per le classi.
            Assembly assembly = Assembly.GetAssembly(typeof(Driver));
            // Only the assembly that defines Driver is scanned. Archive types in any other
            // assembly are never registered. GetTypes throws ReflectionTypeLoadException if any
            // type in it fails to load.
            Type[] types = assembly.GetTypes();
            foreach (Type type in types)
            {
                // With inherit set to true, a subclass also gets its base class's attribute. If
                // that attribute has no explicit Type, the subclass takes its own entry with the
                // same code, and the duplicate check below throws.
                object[] attributes = type.GetCustomAttributes
                    (typeof(ArchiveTypeAttribute), true);

                foreach (object attribute in attributes)
                {
                    if (attribute is ArchiveTypeAttribute)
                    {
                        ArchiveTypeAttribute attr = (ArchiveTypeAttribute)attribute;
                        uint code = attr.Key;
                        Type objectType = attr.Type;

                        // No explicit Type means the class that carries the attribute is the one
                        // registered under the code.
                        if (objectType == null)
                        {
                            objectType = type;
                        }

                        #region Fatal errors

                        // The same code, or the same type under two codes, stops initialization.
                        // The message has no placeholder, so it does not say which code or type
                        // clashed.
                        if (_decodingDictionary.ContainsKey(code) ||
                            _typeToCodeDictionary.ContainsKey(objectType))
                        {
                            throw new Exception(Strings.Errors.DUPLICATE_CODE_FOR_TYPE);
                        }

                        #endregion

                        Add(code, objectType);
                    }
                }
            }
            
            // Determinazione codici di serializzazione per i campi di tipo base TypeCodes.
            Type typeCodes = typeof(TypeCodes);
            // Basic types come from the public static fields of TypeCodes and are registered after
            // the classes. There is no explicit duplicate check here, so a clash with an earlier
            // code or type shows up as an ArgumentException from Add.
            FieldInfo[] fields = typeCodes.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo field in fields)
            {
                object[] attributes = field.GetCustomAttributes(typeof(ArchiveBasicTypeAttribute), true);
                foreach (object attribute in attributes)
                {
                    if (attribute is ArchiveBasicTypeAttribute)
                    {
                        ArchiveBasicTypeAttribute attr = (ArchiveBasicTypeAttribute)attribute;
                        // For a static field the instance passed to GetValue is ignored. The cast
                        // needs the field to hold a boxed uint, otherwise it throws
                        // InvalidCastException.
                        TypeCodes typeCodesInstance = new TypeCodes();
                        Add((uint)field.GetValue(typeCodesInstance), attr.BasicType);
                    }
                }
            }

            // Verifica che tutti gli oggetti siano serializzabili.
            foreach (Type type in _typeToCodeDictionary.Keys)
            {
                // This runs after both passes, so basic types are checked as well as attributed
                // classes.
                if (HasUniqueArchiveProperties(type) == false)
                {
                    string message = string.Format(Strings.Errors.TYPE_HAS_DUPLICATE_ID,
                        type.ToString());

                    #region Fatal Error

                    throw new Exception(message);

                    #endregion
                }
            }
        }

        private static void Add(uint key, Type dataType)
        {
            // If the second Add throws, the first map already has the entry and the maps are out
            // of step. Initialize then aborts anyway.
            _decodingDictionary.Add(key, dataType);
            _typeToCodeDictionary.Add(dataType, key);
            // This calls the private GetCategory(Type) overload, not the public lookup by code.
            BinarizationCategory category = GetCategory(dataType);
            _categoriesDictionary.Add(key, category);
        }

        private static bool HasUniqueArchiveProperties(Type type)
        {
            // Both public and non-public instance properties count, so two ids clash even when one
            // of the properties is private.
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public
                | BindingFlags.NonPublic | BindingFlags.Instance);

            // Only the keys are used here, as a set of the ids seen so far.
            Dictionary<uint, object> ids = new Dictionary<uint, object>();
            foreach (PropertyInfo property in properties)
            {
                object[] attributes = property.GetCustomAttributes
                    (typeof(ArchivePropertyAttribute), true);
                foreach (object attribute in attributes)
                {
                    if (attribute is ArchivePropertyAttribute)
                    {
                        ArchivePropertyAttribute attr = (ArchivePropertyAttribute)attribute;
                        if (ids.ContainsKey(attr.Id))
                        {
                            return false;
                        }
                        ids.Add(attr.Id, null);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The order of the checks matters. Enums derive from ValueType, so Enum must come first.
        /// Arrays implement IList, so Array must come before List. A type that implements both
        /// IDictionary and IList is categorized as Dictionary.
        /// </summary>
        private static BinarizationCategory GetCategory(Type type)
        {
            if (IsOfType(type, typeof(NullObject)))
            {
                return BinarizationCategory.Null;
            }
            if (IsOfType(type, typeof(Enum)))
            {
                return BinarizationCategory.EnumValue;
            }
            if (IsOfType(type, typeof(ValueType)))
            {
                return BinarizationCategory.ValueType;
            }
            if (IsOfType(type, typeof(string)))
            {
                return BinarizationCategory.String;
            }
            if (IsOfType(type, typeof(Type)))
            {
                return BinarizationCategory.Type;
            }
            if (IsOfType(type, typeof(Array)))
            {
                return BinarizationCategory.Array;
            }
            if (IsOfInterface(type, typeof(IDictionary)))
            {
                return BinarizationCategory.Dictionary;
            }
            if (IsOfInterface(type, typeof(IList)))
            {
                return BinarizationCategory.List;
            }
            return BinarizationCategory.Object;
        }

        /// <summary>
        /// IsSubclassOf is false for interfaces and for the type itself, so this tests only an
        /// exact match or a class-hierarchy descent.
        /// </summary>
        private static bool IsOfType(Type type, Type objectType)
        {
            if (type.Equals(objectType))
            {
                return true;
            }
            if (type.IsSubclassOf(objectType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the non-generic interface is matched exactly. For example, List&lt;T&gt; implements
        /// IList, but a type that implements only IList&lt;T&gt; falls through to Object.
        /// </summary>
        private static bool IsOfInterface(Type type, Type interfaceType)
        {
            Type[] interfaces = type.GetInterfaces();
            for (int i = 0; i < interfaces.Length; i++)
            {
                if (interfaces[i].Equals(interfaceType))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This returns the live map, so any change a caller makes alters decoding for the whole
        /// process.
        /// </summary>
        public static Dictionary<uint, Type> DecodingDictionary
        {
            get { return _decodingDictionary; }
        }
    }
}
