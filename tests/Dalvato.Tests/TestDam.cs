using System;
using System.IO;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Tests
{
    /// <summary>
    /// The one data acquisition module a process may have (TheOneAndOnlyDam.Initialize runs once),
    /// shared by the tests that need it whichever runs first, over a drivers folder in temp.
    /// </summary>
    internal static class TestDam
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "dalvato-dam-" + Guid.NewGuid().ToString("N"));
        private static readonly object Sync = new object();
        private static (IDataAcquisitionModule module, INewDataAcquisition newDam) _dam;

        /// <summary>The module's online drivers folder; they are read at the first lookup.</summary>
        public static readonly string Drivers = Directory.CreateDirectory(Path.Combine(Folder, "NewDrivers")).FullName;

        public static (IDataAcquisitionModule module, INewDataAcquisition newDam) Get()
        {
            lock (Sync)
            {
                if (_dam.module == null)
                    _dam = TheOneAndOnlyDam.Initialize(new DriverKeeper(Drivers, Path.Combine(Folder, "NewDriversOffline")));
                return _dam;
            }
        }
    }
}
