namespace Dalvato.Go.Constants
{
    /// <summary>
    /// Indirizzo della memoria dove è presente l'operazione di upgrade
    /// </summary>
    public enum UpgradeLocationType 
    {
        /// <summary>
        /// Default value is Nand, not None, because None is 3.
        /// </summary>
        Nand=0,
        Usb=1,
        Sd=2,
        None=3
    }
}
