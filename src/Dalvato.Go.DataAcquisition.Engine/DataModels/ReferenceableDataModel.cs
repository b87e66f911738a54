/*
 * Holds either a reference to another data model or a literal value, never both. Each setter
 * enforces this by checking the other field before it stores.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common.Interfaces;


namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    public class ReferenceableDataModel
    {
        private BasicDataModel _referencedDataModel;
        private DataValue _nonReferencedValue;

        public ReferenceableDataModel()
        {
        }

        public BasicDataModel ReferencedDataModel
        {
            get { return _referencedDataModel; }
            set
            {
                // Only the other field is checked, so setting this one again is allowed. Once
                // NonReferencedValue is set back to null, a model can be referenced.
                if (_nonReferencedValue != null)
                {
                    throw new Exception("Cannot have both referenced and non-referenced");
                }

                _referencedDataModel = value;
            }
        }

        public DataValue NonReferencedValue
        {
            get { return _nonReferencedValue; }
            set
            {
                if (_referencedDataModel != null)
                {
                    throw new Exception("Cannot have both referenced and non-referenced");
                }

                _nonReferencedValue = value;
            }
        }
    }
}
