// Stand-in for the Wrench Enterprise client's Shared.Cryptography: a symmetric cipher of its own (AES with a
// key derived from a pass phrase, the IV in front), as base64 text.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Shared
{
    public class Cryptography
    {
        const string sDefaultKey = "Wrench Enterprise stand-in key";

        public static int Encrypt_String(string sValue, out string rsEncrypted, out string rsErr)
        {
            return Encrypt_String(sValue, sDefaultKey, out rsEncrypted, out rsErr);
        }

        public static int Encrypt_String(string sValue, string sKey, out string rsEncrypted, out string rsErr)
        {
            rsEncrypted = string.Empty;
            rsErr = string.Empty;
            try
            {
                using (Aes oAes = NewAes(sKey))
                using (MemoryStream oStream = new MemoryStream())
                {
                    oAes.GenerateIV();
                    oStream.Write(oAes.IV, 0, oAes.IV.Length);
                    using (CryptoStream oCrypto = new CryptoStream(oStream, oAes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] baValue = Encoding.UTF8.GetBytes(sValue ?? string.Empty);
                        oCrypto.Write(baValue, 0, baValue.Length);
                    }
                    rsEncrypted = Convert.ToBase64String(oStream.ToArray());
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        public static int Decrypt_String(string sEncrypted, ref string rsValue, ref string rsErr)
        {
            try
            {
                if (string.IsNullOrEmpty(sEncrypted))
                {
                    rsValue = string.Empty;
                    return 1;
                }
                byte[] baData = Convert.FromBase64String(sEncrypted);
                using (Aes oAes = NewAes(sDefaultKey))
                {
                    byte[] baIV = new byte[oAes.BlockSize / 8];
                    Array.Copy(baData, baIV, baIV.Length);
                    oAes.IV = baIV;
                    using (ICryptoTransform oDecryptor = oAes.CreateDecryptor())
                        rsValue = Encoding.UTF8.GetString(oDecryptor.TransformFinalBlock(baData, baIV.Length, baData.Length - baIV.Length));
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        static Aes NewAes(string sKey)
        {
            Aes oAes = Aes.Create();
            using (SHA256 oSha = SHA256.Create())
                oAes.Key = oSha.ComputeHash(Encoding.UTF8.GetBytes(sKey));
            return oAes;
        }
    }
}
