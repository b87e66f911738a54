/*
 * Keeps one process-wide list of layout handlers built from the XML files in the layout folder.
 * The Instance getter creates the list on first use, and the constructor fills it through Reset.
 * Later accesses rebuild the list in place whenever the supervisor's RefreshLayout flag is set.
 * Lookups by name or id scan the current list.
 */
using System;
using System.IO;
using System.Linq;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    public sealed class LayoutCollection : SynchronizedList<LayoutHandler>
    {
        /// <summary>
        /// Guards creation and refresh of the single instance, apart from the list lock that Reset
        /// takes.
        /// </summary>
        static readonly object SynchInstance = new object();

        #region CheckUnusedLayouts

        static MasterScheduledTask _checkUnusedLayouts;

        #endregion CheckUnusedLayouts

        static LayoutCollection _instance;
        public static LayoutCollection Instance
        {
            get
            {
                lock (SynchInstance)
                {
                    // Rebuilds in place, so callers already holding the instance see the reloaded
                    // layouts; the flag is cleared only after the reset completes.
                    if (_instance != null && TheSupervisor.Instance.RefreshLayout)
                    {
                        _instance.Reset();
                        TheSupervisor.Instance.RefreshLayout = false;
                    }
                    return _instance ?? (_instance = new LayoutCollection());
                }
            }
        }

        public bool Contains(string name)
        {
            return Get(name) != null;
        }

        public LayoutHandler Get(string name)
        {            
            // An exact match wins, and a case-insensitive match is tried only if there is none, so
            // with both "Main" and "main" loaded, Get("main") returns the second.
            return this.FirstOrDefault(l => l.Name.Equals(name)) ??
                   this.FirstOrDefault(l => l.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }

        public LayoutHandler Get(int layoutId)
        {
            return this.FirstOrDefault(l => l.Id == layoutId);
        }

        public void Reset()
        {
            lock (_listSynchronization)
            {
                FileSystemHelper.EnsureExists(Paths.LayoutFolder);

                // Existing handlers are disposed before removal, since the list is rebuilt from
                // scratch.
                foreach (LayoutHandler loop in InternalList)
                {
                    loop.Dispose();
                }
                Clear();

                var layoutsProcessed = 0;

                var fileNames = Directory.GetFiles(Paths.LayoutFolder, "*.xml");

                foreach (var fileName in fileNames)
                {
                    var fileInfo = new FileInfo(fileName);
                    // The layout name is the file name without its extension, e.g. "Plant.xml"
                    // becomes "Plant".
                    var name = fileInfo.Name.ChopRight(fileInfo.Extension.Length);

                    BusinessObjects.Xml.Layout layout;
                    if (BusinessObjects.Xml.Layout.LoadFromFile(fileName, out layout))
                    {
                        // Ids count only files that loaded, in GetFiles order; a handler that
                        // Create returns as null still uses up its id.
                        var result = LayoutHandler.Create(layoutsProcessed++, name, layout);
                        if (result != null)
                            Introduce(result);
                    }
                    else
                    {
                        Tracer.Trace(TraceLevel.Warning,
                            "Layout named \"" + name + "\" has not been properly loaded.");
                    }
                }
            }
        }


        private LayoutCollection()
        {
            Reset();
        }
    }
}
