/*
 * Declares a WCF service contract with no operations.
 */
using System.ServiceModel;

namespace RalmeNo.GCommon.Contract.Server.Service
{
    [ServiceContract]
    public interface IDataPreparation
    {
    }
}
