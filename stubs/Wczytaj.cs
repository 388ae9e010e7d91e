// Wykonuje plik SQL jako jeden wsad przez System.Data.SqlClient, jak na prawdziwym serwerze.
// Uruchamiany przez stubs/start.sh: csharp -r:System.Data stubs/Wczytaj.cs (plik w TELDALIN_PLIK, ciąg połączenia w TELDALIN_SQL)
using (var polaczenie = new System.Data.SqlClient.SqlConnection(System.Environment.GetEnvironmentVariable("TELDALIN_SQL")))
{
	polaczenie.Open();
	new System.Data.SqlClient.SqlCommand(System.IO.File.ReadAllText(System.Environment.GetEnvironmentVariable("TELDALIN_PLIK")), polaczenie).ExecuteNonQuery();
}
