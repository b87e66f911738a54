using System;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Profiles
{
    /// <summary>
    /// A named selection of resources (by filter or by list) that projects a hierarchy on the
    /// resources it selects.
    /// </summary>
    public interface IResourceProfile : IEquatable<IResourceProfile>
    {
        bool IsHaccp { get; set; }

        bool IsReadOnly { get; set; }

        string Name { get; set; }

        int SurrogateId { get; set; }

        SiteProjection Project(IGeneralHierarchy hierarchy);
    }
}
