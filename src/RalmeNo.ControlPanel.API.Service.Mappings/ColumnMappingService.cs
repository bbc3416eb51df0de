/*
 * Exposes column mappings for reading only: one mapping as a ProfileDto by id, or the names and
 * ids of all mappings. Each call is passed straight to the injected StubService and its result
 * returned unchanged, so StubService must be assigned before either method is called.
 */
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ColumnMapping;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using System.ServiceModel.Activation;
using System.Collections.Generic;
using RalmeNo.ControlPanel.Service.ColumnMapping;

namespace RalmeNo.ControlPanel.API.Service.Mappings
{
    public class ColumnMappingService : IMColumnMappingService
    {
        public IColumnMappingStubService StubService { get; set; }
        /// <summary>
        /// 通过ID获取Column Map对象
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>Column Map对象</returns>
        public ProfileDto GetMappingById(string id)
        {
            return StubService.GetMappingById(id);
        }

        /// <summary>
        /// 获取所有Column Map信息
        /// </summary>
        /// <returns>Column Map名称和Id集合</returns>
        public List<NameAndIdDto> LoadMappingNameAndId()
        {
            return StubService.LoadMappingNameAndId();
        }
    }
}
