/*
 * Reverses a string char by char; a null input returns an empty string instead of throwing.
 */
using System;

namespace Recargas.Helpers
{
    public static class StringHelpers
    {
        public static string Reverse(string st)
        {
            if (st == null)
                return string.Empty;

            var charArray = st.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }
    }
}
