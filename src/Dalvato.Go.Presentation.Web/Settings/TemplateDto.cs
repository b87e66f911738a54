/*
 * Pairs a template name with an integer index, set through the constructor or the properties.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
    public class TemplateDto
    {
        #region Properties

        public int Index { get; set; }
        public string Name { get; set; }

        #endregion

        /// <summary>
        /// Leaves Index at zero and Name null.
        /// </summary>
        public TemplateDto()
        {

        }

        public TemplateDto(string name, int index)
        {
            Name = name;
            Index = index;
        }

    }
}
