/*
 * Formats a phone number after trimming it and removing hyphens: ten digits become (XXX)XXX-XXXX,
 * eleven become (XXX)XXXX-XXXX, and any other length is returned stripped but unformatted. For
 * example, 809-555-1234 becomes (809)555-1234.
 */
namespace SelnoFen.Clientes.Helpers
{
    public static class Formatters
    {
        public static string GetPhoneNumber(string phoneNumber)
        {
            phoneNumber = phoneNumber.Trim().Replace("-", "");

            if (phoneNumber.Length == 10)
            {
                return $"({phoneNumber.Substring(0, 3)}){phoneNumber.Substring(3, 3)}-{phoneNumber.Substring(6)}";
            }
            else if (phoneNumber.Length == 11)
            {
                return $"({phoneNumber.Substring(0, 3)}){phoneNumber.Substring(3, 4)}-{phoneNumber.Substring(7)}";
            }

            return phoneNumber;
        }
    }
}
