/*
 * Builds update files in code for the update tests. Firmware fills a two-page firmware object
 * whose header agrees with its data. Save writes that object as XML to a .firmware file. SaveImage
 * zips the same XML as update.firmware beside the given application files and encrypts the zip
 * into update.Image. Callers pass the test's settings folder, which RunningProgram deletes on
 * Dispose, so the files go with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using TALTEDEX.Bootloader;

namespace KWL_Update.Tests
{
    /// <summary>Update files made in code: a .firmware for the stand-in unit and .Image files holding one.</summary>
    static class UpdateFiles
    {
        /// <summary>
        /// Address of the first page; the second page follows 512 bytes later, at 0x08004200.
        /// </summary>
        public const uint PageBase = 0x08004000;

        /// <summary>Two pages of firmware "KWL-Box" 1.2.x for product ids 0x0100..productIdEnd and hardware 1..5.</summary>
        public static Bootloader.FirmwareFile Firmware(byte versionLow = 24, uint checksum = 0x5EED1234, uint productIdEnd = 0x01FF)
        {
            // Each page holds 512 bytes of (p*7+i) cut to a byte, so page 0 starts 0,1,2 and page
            // 1 starts 7,8,9, which keeps the two pages different.
            Bootloader.DataBlock[] pages = Enumerable.Range(0, 2).Select(p => new Bootloader.DataBlock
            {
                Address = PageBase + (uint)p * 512,
                Data = Enumerable.Range(0, 512).Select(i => (byte)(p * 7 + i)).ToArray(),
            }).ToArray();
            // EndAdr and FirmwareSize both cover 1024 bytes, the two pages. The defaults
            // versionLow 24 and checksum 0x5EED1234 are what the summary is expected to show as
            // "Version 1.2.4" and "Checksum 0x5EED1234".
            return new Bootloader.FirmwareFile
            {
                Header = new Bootloader.FirmwareHeader
                {
                    CreationDate = new DateTime(2026, 12, 1, 8, 0, 0),
                    DeviceIdentifikation = "KWL-Box",
                    VersionHigh = 1,
                    VersionLow = versionLow,
                    PacketCount = pages.Length,
                    StartAdr = PageBase,
                    EndAdr = PageBase + 1024,
                    FirmwareSize = 1024,
                    FirmwareCrc = checksum,
                    DeviceProductIdBegin = 0x0100,
                    DeviceProductIdEnd = productIdEnd,
                    DeviceHardwareVersionBegin = 1,
                    DeviceHardwareVersionEnd = 5,
                    DeviceSerialNumber = "",
                },
                Data = pages,
            };
        }

        public static string Save(Bootloader.FirmwareFile firmware, string folder, string name = "update.firmware")
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, Serialize(firmware));
            return path;
        }

        /// <summary>An .Image: the firmware and the application files zipped, then encrypted as the program reads it.</summary>
        public static string SaveImage(Bootloader.FirmwareFile firmware, string folder, Dictionary<string, byte[]> applicationFiles)
        {
            MemoryStream zip = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable, and the archive must be disposed before
            // ToArray so the zip's central directory is written.
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                // The firmware goes in last, under the fixed name update.firmware, after all of
                // the application files.
                foreach (KeyValuePair<string, byte[]> entry in applicationFiles.Concat(new[] { new KeyValuePair<string, byte[]>("update.firmware", Serialize(firmware)) }))
                {
                    using (Stream stream = archive.CreateEntry(entry.Key).Open())
                    {
                        stream.Write(entry.Value, 0, entry.Value.Length);
                    }
                }
            }
            // The whole zip is encrypted in one TransformFinalBlock call, using the Aes defaults
            // of CBC mode and PKCS7 padding.
            Aes aes = Aes.Create();
            aes.Key = Encoding.ASCII.GetBytes("REPLACE_WITH_32_BYTE_AES_KEY____");
            aes.IV = Encoding.ASCII.GetBytes("REPLACE_IV_16B__");
            byte[] data = zip.ToArray();
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "update.Image");
            File.WriteAllBytes(path, aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            return path;
        }

        static byte[] Serialize(Bootloader.FirmwareFile firmware)
        {
            MemoryStream stream = new MemoryStream();
            // XmlSerializer writes the firmware object as XML; Save and SaveImage both use these
            // same bytes.
            new XmlSerializer(typeof(Bootloader.FirmwareFile)).Serialize(stream, firmware);
            return stream.ToArray();
        }
    }
}
