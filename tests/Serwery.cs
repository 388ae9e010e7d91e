/*
 * Shared helpers for the tests: connection details for the SQL and LDAP servers, a factory for a
 * fully configured instance, and direct reads of table rows and AD attributes to check results. It
 * also backs up the settings file. Because all tests share these servers and that file, the
 * assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeldaLin.Testy
{
	/// <summary>
	/// Zamienniki serwerów uruchomione przez stubs/start.sh (porty jak w skrypcie)
	/// </summary>
	static class Serwery
	{
		/// <summary>
		/// An environment variable overrides the default port, so the tests follow whatever ports
		/// the servers were started on.
		/// </summary>
		static string Port(string pZmienna, string pDomyslny) => Environment.GetEnvironmentVariable(pZmienna) ?? pDomyslny;

		public static string StringPolaczenia => $"Data Source=127.0.0.1,{Port("TELDALIN_PORT_SQL", "14330")};Initial Catalog=KADRY;User ID=sa;Password=Haslo123";

		public static string SciezkaLDAP => $"LDAP://127.0.0.1:{Port("TELDALIN_PORT_LDAP", "3890")}/CN=Users,DC=acme,DC=office";

		/// <summary>
		/// Every call returns a new InstancjaIAD, so each test gets its own Gid and its own rows to
		/// query.
		/// </summary>
		public static InstancjaIAD NowaInstancja(bool pCzyTest = false) => new InstancjaIAD
		{ CzyTest = pCzyTest, StringPolaczenia = StringPolaczenia, SciezkaLDAP = SciezkaLDAP, Uzytkownik = "cn=admin,dc=acme,dc=office", Haslo = "Haslo123" };

		/// <summary>
		/// Wiersze zapytania przez SqlClient, z jednym parametrem @P
		/// </summary>
		public static List<object[]> Wiersze(string pSql, object pParametr)
		{
			var wynik = new List<object[]>();
			using (var polaczenie = new SqlConnection(StringPolaczenia))
			{
				polaczenie.Open();
				var komenda = new SqlCommand(pSql, polaczenie);
				komenda.Parameters.AddWithValue("P", pParametr);
				using (var czytelnik = komenda.ExecuteReader())
					while (czytelnik.Read())
					{
						var wiersz = new object[czytelnik.FieldCount];
						// GetValues fills the array in column order, with DBNull for null columns.
						czytelnik.GetValues(wiersz);
						wynik.Add(wiersz);
					}
			}
			return wynik;
		}

		/// <summary>
		/// Wartość atrybutu użytkownika AD o danym numerze ewidencyjnym (initials)
		/// </summary>
		public static string Atrybut(int pNrewid, string pNazwa)
		{
			using (var wpis = new DirectoryEntry(SciezkaLDAP, "cn=admin,dc=acme,dc=office", "Haslo123"))
			{
				// Users are looked up by their initials attribute, which holds the employee
				// number.
				var wynik = new DirectorySearcher(wpis, $"(initials={pNrewid})", new[] { pNazwa }).FindOne();
				// An attribute the user lacks gives null rather than an exception.
				return wynik.Properties[pNazwa].Count == 0 ? null : wynik.Properties[pNazwa][0].ToString();
			}
		}
	}

	/// <summary>
	/// Zachowuje plik ustawień programu i przywraca go po teście
	/// </summary>
	sealed class KopiaUstawien : IDisposable
	{
		/// <summary>
		/// The copy is taken when the object is built, so it must be created before the test
		/// changes the file.
		/// </summary>
		readonly byte[] _kopia = File.Exists(UstawieniaIAD.PlikUstawien) ? File.ReadAllBytes(UstawieniaIAD.PlikUstawien) : null;

		public void Dispose()
		{
			if (_kopia == null)
				File.Delete(UstawieniaIAD.PlikUstawien);
			else
				File.WriteAllBytes(UstawieniaIAD.PlikUstawien, _kopia);
		}
	}
}
