namespace RalmeNo.GCommon.Contract.StorageOptimization.Object
{
    public class DeviceRelationContract
    {
    }
}
