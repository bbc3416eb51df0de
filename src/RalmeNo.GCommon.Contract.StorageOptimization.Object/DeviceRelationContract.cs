/*
 * Holds one int type, the value type of GetAllianceDictionary's map.
 */
namespace RalmeNo.GCommon.Contract.StorageOptimization.Object
{
    public class DeviceRelationContract
    {
        public int Type { get; set; }
    }
}
