/*
 * Hashes text with MD5 through the forms-authentication helper, and checks a stored hash against
 * new text.
 */
using System.Web.Security;

namespace Telnolor.Library.Common
{
    public static class MD5Encrypt
    {
        public static string Encrypt(string strText)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(strText, "MD5");
        }

        public static bool Contrast(string encryptText, string strText)
        {
            // This is an ordinary case-sensitive string comparison against the helper's output.
            return (encryptText == Encrypt(strText));
        }
    }
}
