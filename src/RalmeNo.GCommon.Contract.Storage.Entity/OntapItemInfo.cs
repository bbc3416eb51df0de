/*
 * Pairs a name with a source id; both strings start null.
 */
namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class OntapItemInfo
    {
        public string Name { get; set; }

        public string SourceId { get; set; }
    }
}
