/*
 * Enciphers 8-character strings with a 16-round Feistel structure: DesEcb handles one block, and
 * DesCbc chains several blocks. Each char contributes its low 8 bits, which are spread into arrays
 * holding one 0/1 ushort per bit. These bits are rearranged through 1-based index tables, combined
 * by XOR and table lookups, and packed back into chars from 0 to 255. All working buffers,
 * including the 16 round keys, are instance fields rebuilt on every DesEcb call, so concurrent
 * calls on one instance overwrite each other's state. Rsa's password routines create their own
 * instance per call.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Crypto
{
    using System;
    using System.Text;

    public class Des
    {
        /// <summary>
        /// Reads only the first 8 chars of key and of plain; shorter strings throw. With enc true
        /// the round keys are used in order 1..16, and with false in order 16..1, so the same
        /// routine reverses its own output for the same key.
        /// </summary>
        public string DesEcb(string key, string plain, bool enc)
        {
            short i = 0;
            short ii, iii, iv;
            ushort v, vi, vii, viii, ix, x, xi, xii, xiii;

            // Unpacks the low 8 bits of each key char, most significant first. For example, 'A'
            // (65, binary 01000001) fills positions 8i..8i+7 with 0,1,0,0,0,0,0,1. Any higher bits
            // of the char are dropped.
            for (; i < 8; i++)
            {
                xiii = Convert.ToUInt16(key[i]);

                iii = 7;
                for (; iii >= 0; iii--)
                {
                    this.ibin[8 * i + iii] = (ushort)(xiii % 2);
                    xiii >>= 1;
                }
            }

            i = 0;
            for (; i < 56; i++)
            {
                // Table entries are 1-based bit positions, hence the -1. The 56 entries of ipc1
                // pick 56 of the 64 key bits into iactk.
                this.iactk[i] = this.ibin[this.ipc1[i] - 1];
            }

            // Builds the 16 round keys. In each round the two 28-bit halves of iactk (0..27 and
            // 28..55) are rotated left by nblfsh[ii], then ipc2 selects 48 bits into row ii of
            // iclkey.
            for (ii = 0; ii < 16; ii++)
            {
                v = this.nblfsh[ii];
                vi = this.iactk[0];
                vii = this.iactk[1];
                i = 0;

                for (; i < 54; i++)
                {
                    // Shifts all 56 bits left by v as one array. The wrap-around of each half is
                    // then patched below: iactk[27]/[26] receive the saved first bits of the left
                    // half, and 54/55 take the bits that slid across from the right half.
                    this.iactk[i] = this.iactk[i + v];
                }

                if (v == 1)
                {
                    this.iactk[54] = this.iactk[55];
                    this.iactk[55] = this.iactk[27];
                    this.iactk[27] = vi;
                }
                else
                {
                    this.iactk[54] = this.iactk[26];
                    this.iactk[55] = this.iactk[27];
                    this.iactk[26] = vi;
                    this.iactk[27] = vii;
                }

                i = 0;
                for (; i < 48; i++)
                {
                    this.iclkey[ii, i] = this.iactk[this.ipc2[i] - 1];
                }
            }

            i = 0;

            for (; i < 8; i++)
            {
                // The plaintext is unpacked the same way as the key: the low 8 bits of each char,
                // most significant first.
                xiii = plain[i];
                iii = 7;
                for (; iii >= 0; iii--)
                {
                    this.ibin[8 * i + iii] = (ushort)(xiii % 2);
                    xiii >>= 1;
                }
            }

            i = 0;
            for (; i < 32; i++)
            {
                // ip1 and ip2 each choose 32 of the 64 input bits, forming the left half il and
                // the right half ir.
                this.il[i] = this.ibin[this.ip1[i] - 1];
                this.ir[i] = this.ibin[this.ip2[i] - 1];
            }

            for (iv = 1; iv < 17; iv++)
            {
                if (enc)
                {
                    // vi picks the round-key row. For decryption, round 1 uses key 16 and round 16
                    // uses key 1.
                    vi = (ushort)iv;
                }
                else
                {
                    vi = (ushort)(17 - iv);
                }

                i = 0;
                for (; i < 48; i++)
                {
                    this.ioutk[i] = this.iclkey[vi - 1, i];
                }

                i = 0;
                for (; i < 48; i++)
                {
                    // ietab widens the 32 right-half bits to 48 by repeating some positions, so
                    // the result lines up with the 48-bit round key.
                    this.iext[i] = this.ir[this.ietab[i] - 1];
                }

                for (x = 0; x < 8; x++)
                {
                    i = 0;
                    for (; i < 6; i++)
                    {
                        // Each group x takes 6 bits of expanded data XORed with the matching 6 key
                        // bits.
                        this.isinp[i] = (ushort)(this.iext[6 * x + i] ^ this.ioutk[6 * x + i]);
                    }

                    // The outer bits give a row from 0 to 3 and the middle four give a column from
                    // 0 to 15. For example, bits 1,0,1,1,0,1 give row 1+2*1 = 3 and column
                    // 0+2*1+4*1+8*0 = 6, which reads istab[6,3,x].
                    xii = (ushort)(this.isinp[5] + 2 * this.isinp[0]);
                    xiii = (ushort)(this.isinp[4] + 2 * this.isinp[3] + 4 * this.isinp[2] + 8 * this.isinp[1]);
                    xi = this.istab[xiii, xii, x];

                    i = 3;
                    for (; i >= 0; i--)
                    {
                        // The 4-bit lookup result is written most significant bit first into ir1
                        // positions 4x..4x+3.
                        this.ir1[4 * x + i] = (ushort)(xi % 2);
                        xi >>= 1;
                    }
                }

                i = 0;
                for (; i < 32; i++)
                {
                    // ir2 is the new half: il XOR ir1 permuted by iptab. The halves swap only in
                    // rounds 1 to 15. After round 16, ir still holds the previous right half and
                    // ir2 the new left half.
                    this.ir2[i] = (ushort)(this.il[i] ^ this.ir1[this.iptab[i] - 1]);
                    if (iv < 16)
                    {
                        this.il[i] = this.ir[i];
                        this.ir[i] = this.ir2[i];
                    }
                }
            }

            i = 0;
            for (; i < 64; i++)
            {
                if (this.ipm1[i] > 32)
                {
                    // The output table reads positions 1..32 from ir2 and 33..64 from ir, so the
                    // pre-output block is ir2 followed by ir.
                    this.ibin[i] = this.ir[this.ipm1[i] - 33];
                }
                else
                {
                    this.ibin[i] = this.ir2[this.ipm1[i] - 1];
                }
            }

            StringBuilder strret = new StringBuilder();

            i = 0;
            for (; i < 8; i++)
            {
                viii = 0;
                iii = 0;
                for (; iii < 8; iii++)
                {
                    // Repacks 8 bits most significant first, so every output char lies in 0..255
                    // and the result is always 8 chars.
                    viii = (ushort)(2 * viii + this.ibin[8 * i + iii]);
                }

                strret.Append(Convert.ToChar(viii));
            }

            return strret.ToString();
        }

        /// <summary>
        /// len is the block count. ks needs at least 16 chars: DesEcb uses its first 8 as key, and
        /// chars 8..15 are the initial chaining block. Output is len*8 chars. A len reaching past
        /// the end of plain throws in Substring. A shorter final block is padded with '\0'; for
        /// example, 21 chars with len 3 gives a last block of chars 16..20 plus three '\0'.
        /// </summary>
        public string DesCbc(string ks, string plain, ushort len, bool enc)
        {
            char[] c1, c2, c3;
            ushort iv, v;
            StringBuilder res = new StringBuilder();
            v = len;
            c2 = new char[8];
            c3 = new char[8];
            c1 = ks.Substring(8, 8).ToCharArray();

            string ss;
            if (enc)
            {
                for (iv = 0; iv < v; iv++)
                {
                    if (plain.Length < 8 * (iv + 1))
                    {
                        ss = plain.Substring(8 * iv).PadRight(8, '\u0000');
                    }
                    else
                    {
                        ss = plain.Substring(8 * iv, 8);
                    }

                    // Encryption XORs each plaintext block with the previous cipher block
                    // (initially chars 8..15 of ks) before enciphering. The result becomes the
                    // next chaining block.
                    this.DesBlockXor(c1, ss.ToCharArray(), c2);
                    c1 = this.DesEcb(ks, new string(c2), enc).ToCharArray();
                    res.Append(c1);
                }
            }
            else
            {
                for (iv = 0; iv < v; iv++)
                {
                    // Decryption deciphers the current block and XORs it with the previous cipher
                    // block. The current cipher block is then kept as the next chaining value.
                    c2 = this.DesEcb(ks, plain.Substring(8 * iv), enc).ToCharArray();
                    this.DesBlockXor(c1, c2, c3);
                    if (plain.Length < 8 * (iv + 1))
                    {
                        ss = plain.Substring(8 * iv).PadRight(8, '\u0000');
                    }
                    else
                    {
                        ss = plain.Substring(8 * iv, 8);
                    }

                    c1 = ss.ToCharArray();
                    res.Append(c3);
                }
            }

            return res.ToString();
        }

        /// <summary>
        /// Writes the XOR of the first 8 chars of a and b into c, which must already hold at least
        /// 8 elements.
        /// </summary>
        private void DesBlockXor(char[] a, char[] b, char[] c)
        {
            for (int i = 0; i < 8; i++)
            {
                c[i] = Convert.ToChar(a[i] ^ b[i]);
            }
        }

        /// <summary>
        /// The permutation tables hold 1-based bit positions; the length of each table fixes how
        /// many bits it selects.
        /// </summary>
        private readonly ushort[] ip1 = new ushort[]
        {
            58, 50, 42, 34, 26, 18, 10, 2,
            60, 52, 44, 36, 28, 20, 12, 4,
            
            62, 54, 46, 38, 30, 22, 14, 6,
            64, 56, 48, 40, 32, 24, 16, 8,
        };

        private readonly ushort[] ip2 = new ushort[]
        {
            57, 49, 41, 33, 25, 17, 9, 1,
            59, 51, 43, 35, 27, 19, 11, 3,
            
            61, 53, 45, 37, 29, 21, 13, 5,
            63, 55, 47, 39, 31, 23, 15, 7,
        };

        private readonly ushort[] ipm1 = new ushort[]
        {
            40, 8, 48, 16, 56, 24, 64, 32,
            39, 7, 47, 15, 55, 23, 63, 31,
            
            38, 6, 46, 14, 54, 22, 62, 30,
            37, 5, 45, 13, 53, 21, 61, 29,
            
            36, 4, 44, 12, 52, 20, 60, 28,
            35, 3, 43, 11, 51, 19, 59, 27,
            
            34, 2, 42, 10, 50, 18, 58, 26,
            33, 1, 41, 9, 49, 17, 57, 25,
        };

        private readonly ushort[] ietab = new ushort[]
        {
            32, 1, 2, 3, 4, 5,
            4, 5, 6, 7, 8, 9,
            8, 9, 10, 11, 12, 13,
            12, 13, 14, 15, 16, 17,
            16, 17, 18, 19, 20, 21,
            20, 21, 22, 23, 24, 25,
            24, 25, 26, 27, 28, 29,
            28, 29, 30, 31, 32, 1,
        };

        private readonly ushort[] iptab = new ushort[]
        {
            16, 7, 20, 21, 29, 12, 28, 17,
            1, 15, 23, 26, 5, 18, 31, 10,
            
            2, 8, 24, 14, 32, 27, 3, 9,
            19, 13, 30, 6, 22, 11, 4, 25, 
        };

        /// <summary>
        /// Laid out as [column 0..15, row 0..3, group 0..7], matching the indexing used in the
        /// round loop; every entry fits in 4 bits.
        /// </summary>
        private readonly ushort[,,] istab = new ushort[,,]
        {
            {
                {14, 15, 10, 7, 2, 12, 4, 13},
                {0, 3, 13, 13, 14, 10, 13, 1},
                {4, 0, 13, 10, 4, 9, 1, 7},
                {15, 13, 1, 3, 11, 4, 6, 2}
            },
            {
                {4, 1, 0, 13, 12, 1, 11, 2},
                {15, 13, 7, 8, 11, 15, 0, 15},
                {1, 14, 6, 6, 2, 14, 4, 11},
                {12, 8, 10, 15, 8, 3, 11, 1}
            },
            {
                {13, 8, 9, 14, 4, 10, 2, 8},
                {7, 4, 0, 11, 2, 4, 11, 13},
                {14, 7, 4, 9, 1, 15, 11, 4},
                {8, 10, 13, 0, 12, 2, 13, 14}
            },
            {
                {1, 14, 14, 3, 1, 15, 14, 4},
                {4, 7, 9, 5, 12, 2, 7, 8},
                {8, 11, 9, 0, 11, 5, 13, 1},
                {2, 1, 0, 6, 7, 12, 8, 7}
            },
            {
                {2, 6, 6, 0, 7, 9, 15, 6},
                {14, 15, 3, 6, 4, 7, 4, 10},
                {13, 10, 8, 12, 10, 2, 12, 9},
                {4, 3, 6, 10, 1, 9, 1, 4}
            },
            {
                {15, 11, 3, 6, 10, 2, 0, 15},
                {2, 2, 4, 15, 7, 12, 9, 3},
                {6, 4, 15, 11, 13, 8, 3, 12},
                {9, 15, 9, 1, 14, 5, 4, 10}
            },
            {
                {11, 3, 15, 9, 11, 6, 8, 11},
                {13, 8, 6, 0, 13, 9, 1, 7},
                {2, 13, 3, 7, 7, 12, 7, 14},
                {1, 4, 8, 13, 2, 15, 10, 8}
            },
            {
                {8, 4, 5, 10, 6, 8, 13, 1},
                {1, 14, 10, 3, 1, 5, 10, 4},
                {11, 1, 0, 13, 8, 3, 14, 2},
                {7, 2, 7, 8, 13, 10, 7, 13}
            },
            {
                {3, 9, 1, 1, 8, 0, 3, 10},
                {10, 12, 2, 4, 5, 6, 14, 12},
                {15, 5, 11, 15, 15, 7, 10, 0},
                {5, 11, 4, 9, 6, 11, 9, 15}
            },
            {
                {10, 7, 13, 2, 5, 13, 12, 9},
                {6, 0, 8, 7, 0, 1, 3, 5},
                {12, 8, 1, 1, 9, 0, 15, 6},
                {11, 6, 15, 4, 15, 14, 5, 12}
            },
            {
                {6, 2, 12, 8, 3, 3, 9, 3},
                {12, 1, 5, 2, 15, 13, 5, 6},
                {9, 12, 2, 3, 12, 4, 6, 10},
                {3, 7, 14, 5, 0, 1, 0, 9}
            },
            {
                {12, 13, 7, 5, 15, 4, 7, 14},
                {11, 10, 14, 12, 10, 14, 12, 11},
                {7, 6, 12, 14, 5, 10, 8, 13},
                {14, 12, 3, 11, 9, 7, 15, 0}
            },
            {
                {5, 12, 11, 11, 13, 14, 5, 5},
                {9, 6, 12, 1, 3, 0, 2, 0},
                {3, 9, 5, 5, 6, 1, 0, 15},
                {10, 0, 11, 12, 10, 6, 14, 3}
            },
            {
                {9, 0, 4, 12, 0, 7, 10, 0},
                {5, 9, 11, 10, 9, 11, 15, 14},
                {10, 3, 10, 2, 3, 13, 5, 3},
                {0, 5, 5, 7, 4, 0, 2, 5}
            },
            {
                {0, 5, 2, 4, 14, 5, 6, 12},
                {3, 11, 15, 14, 8, 3, 8, 9},
                {5, 2, 14, 8, 0, 11, 9, 5},
                {6, 14, 2, 2, 5, 8, 3, 6}
            },
            {
                {7, 10, 8, 15, 9, 11, 1, 7},
                {8, 5, 1, 9, 6, 8, 6, 2},
                {0, 15, 7, 4, 14, 6, 2, 8},
                {13, 9, 12, 14, 3, 13, 12, 11}
            }
        };

        /// <summary>
        /// Per-round left-rotation amounts, 1 or 2. They sum to 28, so each 28-bit half is back at
        /// its start after round 16.
        /// </summary>
        private readonly ushort[] nblfsh = new ushort[]
        {
            1, 1, 2, 2, 2, 2, 2, 2, 1, 2, 2, 2, 2, 2, 2, 1
        };

        private readonly ushort[] ipc1 = new ushort[]
        {
            57, 49, 41, 33, 25, 17, 9, 1,
            58, 50, 42, 34, 26, 18, 10, 2,
            
            59, 51, 43, 35, 27, 19, 11, 3,
            60, 52, 44, 36,
            
            63, 55, 47, 39, 31, 23, 15, 7,
            62, 54, 46, 38, 30, 22, 14, 6,
            
            61, 53, 45, 37, 29, 21, 13, 5,
            28, 20, 12, 4,
        };

        private readonly ushort[] ipc2 = new ushort[]
        {
            14, 17, 11, 24, 1, 5, 3, 28,
            15, 6, 21, 10, 23, 19, 12, 4,
            
            26, 8, 16, 7, 27, 20, 13, 2,
            41, 52, 31, 37, 47, 55,
            
            30, 40, 51, 45, 33, 48, 44, 49,
            39, 56, 34, 53, 46, 42, 50, 36,
            
            29, 32,
        };

        /// <summary>
        /// Working buffers with one bit per element; iclkey keeps the 16 round keys of 48 bits
        /// each.
        /// </summary>
        private readonly ushort[] ioutk = new ushort[48];
        private readonly ushort[] iext = new ushort[48];
        private readonly ushort[] isinp = new ushort[6];
        private readonly ushort[] il = new ushort[32];
        private readonly ushort[] ir = new ushort[32];
        private readonly ushort[] ir1 = new ushort[32];
        private readonly ushort[] ir2 = new ushort[32];
        private readonly ushort[] ibin = new ushort[64];
        private readonly ushort[] iactk = new ushort[56];
        
        private readonly ushort[,] iclkey = new ushort[16, 48];
    }
}
