/*
 * Record type that adds no members to RecordCodiceStringa; only its type sets it apart.
 */
namespace ValtaVio.Tabelle
{
    public class RecordProvinciaItalia : RecordCodiceStringa
    {

        public RecordProvinciaItalia()
        {
        }
    }
}
