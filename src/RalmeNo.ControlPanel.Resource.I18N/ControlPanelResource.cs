/*
 * Holds fixed English message texts, grouped by the service area their names start with. As
 * constants, they are copied into each assembly that uses them, so a changed text reaches a caller
 * only when that caller is rebuilt.
 */
namespace RalmeNo.ControlPanel.Resource.I18N
{
    public static class ControlPanelResource
    {
        /// <summary>
        /// Texts that end in a colon and space carry no placeholder and are completed by appending
        /// a value; texts with {0} are composite format strings.
        /// </summary>
        public const string JobPruningServiceCannotFindAnyPruningSetting = "Cannot find any job pruning setting.";
        public const string JobPruningServiceLifeCycleInterval = "Unknown job pruning life cycle interval: ";
        /// <summary>
        /// Has one placeholder; formatting it with no argument throws a FormatException, while
        /// extra arguments are ignored.
        /// </summary>
        public const string JobPruningServicemainJob = "Created the job pruning main job: {0}";
        public const string JobPruningServicesubJob = "Created the job pruning sub job: {0}";

        public const string LogManagerServiceAnErrorCreatingJob = "An error occurred while creating the log collection job.";
        public const string LogManagerServiceCollectLogsError = "An error occurred while collecting the service logs.";
        public const string LogManagerServiceConnectServiceError = "An error occurred while connecting to the service to change its log settings.";
        public const string LogManagerServiceDeletePlanId = "Deleting the log manager plan, id = {0}";
        public const string LogManagerServiceDeletePlansError = "An error occurred while deleting the existing log manager plans.";
        /// <summary>
        /// Despite its name, the text reports a failure to delete the file named by {0}.
        /// </summary>
        public const string LogManagerServicedownloadFile = "An error occurred while deleting the download file {0}.";
        public const string LogManagerServicedownloadFileName = "Download file name: {0}";
        public const string LogManagerServicefilenameisempty = "The download file name is empty.";
        public const string LogManagerServicemainJob = "Created the log manager main job: {0}";
        public const string LogManagerServiceplanId = "Created the log manager plan, id = {0}";
        public const string LogManagerServicePrepareDownloadError = "An error occurred while preparing the log download file.";
        /// <summary>
        /// No placeholder, so the count is appended after the colon rather than formatted in.
        /// </summary>
        public const string LogManagerServiceSettingCount = "Log manager setting count: ";
        public const string LogManagerServicesubJob = "Created the log manager sub job: {0}";

        public const string NotificationService_has_useable_setting = "A usable notification setting was found.";
        /// <summary>
        /// Takes two arguments in order, {0} the sender and {1} the outgoing mail server; one
        /// argument alone makes string.Format throw.
        /// </summary>
        public const string NotificationServicebegin_send_email_sender_smtp = "Begin to send the test e-mail, sender = {0}, outgoing mail server = {1}";
        public const string NotificationServicecantfinduseablesetting = "Cannot find a usable notification setting.";

        /// <summary>
        /// Both physical device texts put the test result at {0}, using its ToString when
        /// formatted.
        /// </summary>
        public const string PhysicalDeviceServiceTestPath = "Physical device path test result: {0}";
        public const string PhysicalDeviceServiceTestSpace = "Physical device free space test result: {0}";

        public const string AgentServicePassphraseError = "The passphrase is incorrect.";
        /// <summary>
        /// Appended text: the cause follows the trailing space after the colon.
        /// </summary>
        public const string ControlPanel_Register_service_failed__caused_by = "Register service failed, caused by: ";
        public const string ServManageServiceAddress = "Cannot find the machine with the address {0}, the service is not registered.";

        public const string SystemSettingServiceWrite_i18n = "An error occurred while writing the I18N data.";
        /// <summary>
        /// {0} is the user name of the deleted setting.
        /// </summary>
        public const string SystemSettingService_delete_user_setting_successfully = "Deleted the user setting successfully, user name = {0}";
        public const string SystemSettingService_error_to_get_confirm_data = "An error occurred while getting the user confirm data.";
        public const string SystemSettingService_has_error_in_get_all_usable_languages = "An error occurred while getting all usable languages.";
        public const string SystemSettingService_load_user_confirm_by_user_name_username = "Load the user confirm data by user name, user name = {0}";
        /// <summary>
        /// Two placeholders: {0} the translation engine and {1} the culture.
        /// </summary>
        public const string SystemSettingService_parse_language_error_TranslationEngine_culture = "An error occurred while parsing the language, TranslationEngine = {0}, culture = {1}";
        public const string SystemSettingService_read_default_image_error = "An error occurred while reading the default logo image.";
        public const string SystemSettingService_return_default_user_confirm = "Return the default user confirm data.";
    }
}
