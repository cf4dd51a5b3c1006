using System.Linq;

namespace KWL_Update
{
    enum GUI_States_e
    {
        GUI_STATE_INTRO,
        GUI_STATE_INFO,
        GUI_STATE_FILE_OPEN_DIALOG,
        GUI_STATE_UPDATE_PROCESS,
        GUI_STATE_SUMMARY,
        GUI_STATE_ERROR,
    }

    /// <summary>
    /// Values are implicit and start at 0, so UPDATE_PROCESS_COUNT equals the number of steps only
    /// while it stays last and no member gets an explicit value.
    /// </summary>
    enum UpdateProcessInfo_e
    {
        /// <summary>
        /// Initializes the Updater in GUI
        /// </summary>
        UPDATE_PROCESS_START,
        /// <summary>
        /// Read current parameter value, as running device configutarion
        /// </summary>
        UPDATE_PROCESS_READ_PARAMETER_VALUES,
        /// <summary>
        /// Start bootloader mode of connected board
        /// </summary>
        UPDATE_PROCESS_START_BOOTLOADER,
        /// <summary>
        /// Send firmware upload command to device
        /// </summary>
        UPDATE_PROCESS_START_FIRMWARE_UPLOAD,
        /// <summary>
        /// Erase flash memory (clear blank check)
        /// </summary>
        UPDATE_PROCESS_ERASE_FLASH_MEMORY,
        /// <summary>
        /// receive, verify, write Firmware file to flash memory
        /// </summary>
        UPDATE_PROCESS_UPLOAD_FIRMWARE_FILE,
        /// <summary>
        /// Uploads the firmware information such as version number, crc32 checksum, (not necessary to run firmware, but usefull for debugging)
        /// </summary>
        UPDATE_PROCESS_WRITE_FIRMWARE_INFO,
        /// <summary>
        /// Start the uploaded firmware file (application)
        /// </summary>
        UPDATE_PROCESS_START_FIRMWARE,
        /// <summary>
        /// Restore default values and write values to flash, will reset used values from device!
        /// </summary>
        UPDATE_PROCESS_RESTORE_DEFAULT_VALUES,
        /// <summary>
        /// upload stored values from history to device dataflash
        /// </summary>
        UPDATE_PROCESS_UPLOAD_PARAMETER_DATA,
        /// <summary>
        /// Reset CPU (device) to start fresh with new firmware and configutations
        /// </summary>
        UPDATA_PROCESS_RESTART_AFTER_PARAMETER_UPLOAD,
        /// <summary>
        /// Delete old files
        /// </summary>
        UPDATE_PROCESS_DELETE_OLD_FILES,
        /// <summary>
        /// Upload new ZIP files
        /// </summary>
        UPDATE_PROCESS_UPLOAD_NEW_FILES,
        /// <summary>
        /// restart final time
        /// </summary>
        UPDATE_PROCESS_RESTART_AFTER_FILE_UPLOAD,
        
        /// <summary>
        /// end of update process
        /// </summary>
        UPDATE_PROCESS_FINISCH,
        UPDATE_PROCESS_COUNT
    }

    /// <summary>
    /// Values are implicit, with ERROR_NONE = 0. Inserting a member renumbers every later code.
    /// </summary>
    public enum ApplicationErrorCodes_e
    {
        ERROR_NONE,
        ERROR_READ_PARAMETER_DATA,
        ERROR_START_BOOTLOADER,
        ERROR_ERASE_FLASH_MEMORY,
        ERROR_FIRMWARE_NOT_COMPATIBLE,
        ERROR_WRITE_FIRMWARE,
        ERROR_WRITE_FIRMWARE_INFO,

        ERROR_RESTORE_DEFAULTS,
        ERROR_UPLOAD_PARAMETER_DATA,
        ERROR_RESTART_DEVICE,
        ERROR_DELETE_APPLICATION_DATA,
        ERROR_WRITE_APPLICATION_FILES,
        

    }

    

    enum UpdateProcessParameter_e
    {
        UPDATE_PARAMETER_FLASH_CMD = 4,
        UPDATE_PARAMETER_DEVICE_CRC = 0x1b,
        UPDATE_PARAMETER_RESET_DEVICE = 0x1c,
        UPDATE_PARAMETER_START_BOOTLOADER = 0x1d,
        UPDATE_PARAMETER_BOOTLOADER_ADR = 0x1e,
        UPDATE_PARAMETER_BOOTLOADER_CMD = 0x21,
        UPDATE_PARAMETER_BOOTLOADER_BUFFER = 0x22,
        UPDATE_PARAMETER_PRODUCT_ID = 0x23,
        UPDATE_PARAMETER_HW_VERSION = 0x24,
        UPDATE_PARAMETER_DEVICE_GUID = 0x25,
        UPDATE_PARAMETER_SERIAL_NUMBER = 0x26,
        UPDATE_PARAMETER_FW_NAME = 0x27,
        UPDATE_PARAMETER_FW_VERSION_HIGH = 0x28,
        UPDATE_PARAMETER_FW_VERSION_LOW = 0x29,
        UPDATE_PARAMETER_FW_CHECKSUM = 0x2A,
        UPDATE_PARAMETER_FW_SIZE = 0x2B,
        UPDATE_PARAMETER_FW_LAST_UPDATE = 0x2C,
        UPDATE_PARAMETER_DEVICE_PRODUCT_ID_BEGIN = 0x2D,
        UPDATE_PARAMETER_DEVICE_PRODUCT_ID_END = 0x2E,
        UPDATE_PARAMETER_DEVICE_HARDWARE_VERSION_BEGIN = 0x2F,
        UPDATE_PARAMETER_DEVICE_HARDWARE_VERSION_END = 0x30,
        UPDATE_PARAMETER_DEVICE_SERIALNUMBERS = 0x31,
        UPDATE_PARAMETER_UPLOAD_IN_PROGRESS = 0x60
    }

    /// <summary>
    /// Explicit values, so reordering the members does not change the numbers.
    /// </summary>
    enum FT_CMD
    {
         HE_FT_CMD_IDLE=0,
         HE_FT_CMD_LAST_OK = 1,
         HE_FT_CMD_LAST_ERROR = 2,
         HE_FT_CMD_FILE_OPEN_READ = 3,
         HE_FT_CMD_FILE_OPEN_WRITE = 4,
         HE_FT_CMD_FILE_FIND = 5,
         HE_FT_CMD_FILE_WRITE = 6,
         HE_FT_CMD_FILE_READ = 7,
         HE_FT_CMD_FILE_SEEK = 8,
         HE_FT_CMD_FILE_CLOSE_WRITE = 9,
         HE_FT_CMD_FILE_LENGTH = 10,
         HE_FT_CMD_FILE_LIST = 11,
         HE_FT_CMD_FILE_FORMAT = 12,
         HE_FT_CMD_FILE_DELETE = 13,
         HE_FT_CMD_FILE_CRC = 14
    }

    /// <summary>
    /// Parameter ids 1600–1605 are explicit and consecutive.
    /// </summary>
    enum FT_Parameter
    { 
        PARA_ID_FT_Filename = 1600,
        PARA_ID_FT_Cmd = 1601,
        PARA_ID_FT_Offset = 1602,
        PARA_ID_FT_Data = 1603,
        PARA_ID_FT_Crc = 1604,
        PARA_ID_FT_DataLength = 1605
    }
}
