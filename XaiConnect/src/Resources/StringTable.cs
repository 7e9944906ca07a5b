/*
 * Holds 30 UTF-8 strings packed end to end in one byte array. The bytes are stored masked, and the
 * static constructor unmasks them in place before any member can be used. Each GetTextN accessor
 * returns its slot in decodedCache if that slot is already filled. Otherwise it calls Decode with
 * a fixed index, byte offset and byte length, which decodes that slice once and caches the result
 * so later calls skip the work. The slices tile the array without gaps, running from byte 0 to
 * byte 516.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Resources
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal class StringTable
	{
		/// <summary>
		/// After the static constructor finishes, this array holds plain UTF-8 bytes; changing it
		/// afterwards alters only strings whose slots are not yet cached.
		/// </summary>
		internal static byte[] encodedData;

		/// <summary>
		/// There is one slot per accessor, at indexes 0 to 29, and a null slot means that string
		/// has not been decoded yet.
		/// </summary>
		internal static string[] decodedCache;

		/// <summary>
		/// Reads length bytes starting at offset as UTF-8 and stores the string at index. For
		/// example, GetText3 passes offset 125 and length 11, so it reads bytes 125 to 135. Each
		/// caller's slice must lie inside encodedData.
		/// </summary>
		private static string Decode(int index, int offset, int length)
		{
			string text = UTF8Encoding.UTF8.GetString(encodedData, offset, length);
			decodedCache[index] = text;
			return text;
		}

		public static string GetText0()
		{
			// Each accessor's offset equals the previous offset plus the previous length: 0 + 15 =
			// 15 for GetText1, then 15 + 30 = 45 for GetText2.
			return decodedCache[0] ?? Decode(0, 0, 15);
		}

		public static string GetText1()
		{
			return decodedCache[1] ?? Decode(1, 15, 30);
		}

		public static string GetText2()
		{
			return decodedCache[2] ?? Decode(2, 45, 80);
		}

		public static string GetText3()
		{
			return decodedCache[3] ?? Decode(3, 125, 11);
		}

		public static string GetText4()
		{
			return decodedCache[4] ?? Decode(4, 136, 5);
		}

		public static string GetText5()
		{
			return decodedCache[5] ?? Decode(5, 141, 7);
		}

		public static string GetText6()
		{
			return decodedCache[6] ?? Decode(6, 148, 5);
		}

		public static string GetText7()
		{
			return decodedCache[7] ?? Decode(7, 153, 5);
		}

		public static string GetText8()
		{
			return decodedCache[8] ?? Decode(8, 158, 4);
		}

		public static string GetText9()
		{
			return decodedCache[9] ?? Decode(9, 162, 8);
		}

		public static string GetText10()
		{
			// A length of 0 yields an empty string. That string is not null, so it is cached and
			// never decoded again. Offset 170 is shared with GetText11, which begins at the same
			// byte.
			return decodedCache[10] ?? Decode(10, 170, 0);
		}

		public static string GetText11()
		{
			return decodedCache[11] ?? Decode(11, 170, 12);
		}

		public static string GetText12()
		{
			return decodedCache[12] ?? Decode(12, 182, 77);
		}

		public static string GetText13()
		{
			return decodedCache[13] ?? Decode(13, 259, 12);
		}

		public static string GetText14()
		{
			return decodedCache[14] ?? Decode(14, 271, 37);
		}

		public static string GetText15()
		{
			return decodedCache[15] ?? Decode(15, 308, 5);
		}

		public static string GetText16()
		{
			return decodedCache[16] ?? Decode(16, 313, 12);
		}

		public static string GetText17()
		{
			return decodedCache[17] ?? Decode(17, 325, 12);
		}

		public static string GetText18()
		{
			return decodedCache[18] ?? Decode(18, 337, 12);
		}

		public static string GetText19()
		{
			return decodedCache[19] ?? Decode(19, 349, 12);
		}

		public static string GetText20()
		{
			return decodedCache[20] ?? Decode(20, 361, 12);
		}

		public static string GetText21()
		{
			return decodedCache[21] ?? Decode(21, 373, 12);
		}

		public static string GetText22()
		{
			return decodedCache[22] ?? Decode(22, 385, 24);
		}

		public static string GetText23()
		{
			return decodedCache[23] ?? Decode(23, 409, 2);
		}

		public static string GetText24()
		{
			return decodedCache[24] ?? Decode(24, 411, 12);
		}

		public static string GetText25()
		{
			return decodedCache[25] ?? Decode(25, 423, 42);
		}

		public static string GetText26()
		{
			return decodedCache[26] ?? Decode(26, 465, 12);
		}

		public static string GetText27()
		{
			return decodedCache[27] ?? Decode(27, 477, 12);
		}

		public static string GetText28()
		{
			return decodedCache[28] ?? Decode(28, 489, 16);
		}

		public static string GetText29()
		{
			// This last slice ends at 505 + 11 = 516, which is exactly the length of encodedData.
			return decodedCache[29] ?? Decode(29, 505, 11);
		}

		/// <summary>
		/// The runtime runs a static constructor once, before any static member is first used, so
		/// the bytes are always unmasked before any Decode call reads them.
		/// </summary>
		static StringTable()
		{
			// The size 30 matches the indexes 0 to 29 passed by the accessors.
			decodedCache = new string[30];
			encodedData = new byte[]
			{
				231, 202, 193, 199, 249, 198, 194, 201, 205, 212, 142, 217, 199, 202, 200, 138,
				226, 218, 209, 250, 209, 209, 210, 216, 209, 199, 139, 210, 217, 218, 196, 218,
				228, 238, 230, 253, 161, 238, 252, 253, 172, 251, 225, 236, 234, 100, 7, 44,
				121, 25, 60, 122, 28, 36, 127, 30, 33, 112, 18, 40, 126, 61, 25, 125,
				66, 87, 11, 104, 69, 10, 72, 92, 4, 118, 119, 2, 103, 112, 7, 100,
				68, 24, 121, 110, 29, 126, 99, 30, 114, 113, 253, 251, 21, 117, 67, 22,
				72, 114, 43, 74, 72, 44, 79, 109, 33, 65, 82, 38, 115, 69, 32, 127,
				92, 56, 89, 78, 61, 94, 98, 62, 83, 74, 51, 81, 84, 143, 181, 188,
				10, 104, 103, 103, 96, 106, 111, 121, 126, 103, 65, 85, 71, 123, 119, 92,
				73, 79, 93, 84, 98, 107, 89, 80, 66, 111, 120, 69, 91, 91, 104, 121,
				101, 108, 113, 112, 119, 118, 65, 64, 102, 103, 77, 82, 65, 88, 67, 66,
				42, 41, 71, 92, 65, 47, 255, 159, 165, 240, 146, 168, 245, 148, 146, 246,
				233, 203, 143, 252, 222, 138, 212, 213, 129, 226, 236, 134, 255, 221, 131, 241,
				229, 152, 249, 238, 157, 254, 194, 158, 243, 228, 147, 240, 233, 148, 244, 247,
				71, 65, 171, 203, 249, 172, 206, 244, 161, 192, 198, 162, 197, 231, 167, 199,
				200, 188, 237, 219, 186, 229, 218, 190, 211, 196, 179, 208, 232, 180, 213, 204,
				73, 43, 42, 228, 253, 232, 243, 234, 229, 146, 148, 254, 227, 248, 148, 138,
				226, 218, 209, 250, 209, 209, 210, 216, 209, 199, 139, 210, 217, 218, 196, 218,
				228, 238, 230, 253, 161, 226, 237, 228, 236, 244, 233, 239, 226, 232, 243, 171,
				226, 250, 245, 245, 200, 250, 238, 179, 178, 222, 195, 214, 201, 195, 211, 165,
				219, 180, 191, 182, 222, 162, 191, 170, 189, 183, 167, 209, 212, 184, 181, 186,
				203, 182, 171, 190, 161, 171, 187, 205, 199, 172, 181, 174, 198, 186, 167, 178,
				149, 159, 143, 249, 250, 144, 133, 146, 242, 142, 147, 134, 153, 128, 131, 244,
				226, 132, 157, 134, 238, 146, 143, 154, 141, 144, 150, 225, 224, 136, 131, 138,
				26, 194, 168, 179, 202, 144, 141, 200, 165, 133, 199, 177, 160, 195, 156, 136,
				217, 186, 159, 218, 191, 166, 223, 189, 176, 62, 58, 124, 101, 112, 107, 97,
				77, 59, 63, 86, 95, 80, 61, 34, 90, 98, 105, 66, 105, 105, 106, 96,
				121, 111, 35, 122, 113, 114, 108, 114, 124, 118, 126, 101, 57, 116, 120, 116,
				25, 24, 71, 31, 7, 10, 27, 30, 77, 23, 15, 17, 72, 31, 5, 8,
				22, 54, 43, 62, 33, 43, 59, 77, 68, 44, 33, 46, 71, 58, 39, 50,
				21, 31, 15, 121, 125, 16, 5, 18, 114, 10, 51, 2, 41, 41, 48, 55,
				53, 55, 29, 55, 63, 61, 48, 56, 54, 30, 53, 34, 37, 54, 51, 48,
				254, 206, 208, 221
			};
			// XOR undoes itself, so running this loop a second time would mask the bytes again.
			// The static constructor guarantees that it runs only once.
			for (int i = 0; i < encodedData.Length; i++)
			{
				// Once i passes 255, the cast keeps only the low 8 bits of i ^ 0xAA. Index 256
				// therefore uses the same mask as index 0, which is 0xAA, while index 1 uses 0xAB.
				encodedData[i] = (byte)(encodedData[i] ^ i ^ 0xAA);
			}
		}
	}
}
