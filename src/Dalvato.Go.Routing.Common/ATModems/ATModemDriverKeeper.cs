using System.Collections.Generic;
using System.IO;

using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Routing.Common.ATModems
{
    /// <summary>
    /// Static class acting as a keeper for AT modem drivers.
    /// </summary>
    public static class ATModemDriverKeeper
    {
        //
        // Variables.
        //

        /// <summary>
        /// Drivers (by name).
        /// </summary>
        private static Dictionary<string, ATModemDriver> _drivers;

        /// <summary>
        /// Default driver.
        /// </summary>
        private static ATModemDriver _default;

        //
        // Constructor.
        //

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ATModemDriverKeeper()
        {
            _drivers = new Dictionary<string, ATModemDriver>();
            _default = new ATModemDefaultDriver();

            // Runs once, on first use of the keeper. The default driver is built first, so it
            // exists even when the folder is missing.
            LoadAll(Paths.ModemDriverFolder);
        }

        //
        // Loaders.
        //

        /// <summary>
        /// Load all the drivers in a given folder.
        /// </summary>
        /// <param name="folder">Folder to check.</param>
        public static void LoadAll(string folder)
        {
            // A missing folder leaves the current drivers in place instead of clearing them.
            if (Directory.Exists(folder) == false)
                return;

            _drivers.Clear();

            // Every file in the folder is tried, whatever its extension. Files that fail to parse
            // or load are skipped without notice.
            foreach (string eachFile in Directory.GetFiles(folder))
            {
                ATModemDriver driver = ATModemDriver.GetDriver(eachFile);

                // When two files share a NAME, the first one enumerated wins. Enumeration order is
                // not guaranteed.
                if (driver != null && !_drivers.ContainsKey(driver.Name))
                {
                    _drivers.Add(driver.Name, driver);

                    Tracer.Trace(TraceLevel.INFO, "Loaded modem driver:" + driver.Name);
                }
            }
        }

        //
        // Getters.
        //

        /// <summary>
        /// Get a modem property.
        /// </summary>
        /// <typeparam name="T">Property type.</typeparam>
        /// <param name="modemName">Modem name.</param>
        /// <param name="propertyName">Property name.</param>
        /// <returns>Property value if OK, default($type) otherwise.</returns>
        public static T GetModemProperty<T>(string modemName, string propertyName)
        {
            // Init.
            T returnValue = default(T);

            // Check with given driver.
            ATModemDriver driver = GetDriver(modemName);

            if (driver != null)
                returnValue = driver.GetProperty<T>(propertyName);

            // A null result falls back to the default driver. For value types, default(T) is never
            // null, so a missing int falls back only when T is nullable.
            if (returnValue == null)
            {
                // Not OK, use default.
                driver = GetDefaultDriver();

                returnValue = driver.GetProperty<T>(propertyName);
            }

            return returnValue;
        }

        /// <summary>
        /// Get a modem function.
        /// </summary>
        /// <param name="modemName">Modem name.</param>
        /// <param name="functionName">Function name.</param>
        /// <returns>Function if OK, null otherwise.</returns>
        public static ATModemFunction GetModemFunction(string modemName, string functionName)
        {
            ATModemDriver driver = GetDriver(modemName);

            // If problem, use default.
            if (driver == null || driver.Functions.ContainsKey(functionName) == false)
                driver = GetDefaultDriver();

            // Done.
            return driver.Functions.ContainsKey(functionName) ? driver.Functions[functionName] : null;
        }

        //
        // Utilities.
        //

        /// <summary>
        /// Get driver given modem name.
        /// </summary>
        /// <param name="modemName">Modem name.</param>
        /// <returns>Driver if OK, null otherwise.</returns>
        private static ATModemDriver GetDriver(string modemName)
        {
            if (modemName != null && _drivers.ContainsKey(modemName))
                return _drivers[modemName];

            // Unknown or null names resolve to the default driver, so GetDriver does not return
            // null here.
            return _default;
        }

        /// <summary>
        /// Get default driver (built-in).
        /// </summary>
        /// <returns>Driver.</returns>
        private static ATModemDriver GetDefaultDriver()
        {
            return _default;
        }
    }
}
