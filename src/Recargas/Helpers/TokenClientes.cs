/*
 * Produces a random five-digit key and looks up a paired string for it. GenerateTokenKey calls
 * GenerateNumeric, which draws digits without repeating until all ten are used. GetTokenValue
 * joins the key's first and last characters into a two-character lookup into Keys. GenerateNumeric
 * builds its digit array fresh on each call, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Recargas.Helpers
{
	public  static class TokenClientes
	{
		/// <summary>
		/// Only character pool; ToCharArray copies it per call, so the in-place swaps never alter
		/// this constant.
		/// </summary>
		private const string PasswordCharsNumeric = "1234567890";

		/// <summary>
		/// One entry for every two-digit string from "00" to "99", so any pair of ASCII digits
		/// finds a value.
		/// </summary>
		private static readonly IDictionary<string, string> Keys = new Dictionary<string, string>
		{
			{"00", "TOKEN_VALUE_00"},
			{"01", "TOKEN_VALUE_01"},
			{"02", "TOKEN_VALUE_02"},
			{"03", "TOKEN_VALUE_03"},
			{"04", "TOKEN_VALUE_04"},
			{"05", "TOKEN_VALUE_05"},
			{"06", "TOKEN_VALUE_06"},
			{"07", "TOKEN_VALUE_07"},
			{"08", "TOKEN_VALUE_08"},
			{"09", "TOKEN_VALUE_09"},
			{"10", "TOKEN_VALUE_10"},
			{"11", "TOKEN_VALUE_11"},
			{"12", "TOKEN_VALUE_12"},
			{"13", "TOKEN_VALUE_13"},
			{"14", "TOKEN_VALUE_14"},
			{"15", "TOKEN_VALUE_15"},
			{"16", "TOKEN_VALUE_16"},
			{"17", "TOKEN_VALUE_17"},
			{"18", "TOKEN_VALUE_18"},
			{"19", "TOKEN_VALUE_19"},
			{"20", "TOKEN_VALUE_20"},
			{"21", "TOKEN_VALUE_21"},
			{"22", "TOKEN_VALUE_22"},
			{"23", "TOKEN_VALUE_23"},
			{"24", "TOKEN_VALUE_24"},
			{"25", "TOKEN_VALUE_25"},
			{"26", "TOKEN_VALUE_26"},
			{"27", "TOKEN_VALUE_27"},
			{"28", "TOKEN_VALUE_28"},
			{"29", "TOKEN_VALUE_29"},
			{"30", "TOKEN_VALUE_30"},
			{"31", "TOKEN_VALUE_31"},
			{"32", "TOKEN_VALUE_32"},
			{"33", "TOKEN_VALUE_33"},
			{"34", "TOKEN_VALUE_34"},
			{"35", "TOKEN_VALUE_35"},
			{"36", "TOKEN_VALUE_36"},
			{"37", "TOKEN_VALUE_37"},
			{"38", "TOKEN_VALUE_38"},
			{"39", "TOKEN_VALUE_39"},
			{"40", "TOKEN_VALUE_40"},
			{"41", "TOKEN_VALUE_41"},
			{"42", "TOKEN_VALUE_42"},
			{"43", "TOKEN_VALUE_43"},
			{"44", "TOKEN_VALUE_44"},
			{"45", "TOKEN_VALUE_45"},
			{"46", "TOKEN_VALUE_46"},
			{"47", "TOKEN_VALUE_47"},
			{"48", "TOKEN_VALUE_48"},
			{"49", "TOKEN_VALUE_49"},
			{"50", "TOKEN_VALUE_50"},
			{"51", "TOKEN_VALUE_51"},
			{"52", "TOKEN_VALUE_52"},
			{"53", "TOKEN_VALUE_53"},
			{"54", "TOKEN_VALUE_54"},
			{"55", "TOKEN_VALUE_55"},
			{"56", "TOKEN_VALUE_56"},
			{"57", "TOKEN_VALUE_57"},
			{"58", "TOKEN_VALUE_58"},
			{"59", "TOKEN_VALUE_59"},
			{"60", "TOKEN_VALUE_60"},
			{"61", "TOKEN_VALUE_61"},
			{"62", "TOKEN_VALUE_62"},
			{"63", "TOKEN_VALUE_63"},
			{"64", "TOKEN_VALUE_64"},
			{"65", "TOKEN_VALUE_65"},
			{"66", "TOKEN_VALUE_66"},
			{"67", "TOKEN_VALUE_67"},
			{"68", "TOKEN_VALUE_68"},
			{"69", "TOKEN_VALUE_69"},
			{"70", "TOKEN_VALUE_70"},
			{"71", "TOKEN_VALUE_71"},
			{"72", "TOKEN_VALUE_72"},
			{"73", "TOKEN_VALUE_73"},
			{"74", "TOKEN_VALUE_74"},
			{"75", "TOKEN_VALUE_75"},
			{"76", "TOKEN_VALUE_76"},
			{"77", "TOKEN_VALUE_77"},
			{"78", "TOKEN_VALUE_78"},
			{"79", "TOKEN_VALUE_79"},
			{"80", "TOKEN_VALUE_80"},
			{"81", "TOKEN_VALUE_81"},
			{"82", "TOKEN_VALUE_82"},
			{"83", "TOKEN_VALUE_83"},
			{"84", "TOKEN_VALUE_84"},
			{"85", "TOKEN_VALUE_85"},
			{"86", "TOKEN_VALUE_86"},
			{"87", "TOKEN_VALUE_87"},
			{"88", "TOKEN_VALUE_88"},
			{"89", "TOKEN_VALUE_89"},
			{"90", "TOKEN_VALUE_90"},
			{"91", "TOKEN_VALUE_91"},
			{"92", "TOKEN_VALUE_92"},
			{"93", "TOKEN_VALUE_93"},
			{"94", "TOKEN_VALUE_94"},
			{"95", "TOKEN_VALUE_95"},
			{"96", "TOKEN_VALUE_96"},
			{"97", "TOKEN_VALUE_97"},
			{"98", "TOKEN_VALUE_98"},
			{"99", "TOKEN_VALUE_99"}
		};

		/// <summary>
		/// The five digits are drawn without repetition, so they are distinct and the first and
		/// last differ; for example "40721" maps to entry "41".
		/// </summary>
		public static string GenerateTokenKey()
		{
			return GenerateNumeric(5);
		}

		public static string GetTokenValue(string tokenKey)
		{
			// A null key throws from ToList and an empty key from First; a one-character key "7"
			// looks up "77".
			var tokenList = tokenKey.ToList();
			var value = $"{tokenList.First()}{tokenList.Last()}";
			// A pair containing a non-digit character is not in Keys and throws
			// KeyNotFoundException.
			return Keys[value];
		}

		private static string GenerateNumeric(int length)
		{
			// Zero or negative lengths fall back to 15.
			if (length <= 0)
			{
				length = 15;
			}

			// A set of pools holding a single pool of ten digits; available counts the unused
			// digits still at the front of each pool.
			var possibleCharacters = new[] { PasswordCharsNumeric.ToCharArray() };
			var available = new int[possibleCharacters.Length];

			for (int k = 0; k < available.Length; k++)
			{
				available[k] = possibleCharacters[k].Length;
			}

			// With one pool this is [0], so set_index and idx stay 0 throughout.
			var available_set = new int[possibleCharacters.Length];

			for (int j = 0; j < available_set.Length; j++)
			{
				available_set[j] = j;
			}

			var bytes = new Byte[4];
			using var rngCsp = new RNGCryptoServiceProvider();
			rngCsp.GetBytes(bytes);

			// Masking the top bit clears the sign, so the seed lies between 0 and int.MaxValue.
			var value = ((bytes[0] & 0x7f) << 24) | bytes[1] << 16 | bytes[2] << 8 | bytes[3];

			// The cryptographic bytes only seed a System.Random, which then makes every digit
			// choice.
			var rnd = new Random(value);

			var password = new char[length];
			int ava_set_upper_bound = available_set.Length - 1;

			for (int i = 0; i < password.Length; i++)
			{
				// With one pool the bound is always 0, so this always takes index 0.
				int set_index = ava_set_upper_bound == 0 ? 0 : rnd.Next(0, ava_set_upper_bound);
				int idx = available_set[set_index];

				var available_upper_bound = (available[idx] - 1);
				// Picks among the unused digits at indexes 0 through available_upper_bound; Next's
				// upper limit is exclusive, hence the + 1.
				var item_index = available_upper_bound == 0 ? 0 : rnd.Next(0, available_upper_bound + 1);

				password[i] = possibleCharacters[idx][item_index];

				// Taking the last unused digit resets the pool to all ten; for length 15 the first
				// ten characters are a permutation of 0-9 and the last five are distinct again.
				if (available_upper_bound == 0)
				{
					available[idx] = possibleCharacters[idx].Length;
				}
				else
				{
					// Swapping the chosen digit to the end of the shrinking front keeps it out of
					// later picks until the reset.
					if (available_upper_bound != item_index)
					{
						var c = possibleCharacters[idx][available_upper_bound];
						possibleCharacters[idx][available_upper_bound] = possibleCharacters[idx][item_index];
						possibleCharacters[idx][item_index] = c;
					}

					available[idx]--;
				}

				// The same shrink-and-reset over pools; with one pool it only resets the bound to
				// 0.
				if (ava_set_upper_bound == 0)
				{
					ava_set_upper_bound = (available_set.Length - 1);
				}
				else
				{
					if (ava_set_upper_bound != set_index)
					{
						var s = available_set[ava_set_upper_bound];
						available_set[ava_set_upper_bound] = available_set[set_index];
						available_set[set_index] = s;
					}

					ava_set_upper_bound--;
				}
			}

			return new String(password);
		}
	}
}
