using System.Web.Hosting;

namespace React.Web
{
    /// <summary>
    /// Provides a filesystem implementation on top of System.IO and ASP.NET
    /// </summary>
    public class AspNetFileSystem : FileSystemBase
    {
        /// <summary>
        /// Maps a relative web path to an absolute path for the current context using ASP.NET HostApplication.MapPath
        /// </summary>
        /// <param name="relativePath">Relative path of file.</param>
        /// <returns>Absolute file path.</returns>
        public override string MapPath(string relativePath)
        {
            // Maps through the hosting environment, so no current request is needed. Expects a
            // virtual path such as ~/scripts/app.js.
            return HostingEnvironment.MapPath(relativePath);
        }
    }
}
