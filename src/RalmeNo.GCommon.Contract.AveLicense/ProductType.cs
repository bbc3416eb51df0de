/*
 * Lists product types. Values run from 0 in declaration order, so inserting or reordering members
 * renumbers every later one.
 */
namespace RalmeNo.GCommon.Contract.AveLicense
{
    public enum ProductType
    {
        DocAve,
        StorageOptimization,
        SMSP,
        SMSP_ENT,
        GaldaLor,
        GaldaLorIBM,
        Office365,
        Azure,
        OnPremise
    }
}
