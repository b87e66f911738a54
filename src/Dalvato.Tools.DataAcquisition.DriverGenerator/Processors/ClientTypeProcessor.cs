/*
 * Decides whether a spreadsheet row describes a client of the requested classification. It reads
 * the row's resource-type cell and matches it against the classification map for the given P0435
 * version. Run receives a data model by reference. When both signature and classification match,
 * it keeps the model, copies the map's resource type into it if it is a ResourceSpecification, and
 * reports through isRTC whether the signature is an RTC one. A matching signature with a different
 * classification clears the model but still returns true. An unknown signature adds a located
 * error, clears the model and returns false.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class ClientTypeProcessor<T> : Processor
    {
        ExcelSheet _sheet;
        P0435Version _p0435Version;
        string _itemId;
        ClientClassification _clientType;

        public ClientTypeProcessor(ExcelSheet sheet, P0435Version p0435Version, string itemId, ClientClassification clientType)
        {
            _sheet = sheet;
            _p0435Version = p0435Version;
            _itemId = itemId;
            _clientType = clientType;
        }


        /// <summary>
        /// The first map entry whose signature equals the cell text decides the outcome. Later
        /// entries with the same signature are never examined.
        /// </summary>
        public Boolean Run(ref T dataModel, out Boolean isRTC)
        {
            isRTC = false;

            String typeColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_RESOURCE_TYPE, _p0435Version);

            String typeSignature = _sheet.GetElement(typeColumn, _itemId);

            //cerco la classificazione del client
            ClientClassificationMap[] classificationArray = ClientClassificationMap.Map(_p0435Version);
            foreach (ClientClassificationMap ccm in classificationArray)
            {
                if (ccm.TypeSignature == typeSignature)
                {
                    if(ccm.ClientClassification == _clientType)
                    {
                        ResourceSpecification resourceSpecification = dataModel as ResourceSpecification;
                        if (resourceSpecification != null && ccm.ResourceType != null)
                        {
                            resourceSpecification.ResourceType = (uint)ccm.ResourceType;                                                        
                        }

                        isRTC = ClientClassificationMap.IsRTC(_p0435Version, typeSignature);

                        return true;
                    }
                    else
                    {
                        // The row is valid but belongs to another client type, so the caller gets
                        // a default model together with a true result.
                        dataModel = default(T);
                        return true;
                    }
                }
            }

            //se non trovo nulla, segnalo l'errore
            Error e = new Error(LRM.ErrorCodes.TYPE_SIGNATURE_NOT_RECOGNIZED, new String[] { typeSignature });
            e.RowName = _itemId;
            e.ColumnName = typeColumn;
            e.SheetName = _sheet.SheetName;
            AddNotification(e);

            dataModel = default(T);

            return false;
        }
    }
}
