// Stand-in for the enums of the device maker's USB parameter library (TALTEDEX.Interface):
// only the members that KWL_Update names. Parameter numbers follow ReportIDDefines.cs where it
// gives one (UpdateProcessParameter_e, FT_Parameter); the file-transfer commands follow FT_CMD.
namespace TALTEDEX.Interface
{
    using System;

    /// <summary>Parameter ids of the device.</summary>
    public enum Parameters
    {
        PARAID_LOAD_DEFAULT_TURN_ON = 0x04,
        PARAID_BOOT_LOAD_CHECKSUM_UPLOAD = 0x1B,
        PARAID_BOOT_LOAD_STATUS = 0x1C,
        PARAID_DEVICE_CONTROL = 0x1D,
        PARAID_BOOT_LOAD_ADR = 0x1E,
        PARAID_BOOT_LOAD_TURN_ON_FIRMWARE = 0x21,
        PARAID_BOOT_LOAD_DATA = 0x22,
        PARAID_DEVICE_SERIAL_NUMBER = 0x25,
        PARAID_FIRMWARE_NAME = 0x27,
        PARAID_FIRMWARE_VERSION_HIGH = 0x28,
        PARAID_FIRMWARE_VERSION_LOW = 0x29,
        PARAID_FIRMWARE_CHECKSUM = 0x2A,
        PARAID_FIRMWARE_SIZE = 0x2B,
        PARAID_FIRMWARE_DATE_TIME = 0x2C,
        PARAID_SUPPORTED_PRODUCT_ID_BEGIN = 0x2D,
        PARAID_SUPPORTED_PRODUCT_ID_END = 0x2E,
        PARAID_SUPPORTED_HARDWARE_VERSION_BEGIN = 0x2F,
        PARAID_SUPPORTED_HARDWARE_VERSION_END = 0x30,
        PARAID_BOOT_SUPPORTED_SERIAL_NUMBER = 0x31,
        PARAID_STATE_VOLUMEN_CURRENT_LOAD = 0x61,
        PARAID_LOAD_FORCE_CONFIG = 0x62,
        PARAID_LOAD_FORCE_CONFIG_DEVICE = 0x63,
        PARAID_APP_WRITE_PATH = 1600,
        PARAID_APP_WRITE_ACTION_NODE = 1601,
        PARAID_APP_WRITE_DATA_NODE = 1603,
        PARAID_APP_WRITE_CRC32_NODE = 1604,
        PARAID_APP_WRITE_EOF_NODE = 1605,
    }

    [Flags]
    public enum AccessModes_e
    {
        ACCESS_MODE_WRITE_DEFAULT = 0x02,
        ACCESS_MODE_WRITE_SERVICE = 0x04,
        ACCESS_MODE_WRITE_FACTORY = 0x08,
    }

    /// <summary>Commands and answers of the bootloader.</summary>
    public enum BootStatus_e
    {
        BOOT_LOAD_STATUS_GENERAL_CONFIRM = 0x10,
        BOOT_LOAD_STATUS_GENERAL_ACK = 0x11,
        BOOT_LOAD_STATUS_GENERAL_ERR_CRC = 0x12,
        BOOT_LOAD_STATUS_GENERAL_ERR_HEADER = 0x13,
        BOOT_LOAD_STATUS_ERASE_FLASH = 0x14,
        BOOT_LOAD_STATUS_WRITE_FLASH = 0x15,
        BOOT_LOAD_STATUS_STAET_FIRMWARE = 0x16,
    }

    public enum DeviceControlId_e
    {
        DEVICE_CONTROL_ID_RESTART_DEVICE = 1,
        DEVICE_CONTROL_ID_BOOT_LOADER = 2,
        DEVICE_CONTROL_ID_RESTORE_DEFAULTS = 3,
    }

    public enum DefaultParasStates_e
    {
        LOAD_DEFAULT_LOAD_GENERAL = 4,
        LOAD_DEFAULT_SAVE_GENERAL = 5,
    }

    public enum DeviceVolCurrentStatus_e
    {
        DEVICE_VOL_CURRENT_STATUS_LOAD = 1,
    }

    public enum PhysicalModellID_e
    {
        ID_BET = 1,
    }

    public enum DeviceFileUploadStatus_e
    {
        FILE_UPLOAD_STATUS_ERR_WRONG_PATH = 2,
        FILE_UPLOAD_STATUS_WRITE_PATH = 4,
        FILE_UPLOAD_STATUS_WRITE_DATA = 6,
        FILE_UPLOAD_STATUS_WRITE_FILE_END = 9,
        FILE_UPLOAD_STATUS_WRITE_CRC32 = 14,
    }
}
