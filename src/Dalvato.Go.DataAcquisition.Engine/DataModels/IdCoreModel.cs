/*
 * Abstract base holding the identity data shared by id models: a numeric id, a label, a
 * translatable description, an optional resource id, a user visibility and the device the item
 * belongs to. Subclasses must pass the parent device to the constructor, and it cannot be changed
 * afterwards. Id, Label and Description can only be assigned inside this assembly, while
 * ResourceId and UserVisibility have public setters.
 */
using Dalvato.Go.BusinessObjects.Ids;
using BODescription = Dalvato.Go.BusinessObjects.TranslatableDescription;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// This object support the common data of all id class. It is typically used 
    /// during the creation of a new device
    /// </summary>
    public abstract class IdCoreModel
    {
        #region Enums, Structures, Constants
        #endregion

        #region Events
        #endregion

        #region Private fields
        private uint _id;
        private string _label;
        private BODescription _description;
        /// <summary>
        /// Starts null and stays null until a caller assigns ResourceId; nothing else in this class
        /// sets it.
        /// </summary>
        private ResourceId _resourceId = null;
        private Device _parentDevice;
        private UserVisibility _userVisibility;

        #region Canary fields
        #endregion
        #endregion

        #region Constructors/Dispose
        protected IdCoreModel(Device parentDevice)
        {
            // ParentDevice has no setter, so this device stays attached for the whole life of the
            // instance.
            _parentDevice = parentDevice;
            // Every new item starts with UserVisibility.None until the public setter changes it.
            _userVisibility = UserVisibility.None;
        }
        #endregion

        #region Methods

        #region Internal methods
        #endregion
        #endregion

        #region Properties

        #region Public properties

        /// <summary>
        /// Id
        /// </summary>
        public uint Id
        {
            get { return this._id; }
            internal set { this._id = value; }
        }

        /// <summary>
        /// Label
        /// </summary>
        public string Label
        {
            get { return this._label; }
            internal set { this._label = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public BODescription Description
        {
            get { return this._description; }
            internal set { this._description = value; }
        }

        public ResourceId ResourceId
        {
            get
            {
                return this._resourceId;
            }
            set
            {
                this._resourceId = value;
            }
        }

        public UserVisibility UserVisibility
        {
            get { return this._userVisibility; }
            set { this._userVisibility = value; }
        }
        #endregion

        #region Internal properties
        internal Device ParentDevice
        {
            get { return this._parentDevice; }
        }
        #endregion

        #endregion
    }
}
