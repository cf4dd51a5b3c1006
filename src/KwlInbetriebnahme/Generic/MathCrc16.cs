/*
 * Computes a 16-bit CRC bit by bit, low bit first: Calc passes each byte to Add, which XORs the
 * polynomial in whenever the register's low bit differs from the data bit.
 */
using System;

namespace KwlInbetriebnahme.Generic
{
    class MathCrc16
    {
        private const ushort CRC16POLYREV = 0x8048;

        public static UInt16 Add(UInt16 crc, UInt16 data)
        {
            UInt16 i;
            UInt16 b;

            for (i = 0; i < 16; i++)
            {
                b = (UInt16)((data & 0x0001));
                if ((crc & 0x0001) != b)
                    crc = (UInt16)((crc >> 1) ^ CRC16POLYREV);
                else
                    crc = (UInt16)(crc >> 1);
                data = (UInt16)(data >> 1);
            }
            return (crc);
        }

        public static ushort Calc(ushort StartValue, byte[] Adr, uint length)
        {
            ushort data;
            uint Idx = 0;

            while (Idx < length)
            {
                // The byte is widened to 16 bits, so Add also shifts in eight zero bits; length
                // must not exceed Adr.Length.
                data = Adr[Idx];
                StartValue = Add(StartValue, data);
                Idx++;
            }

            return StartValue;
        }

    }
}
