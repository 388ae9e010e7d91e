using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;

namespace TeldaLin
{
    /// <summary>
    /// Lista komunikatów.
    /// </summary>
    public sealed class KomunikatyIAD : List<KomunikatIAD>, ICloneable
    {
        /// <summary>
        /// Klonuje obiekt.
        /// </summary>
        public object Clone()
        {
            var nowy = new KomunikatyIAD();
            // Each element is cloned, so editing messages in the copy does not touch the original
            // list.
            foreach (var k in this)
                nowy.Add(k.Klonuj());
            return nowy;
        }

        /// <summary>
        /// Klonuje bieżący obiekt.
        /// </summary>
        public KomunikatyIAD Klonuj()
        {
            return (KomunikatyIAD)this.Clone();
        }

        /// <summary>
        /// Wstawia do kolekcji komunikaty z pKomunikaty lub ich głębokie kopie.
        /// </summary>
        public KomunikatyIAD Insert(int pIndex, IEnumerable<KomunikatIAD> pKomunikaty, bool pCzyBezKlonowania = false)
        {
            // Items go in one after another from pIndex, so a batch keeps its order: inserting
            // A, B at 0 gives A, B. A null pKomunikaty throws.
            foreach (var k in pKomunikaty)
            {
                // Without pCzyBezKlonowania the list holds copies, so later changes to the source
                // messages are not seen here.
                base.Insert(pIndex++, pCzyBezKlonowania ? k : k.Klonuj());
            }
            return this;
        }

        /// <summary>
        /// Wpisuje komunikaty do śladu.
        /// </summary>
        public async Task WpiszDoSladuAsync(string pTytul, InstancjaIAD pInstancja)
        {
            if (pInstancja == null)
                return;
            using (var polaczenie = new SqlConnection(pInstancja.StringPolaczenia))
            {
                await polaczenie.OpenAsync();
                await WpiszDoSladuAsync(pTytul, polaczenie, pInstancja.Gid);
            }
        }

        /// <summary>
        /// Wpisuje komunikaty do śladu.
        /// </summary>
        public async Task WpiszDoSladuAsync(string pTytul, SqlConnection pPolaczenie, Guid pGidInstancji)
        {
            if (pPolaczenie == null)
                return;
            try
            {
                var tresc = new StringBuilder();
                var margines = "   ";
                // All messages are combined into one TRESC value, so one trace row is written per
                // call whatever the list size; an empty list still writes a row with an empty
                // body.
                foreach (var k in this)
                {
                    tresc.AppendLine(string.Format("[{0}]: {1}", k.Rodzaj, k.Tytul));
                    if (!string.IsNullOrEmpty(k.Tresc))
                        tresc.AppendLine(margines + k.Tresc.Replace("\n", "\n" + margines));
                    tresc.AppendLine();
                }
                var tekstKomendy = @"INSERT INTO K_PTRACE (DATA,GID,HOST,IDI,KTO,RODZAJ,TYTUL,USERID,USERN,TRESC) VALUES (@DATA,@GID,@HOST,@IDI,@KTO,@RODZAJ,@TYTUL,@USERID,@USERN,@TRESC)";
                using (var komenda = new SqlCommand(tekstKomendy, pPolaczenie))
                {
                    komenda.Parameters.AddWithValue("DATA", DateTime.Now);
                    komenda.Parameters.AddWithValue("GID", Guid.NewGuid());
                    komenda.Parameters.AddWithValue("HOST", System.Environment.MachineName);
                    // IDI and USERID are written as strings here, while the log table takes IDI as
                    // a Guid.
                    komenda.Parameters.AddWithValue("IDI", pGidInstancji.ToString());
                    komenda.Parameters.AddWithValue("KTO", "Integracja_Veltor_AD");
                    // The row kind is always 0, whatever the kinds of the messages it contains.
                    komenda.Parameters.AddWithValue("RODZAJ", 0);
                    komenda.Parameters.AddWithValue("TYTUL", pTytul ?? string.Empty);
                    komenda.Parameters.AddWithValue("USERID", Guid.Empty.ToString());
                    komenda.Parameters.AddWithValue("USERN", "Integracja_Veltor_AD");
                    komenda.Parameters.AddWithValue("TRESC", tresc.ToString());
                    await komenda.ExecuteNonQueryAsync();
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Zastępuje kolekcję w tym obiekcie komunikatami z pKomunikaty lub ich głębokimi kopiami.
        /// </summary>
        public KomunikatyIAD Zastap(IEnumerable<KomunikatIAD> pKomunikaty, bool pCzyBezKlonowania = false)
        {
            // Clearing comes first, so passing this same list as pKomunikaty leaves it empty, and
            // a null source throws after the clear.
            this.Clear();
            foreach (var k in pKomunikaty)
            {
                this.Add(pCzyBezKlonowania ? k : k.Klonuj());
            }
            return this;
        }

        /// <summary>
        /// Określa czy wykonane operacje zakończyły się pozytywnie.
        /// </summary>
        public bool CzyPozytywny
        {
            get
            {
                foreach (var k in this)
                {
                    // Only kinds with a negative value count as failure; an empty list is
                    // positive.
                    if (k.Rodzaj < 0)
                        return false;
                }
                return true;
            }
        }
    }
}
