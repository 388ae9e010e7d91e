using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace TeldaLin
{
    #region USTAWIENIA

    /// <summary>
    /// Lista ustawień instancji
    /// </summary>
    public sealed class InstancjeIAD : List<InstancjaIAD>, ICloneable
    {
        public object Clone()
        {
            var wynik = new InstancjeIAD();
            // Each item is copied with its own Klonuj, so the copy shares no instance objects with
            // this list.
            foreach (var instancja in this) wynik.Add(instancja.Klonuj());
            return wynik;
        }

        /// <summary>
        /// Klonuje obiekt
        /// </summary>
        public InstancjeIAD Klonuj()
        { return (InstancjeIAD)Clone(); }

        /// <summary>
        /// Wczytuje ustawienia
        /// </summary>
        public static InstancjeIAD Zaladuj()
        { return Zaladuj(UstawieniaIAD.PlikUstawien); }

        /// <summary>
        /// Wczytuje ustawienia z pliku
        /// </summary>
        /// <param name="pPlik">Ścieżka do pliku</param>
        private static InstancjeIAD Zaladuj(string pPlik)
        {
            // A missing file is a normal first run and gives an empty list without any message.
            if (string.IsNullOrWhiteSpace(pPlik) || !File.Exists(pPlik))
                return new InstancjeIAD();

            try
            {
                var wynik = JsonConvert.DeserializeObject<InstancjeIAD>(File.ReadAllText(pPlik, Encoding.UTF8));

                foreach (var instancja in wynik)
                {
                    // The file stores Haslo and StringPolaczenia encrypted by Zapisz, so they are
                    // decrypted here right after reading; every other field is used as read.
                    instancja.Haslo = instancja.Haslo.DeszyfrujString();
                    instancja.StringPolaczenia = instancja.StringPolaczenia.DeszyfrujString();
                }

                return wynik;
            }
            catch (Exception ex)
            {
                // Any read, parse or decryption failure is reported and yields an empty list, so
                // callers never get null, but a damaged file looks the same as having no
                // instances.
                ex.Obsluz("Nie można załadować konfiguracji");
                return new InstancjeIAD();
            }
        }

        /// <summary>
        /// Zapisuje aktualne ustawienia
        /// </summary>
        public bool Zapisz()
        { return Zapisz(UstawieniaIAD.PlikUstawien); }

        /// <summary>
        /// Zapisuje aktualne ustawienia do pliku
        /// </summary>
        /// <param name="pPlik">Ścieżka do pliku</param>
        private bool Zapisz(string pPlik)
        {
            try
            {
                // Encryption runs on a deep copy so the in-memory list keeps plain-text passwords
                // and connection strings after saving; encrypting in place would leave the live
                // instances holding ciphertext.
                var wynik = (InstancjeIAD)Clone();

                foreach (var instancja in wynik)
                {
                    //zaszyfruj haslo
                    instancja.Haslo = instancja.Haslo.SzyfrujString();
                    instancja.StringPolaczenia = instancja.StringPolaczenia.SzyfrujString();
                }

                //serializuj
                var serJson = JsonConvert.SerializeObject(wynik, Formatting.Indented);

                //zapisz
                File.WriteAllText(pPlik, serJson, Encoding.UTF8);
                // Returns false instead of throwing, after the error has already been reported.
                return true;
            }
            catch (Exception ex)
            { ex.Obsluz("Nie można zapisać konfiguracji"); return false; }
        }

        /// <summary>
        /// Zastępuje obecną istę instancji nową listą
        /// </summary>
        /// <param name="pUstawienia">Kolekcja instancji, które mają zostać przypisane</param>
        /// <param name="pCzyBezKlonowania">True jeżeli przekazywane obiekty nie mają być klonowane przy dodawaniu do wewnętrzna listy</param>
        public InstancjeIAD Zastap(IEnumerable<InstancjaIAD> pUstawienia, bool pCzyBezKlonowania = false)
        {
            // The list is cleared first, so a null argument leaves it empty rather than unchanged.
            Clear();

            if (pUstawienia != null)
            {
                // Clones are added by default so later edits to the source objects do not reach
                // this list; pCzyBezKlonowania shares the same objects instead.
                foreach (var ustawienie in pUstawienia)
                    Add(pCzyBezKlonowania ? ustawienie : ustawienie.Klonuj());
            }

            return this;
        }

        #region Indeksery

        /// <summary>
        /// Pobiera instancję na podstawie unikalnego identyfiaktora
        /// </summary>
        public InstancjaIAD this[Guid pGid]
        { get { return this.FirstOrDefault(z => z.Gid == pGid); } }

        /// <summary>
        /// Pobiera instancję na podstawie nazwy domeny
        /// </summary>
        public InstancjaIAD this[string pDomena]
        {
            get
            {
                if (string.IsNullOrWhiteSpace(pDomena)) return null;

                // Matching ignores case and surrounding spaces on both sides and returns the first
                // hit, so two instances differing only by case share a lookup.
                return this.FirstOrDefault(z => z.Domena.ToUpperInvariant().Trim() == pDomena.ToUpperInvariant().Trim());
            }
        }

        #endregion
    }

    public class UstawieniaIAD
    {
        #region Pola i właściwości

        /// <summary>
        /// Ścieżka do pliku z instancjami
        /// </summary>
        public static string PlikUstawien
        { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TeldaLinUstawienia.json"); } }

        /// <summary>
        /// Ogólny tytuł aplikacji
        /// </summary>
        public static string Tytul { get; set; } = "Integrator Talrorex-AD";

        /// <summary>
        /// Ciche uruchomienie - w przypadku wystąpienia błędu nie jest wyświetlany komunikat w oknie
        /// </summary>
        public static bool CzyCichyTryb { get; set; } = false;

        #endregion
    }

    /// <summary>
    /// Ostrzezenie is 0 and Blad is -1, so these numeric values differ from the declaration order.
    /// </summary>
    public enum RodzajeKomunikatuIAD
    { Informacja = 1, Sukces = 2, Ostrzezenie = 0, Blad = -1 }

    #endregion
}
