/*
 * Mutable pair that GenericItemBase builds from each AvailableList entry: the key property's value
 * as an object and the display value as text.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericObject
    {
        #region Fields

        private object _id;
        private string _name;

        #endregion Fields

        #region Constructors

        public GenericObject(object id, string name)
        {
            _id = id;
            _name = name;
        }

        #endregion Constructors

        #region Properties

        public object Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        #endregion Properties
    }
}
