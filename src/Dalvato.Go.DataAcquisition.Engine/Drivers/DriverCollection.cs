namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    /// <summary>
    /// Drivers indexed by a key of their anagraphics (model or generation guid).
    /// </summary>
    public abstract class DriverCollection<T>
    {
        /// <summary>
        /// False when the driver can't be indexed.
        /// </summary>
        public abstract bool AddDriver(Driver d);

        public abstract void Clear();
    }
}
