/*
 * End-to-end synchronization tests that copy HR data from the SQL server into AD users over LDAP
 * and check the results. They read the directory and the K_PTRACE table directly to see what
 * changed, and cover test mode, the employee-number filter, error reporting, and the command-line
 * run that loads a saved configuration.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace TeldaLin.Testy
{
	public class SynchronizacjaTests
	{
		[Fact]
		public async Task Synchronizacja_z_okna_przepisuje_dane_kadrowe_do_AD_i_zapisuje_slad()
		{
			var instancja = Serwery.NowaInstancja();

			var komunikaty = await instancja.SynchronizujAsync(false);

			// Employees 101 and 102 are expected to get office, title and department copied from
			// HR data.
			Assert.Equal(new[] { "Warszawa", "Kierownik", "Informatyka" }, new[] { "physicalDeliveryOfficeName", "title", "department" }.Select(a => Serwery.Atrybut(101, a)));
			Assert.Equal(new[] { "Kraków", "Programista", "Informatyka" }, new[] { "physicalDeliveryOfficeName", "title", "department" }.Select(a => Serwery.Atrybut(102, a)));
			// 102's manager must point to 101's entry; the DN is compared ignoring case.
			Assert.Equal("CN=Jan Kowalski,CN=Users,DC=acme,DC=office", Serwery.Atrybut(102, "manager"), StringComparer.OrdinalIgnoreCase);
			// Employee 104 has no AD user, which is reported as an error without stopping the run
			// for the others.
			Assert.Contains(komunikaty, k => k.Rodzaj == RodzajeKomunikatuIAD.Blad && k.Tytul == "W AD nie znaleziono użytkownika: '104 - Zielińska Ewa (kierownik 101)'");
			// Puste biuro w kadrach czyści atrybut (pod Mono PropertyValueCollection.Clear nie trafia do katalogu, stąd tylko komunikat)
			Assert.Contains(komunikaty, k => k.Rodzaj == RodzajeKomunikatuIAD.Sukces && k.Tytul.StartsWith("Zaktualizowano dane użytkownika: '103") && k.Tresc.StartsWith("Wyczyszczono zapis o biurze"));
			// No message at all mentions employee 105.
			Assert.DoesNotContain(komunikaty, k => k.Tytul.Contains("105 -"));
			// One run writes exactly one trace row for the instance.
			Assert.Single(Serwery.Wiersze("SELECT TRESC FROM K_PTRACE WHERE IDI = @P", instancja.Gid.ToString()));

			var drugi = await instancja.SynchronizujAsync(false);
			// Run again on unchanged data, 102 is reported as already up to date.
			Assert.Contains(drugi, k => k.Tytul == "Dane użytkownika: '102 - Nowak Anna (kierownik 101)' w AD są aktualne");
		}

		[Fact]
		public void Tryb_testowy_niczego_nie_zmienia_w_AD()
		{
			var przed = Serwery.Atrybut(105, "title");

			var komunikaty = Serwery.NowaInstancja(true).AktualizujUzytkownikaAD(105, "105", "Gdynia", "Dyrektor", "Zarząd", 0);

			Assert.Contains(komunikaty, k => k.Rodzaj == RodzajeKomunikatuIAD.Sukces && k.Tytul == "Zaktualizowano dane użytkownika: '105' w AD");
			// In test mode a success message is still produced, but 105's title in AD stays as it
			// was.
			Assert.Equal(przed, Serwery.Atrybut(105, "title"));
		}

		[Fact]
		public async Task Lista_numerow_ewidencyjnych_ogranicza_pracownikow()
		{
			var instancja = Serwery.NowaInstancja(true);
			// Once Nrewidy is non-empty, only the listed numbers are synchronized, so exactly one
			// employee message is expected.
			instancja.Nrewidy.Add(102);

			var komunikaty = await instancja.SynchronizujAsync(true);

			Assert.Equal("Synchronizacja pracownika: 102 - Nowak Anna (kierownik 101)", Assert.Single(komunikaty, k => k.Tytul.StartsWith("Synchronizacja pracownika")).Tytul);
		}

		[Fact]
		public void Bledy_przelozonego_i_logowania_do_AD_sa_bledami()
		{
			var komunikaty = Serwery.NowaInstancja(true).AktualizujUzytkownikaAD(102, "102", "Kraków", "Programista", "Informatyka", 999);
			// Manager number 999 matches no one, so that is reported as an error.
			Assert.Contains(komunikaty, k => k.Rodzaj == RodzajeKomunikatuIAD.Blad && k.Tresc == "Nie znaleziono przełożonego o numerze: '999'");

			var zleHaslo = Serwery.NowaInstancja(true);
			zleHaslo.Haslo = "zle";
			komunikaty = zleHaslo.AktualizujUzytkownikaAD(102, "102", "Kraków", "Programista", "Informatyka", 101);
			Assert.Contains(komunikaty, k => k.Rodzaj == RodzajeKomunikatuIAD.Blad && k.Tytul == "Błąd podczas aktualizacji użytkownika: '102' w AD");
			Assert.DoesNotContain(komunikaty, k => k.Rodzaj == RodzajeKomunikatuIAD.Sukces);
			// With a wrong AD password the update must fail as a whole: an error, no success
			// message and a negative overall result.
			Assert.False(komunikaty.CzyPozytywny);
		}

		[Fact]
		public async Task Bledna_konfiguracja_konczy_synchronizacje_przed_zapytaniem()
		{
			var instancja = Serwery.NowaInstancja(true);
			instancja.SciezkaLDAP = "";
			instancja.Uzytkownik = "";
			instancja.StringPolaczenia = "Data Source=127.0.0.1,1;Initial Catalog=KADRY;User ID=sa";

			var komunikaty = await instancja.SynchronizujAsync(true);

			// Titles are expected with the closing message first and the start message last, and
			// only the two configuration errors between them, so no query is run.
			Assert.Equal(new[] { "Zakończono synchronizację z AD: 'acme.office'", "Nie określono ścieżki LDAP", "Nie określono użytkwonika", "Rozpoczęto synchronizację z AD: 'acme.office'" }, komunikaty.Select(k => k.Tytul));
		}

		[Fact]
		public void Cichy_tryb_synchronizuje_zapisana_konfiguracje_i_zapisuje_log_sesji()
		{
			using (new KopiaUstawien())
			{
				var instancja = Serwery.NowaInstancja(true);
				instancja.Nrewidy.AddRange(new[] { 101, 102 });
				new InstancjeIAD { instancja }.Zapisz();

				// The program is started with /C and /K:<Gid>, and its output must echo the
				// configuration id it received.
				Assert.Contains($"Przekazano identyfikator konfiguracji: '{instancja.Gid}'", Uruchom($"/C /K:{instancja.Gid}"));

				var tresc = (string)Assert.Single(Serwery.Wiersze("SELECT TRESC FROM K_PTRACE WHERE IDI = @P", instancja.Gid.ToString()))[0];
				Assert.Contains("[Informacja]: Zakończono sesję synchronizacji AD", tresc);
				// The session log lists the Nrewidy filter, and 103 is absent because it is not on
				// that list.
				Assert.Contains("Nrewidy = '101,102'", tresc);
				Assert.Contains("[Informacja]: Synchronizacja pracownika: 102 - Nowak Anna (kierownik 101)", tresc);
				Assert.DoesNotContain("Synchronizacja pracownika: 103", tresc);
				// /C without /K must report a missing configuration id.
				Assert.Contains("Nie określono identyfikatora konfiguracji", Uruchom("/C"));
			}
		}

		static string Uruchom(string pParametry)
		{
			var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TeldaLin.exe");
			// Under Mono the exe cannot be started directly, so it is passed as an argument to the
			// mono launcher.
			var czyMono = Type.GetType("Mono.Runtime") != null;
			var start = new ProcessStartInfo(czyMono ? "mono" : exe, czyMono ? $"\"{exe}\" {pParametry}" : pParametry)
			{ UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
			using (var proces = Process.Start(start))
			{
				// Output is read to the end before WaitForExit, since waiting first could block if
				// the child fills the redirected pipe.
				var wyjscie = proces.StandardOutput.ReadToEnd();
				proces.WaitForExit();
				return wyjscie;
			}
		}
	}
}
