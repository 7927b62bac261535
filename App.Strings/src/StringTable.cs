using System.Runtime.InteropServices;
using System.Text;

namespace App.Strings
{
    [StructLayoutAttribute(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        
        /// <summary>
        /// Holds the encoded table until the static constructor runs, then the decoded UTF-8 bytes.
        /// Every accessor slices this one array.
        /// </summary>
        internal static byte[] EncodedBytes;
        
        /// <summary>
        /// Null marks an entry that has not been decoded yet. Each slot is filled only by Decode
        /// with the index passed to it, so an accessor and its index must match. Otherwise one
        /// accessor returns another's cached text.
        /// </summary>
        internal static string[] CachedStrings;
        
        /// <summary>
        /// The offset and length count bytes, not characters. A range must cover whole UTF-8
        /// sequences, or the split bytes decode as replacement characters. The result is stored
        /// before it is returned. Two threads racing on the same index each decode an equal string,
        /// and the reference write means readers only see null or a complete value.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            string value = Encoding.UTF8.GetString(EncodedBytes, offset, length);
            CachedStrings[index] = value;
            return value;
        }
        
        public static string GetString0()
        {
            // The ranges are laid end to end: each offset is the previous offset plus the previous
            // length. For example, 0 + 7 gives 7 for the next entry, and 7 + 7 gives 14. An offset
            // that breaks this chain reads bytes from a neighbouring entry.
            return CachedStrings[0] ?? Decode(0, 0, 7);
        }
        
        public static string GetString1()
        {
            return CachedStrings[1] ?? Decode(1, 7, 7);
        }
        
        public static string GetString2()
        {
            return CachedStrings[2] ?? Decode(2, 14, 15);
        }
        
        public static string GetString3()
        {
            return CachedStrings[3] ?? Decode(3, 29, 8);
        }
        
        public static string GetString4()
        {
            return CachedStrings[4] ?? Decode(4, 37, 10);
        }
        
        public static string GetString5()
        {
            return CachedStrings[5] ?? Decode(5, 47, 12);
        }
        
        public static string GetString6()
        {
            return CachedStrings[6] ?? Decode(6, 59, 11);
        }
        
        public static string GetString7()
        {
            return CachedStrings[7] ?? Decode(7, 70, 8);
        }
        
        public static string GetString8()
        {
            return CachedStrings[8] ?? Decode(8, 78, 11);
        }
        
        public static string GetString9()
        {
            return CachedStrings[9] ?? Decode(9, 89, 15);
        }
        
        public static string GetString10()
        {
            return CachedStrings[10] ?? Decode(10, 104, 11);
        }
        
        public static string GetString11()
        {
            return CachedStrings[11] ?? Decode(11, 115, 19);
        }
        
        public static string GetString12()
        {
            return CachedStrings[12] ?? Decode(12, 134, 4);
        }
        
        public static string GetString13()
        {
            // A length of 0 yields an empty string. It is not null, so it is cached like the
            // others. Because it uses no bytes, entry 14 starts at the same offset, 138.
            return CachedStrings[13] ?? Decode(13, 138, 0);
        }
        
        public static string GetString14()
        {
            return CachedStrings[14] ?? Decode(14, 138, 4);
        }
        
        public static string GetString15()
        {
            return CachedStrings[15] ?? Decode(15, 142, 2);
        }
        
        public static string GetString16()
        {
            return CachedStrings[16] ?? Decode(16, 144, 13);
        }
        
        public static string GetString17()
        {
            return CachedStrings[17] ?? Decode(17, 157, 3);
        }
        
        public static string GetString18()
        {
            return CachedStrings[18] ?? Decode(18, 160, 7);
        }
        
        public static string GetString19()
        {
            return CachedStrings[19] ?? Decode(19, 167, 31);
        }
        
        public static string GetString20()
        {
            // A single byte decodes to one character only if it is below 128 once decoded. A
            // larger value on its own is not valid UTF-8.
            return CachedStrings[20] ?? Decode(20, 198, 1);
        }
        
        public static string GetString21()
        {
            return CachedStrings[21] ?? Decode(21, 199, 10);
        }
        
        public static string GetString22()
        {
            return CachedStrings[22] ?? Decode(22, 209, 45);
        }
        
        public static string GetString23()
        {
            return CachedStrings[23] ?? Decode(23, 254, 24);
        }
        
        public static string GetString24()
        {
            return CachedStrings[24] ?? Decode(24, 278, 4);
        }
        
        public static string GetString25()
        {
            return CachedStrings[25] ?? Decode(25, 282, 10);
        }
        
        public static string GetString26()
        {
            // This is the last range: 292 + 9 = 301, the exact length of EncodedBytes. A new entry
            // would start at offset 301, and its bytes go at the end of the array literal.
            return CachedStrings[26] ?? Decode(26, 292, 9);
        }
        static StringTable()
        {
            // The size must equal the number of GetString accessors (27, indices 0 to 26). Adding
            // a string means raising this count as well. A smaller array throws
            // IndexOutOfRangeException on the first call of the highest accessors.
            CachedStrings = new string[27];
            // Each byte here is stored as plain ^ index ^ 170. The loop below undoes this in
            // place, so any new or edited byte must be encoded with its final array index.
            // Inserting bytes in the middle shifts the index of every later byte, and all of them
            // would then need re-encoding.
            EncodedBytes = new byte[] {
                    (byte)201,
                    (byte)202,
                    (byte)196,
                    (byte)197,
                    (byte)199,
                    (byte)193,
                    (byte)203,
                    (byte)223,
                    (byte)203,
                    (byte)205,
                    (byte)199,
                    (byte)200,
                    (byte)200,
                    (byte)192,
                    (byte)199,
                    (byte)196,
                    (byte)214,
                    (byte)215,
                    (byte)253,
                    (byte)202,
                    (byte)202,
                    (byte)222,
                    (byte)222,
                    (byte)209,
                    (byte)219,
                    (byte)192,
                    (byte)216,
                    (byte)212,
                    (byte)210,
                    (byte)212,
                    (byte)213,
                    (byte)217,
                    (byte)230,
                    (byte)195,
                    (byte)237,
                    (byte)229,
                    (byte)234,
                    (byte)236,
                    (byte)237,
                    (byte)225,
                    (byte)238,
                    (byte)214,
                    (byte)238,
                    (byte)233,
                    (byte)227,
                    (byte)235,
                    (byte)224,
                    (byte)230,
                    (byte)251,
                    (byte)247,
                    (byte)244,
                    (byte)223,
                    (byte)247,
                    (byte)241,
                    (byte)245,
                    (byte)238,
                    (byte)250,
                    (byte)246,
                    (byte)244,
                    (byte)225,
                    (byte)243,
                    (byte)242,
                    (byte)230,
                    (byte)214,
                    (byte)130,
                    (byte)138,
                    (byte)134,
                    (byte)142,
                    (byte)139,
                    (byte)139,
                    (byte)131,
                    (byte)152,
                    (byte)150,
                    (byte)132,
                    (byte)143,
                    (byte)136,
                    (byte)136,
                    (byte)128,
                    (byte)170,
                    (byte)128,
                    (byte)153,
                    (byte)184,
                    (byte)148,
                    (byte)144,
                    (byte)155,
                    (byte)145,
                    (byte)136,
                    (byte)180,
                    (byte)150,
                    (byte)189,
                    (byte)149,
                    (byte)146,
                    (byte)181,
                    (byte)155,
                    (byte)157,
                    (byte)144,
                    (byte)164,
                    (byte)191,
                    (byte)155,
                    (byte)172,
                    (byte)173,
                    (byte)189,
                    (byte)169,
                    (byte)185,
                    (byte)140,
                    (byte)166,
                    (byte)163,
                    (byte)145,
                    (byte)180,
                    (byte)168,
                    (byte)178,
                    (byte)172,
                    (byte)190,
                    (byte)190,
                    (byte)170,
                    (byte)137,
                    (byte)172,
                    (byte)176,
                    (byte)186,
                    (byte)180,
                    (byte)190,
                    (byte)182,
                    (byte)131,
                    (byte)180,
                    (byte)164,
                    (byte)161,
                    (byte)177,
                    (byte)167,
                    (byte)121,
                    (byte)95,
                    (byte)90,
                    (byte)64,
                    (byte)64,
                    (byte)72,
                    (byte)98,
                    (byte)72,
                    (byte)65,
                    (byte)124,
                    (byte)105,
                    (byte)69,
                    (byte)28,
                    (byte)7,
                    (byte)8,
                    (byte)5,
                    (byte)110,
                    (byte)84,
                    (byte)83,
                    (byte)92,
                    (byte)80,
                    (byte)31,
                    (byte)89,
                    (byte)69,
                    (byte)66,
                    (byte)90,
                    (byte)66,
                    (byte)84,
                    (byte)82,
                    (byte)121,
                    (byte)81,
                    (byte)86,
                    (byte)110,
                    (byte)110,
                    (byte)110,
                    (byte)104,
                    (byte)123,
                    (byte)99,
                    (byte)120,
                    (byte)74,
                    (byte)103,
                    (byte)109,
                    (byte)101,
                    (byte)115,
                    (byte)103,
                    (byte)107,
                    (byte)64,
                    (byte)96,
                    (byte)124,
                    (byte)122,
                    (byte)109,
                    (byte)117,
                    (byte)106,
                    (byte)92,
                    (byte)115,
                    (byte)104,
                    (byte)124,
                    (byte)103,
                    (byte)98,
                    (byte)104,
                    (byte)85,
                    (byte)120,
                    (byte)112,
                    (byte)112,
                    (byte)57,
                    (byte)31,
                    (byte)26,
                    (byte)0,
                    (byte)0,
                    (byte)8,
                    (byte)71,
                    (byte)12,
                    (byte)1,
                    (byte)17,
                    (byte)63,
                    (byte)23,
                    (byte)7,
                    (byte)11,
                    (byte)17,
                    (byte)0,
                    (byte)9,
                    (byte)31,
                    (byte)29,
                    (byte)15,
                    (byte)23,
                    (byte)28,
                    (byte)25,
                    (byte)52,
                    (byte)22,
                    (byte)73,
                    (byte)65,
                    (byte)73,
                    (byte)68,
                    (byte)67,
                    (byte)48,
                    (byte)70,
                    (byte)120,
                    (byte)125,
                    (byte)101,
                    (byte)125,
                    (byte)125,
                    (byte)12,
                    (byte)9,
                    (byte)96,
                    (byte)118,
                    (byte)117,
                    (byte)119,
                    (byte)119,
                    (byte)107,
                    (byte)127,
                    (byte)117,
                    (byte)115,
                    (byte)98,
                    (byte)118,
                    (byte)96,
                    (byte)106,
                    (byte)31,
                    (byte)26,
                    (byte)31,
                    (byte)107,
                    (byte)107,
                    (byte)106,
                    (byte)22,
                    (byte)103,
                    (byte)97,
                    (byte)100,
                    (byte)21,
                    (byte)32,
                    (byte)222,
                    (byte)195,
                    (byte)205,
                    (byte)199,
                    (byte)218,
                    (byte)198,
                    (byte)207,
                    (byte)204,
                    (byte)214,
                    (byte)202,
                    (byte)207,
                    (byte)207,
                    (byte)134,
                    (byte)196,
                    (byte)197,
                    (byte)203,
                    (byte)217,
                    (byte)222,
                    (byte)212,
                    (byte)213,
                    (byte)219,
                    (byte)219,
                    (byte)232,
                    (byte)242,
                    (byte)246,
                    (byte)252,
                    (byte)231,
                    (byte)195,
                    (byte)217,
                    (byte)217,
                    (byte)211,
                    (byte)149,
                    (byte)255,
                    (byte)248,
                    (byte)237,
                    (byte)251,
                    (byte)254,
                    (byte)227,
                    (byte)237,
                    (byte)238,
                    (byte)231,
                    (byte)192,
                    (byte)225,
                    (byte)237,
                    (byte)234};
            // This runs inside the static constructor. The runtime finishes it before any accessor
            // can reach EncodedBytes, so Decode never sees still-encoded bytes. It runs once per
            // application domain, so the array must not be decoded a second time elsewhere.
            for (int i = 0; i < EncodedBytes.Length; i = i + 1)
            {
                // The int index is XORed in before the cast to byte, so only its low 8 bits count.
                // For i = 258 the key is 2 ^ 170, the same as for i = 2. The table is 301 bytes
                // long, so indices 256 to 300 reuse the keys of 0 to 44.
                EncodedBytes[i] = (byte)((EncodedBytes[i] ^ i) ^ 170);
            }
        }
    }
}
