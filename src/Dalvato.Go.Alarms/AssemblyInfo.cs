using System.Reflection;
using System.Runtime.CompilerServices;

#if DEBUG
[assembly: AssemblyConfiguration("Development")]
#else
[assembly: AssemblyConfiguration("Release")]
#endif

[assembly: InternalsVisibleTo("Dalvato.Go.Alarms.UnitTest")]
[assembly: InternalsVisibleTo("Dalvato.Go.Downloader.Analyzer")]
