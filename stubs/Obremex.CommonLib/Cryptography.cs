// Stand-in for the maker's shared library (Obremex.CommonLib.App.Cryptography). The licence check
// always refuses and Decrypt decrypts nothing: the trial limit stays in force.
using System;
using System.Text;

namespace Obremex.CommonLib.App.Cryptography
{
    public class RSAData
    {
        public string ModuleCode { get; set; }
        public DateTime ExpireDate { get; set; }
    }

    public static class RSA
    {
        /// <summary>
        /// There is no licence server or key here, so no licence is ever accepted.
        /// </summary>
        public static bool IsRegister(string productCode, string machineCode, string moduleCode, string licenseCode)
        {
            return false;
        }

        /// <summary>
        /// Decrypts nothing: no module and no expiry date.
        /// </summary>
        public static RSAData Decrypt(string licenseCode)
        {
            return new RSAData { ModuleCode = "", ExpireDate = DateTime.MinValue };
        }
    }

    public static class MD5
    {
        /// <summary>
        /// The middle 16 hex characters of the UTF-8 text's MD5, upper case.
        /// </summary>
        public static string Encrypt16(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                return BitConverter.ToString(hash, 4, 8).Replace("-", "");
            }
        }
    }
}
