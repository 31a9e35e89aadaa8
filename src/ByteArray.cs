using System;
using System.Linq;

namespace MellaRix
{
    static class ByteArray
    {
        /// <summary>
        /// Change byte array to integer.
        /// </summary>
        /// <param name="dat">Byte array</param>
        /// <returns>Integer converted from byte.</returns>
        public static int BAtoInt(this byte[] dat)
        {
            int sum = 0;
            // Each byte is read as an ASCII digit by subtracting '0' (0x30), and other bytes are
            // not rejected. An empty array gives 0.
            foreach (byte data in dat) { sum *= 10; sum += data - 0x30; }
            return sum;
        }

        /// <summary>
        /// Change byte array to double.
        /// </summary>
        /// <param name="dat">Byte array</param>
        /// <returns>Double converted from byte.</returns>
        public static double BAtoDouble(this byte[] dat)
        {
            double sum = 0; double n = 1;
            for (int i = 0; i < dat.Length; i++)
            {
                // 0x2E is '.', and the digits after it set the divisor, so "12.5" gives 125 / 10 =
                // 12.5.
                if (dat[i] == 0x2E) { n = Math.Pow(10, dat.Length - i - 1); }
                else { sum *= 10; sum += dat[i] - 0x30; }
            }
            return sum / n;
        }
        
        /// <summary>
        /// Change from 60 to 10.
        /// </summary>
        /// <param name="dat">Byte array, presented 60.</param>
        /// <returns>double, presented 10.</returns>
        public static double From60To10(this byte[] dat)
        {
            double buffer = dat.BAtoDouble();
            // The input is degrees and minutes packed as dddmm.mm. For example, 3541.5 gives 35 +
            // 41.5/60 ≈ 35.6917.
            buffer = ((buffer % 100) / 60) + Math.Floor(buffer / 100);
            return buffer;
        }
    }
}
