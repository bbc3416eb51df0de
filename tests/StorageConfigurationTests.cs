/*
 * Drives the physical device, logical device, storage policy and system profile services through
 * their SOAP clients, then checks their answers and what they leave in the shared records. Each
 * test makes its clients before adding records, because TestHost.Client calls Start, and Start
 * empties the records. A validation answers null and saves the device on success, and on failure
 * answers messages at fixed positions and saves nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemProfile;
using RalmeNo.GCommon.Contract.Storage.Entity;
using Xunit;

namespace ControlPanel.Tests
{
    public class StorageConfigurationTests
    {
        [Fact]
        public void ValidatePhysicalDeviceSavesAFolderDeviceWhoseFreeSpaceSuffices()
        {
            var physical = TestHost.Client<IMPhysicalDeviceService>("PhysicalDeviceAPIService");

            // A PhysicalDeviceSpace of 1 asks for so little that the temp folder's disk passes the
            // free-space check.
            List<string> errors = physical.validatePhysicalDevice(new PhysicalDeviceDto { Name = "Disk", Path = Path.GetTempPath(), PhysicalDeviceSpace = 1 });

            // Success is a null list, not an empty one, and the device is then found saved with
            // its path.
            Assert.Null(errors);
            Assert.Equal(Path.GetTempPath(), TestHost.Records.First<PhysicalDeviceDto>(d => d.Name == "Disk").Path);
        }

        [Fact]
        public void ValidatePhysicalDeviceAnswersNameReachAndSpaceErrorsWithoutSaving()
        {
            var physical = TestHost.Client<IMPhysicalDeviceService>("PhysicalDeviceAPIService");
            // This record makes the name Taken a duplicate for the second call below.
            TestHost.Records.Add(new PhysicalDeviceDto { Id = "taken", Name = "Taken", Path = Path.GetTempPath() });
            string tmp = Path.GetTempPath();

            // Index 0 holds the name error, index 1 the reach error and index 2 the free-space
            // error.
            Assert.Equal("The physical device name is empty.", physical.validatePhysicalDevice(new PhysicalDeviceDto { Name = "", Path = tmp })[0]);
            Assert.Equal("The physical device name Taken already exists.", physical.validatePhysicalDevice(new PhysicalDeviceDto { Name = "Taken", Path = tmp })[0]);
            Assert.Contains("can't be reached", physical.validatePhysicalDevice(new PhysicalDeviceDto { Name = "Tape", Path = "tsm://node" })[1]);
            // long.MaxValue >> 21 is 2^42 - 1, or 4398046511103, a request the free-space check
            // rejects.
            Assert.StartsWith("An error occurred while checking the available free space, current",
                physical.validatePhysicalDevice(new PhysicalDeviceDto { Name = "Big", Path = tmp, PhysicalDeviceSpace = long.MaxValue >> 21 })[2]);
            // With SpaceType 1 the check is on a percentage, and 101 is more than 100 percent.
            Assert.StartsWith("An error occurred while checking the available free space percentage",
                physical.validatePhysicalDevice(new PhysicalDeviceDto { Name = "Full", Path = tmp, SpaceType = 1, UseSpace = 101 })[2]);
            // Only the record added directly remains, because none of the five failing validations
            // saved a device.
            Assert.Single(TestHost.Records.All<PhysicalDeviceDto>());
        }

        [Fact]
        public void ValidatePhysicalDeviceKeepsTheStoredPasswordForTheMaskedOne()
        {
            var physical = TestHost.Client<IMPhysicalDeviceService>("PhysicalDeviceAPIService");
            TestHost.Records.Add(new PhysicalDeviceDto { Id = "d1", Name = "Share", Path = Path.GetTempPath(), Password = new List<string> { "old1", "old2" } });

            // The first entry is the mask value, so the service swaps in the stored password at
            // the same position, old1, and keeps new2.
            Assert.Null(physical.validatePhysicalDevice(new PhysicalDeviceDto { Id = "d1", Name = "Share", Path = Path.GetTempPath(), Password = new List<string> { "A!v@E#$p", "new2" } }));

            Assert.Equal(new[] { "old1", "new2" }, TestHost.Records.First<PhysicalDeviceDto>(d => d.Id == "d1").Password);
        }

        [Fact]
        public void ValidateLogicalDeviceSavesWithItsPhysicalDevicesOrAnswersItsErrors()
        {
            var logical = TestHost.Client<IMLogicalDeviceService>("LogicalDeviceAPIService");
            TestHost.Records.Add(new PhysicalDeviceDto { Id = "p1", Name = "Disk" });
            TestHost.Records.Add(new LogicalDeviceDto { Id = "l0", Name = "Taken" });
            var order = new List<PhysicalDeviceOrderDto> { new PhysicalDeviceOrderDto { PhysicalDeviceId = "p1" } };

            // Pool is saved with PhysicalDrives filled from the records that the order ids name,
            // here p1, called Disk.
            Assert.Null(logical.ValidateLogicalDevice(new LogicalDeviceDto { Name = "Pool", PhysicalDeviceOrderDtos = order }));
            Assert.Equal("Disk", TestHost.Records.First<LogicalDeviceDto>(l => l.Name == "Pool").PhysicalDrives.Single().Name);
            // A failure answers two entries, the name error and then the physical device error,
            // with an empty string where a check passed.
            Assert.Equal(new[] { "The logical device name is empty.", "" }, logical.ValidateLogicalDevice(new LogicalDeviceDto { Name = "", PhysicalDeviceOrderDtos = order }));
            Assert.Equal(new[] { "The logical device name Taken already exists.", "No physical device is configured for the logical device." },
                logical.ValidateLogicalDevice(new LogicalDeviceDto { Name = "Taken" }));
            var removed = new List<PhysicalDeviceOrderDto> { new PhysicalDeviceOrderDto { PhysicalDeviceId = "p1" }, new PhysicalDeviceOrderDto { PhysicalDeviceId = "removed" } };
            // One known and one unknown id: index 0 is empty and only the unknown id is reported.
            Assert.Equal(new[] { "", "The physical device removed does not exist." }, logical.ValidateLogicalDevice(new LogicalDeviceDto { Name = "Partial", PhysicalDeviceOrderDtos = removed }));
            // Only l0 and Pool exist, because none of the three failures was saved.
            Assert.Equal(2, TestHost.Records.All<LogicalDeviceDto>().Count);
        }

        [Fact]
        public void StoragePolicyCreatedIsReadBackAndFoundByItsLogicalDevice()
        {
            var policies = TestHost.Client<IMStoragePolicyService>("StoragePolicyAPIService");
            var logical = TestHost.Client<IMLogicalDeviceService>("LogicalDeviceAPIService");
            var tape = new PhysicalDeviceDto { Id = "pd-t", Name = "Tape", Path = "tsm://node" };
            TestHost.Records.Add(tape);
            var order = new List<PhysicalDeviceOrderDto> { new PhysicalDeviceOrderDto { PhysicalDeviceId = "pd-t" } };
            TestHost.Records.Add(new LogicalDeviceDto { Id = "l1", PhysicalDeviceOrderDtos = order, PhysicalDrives = new List<PhysicalDeviceDto> { tape } });

            string id = policies.CreateStoragePolicy(new StoragePolicyDto { Name = "Daily", PrimaryStorage = new LogicalDeviceDto { Id = "l1" } });

            Assert.Equal("Daily", policies.GetStoragePolicyById(id).Name);
            // The lookup by logical device id finds the policy whose primary storage is l1.
            Assert.Equal(id, policies.GetStoragePolicyByLogicalDeviceId("l1").Single().Id);
            // The free-space view answers l1 with none of its drives, while the logical device
            // read on the next line still lists pd-t.
            Assert.Empty(policies.GetStoragePolicyFreeSpaceById(id).PrimaryStorage.PhysicalDrives);
            Assert.Equal("pd-t", logical.GetLogicalDeviceById("l1").PhysicalDrives.Single().Id);
        }

        [Fact]
        public void SystemProfileCreatedIsReadBack()
        {
            var profiles = TestHost.Client<IMSystemProfileService>("SystemProfileAPIService");

            string id = profiles.CreateSystemProfile(new SystemProfileDto { Name = "Filer" });

            Assert.Equal("Filer", profiles.GetSystemProfileById(id).Name);
            // The created profile is also the only one listed by status.
            Assert.Equal(id, profiles.GetAllSystemProfileByStatus().Single().Id);
        }

        [Fact]
        public void ListsByLicenseKeepOnlyType7DevicesForDocAveAndStorageOptimization()
        {
            var physical = TestHost.Client<IMPhysicalDeviceService>("PhysicalDeviceAPIService");
            var logical = TestHost.Client<IMLogicalDeviceService>("LogicalDeviceAPIService");
            var policies = TestHost.Client<IMStoragePolicyService>("StoragePolicyAPIService");
            // For types 7 and 3, each kind of record is stored with its type number as its id.
            foreach (int type in new[] { 7, 3 })
            {
                TestHost.Records.Add(new PhysicalDeviceDto { Id = "" + type, Type = type });
                TestHost.Records.Add(new LogicalDeviceDto { Id = "" + type, Type = type });
                TestHost.Records.Add(new StoragePolicyDto { Id = "" + type, PrimaryStorage = new LogicalDeviceDto { Type = type }, RetentionOption = new StoragePolicyRetentionOption() });
            }
            var moveTo3 = new List<StroagePolicyContentDto> { new StroagePolicyContentDto { MoveLogicalDeviceId = "3" } };
            // Policy 7m has a type 7 primary storage but a backup retention rule whose move target
            // is logical device 3.
            TestHost.Records.Add(new StoragePolicyDto { Id = "7m", PrimaryStorage = new LogicalDeviceDto { Type = 7 }, RetentionOption = new StoragePolicyRetentionOption { BackupRetentionRules = moveTo3 } });
            foreach (ProductType product in new[] { ProductType.DocAve, ProductType.StorageOptimization, ProductType.SMSP })
            {
                // SMSP lists every record in stored order, while DocAve and StorageOptimization
                // keep only type 7, which also drops 7m for its type 3 move target.
                bool all = product == ProductType.SMSP;
                TestHost.WithProductType(product, () =>
                {
                    Assert.Equal(all ? new[] { "7", "3" } : new[] { "7" }, physical.GetPhysicalDeviceByLicenseAndState(0).Select(d => d.Id));
                    Assert.Equal(all ? new[] { "7", "3" } : new[] { "7" }, logical.GetLogicalDeviceByStateAndLicense(0).Select(d => d.Id));
                    Assert.Equal(all ? new[] { "7", "3", "7m" } : new[] { "7" }, policies.GetStoragePolicyByStateAndLicense(0).Select(p => p.Id));
                });
            }
        }
    }
}
