// Zamiennik (stand-in) serwera Microsoft SQL Server dla testów i uruchomień poza Windows: mały serwer TDS 7.4
// (napisany na podstawie publicznej specyfikacji protokołu MS-TDS), który każdą instrukcję przekazuje do SQLite.
// Obsługuje tylko to, czego używa program: PRELOGIN bez szyfrowania, LOGIN7, wsady SQL i RPC sp_executesql.
// Uruchomienie: dotnet SqlServer.dll <port> <plik bazy SQLite>
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

// Accepts TDS connections on the loopback port given as the first argument and serves each one on
// its own task. Every batch and sp_executesql call runs against the one SQLite file given as the
// second argument, through a lock shared by all sessions. So the SQL must be in SQLite's dialect,
// and statements from different connections run one at a time, unlike SQL Server.
var sluchacz = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
sluchacz.Start();
Console.WriteLine($"Serwer TDS nasłuchuje na 127.0.0.1:{args[0]}, baza: {args[1]}");
while (true)
{
	var klient = await sluchacz.AcceptTcpClientAsync();
	_ = Task.Run(() => new SesjaTds(klient, args[1]).Obsluz());
}

/// <summary>
/// Jedno połączenie klienta TDS
/// </summary>
sealed class SesjaTds(TcpClient pKlient, string pPlikBazy)
{
	static readonly object _blokada = new();
	static readonly byte[] _sortowanie = [0x09, 0x04, 0xD0, 0x00, 0x34];
	readonly NetworkStream _strumien = pKlient.GetStream();

