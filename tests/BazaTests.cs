/*
 * Integration tests run against the servers whose addresses Serwery builds. They check that a
 * message list is written as one row of the K_PTRACE trace table and a single message as one row
 * of K_DZIENNIK. They also check that the instance window refuses to close when its connection
 * test fails.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace TeldaLin.Testy
{
	public class BazaTests
	{
		[Fact]
		public async Task WpiszDoSladuAsync_zapisuje_jeden_wiersz_ze_wszystkimi_komunikatami()
		{
			var instancja = Serwery.NowaInstancja();
			// At 4500 characters this is past nvarchar's 4000-character non-max limit, so the
			// expected TRESC shows whether long content is stored whole.
			var dlugi = new string('ż', 4500);
			var komunikaty = new KomunikatyIAD { new KomunikatIAD(RodzajeKomunikatuIAD.Blad, "Pierwszy", "linia 1\nlinia 2"), new KomunikatIAD(RodzajeKomunikatuIAD.Sukces, "Drugi", dlugi) };

			await komunikaty.WpiszDoSladuAsync("Ślad testowy", instancja);

			var wiersz = Assert.Single(Serwery.Wiersze("SELECT TYTUL, RODZAJ, TRESC FROM K_PTRACE WHERE IDI = @P", instancja.Gid.ToString()));
			var n = Environment.NewLine;
			// Each message is expected as "[Rodzaj]: Tytul" with every content line indented by
			// three spaces and a blank line after it; the "\n" inside the content is kept as is,
			// and RODZAJ is 0 for the whole row.
			Assert.Equal(new object[] { "Ślad testowy", 0, $"[Blad]: Pierwszy{n}   linia 1\n   linia 2{n}{n}[Sukces]: Drugi{n}   {dlugi}{n}{n}" }, wiersz);
		}

		[Fact]
		public async Task WpiszDoDziennikaAsync_zapisuje_komunikat_z_gidami_i_numerem_rodzaju()
		{
			var instancja = Serwery.NowaInstancja();
			var komunikat = new KomunikatIAD(RodzajeKomunikatuIAD.Blad, "Błąd w dzienniku", "treść");

			await komunikat.WpiszDoDziennikaAsync(instancja);

			var wiersz = Assert.Single(Serwery.Wiersze("SELECT IDI, RODZAJ, TYTUL, TRESC FROM K_DZIENNIK WHERE IDW = @P", komunikat.Gid.ToString()));
			Assert.Equal(new object[] { instancja.Gid.ToString(), 0, "Błąd w dzienniku", "treść" }, wiersz);
		}

		[Fact]
		public void Test_polaczenia_jak_w_oknie_konfiguracji_udaje_sie_tylko_z_dzialajacym_serwerem()
		{
			using (var polaczenie = new SqlConnection(Serwery.StringPolaczenia))
				polaczenie.Open();
			// Nothing listens on loopback port 1, so Open fails; ConnectTimeout 3 keeps the wait
			// short, and the resulting message is what the window is expected to show.
			var bezSerwera = new SqlConnectionStringBuilder(Serwery.StringPolaczenia) { DataSource = "127.0.0.1,1", ConnectTimeout = 3 };
			var blad = Assert.Throws<SqlException>(() => new SqlConnection(bezSerwera.ConnectionString).Open());

			var instancja = Serwery.NowaInstancja();
			instancja.StringPolaczenia = bezSerwera.ConnectionString;
			using (var okno = new OInstancjaIAD(instancja))
			{
				okno.Show();
				okno.DialogResult = DialogResult.OK;
				okno.Close();
				// The window is expected to stay visible after Close with an OK result, and its
				// private _informacja label to start with the same SqlException message.
				Assert.True(okno.Visible);
				Assert.StartsWith(blad.Message, ((Label)typeof(OInstancjaIAD).GetField("_informacja", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(okno)).Text);
			}
		}
	}
}
