using System;
using System.Collections.Generic;

using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Routing.Common.ATModems
{
    /// <summary>
    /// Describes an AT modem driver.
    /// </summary>
    public class ATModemDriver
    {
        //
        // Variables.
        //

        /// <summary>
        /// Authorized mandatory command keys.
        /// </summary>
        private static string[] MANDATORY_COMMAND_KEYS =
            new string[]
            {
                ATIni.COMMAND_KEY, ATIni.TIMEOUT_KEY, ATIni.FAILURE_KEY, ATIni.WAIT_KEY, ATIni.SUCCESS_KEY, ATIni.IF_UNKNOWN_KEY
            };

        /// <summary>
        /// Authorized list command keys.
        /// </summary>
        private static string[] LISTS_KEYS =
            new string[]
            {
                ATIni.FAILURE_KEY, ATIni.WAIT_KEY, ATIni.SUCCESS_KEY
            };

        /// <summary>
        /// Authorized modes.
        /// </summary>
        private static Pair<string, ATModemUnknownMode>[] UNKNOWN_MODES =
            new Pair<string, ATModemUnknownMode>[] 
            {
                new Pair<string, ATModemUnknownMode>(ATIni.FAILURE_KEY, ATModemUnknownMode.Failure),
                new Pair<string, ATModemUnknownMode>(ATIni.WAIT_KEY, ATModemUnknownMode.Wait),
                new Pair<string, ATModemUnknownMode>(ATIni.SUCCESS_KEY, ATModemUnknownMode.Success)
            };

        //
        // Properties.
        //

        /// <summary>
        /// Drive name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Properties dictionary.
        /// </summary>
        protected Dictionary<string, object> Properties
        {
            get;
            set;
        }

        /// <summary>
        /// Functions dictionary (indexed by name).
        /// </summary>
        public Dictionary<string, ATModemFunction> Functions
        {
            get;
            set;
        }

        //
        // File loader.
        //

        /// <summary>
        /// Load an .ini file.
        /// </summary>
        /// <param name="iniFile">Ini file to load.</param>
        /// <returns>True if OK, false if KO.</returns>
        public bool Load(IniFile iniFile)
        {
            bool returnValue = true;

            try
            {
                // Name.
                Name = GetName(iniFile);

                // A missing name marks the load as failed, but loading continues so that every
                // problem is attempted.
                if (Name == null)
                    returnValue = false;

                // Properties.
                Properties = new Dictionary<string, object>();

                // Every value in PROPERTIES is offered to all three getters, bool, then int, then
                // string. A key that an earlier getter accepted collides later: for instance
                // "1000" is a number and a string, so AddProperty reports a duplicate and Load
                // returns false. The first type added is the one kept.
                returnValue &= AddProperties<bool?>(iniFile, Properties, (PropertyGetter<bool?>)ATIni.IsTrueOrFalse);
                returnValue &= AddProperties<int?>(iniFile, Properties, (PropertyGetter<int?>)ATIni.IsNumber);
                returnValue &= AddProperties<string>(iniFile, Properties, (PropertyGetter<string>)ATIni.IsString);

                // Functions.
                Dictionary<string, string> functionSequences = GetFunctionSequencePairs(iniFile);

                Dictionary<string, ATModemFunction> functions = GetFunctions(iniFile, functionSequences);

                // The driver's Functions stay unset on failure, but Name and Properties are
                // already assigned.
                if (functions == null)
                    returnValue = false;

                else
                    Functions = functions;
            }

            catch (Exception e)
            {
                Tracer.TraceException(this, "Load", new object[0], e);

                returnValue = false;
            }

            // Info.
            return returnValue;
        }

        /// <summary>
        /// Load a .ini file.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <returns>True if OK, false if KO.</returns>
        public bool Load(string filename)
        {
            bool returnValue = true;

            try
            {
                // Check file. 
                IniFile iniFile = IniParser.ParseFile(filename);

                // A null parse counts as failure without an exception being thrown.
                if (iniFile == null)
                    returnValue = false;

                else
                    returnValue = Load(iniFile);
            }

            catch (Exception e)
            {
                Tracer.TraceException(this, "Load", new object[0], e);

                returnValue = false;
            }

            // Info.
            return returnValue;
        }

        //
        // Properties.
        //

        /// <summary>
        /// Add a property.
        /// </summary>
        /// <typeparam name="T">Property type/</typeparam>
        /// <param name="propertyId">Property ID.</param>
        /// <param name="value">Value.</param>
        /// <param name="properties">Dictionary of properties (by ID).</param>
        protected static bool AddProperty<T>(string propertyId, T value, Dictionary<string, object> properties)
        {
            // Duplicate.
            if (properties.ContainsKey(propertyId))
                return false;

            // OK, add.
            properties.Add(propertyId, value);

            return true;
        }

        /// <summary>
        /// Get a property.
        /// </summary>
        /// <typeparam name="T">Property type</typeparam>
        /// <param name="propertyId">Property ID.</param>
        /// <returns>Property value.</returns>
        public T GetProperty<T>(string propertyId)
        {
            if (Properties.ContainsKey(propertyId))
            {
                try
                {
                    // A stored value of another type throws inside this cast, is traced, and
                    // yields default(T).
                    return (T)Properties[propertyId];
                }

                catch (Exception e)
                {
                    Tracer.TraceException(this, "GetProperty<T>", new object[0], e);
                }
            }

            return default(T);
        }

        //
        // Loader (private functions).
        //

        /// <summary>
        /// Get a driver from a file.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <returns>Driver if OK, null otherwise.</returns>
        public static ATModemDriver GetDriver(string filename)
        {
            ATModemDriver returnValue = new ATModemDriver();

            // Ok.
            if (returnValue.Load(filename))
                return returnValue;

            return null;
        }

        /// <summary>
        /// Check compatible version.
        /// </summary>
        /// <param name="iniFile">File to check.</param>
        /// <returns>True if OK, false otherwise.</returns>
        static bool CheckVersion(IniFile iniFile)
        {
            // Exact string match, so "1.0 " or "1.00" is rejected.
            string version = iniFile.GetValue(ATIni.IDENTITY_SECTION_ID, ATIni.VERSION_KEY_IN_IDENTITY_SECTION);

            return version != null && version == ATIni.VERSION_1_0;
        }

        /// <summary>
        /// Get driver name.
        /// </summary>
        /// <param name="iniFile">File to search.</param>
        /// <returns>Name if found, null otherwise.</returns>
        static string GetName(IniFile iniFile)
        {
            return StringHelper.FromCodeToMemory(iniFile.GetValue(ATIni.IDENTITY_SECTION_ID, ATIni.NAME_KEY_IN_IDENTITY_SECTION));
        }

        /// <summary>
        /// Delegate to get a property.
        /// </summary>
        /// <typeparam name="T">Property type.</typeparam>
        /// <param name="text">Text to check.</param>
        /// <returns>Value if found, null otherwise.</returns>
        private delegate T PropertyGetter<T>(string text);

        /// <summary>
        /// Get properties.
        /// </summary>
        /// <typeparam name="T">Property type.</typeparam>
        /// <param name="iniFile">File to search.</param>
        /// <param name="returnValue">Gets the value and associate key.</param>
        /// <param name="getter">Value getter.</param>
        /// <returns>True if OK, false otherwise.</returns>
        static bool AddProperties<T>(IniFile iniFile, Dictionary<string, object> returnValue, PropertyGetter<T> getter)
        {
            bool returnBool = false;

            IniSection section = iniFile.GetSection(ATIni.PROPERTIES_SECTION_ID);

            // A missing PROPERTIES section makes the load fail.
            if (section != null)
            {
                returnBool = true;

                foreach (KeyValuePair<string, string> eachValue in section.Values)
                {
                    T value = getter(eachValue.Value);

                    // A null value from the getter means "not this type" and is skipped without
                    // failing.
                    if (value != null)
                    {
                        returnBool &= AddProperty<T>(eachValue.Key, value, returnValue);
                    }
                }
            }

            return returnBool;
        }

        /// <summary>
        /// Get function/sequence pairs.
        /// </summary>
        /// <param name="iniFile">File to search.</param>
        /// <returns>Dictionary of function (key) and sequence (value) pairs.</returns>
        static Dictionary<string, string> GetFunctionSequencePairs(IniFile iniFile)
        {
            Dictionary<string, string> returnValue = new Dictionary<string, string>();

            // Run throw sections.
            foreach (KeyValuePair<string, IniSection> eachPair in iniFile.GetSectionsWithKey(ATIni.FUNCTION_SEQUENCE_KEY))
            {
                returnValue.Add(eachPair.Key, eachPair.Value.GetValue(ATIni.FUNCTION_SEQUENCE_KEY));
            }

            return returnValue;
        }

        /// <summary>
        /// Get functions.
        /// </summary>
        /// <param name="iniFile">File to search.</param>
        /// <param name="functionSequencePairs">Function/Sequence pairs.</param>
        /// <returns>Dictionary of functions (by name) if OK, null otherwise.</returns>
        static Dictionary<string, ATModemFunction> GetFunctions(IniFile iniFile, Dictionary<string, string> functionSequencePairs)
        {
            Dictionary<string, ATModemFunction> returnValue = new Dictionary<string, ATModemFunction>();

            // Iterate over pairs.
            foreach (KeyValuePair<string, string> eachPair in functionSequencePairs)
            {
                ATModemFunction function = GetFunction(iniFile, eachPair.Key, eachPair.Value);

                if (function == null)
                {
                    // One bad function fails the whole set: null is returned instead of a partial
                    // dictionary.
                    returnValue = null;

                    break;
                }

                returnValue.Add(eachPair.Key, function);
            }

            return returnValue;
        }

        /// <summary>
        /// Get a function.
        /// </summary>
        /// <param name="iniFile">File to search.</param>
        /// <param name="functionName">Function name.</param>
        /// <param name="functionSequence">Function sequence.</param>
        /// <returns>Function if OK, null otherwise.</returns>
        static ATModemFunction GetFunction(IniFile iniFile, string functionName, string functionSequence)
        {
            ATModemFunction returnValue = new ATModemFunction();

            returnValue.Name = functionName;
            returnValue.Sequence = new List<ATModemStep>();

            // Get items in sequence.
            foreach (string eachItem in functionSequence.Split(ATIni.SEQUENCE_SEPARATOR))
            {
                if (string.IsNullOrEmpty(eachItem))
                    return null;

                ATModemStep step = null;

                // Passes a null section through when the step name does not exist; GetStep
                // dereferences it.
                step = GetStep(iniFile.GetSection(eachItem));

                if (step == null)
                    return null;

                returnValue.Sequence.Add(step);
            }

            return returnValue;
        }

        /// <summary>
        /// Gets a step.
        /// </summary>
        /// <param name="section">Section to search.</param>
        /// <returns>Step if OK, null otherwise.</returns>
        static ATModemStep GetStep(IniSection section)
        {
            ATModemStep step = null;

            Dictionary<string, string> values = section.Values;

            // Check that required parameters are there.
            foreach (string eachKey in MANDATORY_COMMAND_KEYS)
            {
                if (!values.ContainsKey(eachKey))
                    return null;
            }

            // Create.
            step = new ATModemStep();

            // Get 'constant' values.
            step.Command = StringHelper.FromCodeToMemory(values[ATIni.COMMAND_KEY]);

            // Only unsigned decimal text is accepted; anything else rejects the step.
            uint? timeOut = StringConversions.FromUnsignedDecimalToUInt32(values[ATIni.TIMEOUT_KEY]);

            if (timeOut != null)
                step.Timeout = timeOut.Value;

            else
                return null;

            // Get lists.
            List<List<string>> messages = new List<List<string>>();

            foreach (string eachKey in LISTS_KEYS)
            {
                List<string> newMessages = GetList(values, eachKey);

                if (newMessages != null)
                    messages.Add(newMessages);

                else
                    return null;
            }

            // These indexes depend on LISTS_KEYS order: FAILURE, WAIT, SUCCESS.
            step.FailureList = messages[0];
            step.WaitList = messages[1];
            step.SuccessList = messages[2];

            // Get mode.
            string unknownMode = values[ATIni.IF_UNKNOWN_KEY];
            bool givenModeIsIndeedAKnowMode = false;

            // IF_UNKNOWN must exactly equal FAILURE, WAIT or SUCCESS.
            foreach (Pair<string, ATModemUnknownMode> eachPair in UNKNOWN_MODES)
            {
                if (eachPair.FirstItem == unknownMode)
                {
                    givenModeIsIndeedAKnowMode = true;
                    step.UnknownMode = eachPair.SecondItem;
                }
            }

            if (givenModeIsIndeedAKnowMode == false)
                return null;

            return step;
        }

        /// <summary>
        /// Create a list.
        /// </summary>
        /// <param name="values">Values to search.</param>
        /// <param name="seed">Key to use as a 'seed'.</param>
        /// <returns>List.</returns>
        static List<string> GetList(Dictionary<string, string> values, string seed)
        {
            if (!values.ContainsKey(seed))
                return null;

            // OK.
            uint? items = StringConversions.FromUnsignedDecimalToUInt32(values[seed]);

            uint itemsCount = 0;

            List<string> messages = null;

            // Get number of items.
            if (items != null)
                itemsCount = items.Value;

            else
                return null;

            // Create.
            messages = new List<string>();

            // Find and add items.
            for (uint i = 0; i < itemsCount; i++)
            {
                // Compose.
                string textKey = string.Format(ATIni.LIST_BUILDER, seed, i);

                if (values.ContainsKey(textKey))
                {
                    // Use 'FromCodeToMemory' to remove un-necessary '"' (due to file format).
                    string item = StringHelper.FromCodeToMemory(values[textKey]);

                    if (item == null)
                        return null;

                    messages.Add(item);
                }

                else
                    return null;
            }

            // Done.
            return messages;
        }
    }
}
