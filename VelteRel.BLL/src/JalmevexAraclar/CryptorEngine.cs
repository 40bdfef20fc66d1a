using System;
using System.Security.Cryptography;
using System.Text;

namespace VelteRel.BLL.JalmevexAraclar
{
    public class CryptorEngine
    {
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            // A null toEncrypt throws here.
            byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

            // Key and IV must stay identical to those in Decrypt, or decryption fails.
            string key = "KeyPlaceholderForTripleDesCipher";
            string iv = "IvPlaceHol0=";

            //If hashing use get hashcode regards to your key 
            if (useHashing)
            {
                // MD5 yields 16 bytes, which is a valid two-key TripleDES key length.
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));

                //Always release the resources and flush data 
                // of the Cryptographic service provide. Best Practice 
                hashmd5.Clear();
            }
            else
                keyArray = Convert.FromBase64String(key);

            // Defaults to CBC with PKCS7 padding, so even empty input yields one 8-byte block.
            var tdes = new TripleDESCryptoServiceProvider();

            //set the secret key for the tripleDES algorithm 
            tdes.Key = keyArray;
            // The IV must decode to 8 bytes, the TripleDES block size, or the setter throws.
            tdes.IV = Convert.FromBase64String(iv);
            var cTransform = tdes.CreateEncryptor();
            //transform the specified region of bye array to resultArray 
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            //Release resources held by TripleDes CryptoServicesProvider 
            tdes.Clear();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// useHashing must match the value used in Encrypt; a different key usually throws
        /// CryptographicException on padding, otherwise returns garbage.
        /// </summary>
        public static string Decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            //get the byte code of the string
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            string key = "KeyPlaceholderForTripleDesCipher";
            string iv = "IvPlaceHol0=";

            if (useHashing)
            {
                //if hashing was used get the hash code with regards to your key 
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(key));
                //release any resource held by the MD5CryptoServiceProvider 
                hashmd5.Clear();
            }
            else
            {
                //if hashing was not implemented get the byte code of the key 
                keyArray = Convert.FromBase64String(key);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            //set the secret key for the tripleDES algorithm 
            tdes.Key = keyArray;
             tdes.IV = Convert.FromBase64String(iv);
            var cTransform = tdes.CreateDecryptor();
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            //Release resources held by TripleDes Encryptor 
            tdes.Clear();
            //return the Clear decrypted TEXT 
            return Encoding.UTF8.GetString(resultArray);
        }
    }
}
