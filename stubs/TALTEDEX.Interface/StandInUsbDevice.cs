// Stand-in for the ventilation-control unit on the USB bus, which these machines don't have.
// It is on the bus only while STANDIN_USB_DEVICE is "app" (running its firmware) or
// "bootloader" (in bootloader mode). Every command is carried out at once, and each one prints a
// line to standard output, so that a run shows what reached the device.
namespace TALTEDEX.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    public class StandInUsbDevice
    {
        public const int VendorId = 0x2490;
        public const uint ProductId = 0x0110;
        public const uint HardwareVersion = 3;
        public const string SerialNumber = "KWL24031517";
        public const string SerialDate = "2024-03-15";

        /// <summary>Two settings of the unit; they start at values other than their defaults.</summary>
        public const UInt16 FanStage = 0x0200, ComfortTemperature = 0x0201;
        static readonly Dictionary<UInt16, uint> SettingDefaults = new Dictionary<UInt16, uint> { { FanStage, 2 }, { ComfortTemperature, 21 } };

        /// <summary>File-transfer status after a command (FT_CMD HE_FT_CMD_LAST_OK).</summary>
        const byte FileCommandDone = 1;

        [Flags]
        enum Where { Application = 1, ApplicationWrite = 2, Bootloader = 4, BootloaderWrite = 8 }

        class Register
        {
            public Where Where;
            public Type Type;
            public object[] Values;
        }

        static StandInUsbDevice unit;

        readonly Dictionary<UInt16, Register> registers = new Dictionary<UInt16, Register>();
        MemoryStream openFile;
        string openPath;

        public bool InBootloader;
        /// <summary>Flash pages by address, 128 words each.</summary>
        public readonly Dictionary<uint, uint[]> Flash = new Dictionary<uint, uint[]>();
        /// <summary>Application files stored through the file transfer, by path.</summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        StandInUsbDevice(bool inBootloader)
        {
            InBootloader = inBootloader;

            const Where Info = Where.Application | Where.Bootloader | Where.BootloaderWrite;
            Define(Parameters.PARAID_FIRMWARE_NAME, Info, typeof(string), 1, "KWL-Box");
            Define(Parameters.PARAID_FIRMWARE_VERSION_HIGH, Info, typeof(uint), 1, 1u);
            Define(Parameters.PARAID_FIRMWARE_VERSION_LOW, Info, typeof(uint), 1, 23u);
            Define(Parameters.PARAID_FIRMWARE_CHECKSUM, Info, typeof(uint), 1, 0x1A2B3C4Du);
            Define(Parameters.PARAID_FIRMWARE_SIZE, Info, typeof(uint), 1, 126976u);
            // 15.03.2024 10:30
            Define(Parameters.PARAID_FIRMWARE_DATE_TIME, Info, typeof(uint), 1, 2122545822u);

            const Where App = Where.Application | Where.ApplicationWrite;
            Define(Parameters.PARAID_DEVICE_SERIAL_NUMBER, Where.Application, typeof(string), 2, SerialNumber, SerialDate);
            Define(Parameters.PARAID_DEVICE_CONTROL, App, typeof(uint), 1);
            Define(Parameters.PARAID_BOOT_LOAD_STATUS, App, typeof(uint), 1);
            Define(Parameters.PARAID_LOAD_DEFAULT_TURN_ON, App, typeof(uint), 1);
            Define((Parameters)FanStage, App, typeof(uint), 1, 3u);
            Define((Parameters)ComfortTemperature, App, typeof(uint), 1, 23u);
            Define(Parameters.PARAID_APP_WRITE_PATH, App, typeof(string), 1);
            Define(Parameters.PARAID_APP_WRITE_ACTION_NODE, App, typeof(byte), 1, FileCommandDone);
            Define(Parameters.PARAID_APP_WRITE_DATA_NODE, App, typeof(byte), 256);
            Define(Parameters.PARAID_APP_WRITE_EOF_NODE, App, typeof(uint), 1);
            Define(Parameters.PARAID_APP_WRITE_CRC32_NODE, Where.Application, typeof(uint), 1);

            const Where Boot = Where.Bootloader | Where.BootloaderWrite;
            Define(Parameters.PARAID_BOOT_LOAD_TURN_ON_FIRMWARE, Boot, typeof(uint), 1);
            Define(Parameters.PARAID_BOOT_LOAD_CHECKSUM_UPLOAD, Boot, typeof(uint), 2);
            Define(Parameters.PARAID_SUPPORTED_PRODUCT_ID_BEGIN, Boot, typeof(uint), 1);
            Define(Parameters.PARAID_SUPPORTED_PRODUCT_ID_END, Boot, typeof(uint), 1);
            Define(Parameters.PARAID_SUPPORTED_HARDWARE_VERSION_BEGIN, Boot, typeof(uint), 1);
            Define(Parameters.PARAID_SUPPORTED_HARDWARE_VERSION_END, Boot, typeof(uint), 1);
            Define(Parameters.PARAID_BOOT_SUPPORTED_SERIAL_NUMBER, Boot, typeof(string), 1);
            Define(Parameters.PARAID_BOOT_LOAD_ADR, Boot, typeof(uint), 2);
            Define(Parameters.PARAID_BOOT_LOAD_DATA, Boot, typeof(uint), 128);
        }

        /// <summary>The unit on the bus, kept across mode changes; null while STANDIN_USB_DEVICE is unset.</summary>
        public static StandInUsbDevice OnBus()
        {
            string mode = Environment.GetEnvironmentVariable("STANDIN_USB_DEVICE");
            if (mode != "app" && mode != "bootloader")
            {
                return null;
            }
            if (unit == null)
            {
                unit = new StandInUsbDevice(mode == "bootloader");
            }
            return unit;
        }

        /// <summary>Takes the unit off the bus; the next look finds a new one as it starts.</summary>
        public static void Unplug()
        {
            unit = null;
        }

        public string Description
        {
            get { return InBootloader ? "KWL Bootloader" : "KWL Box"; }
        }

        void Define(Parameters id, Where where, Type type, int count, params object[] start)
        {
            Register register = new Register { Where = where, Type = type, Values = new object[count] };
            for (int i = 0; i < count; i++)
            {
                register.Values[i] = i < start.Length ? start[i] : type == typeof(string) ? "" : Activator.CreateInstance(type);
            }
            registers[(UInt16)id] = register;
        }

        Register Find(UInt16 id)
        {
            Register register;
            if (registers.TryGetValue(id, out register) && (register.Where & (InBootloader ? Where.Bootloader : Where.Application)) != 0)
            {
                return register;
            }
            return null;
        }

        bool Writable(Register register)
        {
            return (register.Where & (InBootloader ? Where.BootloaderWrite : Where.ApplicationWrite)) != 0;
        }

        uint Number(Parameters id, int index = 0)
        {
            return Convert.ToUInt32(registers[(UInt16)id].Values[index]);
        }

        internal List<KeyValuePair<UInt16, AccessModes_e>> ParameterList()
        {
            lock (this)
            {
                return registers.Keys.Where(id => Find(id) != null)
                    .Select(id => new KeyValuePair<UInt16, AccessModes_e>(id, Writable(registers[id]) ? AccessModes_e.ACCESS_MODE_WRITE_DEFAULT : 0))
                    .ToList();
            }
        }

        /// <summary>The values of a parameter; null where the current mode has no such parameter.</summary>
        internal object[] Read(UInt16 id)
        {
            lock (this)
            {
                Register register = Find(id);
                return register == null ? null : (object[])register.Values.Clone();
            }
        }

        /// <summary>Stores values from index on and carries out the command they hold.</summary>
        internal bool Write(UInt16 id, int index, object[] values)
        {
            lock (this)
            {
                Register register = Find(id);
                if (register == null || !Writable(register)
                    || index < 0 || index + values.Length > register.Values.Length)
                {
                    return false;
                }
                for (int i = 0; i < values.Length; i++)
                {
                    register.Values[index + i] = Convert.ChangeType(values[i], register.Type, CultureInfo.InvariantCulture);
                }
                Carry((Parameters)id, register);
                return true;
            }
        }

        void Carry(Parameters id, Register register)
        {
            uint command = register.Type == typeof(string) ? 0 : Convert.ToUInt32(register.Values[0]);
            switch (id)
            {
                case Parameters.PARAID_DEVICE_CONTROL:
                    if (command == (uint)DeviceControlId_e.DEVICE_CONTROL_ID_BOOT_LOADER)
                    {
                        InBootloader = true;
                        Report("bootloader started");
                    }
                    break;
                case Parameters.PARAID_BOOT_LOAD_STATUS:
                    if (command == (uint)BootStatus_e.BOOT_LOAD_STATUS_STAET_FIRMWARE)
                    {
                        Report("restarted");
                    }
                    break;
                case Parameters.PARAID_LOAD_DEFAULT_TURN_ON:
                    if (command == (uint)DefaultParasStates_e.LOAD_DEFAULT_LOAD_GENERAL)
                    {
                        foreach (KeyValuePair<UInt16, uint> setting in SettingDefaults)
                        {
                            registers[setting.Key].Values[0] = setting.Value;
                        }
                        Report("settings reset to their defaults");
                    }
                    else
                    {
                        Report("settings saved");
                    }
                    break;
                case Parameters.PARAID_BOOT_LOAD_TURN_ON_FIRMWARE:
                    register.Values[0] = Bootload(command);
                    break;
                case Parameters.PARAID_APP_WRITE_ACTION_NODE:
                    register.Values[0] = TransferFile((byte)command);
                    break;
            }
        }

        uint Bootload(uint command)
        {
            const uint Ack = (uint)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_ACK;
            switch (command)
            {
                case (uint)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_CONFIRM:
                    bool fits = Number(Parameters.PARAID_SUPPORTED_PRODUCT_ID_BEGIN) <= ProductId && ProductId <= Number(Parameters.PARAID_SUPPORTED_PRODUCT_ID_END)
                        && Number(Parameters.PARAID_SUPPORTED_HARDWARE_VERSION_BEGIN) <= HardwareVersion && HardwareVersion <= Number(Parameters.PARAID_SUPPORTED_HARDWARE_VERSION_END);
                    Report(fits ? "firmware header accepted" : "firmware header refused: not made for this device");
                    return fits ? Ack : (uint)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_ERR_HEADER;
                case (uint)BootStatus_e.BOOT_LOAD_STATUS_ERASE_FLASH:
                    uint from = Number(Parameters.PARAID_BOOT_LOAD_ADR), to = Number(Parameters.PARAID_BOOT_LOAD_ADR, 1);
                    foreach (uint address in Flash.Keys.Where(a => a >= from && a <= to).ToList())
                    {
                        Flash.Remove(address);
                    }
                    Report(string.Format("flash erased from 0x{0:X8} to 0x{1:X8}", from, to));
                    return Ack;
                case (uint)BootStatus_e.BOOT_LOAD_STATUS_WRITE_FLASH:
                    uint page = Number(Parameters.PARAID_BOOT_LOAD_ADR);
                    Flash[page] = registers[(UInt16)Parameters.PARAID_BOOT_LOAD_DATA].Values.Select(Convert.ToUInt32).ToArray();
                    Report(string.Format("flash page 0x{0:X8} written", page));
                    return Ack;
                case (uint)DeviceControlId_e.DEVICE_CONTROL_ID_RESTART_DEVICE:
                    InBootloader = false;
                    Report(string.Format("firmware {0} started, version {1}.{2}, checksum 0x{3:X8}, {4} bytes",
                        registers[(UInt16)Parameters.PARAID_FIRMWARE_NAME].Values[0], Number(Parameters.PARAID_FIRMWARE_VERSION_HIGH),
                        Number(Parameters.PARAID_FIRMWARE_VERSION_LOW), Number(Parameters.PARAID_FIRMWARE_CHECKSUM), Number(Parameters.PARAID_FIRMWARE_SIZE)));
                    return Ack;
            }
            return command;
        }

        byte TransferFile(byte command)
        {
            switch ((DeviceFileUploadStatus_e)command)
            {
                case DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_PATH:
                    openPath = (string)registers[(UInt16)Parameters.PARAID_APP_WRITE_PATH].Values[0];
                    if (!openPath.StartsWith(@"S:\", StringComparison.OrdinalIgnoreCase))
                    {
                        Report("file path refused: " + openPath);
                        return (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_ERR_WRONG_PATH;
                    }
                    openFile = new MemoryStream();
                    Report("file opened: " + openPath);
                    return FileCommandDone;
                case DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_DATA:
                    int count = (int)Number(Parameters.PARAID_APP_WRITE_EOF_NODE);
                    byte[] data = registers[(UInt16)Parameters.PARAID_APP_WRITE_DATA_NODE].Values.Take(count).Select(Convert.ToByte).ToArray();
                    openFile.Write(data, 0, data.Length);
                    Report(string.Format("{0} bytes appended to {1}", data.Length, openPath));
                    return FileCommandDone;
                case DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_FILE_END:
                    Files[openPath] = openFile.ToArray();
                    Report(string.Format("file stored: {0}, {1} bytes", openPath, Files[openPath].Length));
                    return FileCommandDone;
                case DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_CRC32:
                    uint crc = uint.MaxValue;
                    foreach (byte b in Files[openPath])
                    {
                        uint word = b;
                        for (int bit = 0; bit < 32; bit++, word >>= 1)
                        {
                            crc = (crc & 1) != (word & 1) ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                        }
                    }
                    registers[(UInt16)Parameters.PARAID_APP_WRITE_CRC32_NODE].Values[0] = crc;
                    Report(string.Format("CRC32 of {0}: 0x{1:X8}", openPath, crc));
                    return FileCommandDone;
            }
            return command;
        }

        static void Report(string line)
        {
            Console.WriteLine("[stand-in device] " + line);
        }
    }
}
