namespace Dalvato.Go.DataAcquisition.Common
{
    /// <summary>
    /// The log texts of the engine's driver collections.
    /// </summary>
    public static class BackendResources
    {
        public const string Engine_GenerationGuid_AlreadyInCollection = "A driver with generation guid {0} is already in the collection";
        public const string Engine_GenerationGuid_AddedToCollection = "Driver with generation guid {0} added to the collection";
        public const string Engine_VirtualDriver_NoModel = "A virtual driver has no model";
        public const string Engine_ModelID_InCollision = "Model {0} is declared by more than one driver";
        public const string Engine_ModelID_AddedToCollection = "Model {0} added to the collection";
    }
}
