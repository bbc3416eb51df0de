/*
 * Reads a mapping profile by id and lists all mappings as name and id pairs.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.ControlPanel.Service.ColumnMapping
{
    public interface IColumnMappingStubService
    {
        ProfileDto GetMappingById(string id);

        List<NameAndIdDto> LoadMappingNameAndId();
    }
}
