/*
 * Holds one program message (kind, title, body, related property and id) and writes it as one row
 * to the K_DZIENNIK table. Messages are built either from a kind and texts or from an exception.
 * The instance overload of WpiszDoDziennikaAsync opens its own connection and hands it to the
 * connection overload, which runs a parameterized INSERT. Failures during that insert are written
 * to trace, not thrown.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace TeldaLin
{
    /// <summary>
    /// Pojedynczy komunikat programu, np. błąd, ostrzeżenie, informacja.
    /// </summary>
    public sealed class KomunikatIAD : ICloneable
    {
        /// <summary>
        /// Identyfikator komunikatu.
        /// </summary>
        public Guid Gid { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Opis dodatkowy do tytułu.
        /// </summary>
        public string Opis { get; set; } = string.Empty;

        /// <summary>
        /// Rodzj komunikatu.
        /// </summary>
        public RodzajeKomunikatuIAD Rodzaj { get; set; } = RodzajeKomunikatuIAD.Informacja;

        /// <summary>
        /// Treść komunikatu.
        /// </summary>
        public string Tresc { get; set; } = string.Empty;

        /// <summary>
        /// Treść tytułu komunikatu.
        /// </summary>
        public string Tytul { get; set; } = string.Empty;

        /// <summary>
        /// Ustawiona właściwość, której dotyczy komunikat.
        /// </summary>
        public string Wlasciwosc { get; set; } = string.Empty;

        /// <summary>
        /// Tworzy pusty komunikat.
        /// </summary>
        public KomunikatIAD()
        {
        }

        /// <summary>
        /// Tworzy nowy komunikat.
        /// </summary>
        public KomunikatIAD(RodzajeKomunikatuIAD pRodzaj, string pTytul, string pTresc = null)
        {
            Rodzaj = pRodzaj;
            // Null becomes empty and the text is trimmed, so "  Błąd  " is stored as "Błąd" and
            // Tytul is never null after this constructor.
            Tytul = (pTytul ?? string.Empty).Trim();
            Tresc = (pTresc ?? string.Empty).Trim();
        }

        /// <summary>
        /// Tworzy nowy komunikat o błędzie systemu.
        /// </summary>
        public KomunikatIAD(Exception e, string pTytul = null)
        {
            if (e != null)
            {
                this.Rodzaj = RodzajeKomunikatuIAD.Blad;
                // A whitespace-only pTytul counts as missing, so the exception message is used as
                // the title instead.
                this.Tytul = string.IsNullOrWhiteSpace(pTytul) ? e.Message : pTytul.Trim();
                // With pTytul "Import", Tresc is "Import", a CRLF, then e.ToString(), which
                // includes the exception type, message and stack trace.
                this.Tresc = string.IsNullOrWhiteSpace(pTytul) ? e.ToString() : pTytul.Trim() + "\r\n" + e.ToString();
            }
            else
            {
                // A null exception still gives an error-kind message, and Tresc keeps its empty
                // default.
                Rodzaj = RodzajeKomunikatuIAD.Blad;
                Tytul = "Nieokreślony bład";
            }
        }

        /// <summary>
        /// Klonuje obiekt.
        /// </summary>
        public object Clone()
        {
            // The copy is shallow, but every field is a string, Guid or enum, so changing the copy
            // leaves the original alone. The copy keeps the same Gid.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Klonuje bieżący obiekt.
        /// </summary>
        public KomunikatIAD Klonuj()
        {
            return (KomunikatIAD)this.Clone();
        }

        /// <summary>
        /// Ustawia właściwość obiektu.
        /// </summary>
        public KomunikatIAD UstawWlasciwosc(string pWlasciwosc)
        {
            this.Wlasciwosc = (pWlasciwosc ?? string.Empty).Trim();
            // Returning this lets calls chain, as in new
            // KomunikatIAD(...).UstawWlasciwosc("Nazwa").
            return this;
        }

        /// <summary>
        /// Wpisuje komunikat do dziennika.
        /// </summary>
        public async Task WpiszDoDziennikaAsync(InstancjaIAD pInstancja)
        {
            // With no instance, nothing is written and the task completes at once.
            if (pInstancja == null)
                return;
            using (var polaczenie = new SqlConnection(pInstancja.StringPolaczenia))
            {
                await polaczenie.OpenAsync();
                // The connection is disposed only after this awaited insert finishes.
                await WpiszDoDziennikaAsync(polaczenie, pInstancja.Gid);
            }
        }

        /// <summary>
        /// Wpisuje komunikat do dziennika.
        /// </summary>
        public async Task WpiszDoDziennikaAsync(SqlConnection pPolaczenie, Guid pGidInstancji)
        {
            // The caller owns this connection and must open it first. This method neither opens
            // nor closes it.
            if (pPolaczenie == null)
                return;
            try
            {
                var tekstKomendy = @"INSERT INTO K_DZIENNIK (KTO,DATACZAS,HOST,IDW,IDD,IDI,UZYTKOWNIK,RODZAJ,TYTUL,TRESC) VALUES (@KTO,@DATACZAS,@HOST,@IDW,@IDD,@IDI,@UZYTKOWNIK,@RODZAJ,@TYTUL,@TRESC)";
                using (var komenda = new SqlCommand(tekstKomendy, pPolaczenie))
                {
                    komenda.Parameters.AddWithValue("KTO", "Integracja_Veltor_AD");
                    komenda.Parameters.AddWithValue("DATACZAS", DateTime.Now);
                    // HOST takes the form DOMENA\KOMPUTER.
                    komenda.Parameters.AddWithValue("HOST", System.Environment.UserDomainName + "\\" + System.Environment.MachineName);
                    // Clones share Gid, so rows written from a message and its copy carry the same
                    // IDW.
                    komenda.Parameters.AddWithValue("IDW", this.Gid);
                    komenda.Parameters.AddWithValue("IDD", new Guid("464f5c09-58bb-4371-9236-adbc8f7fcf54"));
                    komenda.Parameters.AddWithValue("IDI", pGidInstancji);
                    komenda.Parameters.AddWithValue("UZYTKOWNIK", "Integracja_Veltor_AD");
                    komenda.Parameters.AddWithValue("RODZAJ", RodzajeKomunikatuIADRozszerzenia.DajNumerWpisu(this.Rodzaj));
                    komenda.Parameters.AddWithValue("TYTUL", this.Tytul);
                    komenda.Parameters.AddWithValue("TRESC", this.Tresc);
                    await komenda.ExecuteNonQueryAsync();
                }
            }
            catch (Exception e)
            {
                // Every failure ends here, including one from an unopened connection, so the
                // caller cannot tell whether the row was written.
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }
    }
}
