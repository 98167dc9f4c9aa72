/*
 * Checks a phone number against the carrier chosen on the recharge screen. For claro, altice and
 * viva it requires ten digits starting with 809, 829 or 849. For digicel and natcom it requires
 * eleven digits starting with 509. Any other carrier, including null, is rejected.
 */
namespace SelnoFen.Clientes.Helpers
{
    public static class Validators
    {
        public static bool IsValidPhoneNumber(string phoneNumber, string telefonica)
        {
            long number;
            switch (telefonica)
            {
                case "claro":
                case "altice":
                case "viva":
                    if (!long.TryParse(phoneNumber, out number) || phoneNumber.Trim().Length != 10)
                        return false;

                    if (!phoneNumber.StartsWith("809") &&
                        !phoneNumber.StartsWith("829") &&
                        !phoneNumber.StartsWith("849"))
                        return false;

                    return true;

                case "digicel":
                case "natcom":
                    if (!phoneNumber.StartsWith("509") || !long.TryParse(phoneNumber, out number))
                        return false;

                    return phoneNumber.Trim().Length == 11;

                default:
                    return false;
            }
        }
    }
}
