namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class StoragePolicyDetailDto
    {
    }
}
