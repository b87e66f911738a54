/*
 * Abstract base for converting a value of type U to and from IEEE 754 bytes. Subclasses supply
 * both directions, and the binary size is fixed by the constructor, since its setter is private.
 */
namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    public abstract class IEEE754ConversionItemBase<U>
    {
        public abstract U FromIEEE754(byte[] bytes) ;
        public abstract byte[] ToIEEE754(U value) ;

        /// <summary>
        /// Constructeur du strategy
        /// </summary>
        public IEEE754ConversionItemBase(NumericDataValueBinarySize size)
        {
            Size = size;
        }

        public NumericDataValueBinarySize Size
        {
            get;
            private set;
        }
    }
}
