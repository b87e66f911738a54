/*
 * Generic save-to-file and load-from-file contract; one variant loads into the caller's reference.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    public interface IControlSerializable<T>
    {
        void Serialize(string filenamePath);

        T Deserialize(string filenamePath);

        void DeserializeAndInitialize(string filenamePath, ref T callerT);
    }
}
