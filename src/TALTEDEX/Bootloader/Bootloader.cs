/*
 * Loads firmware images that are stored as an XML-serialized FirmwareFile, from a path or a
 * stream. It keeps the header and puts every data block into a dictionary keyed by its address. A
 * load also records the span between the header's start and end addresses. Alongside this sit a
 * parser for hex records, a collection that assembles a contiguous memory block from parsed data
 * records, and CRC-32 helpers over 32-bit words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

namespace TALTEDEX.Bootloader
{
    public class Bootloader
    {
        HexFileCollection HexFile;
        /// <summary>
        /// Replaced by an empty dictionary at the start of each load. A load that fails part way
        /// leaves it empty or only partly filled.
        /// </summary>
        public Dictionary<uint, byte[]> firmware;
      
        public FirmwareHeader FwHeader;

        /// <summary>
        /// Only the two loaders set this, and only on success. A later failed load does not clear
        /// it.
        /// </summary>
        private bool ValidFileLoaded;

        /// <summary>
        /// Header EndAdr minus StartAdr, so 0x08000000 to 0x08010000 gives 0x10000. The unsigned
        /// subtraction wraps if EndAdr is below StartAdr.
        /// </summary>
        private uint DataTotal;
        private uint DataWritten;

        class HexFileLine
        {
            public uint StartAdr;
            public uint Length;
            public uint CMD;
            public byte[] data;

            string line;
            Byte Chksum;

            /// <summary>
            /// Parses one record ":LLAAAATT&lt;data&gt;CC" by character position. For example, LL =
            /// 0x10 gives 32 data characters at 9–40 and the checksum at 41–42. A short line makes
            /// Substring throw, non-hex text makes Convert throw, and a wrong checksum throws
            /// FormatException.
            /// </summary>
            public HexFileLine(string line, uint BaseAdr)
            {
                this.line = line;
                String temp_Length = line.Substring(1, 2);
                String temp_StartAdr = line.Substring(3, 4);
                String temp_CMD = line.Substring(7, 2);

                Length = Convert.ToUInt32(temp_Length, 16);
                StartAdr = Convert.ToUInt32(temp_StartAdr, 16);
                CMD = Convert.ToUInt32(temp_CMD, 16);


                String tempFinal = line.Substring(9, (int)(Length * 2));
                String tempChecksum = line.Substring((9 + (int)(Length * 2)), 2);
                Chksum = Convert.ToByte(tempChecksum, 16);
                data = new byte[Length];

                // The record's bytes and its checksum add up to 0 modulo 256.
                byte tempChk = (byte)(Length + (StartAdr >> 8) + StartAdr + CMD + Chksum);
                // Each pair of hex characters becomes one byte added to the running sum. The byte
                // casts keep everything modulo 256, so (StartAdr >> 8) + StartAdr above adds the
                // address's high and low bytes.
                for (int i = 0; i < Length; i++)
                {
                    String final = tempFinal.Substring(2 * i, 2);

                    data[i] = Convert.ToByte(final, 16);
                    tempChk = (byte)(tempChk + data[i]);
                }
                if (tempChk != 0)
                {
                    throw new FormatException("Checksum error in hex record " + line);
                }

                // A type 4 record carries the upper 16 address bits, so data bytes 08 00 give
                // 0x08000000. Other records are ORed with the base passed in, so 0x1234 with base
                // 0x08000000 gives 0x08001234.
                if (CMD == 4)
                {
                    uint tempAdr = data[0];
                    tempAdr <<= 8;
                    tempAdr |= data[1];
                    tempAdr <<= 16;
                    StartAdr = tempAdr;
                }
                else
                {
                    StartAdr = StartAdr | BaseAdr;
                }
            }
        }

        class HexFileCollection : List<HexFileLine>
        {
            /// <summary>
            /// The exclusive end of the record that reaches highest, counting records of every
            /// type. An empty collection gives 0.
            /// </summary>
            public UInt32 HighestAdr
            {
                get
                {
                    UInt32 tempAdr = 0;
                    foreach (HexFileLine hfl in this)
                    {
                        if ((hfl.StartAdr + hfl.Length) > tempAdr) tempAdr = (hfl.StartAdr + hfl.Length);
                    }
                    return tempAdr;
                }
            }

            /// <summary>
            /// Copies the bytes of type 0 records that overlap [StartAdr, StartAdr+Length) into a
            /// zeroed buffer. Gaps stay 0, and a later overlapping record overwrites an earlier
            /// one. For example, with block 0x100/0x20 and record 0xF8/0x10, From becomes 8, Offset
            /// 0, and 8 bytes are copied.
            /// </summary>
            public byte[] GetMemoryBlock(UInt32 StartAdr, UInt32 Length)
            {
                byte[] temp = new byte[Length];
                uint From;
                uint Offset;

                foreach (HexFileLine hfl in this)
                {
                    if ((hfl.CMD == 0) && ((hfl.StartAdr + hfl.Length >= StartAdr) && (hfl.StartAdr < (StartAdr + Length))))
                    {
                        uint tempLength = hfl.Length;
                        From = 0;
                        Offset = 0;
                        // Clips a record that runs past the end of the block.
                        if ((hfl.StartAdr + tempLength) > (StartAdr + Length))
                        {
                            tempLength = (StartAdr + Length - hfl.StartAdr);
                        }
                        // For a record that starts before the block, this unsigned subtraction
                        // wraps. The branch below then resets Offset to 0 and skips the leading
                        // bytes instead.
                        Offset = hfl.StartAdr - StartAdr;
                        if (hfl.StartAdr < StartAdr)
                        {
                            tempLength = tempLength - (StartAdr - hfl.StartAdr);
                            From = StartAdr - hfl.StartAdr;
                            Offset = 0;
                        }
                        Array.Copy(hfl.data, From, temp, Offset, tempLength);
                    }
                }
                return temp;
            }

            /// <summary>
            /// True as soon as any record ends above address 0.
            /// </summary>
            public Boolean Valid
            {
                get
                {
                    if (HighestAdr == 0) return false;
                    return true;
                }
            }
        }

        public bool HexFileValidForDevice()
        {
            return true;
        }

        /// <summary>
        /// The XML document shape read by the loaders. Only the first Header.PacketCount entries of
        /// Data are used.
        /// </summary>
        public class FirmwareFile
        {
            public FirmwareHeader Header;
            public DataBlock[] Data;
        }

        public class FirmwareHeader
        {
            public UInt32 FirmwareFileFormatVersion;

            public DateTime CreationDate;
            public string DeviceIdentifikation;

            public byte VersionHigh;
            public byte VersionLow;

            public int PacketCount;

            public uint StartAdr;
            public uint EndAdr;
            public UInt32 FirmwareSize;
            public UInt32 FirmwareCrc;
            public UInt32 DeviceProductIdBegin;
            public UInt32 DeviceProductIdEnd;
            public UInt32 DeviceHardwareVersionBegin;
            public UInt32 DeviceHardwareVersionEnd;
            public string DeviceSerialNumber;
            public UInt64 DeviceCRC;
        }

        public class DataBlock
        {
            public UInt32 Address;
            public byte[] Data;
        }

        /// <summary>
        /// Any exception is caught and returns false. That covers a missing file, bad XML, or
        /// PacketCount larger than Data (index out of range). FwHeader may already be replaced by
        /// then. Blocks with the same address overwrite each other, so the last one wins.
        /// </summary>
        public bool LoadFirmwareFile(string path)
        {
            firmware = new Dictionary<uint, byte[]>();


            try
            {
                XmlSerializer s = new XmlSerializer(typeof(FirmwareFile));
                FirmwareFile fwFileTemp;
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    fwFileTemp = (FirmwareFile)s.Deserialize(fs);
                }
                FwHeader = fwFileTemp.Header;
                for (int i = 0; i < FwHeader.PacketCount; i++)
                {
                    firmware[fwFileTemp.Data[i].Address] = fwFileTemp.Data[i].Data;
                }
            }

            catch (Exception)
            {
                return false;
            }


            // Taken from the header addresses, not from the blocks actually loaded.
            DataTotal = FwHeader.EndAdr - FwHeader.StartAdr;
            ValidFileLoaded = true;
            return true;
            
        }

        /// <summary>
        /// LoadFirmwareStream
        /// load firmwareFile from Stream.
        /// this method fills in all Datafields needed for the Updater itself.
        /// </summary>
        /// <param name="myStream">Stream to read the firmware file from.</param>
        public bool LoadFirmwareStream(Stream myStream)
        {
            firmware = new Dictionary<uint, byte[]>();

            try
            {
                // Closing the reader after deserialising also closes myStream, so the caller
                // cannot read it again afterwards.
                StreamReader sr = new StreamReader(myStream);
                XmlSerializer ser = new XmlSerializer(typeof(FirmwareFile));
                FirmwareFile fwFileTemp = (FirmwareFile)ser.Deserialize(sr);
                sr.Close();
                FwHeader = fwFileTemp.Header;
                for (int i = 0; i < FwHeader.PacketCount; i++)
                {
                    firmware[fwFileTemp.Data[i].Address] = fwFileTemp.Data[i].Data;
                }
            }

            catch (Exception)
            {
                return false;
            }

            DataTotal = FwHeader.EndAdr - FwHeader.StartAdr;
            ValidFileLoaded = true;
            return true;
        }

        /// <summary>
        /// The bit-reversed form of the standard CRC-32 polynomial 0x04C11DB7, for shifting right
        /// with the least significant bit first.
        /// </summary>
        private const UInt32 CRC32POLYREV = 0xedb88320;

        /// <summary>
        /// Feeds the 32 bits of data into crc, lowest bit first. When the crc's low bit differs
        /// from the data bit, it shifts and XORs the polynomial; otherwise it only shifts. A crc of
        /// 0 with data 0 stays 0. No initial or final inversion is applied here.
        /// </summary>
        private UInt32 CRC32AddInt(UInt32 crc, UInt32 data)
        {
            UInt32 counter;
            for (counter = 0; counter < 32; counter++)
            {
                UInt32 tempbit = data & (UInt32)1;
                if ((crc & 1) != tempbit)
                {
                    crc = (crc >> 1) ^ CRC32POLYREV;
                }
                else
                {
                    crc = crc >> 1;
                }
                data = data >> 1;
            }
            return crc;
        }

        /// <summary>
        /// length is an exclusive end index, not a count. StartIndex 2 with length 5 processes
        /// Adr[2], Adr[3] and Adr[4], and StartIndex &gt;= length returns StartValue unchanged.
        /// </summary>
        private UInt32 CalcCRC32(UInt32 StartValue, UInt32[] Adr, UInt32 length, UInt32 StartIndex)
        {
            UInt32 i;
            UInt32 temp;

            for (i = StartIndex; i < length; i++)
            {
                temp = Adr[i];
                StartValue = CRC32AddInt(StartValue, temp);
            }
            return StartValue;
        }
    }
}
