/*
 * String encryption helpers and an exception reporter, exposed as extension methods. SzyfrujString
 * and DeszyfrujString are inverses for the same key. The key text is hashed with MD5 into a
 * 16-byte Triple DES key and data is processed in ECB mode, with UTF-8 plaintext and Base64
 * ciphertext. The one-argument overloads use the class's stored key. Obsluz records an exception
 * in the session log, then shows it on the console or in a message box, depending on the global
 * silent-mode setting.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

namespace TeldaLin
{
    /// <summary>
    /// Rozszerzenia środowiska
    /// </summary>
    public static class RozszerzeniaSrodowiskaIAD
    {
        /// <summary>
        /// Default key for the one-argument overloads; text encrypted with it decrypts only with
        /// the same value.
        /// </summary>
        private static string klucz = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Deszyfrowanie ciągu znaków
        /// </summary>
        /// <param name="pString">Ciąg znaków do zdeszyfrowania</param>
        /// <returns>Odszyfrowany ciąg znaków</returns>
        public static string DeszyfrujString(this String pString)
        {
            // Delegates to the two-argument overload with the stored key.
            return pString.DeszyfrujString(klucz);
        }
        /// <summary>
        /// Deszyfrowanie ciągu znaków
        /// </summary>
        /// <param name="pString">Ciąg znaków do zdeszyfrowania</param>
        /// <param name="pKlucz">Klucz szyfrowania</param>
        /// <returns>Odszyfrowany ciąg znaków</returns>
        public static string DeszyfrujString(this String pString, String pKlucz)
        {
            // Null or empty input returns an empty string without decrypting. Any other input must
            // be valid Base64 of whole 8-byte blocks, or the conversion or the decryption throws.
            if (String.IsNullOrEmpty(pString))
            {
                return String.Empty;
            }
            else
            {
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();

                byte[] key;
                // UTF8Encoding.ASCII is Encoding.ASCII, so non-ASCII key characters become '?'
                // before hashing; the 16-byte MD5 digest serves as a two-part Triple DES key.
                key = crypto.ComputeHash(UTF8Encoding.ASCII.GetBytes(pKlucz));
                crypto = null;

                tdes.Key = key;
                // ECB with the provider's default PKCS7 padding, the same settings SzyfrujString
                // uses.
                tdes.Mode = CipherMode.ECB;
                byte[] data = Convert.FromBase64String(pString);
                String tekst = Encoding.UTF8.GetString(tdes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                tdes = null;
                return tekst;
            }
        }
        /// <summary>
        /// Obsłuża otrzymany wyjątek
        /// </summary>
        public static void Obsluz(this Exception e, String pKomunikat)
        {
            // A blank pKomunikat falls back to "Błąd:". The session log gets the full exception
            // text, the console only the message, and the message box both.
            Program.LogSesji.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, String.IsNullOrWhiteSpace(pKomunikat) ? "Błąd:" : pKomunikat, e.ToString()));
            if (UstawieniaIAD.CzyCichyTryb)
                Console.WriteLine($"{UstawieniaIAD.Tytul}: {(String.IsNullOrWhiteSpace(pKomunikat) ? "Błąd:" : pKomunikat)}");
            else
                MessageBox.Show($"{(String.IsNullOrWhiteSpace(pKomunikat) ? "Błąd:" : pKomunikat)}\r\n{e}", UstawieniaIAD.Tytul, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Szyfrowanie ciągu znaków
        /// </summary>
        /// <param name="pString">Ciąg znaków do zaszyfrowania</param>
        /// <returns>Ciąg znaków zaszyfrowany</returns>
        public static string SzyfrujString(this String pString)
        {
            return pString.SzyfrujString(klucz);
        }
        /// <summary>
        /// Szyfrowanie ciągu znaków
        /// </summary>
        /// <param name="pString">Ciąg znaków do zaszyfrowania</param>
        /// <param name="pKlucz">Klucz szyfrowania</param>
        /// <returns>Ciąg znaków zaszyfrowany</returns>
        public static string SzyfrujString(this String pString, String pKlucz)
        {
            // No empty-input shortcut here: "" pads to one 8-byte block and gives 12 Base64
            // characters, while a 10-byte UTF-8 input pads to 16 bytes and gives 24.
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();

            byte[] key;
            // Key derivation matches DeszyfrujString step for step, which is what lets the two
            // round-trip.
            key = crypto.ComputeHash(UTF8Encoding.ASCII.GetBytes(pKlucz));
            crypto = null;

            tdes.Key = key;
            tdes.Mode = CipherMode.ECB;
            byte[] data = Encoding.UTF8.GetBytes(pString);
            return Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
        }
    }
}
