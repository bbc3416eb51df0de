/*
 * Gives each module a string name constant, reached through nested static classes that group
 * modules by area. For example, Migration.FileMigration.Name yields "FileMigration". The classes
 * hold only constants and cannot be instantiated. Every value is a const, so it is copied into
 * calling assemblies at build time, and changing one requires rebuilding each caller.
 */
namespace RalmeNo.GCommon.Contract.Server.Common
{
    public static class ModuleContract
    {
        /// <summary>
        /// This is the single top-level group. Its eight nested classes sort 37 Name constants and
        /// one job type constant by area.
        /// </summary>
        public static class DocAvePlatform
        {
            public static class Administration
            {
                /// <summary>
                /// Each Name value equals the name of its enclosing class. That holds for every
                /// module here except SubGovernanceAutomation, and JobPruning has no Name at all.
                /// </summary>
                public static class CentralAdmin
                {
                    public const string Name = "CentralAdmin";
                }

                public static class ContentManager
                {
                    public const string Name = "ContentManager";
                }

                public static class DeploymentManager
                {
                    public const string Name = "DeploymentManager";
                }

                public static class Replicator
                {
                    public const string Name = "Replicator";
                }
            }

            public static class DataProtection
            {
                public static class GranularBackup
                {
                    public const string Name = "GranularBackup";
                }

                public static class PlatformBackup
                {
                    public const string Name = "PlatformBackup";
                }
            }

            /// <summary>
            /// Holds fourteen entries. Four migrations have a base name plus separate Source and
            /// Destination names. These are distinct strings, so a check against the base name does
            /// not match either side.
            /// </summary>
            public static class Migration
            {
                public static class eRoomMigration
                {
                    public const string Name = "eRoomMigration";
                }

                public static class PublicFolderMigration
                {
                    public const string Name = "PublicFolderMigration";
                }

                public static class NotesMigration
                {
                    public const string Name = "NotesMigration";
                }

                public static class eRoomMigrationSource
                {
                    public const string Name = "eRoomMigrationSource";
                }

                public static class eRoomMigrationDestination
                {
                    public const string Name = "eRoomMigrationDestination";
                }

                public static class FileMigration
                {
                    public const string Name = "FileMigration";
                }

                public static class LivelinkMigration
                {
                    public const string Name = "LivelinkMigration";
                }

                public static class LivelinkMigrationSource
                {
                    public const string Name = "LivelinkMigrationSource";
                }

                public static class LivelinkMigrationDestination
                {
                    public const string Name = "LivelinkMigrationDestination";
                }

                public static class NotesMigrationSource
                {
                    public const string Name = "NotesMigrationSource";
                }

                public static class NotesMigrationDestination
                {
                    public const string Name = "NotesMigrationDestination";
                }

                public static class PublicFolderMigrationSource
                {
                    public const string Name = "PublicFolderMigrationSource";
                }

                public static class PublicFolderMigrationDestination
                {
                    public const string Name = "PublicFolderMigrationDestination";
                }

                public static class SPMigration
                {
                    public const string Name = "SPMigration";
                }
            }

            public static class Compliance
            {
                public static class EDiscovery
                {
                    public const string Name = "EDiscovery";
                }

                public static class Vault
                {
                    public const string Name = "Vault";
                }
            }

            /// <summary>
            /// This is the only group whose values carry a prefix, RC, as part of the string
            /// itself.
            /// </summary>
            public static class ReportCenter
            {
                public static class RCAdministration
                {
                    public const string Name = "RCAdministration";
                }

                public static class RCComplianceReports
                {
                    public const string Name = "RCComplianceReports";
                }
            }

            /// <summary>
            /// These values are plain names with no group prefix, so the nesting here is the only
            /// place the grouping is recorded.
            /// </summary>
            public static class StorageOptimization
            {
                public static class Extender
                {
                    public const string Name = "Extender";
                }

                public static class Archiver
                {
                    public const string Name = "Archiver";
                }

                public static class Connector
                {
                    public const string Name = "Connector";
                }
            }

            public static class GovernanceAutomation
            {
                /// <summary>
                /// The value is the parent class's name, GovernanceAutomation, not
                /// SubGovernanceAutomation. Deriving a name from this class's own name would give a
                /// different string.
                /// </summary>
                public static class SubGovernanceAutomation
                {
                    public const string Name = "GovernanceAutomation";
                }
            }

            /// <summary>
            /// Holds nine Name constants and one class exposing a job type instead. It shares its
            /// name with the separate empty ControlPanel class, but the two types are unrelated.
            /// </summary>
            public static class ControlPanel
            {
                public static class DataManager
                {
                    public const string Name = "DataManager";
                }

                public static class ExportLocation
                {
                    public const string Name = "ExportLocation";
                }

                public static class FilterPolicy
                {
                    public const string Name = "FilterPolicy";
                }

                public static class IndexManager
                {
                    public const string Name = "IndexManager";
                }

                public static class MappingManager
                {
                    public const string Name = "MappingManager";
                }

                public static class ProfileManager
                {
                    public const string Name = "ProfileManager";
                }

                public static class Office365
                {
                    public const string Name = "Office365";
                }

                public static class StorageManager
                {
                    public const string Name = "StorageManager";
                }

                public static class UserNotificationSettings
                {
                    public const string Name = "UserNotificationSettings";
                }

                /// <summary>
                /// Exposes JOB_TYPE_JOB_PRUNING instead of Name, in the same form as
                /// LogManager.JOB_TYPE_LOG_MANAGER. An id made from it by IdService.GenerateJobId
                /// begins with "JobPruning" and is 42 characters long.
                /// </summary>
                public static class JobPruning
                {
                    public const string JOB_TYPE_JOB_PRUNING = "JobPruning";
                }
            }
        }
    }
}
