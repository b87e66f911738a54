using Dalvato.Go.Business.Network;
using System.Collections;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Templates
{
    /// <summary>
    /// <para>
    /// Describes a library of alarm templates. This class <b>must</b> be initialized as a 
    /// singleton object at application's start time. The object is to be injected that should contain
    /// the logic to compose the actual representation of a template tipped with a resource's value.
    /// </para>
    /// <para>
    /// The one of the 'format variety' simply calls a <see cref="string.Format(string, object[])"/> abling to parse tags in the
    /// first argument. In both cases, the culture context must be specified in order for the graphic templates to be rendered correctly.
    /// </para>
    /// </summary>
    public interface IAlarmTemplateItemLibrary : IEnumerable<AlarmTemplateItem>
    {
        /// <summary>
        /// Indexes an existing item in the library by matching of the 
        /// provided tag.
        /// </summary>
        /// <param name="tag">The text of the alarm's tag</param>
        /// <returns>A reference to the tag.</returns>
        AlarmTemplateItem this[string tag]{ get; }
    }
}
