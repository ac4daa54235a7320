/*
 * Keeps the product and module codes and answers whether a valid license is present. The license
 * code is read from the configuration first and from the license store second. It is checked with
 * RSA.IsRegister against the machine code, and the result is cached until CheckLincense runs
 * again. GetExpireDate decrypts the same code and gives an expiry date only when this module's
 * code is in the license's module list.
 */
using System;

using Obremex.CommonLib.App;
using Obremex.CommonLib.App.Cryptography;

namespace Obremex.QQAlbumBatchDownload
{
    /// <summary>
    /// Instance creates one shared object on first access, and the public constructor also allows
    /// separate instances.
    /// </summary>
    public class Global
    {
        private static Global _Instance;
        public string ProductCode;
        public string ModuleCode;
        private int baseNumber;
        public int TrialCount;
        protected bool? _HasLicense;

        public static Global Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new Global();
                }

                return _Instance;
            }
        }

        public Global()
        {
            this.ProductCode = "P000091";
            this.ModuleCode = "M00100001";

            this.baseNumber = 1001;
            this.TrialCount = 5;
            this._HasLicense = null;

            // With baseNumber 1001 this gives (1001 - 1) / 200 = 5, the same value assigned just
            // above.
            TrialCount = (baseNumber - 1) / 200;
        }

        /// <summary>
        /// A non-empty value in the configuration wins. Otherwise the value comes from the license
        /// store.
        /// </summary>
        public string LicenseCode
        {
            get
            {
                string s;
                s = Obremex.CommonLib.App.Global.config.getValue("LicenseCode");
                if (!string.IsNullOrEmpty(s))
                {
                    return s;
                }
                return Obremex.CommonLib.App.Global.license.getValue("LicenseCode");
            }
        }

        /// <summary>
        /// Checks only on first read and then returns the cached result. Call CheckLincense to
        /// re-check after the license code changes.
        /// </summary>
        public bool HasLicense
        {
            get
            {
                if (this._HasLicense == null)
                {
                    CheckLincense();
                }

                return (bool)this._HasLicense;
            }
        }

        //验证注册码
        public void CheckLincense()
        {
            this._HasLicense = IsReg();
        }

        //验证注册码
        public bool IsReg()
        {
            // Registration depends on four inputs: the product code, this machine's code, the
            // module code and the current license code.
            return RSA.IsRegister(this.ProductCode, Obremex.CommonLib.App.Global.MachineCode, this.ModuleCode, this.LicenseCode);
        }

        public DateTime GetExpireDate()
        {
            RSAData rsa;

            rsa = RSA.Decrypt(QQAlbumBatchDownload.Global.Instance.LicenseCode);

            bool found = false;
            // The decrypted module list is comma-separated. For example, "M00100001,M00200001"
            // matches this module's code, and any list without an exact match returns
            // DateTime.MinValue.
            string[] moduleCodes = rsa.ModuleCode.Split(',');
            foreach (string moduleCode in moduleCodes)
            {
                if (moduleCode == this.ModuleCode)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return DateTime.MinValue;
            }
            if (rsa != null)
            {
                return rsa.ExpireDate;
            }


            return DateTime.MinValue;
        }




    }
}
