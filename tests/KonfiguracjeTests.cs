/*
 * Tests for the saved list of instance configurations. They cover a save-and-load round trip with
 * encrypted passwords, domain lookup through the indexer, and the checks Kontroluj reports.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace TeldaLin.Testy
{
	public class KonfiguracjeTests
	{
		[Fact]
		public void Zapisz_i_Zaladuj_oddaja_te_same_konfiguracje_a_plik_trzyma_hasla_zaszyfrowane()
		{
			// The test overwrites the real settings file; KopiaUstawien puts the previous content
			// back, or deletes the file if there was none.
			using (new KopiaUstawien())
			{
				var instancje = new InstancjeIAD { Serwery.NowaInstancja(), new InstancjaIAD { Domena = "beta.office", Haslo = "Tajne!żółć1", Nrewidy = { 7, 3 } } };
				Assert.True(instancje.Zapisz());

				var plik = File.ReadAllText(UstawieniaIAD.PlikUstawien);
				Assert.DoesNotContain("Tajne!żółć1", plik);
				// Haslo123 is the password of the instance built by Serwery.NowaInstancja, so
				// neither password may appear in the file as plain text.
				Assert.DoesNotContain("Haslo123", plik);
				Assert.Contains("Tajne!żółć1".SzyfrujString(), plik);
				Assert.Equal("Tajne!żółć1", instancje[1].Haslo);

				var wczytane = InstancjeIAD.Zaladuj();
				// Configurations are compared by their text form plus password and connection
				// string, so a loaded copy must match in all three.
				Assert.Equal(instancje.Select(z => z + z.Haslo + z.StringPolaczenia), wczytane.Select(z => z + z.Haslo + z.StringPolaczenia));
			}
		}

		[Fact]
		public void Indekser_domeny_pomija_wielkosc_liter_i_spacje()
		{
			var instancje = new InstancjeIAD { new InstancjaIAD { Domena = "beta.office" }, new InstancjaIAD() };
			// The instance without a Domena is expected to answer for acme.office, matched after
			// trimming spaces and ignoring case; a blank key gives null.
			Assert.Same(instancje[1], instancje["  ACME.Office "]);
			Assert.Null(instancje["gamma.office"]);
			Assert.Null(instancje[" "]);
		}

		[Fact]
		public void Kontroluj_zglasza_pusta_domene_oraz_brak_zrodla_danych_i_bazy()
		{
			// This connection string names neither a data source nor a database, so both are
			// reported alongside the blank domain.
			var komunikaty = new InstancjaIAD { Domena = " ", StringPolaczenia = "User ID=sa;Password=x" }.Kontroluj();

			Assert.False(komunikaty.CzyPozytywny);
			Assert.Contains(komunikaty, k => k.Tytul == "Nie określono domeny" && k.Wlasciwosc == nameof(InstancjaIAD.Domena));
			Assert.Contains(komunikaty, k => k.Tytul == "Nie określono źródła danych" && k.Wlasciwosc == nameof(InstancjaIAD.StringPolaczenia));
			Assert.Contains(komunikaty, k => k.Tytul == "Nie określono bazy danych");
			Assert.Empty(Serwery.NowaInstancja().Kontroluj());
		}
	}
}
