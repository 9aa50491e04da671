/*
 * Holds a shipment id and a file extension, with FileName set to their concatenation, e.g. "A1"
 * and ".xml" give "A1.xml"; FileName stays null if either part is null or empty.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    class PayNetShipment
    {
        internal readonly string ShipmentId;
        internal readonly string FileExtension;
        internal readonly string FileName;

        internal PayNetShipment(string shipmentId, string fileExtension)
        {
            ShipmentId = shipmentId;
            FileExtension = fileExtension;

            if (!string.IsNullOrEmpty(shipmentId) && !string.IsNullOrEmpty(fileExtension))
            {
                FileName = string.Concat(shipmentId, fileExtension);
            }
        }
    }
}