	public void Obsluz()
	{
		using var klient = pKlient;
		using var baza = new SqliteConnection($"Data Source={pPlikBazy}");
		baza.Open();
		try
		{
			while (CzytajKomunikat(out var typ, out var dane))
			{
				var odpowiedz = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
				var r = new BinaryReader(new MemoryStream(dane), Encoding.Unicode);
				switch (typ)
				{
					case 0x12: // PRELOGIN: wersja i szyfrowanie "nie obsługiwane"
						odpowiedz.Write([0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF, 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02]);
						break;
					// Any LOGIN7 is acknowledged without the user name or password being read,
					// whereas SQL Server rejects a login with wrong credentials.
					case 0x10: // LOGIN7
						var nazwa = Encoding.Unicode.GetBytes("SqlServer");
						odpowiedz.Write((byte)0xAD);
						odpowiedz.Write((ushort)(10 + nazwa.Length));
						odpowiedz.Write([0x01, 0x74, 0x00, 0x00, 0x04, (byte)(nazwa.Length / 2)]);
						odpowiedz.Write(nazwa);
						odpowiedz.Write([0x0F, 0x00, 0x07, 0xD0]);
						odpowiedz.Write([0xE3, 8, 0, 7, 5]); // ENVCHANGE: domyślne sortowanie (collation) dla parametrów tekstowych
						odpowiedz.Write(_sortowanie);
						odpowiedz.Write((byte)0);
						Koniec(odpowiedz, 0xFD, 0, 0);
						break;
					case 0x01: // wsad SQL
						PominNaglowki(r);
						Wykonaj(odpowiedz, baza, Encoding.Unicode.GetString(dane, (int)r.BaseStream.Position, dane.Length - (int)r.BaseStream.Position), [], 0xFD);
						break;
					case 0x03: // RPC
						PominNaglowki(r);
						var dlugoscNazwy = r.ReadUInt16();
						var procedura = dlugoscNazwy == 0xFFFF ? r.ReadUInt16().ToString() : new string(r.ReadChars(dlugoscNazwy));
						r.ReadUInt16();
						var parametry = new List<SqliteParameter>();
						while (r.BaseStream.Position < dane.Length)
						{
							var nazwaParametru = new string(r.ReadChars(r.ReadByte()));
							r.ReadByte();
							parametry.Add(new SqliteParameter("@" + nazwaParametru.TrimStart('@'), CzytajWartosc(r) ?? DBNull.Value));
						}
						// Only sp_executesql, given by name or by id 10, is run; any other
						// procedure gets an error here instead of being executed as SQL Server
						// would.
						if (procedura != "10" && !procedura.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
							Blad(odpowiedz, $"Nieobsługiwana procedura: {procedura}", 0xFE);
						else
							Wykonaj(odpowiedz, baza, (string)parametry[0].Value, parametry.Skip(2), 0xFE);
						break;
					// An ATTENTION only gets a DONE reply, because each request has already run to
					// completion before the next message is read, so nothing is cancelled.
					case 0x06: // ATTENTION
						Koniec(odpowiedz, 0xFD, 0x20, 0);
						break;
					default:
						return;
				}
				Wyslij(((MemoryStream)odpowiedz.BaseStream).ToArray());
			}
		}
		catch (IOException) { }
	}

	/// <summary>
	/// Czyta cały komunikat klienta (wszystkie pakiety do znacznika końca)
	/// </summary>
	bool CzytajKomunikat(out byte pTyp, out byte[] pDane)
	{
		var dane = new MemoryStream();
		var naglowek = new byte[8];
		pTyp = 0;
		do
		{
			if (!CzytajDokladnie(naglowek))
			{
				pDane = null;
				return false;
			}
			pTyp = naglowek[0];
			var tresc = new byte[(naglowek[2] << 8 | naglowek[3]) - 8];
			if (!CzytajDokladnie(tresc))
			{
				pDane = null;
				return false;
			}
			dane.Write(tresc);
		} while ((naglowek[1] & 0x01) == 0);
		pDane = dane.ToArray();
		return true;
	}

	bool CzytajDokladnie(byte[] pBufor)
	{
		for (int przeczytano = 0, n; przeczytano < pBufor.Length; przeczytano += n)
			if ((n = _strumien.Read(pBufor, przeczytano, pBufor.Length - przeczytano)) == 0)
				return false;
		return true;
	}

	/// <summary>
	/// Wysyła odpowiedź w pakietach typu 0x04 (wynik tabelaryczny) po najwyżej 4096 bajtów
	/// </summary>
	void Wyslij(byte[] pDane)
	{
		byte numer = 1;
		var przesuniecie = 0;
		do
		{
			var dlugosc = Math.Min(4088, pDane.Length - przesuniecie);
			var ostatni = przesuniecie + dlugosc == pDane.Length;
			_strumien.Write([0x04, (byte)(ostatni ? 1 : 0), (byte)((dlugosc + 8) >> 8), (byte)(dlugosc + 8), 0, 0, numer++, 0]);
			_strumien.Write(pDane, przesuniecie, dlugosc);
			przesuniecie += dlugosc;
		} while (przesuniecie < pDane.Length);
	}

	static void PominNaglowki(BinaryReader r)
	{ r.BaseStream.Position = r.ReadUInt32(); }

	/// <summary>
	/// Czyta wartość parametru RPC (TYPE_INFO i dane) jako wartość dla SQLite
	/// </summary>
	static object CzytajWartosc(BinaryReader r)
	{
		var typ = r.ReadByte();
		switch (typ)
		{
			case 0xE7: // NVARCHAR, również nvarchar(max) w kawałkach PLP
				var maks = r.ReadUInt16();
				r.ReadBytes(5);
				if (maks != 0xFFFF)
				{
					var dlugosc = r.ReadUInt16();
					return dlugosc == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(dlugosc));
				}
				if (r.ReadUInt64() == ulong.MaxValue)
					return null;
				var tekst = new MemoryStream();
				for (uint kawalek; (kawalek = r.ReadUInt32()) > 0;)
					tekst.Write(r.ReadBytes((int)kawalek));
				return Encoding.Unicode.GetString(tekst.ToArray());
			case 0x26: // INTN
				r.ReadByte();
				return r.ReadByte() switch { 0 => null, 1 => r.ReadByte(), 2 => r.ReadInt16(), 4 => r.ReadInt32(), _ => r.ReadInt64() };
			case 0x6F: // DATETIMN
				r.ReadByte();
				return r.ReadByte() switch
				{
					0 => null,
					4 => new DateTime(1900, 1, 1).AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16()),
					_ => new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0))
				};
			case 0x24: // UNIQUEIDENTIFIER, zapisywany w postaci tekstowej
				r.ReadByte();
				return r.ReadByte() == 0 ? null : new Guid(r.ReadBytes(16)).ToString();
			default:
				throw new NotSupportedException($"Nieobsługiwany typ parametru: 0x{typ:X2}");
		}
	}

	/// <summary>
	/// Wykonuje instrukcje w SQLite i zapisuje ich wyniki jako COLMETADATA, ROW i DONE
	/// </summary>
	static void Wykonaj(BinaryWriter w, SqliteConnection pBaza, string pSql, IEnumerable<SqliteParameter> pParametry, byte pZnacznikKonca)
	{
		try
		{
			lock (_blokada)
			{
				using var komenda = pBaza.CreateCommand();
				komenda.CommandText = pSql;
				komenda.Parameters.AddRange(pParametry.ToArray());
				using var czytelnik = komenda.ExecuteReader();
				do
				{
					if (czytelnik.FieldCount == 0)
						continue;
					var typy = new char[czytelnik.FieldCount];
					w.Write((byte)0x81);
					w.Write((ushort)typy.Length);
					for (var i = 0; i < typy.Length; i++)
					{
						var nazwaTypu = czytelnik.GetDataTypeName(i).ToUpperInvariant();
						// Every result column is reduced to one of three wire types: NUMERIC or
						// DECIMAL, a 4-byte INT, or nvarchar(max) for everything else, so SQL
						// Server's other column types are not reproduced.
						typy[i] = nazwaTypu.StartsWith("NUMERIC") || nazwaTypu.StartsWith("DECIMAL") ? 'D' : nazwaTypu.StartsWith("INT") ? 'I' : 'S';
						w.Write(0u);
						w.Write((ushort)0x0001);
						if (typy[i] == 'D')
							w.Write([0x6A, 17, 38, 0]);
						else if (typy[i] == 'I')
							w.Write([0x26, 4]);
						else
						{
							w.Write([0xE7, 0xFF, 0xFF]);
							w.Write(_sortowanie);
						}
						var nazwa = czytelnik.GetName(i);
						w.Write((byte)nazwa.Length);
						w.Write(Encoding.Unicode.GetBytes(nazwa));
					}
					long wierszy = 0;
					for (; czytelnik.Read(); wierszy++)
					{
						w.Write((byte)0xD1);
						for (var i = 0; i < typy.Length; i++)
							PiszWartosc(w, typy[i], czytelnik.IsDBNull(i) ? null : czytelnik.GetValue(i));
					}
					Koniec(w, pZnacznikKonca == 0xFD ? (byte)0xFD : (byte)0xFF, 0x11, wierszy);
				} while (czytelnik.NextResult());
				Koniec(w, pZnacznikKonca, (ushort)(czytelnik.RecordsAffected >= 0 ? 0x10 : 0), Math.Max(0, czytelnik.RecordsAffected));
			}
		}
		catch (SqliteException e)
		{
			Blad(w, e.Message, pZnacznikKonca);
		}
	}

	static void PiszWartosc(BinaryWriter w, char pTyp, object pWartosc)
	{
		if (pTyp == 'D')
		{
			if (pWartosc == null)
			{
				w.Write((byte)0);
				return;
			}
			var liczba = Convert.ToDecimal(pWartosc, CultureInfo.InvariantCulture);
			// The value is rounded to a whole number and declared with scale 0, so the fractional
			// digits that SQL Server keeps in a decimal column are dropped.
			var bity = decimal.GetBits(decimal.Round(Math.Abs(liczba)));
			w.Write([17, (byte)(liczba < 0 ? 0 : 1)]);
			w.Write(bity[0]);
			w.Write(bity[1]);
			w.Write(bity[2]);
			w.Write(0);
		}
		else if (pTyp == 'I')
		{
			w.Write((byte)(pWartosc == null ? 0 : 4));
			if (pWartosc != null)
				w.Write(Convert.ToInt32(pWartosc, CultureInfo.InvariantCulture));
		}
		else if (pWartosc == null)
			w.Write(ulong.MaxValue);
		else
		{
			var bajty = Encoding.Unicode.GetBytes(Convert.ToString(pWartosc, CultureInfo.InvariantCulture));
			w.Write((ulong)bajty.Length);
			if (bajty.Length > 0)
			{
				w.Write(bajty.Length);
				w.Write(bajty);
			}
			w.Write(0);
		}
	}

	static void Blad(BinaryWriter w, string pTresc, byte pZnacznikKonca)
	{
		var nazwaSerwera = Encoding.Unicode.GetBytes("SqlServer");
		w.Write((byte)0xAA);
		w.Write((ushort)(4 + 1 + 1 + 2 + pTresc.Length * 2 + 1 + nazwaSerwera.Length + 1 + 4));
		// Every error is sent with number 50000 and severity 16, whatever SQLite reported.
		w.Write(50000);
		w.Write([1, 16]);
		w.Write((ushort)pTresc.Length);
		w.Write(Encoding.Unicode.GetBytes(pTresc));
		w.Write((byte)(nazwaSerwera.Length / 2));
		w.Write(nazwaSerwera);
		w.Write((byte)0);
		w.Write(1);
		Koniec(w, pZnacznikKonca, 0x02, 0);
	}

	static void Koniec(BinaryWriter w, byte pZnacznik, ushort pStatus, long pWierszy)
	{
		w.Write(pZnacznik);
		w.Write(pStatus);
		w.Write((ushort)0);
		w.Write(pWierszy);
	}
}
