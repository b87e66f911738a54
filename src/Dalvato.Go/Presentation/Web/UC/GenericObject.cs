/*
 * Key/display pair that GenericItemBase builds from AvailableList entries. Select cells render Id
 * as the option value and Name as the option text.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericObject
    {
        private object _id;
        private string _name;
        public GenericObject(object id, string name)
        {
            _id = id;
            _name = name;
        }

        public object Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
