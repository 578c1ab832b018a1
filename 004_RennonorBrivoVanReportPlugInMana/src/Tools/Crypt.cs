/*
 * Transforms byte arrays with a key-derived shift. EnCrypt and DeCrypt both reduce the key to one
 * number v, then move each byte by an offset that depends on v and on the byte's place in a
 * repeating six-step cycle. DeCrypt applies the opposite offsets, so DeCrypt(EnCrypt(x, k), k)
 * restores x as long as no encrypted byte is zero.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
    public class Crypt
    {
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="text">待加密数组</param>
        /// <param name="key">密钥</param>
        /// <returns>返回加密后的数组</returns>
        public static byte[] EnCrypt(byte[] text, byte[] key)
        {
            int temp, num, i, v;
            byte b;
            byte[] a = new byte[2];
            num = 0;
            byte[] outget = new byte[text.Length];

            int gap = key.Length;

            //计算KEY的密钥
            for (i = 0; i < gap; i++)
            {
                b = key[i];
                temp = b;
                num += temp;

            }

            //密钥算法
            num = (int)((double)num * 0.1 / 6);

            v = num;


            int j = 0;

            gap = text.Length;

            for (i = 0; i < gap; i++)
            {
                b = text[i];
                temp = b;


                // j is incremented before use, so the first byte gets j = 1 and the cycle runs 1,
                // 2, 3, 4, 5, 0.
                j++;
                if (j == 6)
                    j = 0;
                num = 0;
                if (j == 0)
                    num = temp - (v - 2);
                else if (j == 1)

                    num = temp + (v - 5);

                else if (j == 2)

                    num = temp - (v - 4);

                else if (j == 3)

                    num = temp + (v - 2);

                else if (j == 4)

                    num = temp - (v - 3);

                else if (j == 5)

                    num = temp + (v - 5);

                // Adding j after the shift makes the total offset differ by position; with v = 5
                // and j = 1, byte 100 becomes 100 + 0 + 1 = 101.
                num += j;

                // The cast keeps only the low 8 bits in the default unchecked context, so results
                // outside 0..255 wrap modulo 256.
                a[0] = (Byte)num;

                outget[i] = a[0];
            }

            return outget;

        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="text">待解密数组</param>
        /// <param name="key">密钥</param>
        /// <returns>返回解密后的数组</returns>
        public static byte[] DeCrypt(byte[] text, byte[] key)
        {
            int temp, num, i, v;
            byte b;
            byte[] a = new byte[2];
            num = 0;
            byte[] rtnVal = new byte[text.Length];
            int gap = key.Length;

            //计算KEY的密钥
            for (i = 0; i < gap; i++)
            {
                b = key[i];
                temp = b;
                num += temp;

            }
            //密钥算法
            num = (int)((double)num * 0.1 / 6);
            v = num;

            int j = 0;
            gap = text.Length;
            for (i = 0; i < gap; i++)
            {
                b = text[i];
                // Decryption stops at the first zero byte, leaving the rest of rtnVal as zeros.
                if (b == 0)
                    break;
                temp = b;
                j++;
                if (j == 6)
                    j = 0;
                num = 0;
                if (j == 0)
                    num = temp + (v - 2);
                else if (j == 1)

                    num = temp - (v - 5);

                else if (j == 2)

                    num = temp + (v - 4);

                else if (j == 3)

                    num = temp - (v - 2);

                else if (j == 4)

                    num = temp + (v - 3);

                else if (j == 5)

                    num = temp - (v - 5);

                // Subtracting j undoes the position term; with v = 5 and j = 1, byte 101 becomes
                // 101 - 0 - 1 = 100.
                num -= j;

                a[0] = (byte)num;

                rtnVal[i] = a[0];

            }

            return rtnVal;

        }

    }
}
