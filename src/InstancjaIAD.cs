/*
 * Synchronises employee attributes from an SQL Server personnel database into Active Directory
 * user entries. An InstancjaIAD holds the settings for both sides. SynchronizujAsync first runs
 * Kontroluj to validate them, then reads the employees with one query and hands each row to
 * AktualizujUzytkownikaAD. That method opens its own directory connection through DajPolaczenie,
 * then compares and writes office, title, department and manager. Every step reports through
 * KomunikatyIAD collections merged into one result by inserting at index 0. The
 * _czyTrwaSynchronizacja flag keeps a second call on the same instance from starting while a run
 * is in progress, and CzyTest gates every directory commit.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Threading;
using System.Threading.Tasks;

namespace TeldaLin
{
    /// <summary>
    /// Model instancji (aktualizatora)
    /// </summary>
    public sealed class InstancjaIAD : ICloneable
    {
        /// <summary>
        /// Set while SynchronizujAsync runs and cleared in its finally block; a call that finds it
        /// set returns an empty message collection without touching either database.
        /// MemberwiseClone copies it, so a clone taken mid-run starts out marked as running.
        /// </summary>
        private bool _czyTrwaSynchronizacja = false;
        /// <summary>
        /// Shallow copy: strings, Gid, CzyTest and the running flag are copied as they are, so the
        /// clone keeps the same Gid as the original.
        /// </summary>
        public Object Clone()
        {
            InstancjaIAD i = (InstancjaIAD)this.MemberwiseClone();
            // Without this fresh list both objects would share one List<Int32>, because
            // MemberwiseClone copies only the reference; refilled element by element, numbers
            // added to or removed from the clone leave the original's list unchanged.
            i.Nrewidy = new List<Int32>();
            foreach (Int32 nr in this.Nrewidy)
                i.Nrewidy.Add(nr);
            return i;
        }
        /// <summary>
        /// Kopiuje instancję do nowego obiektu klasy <see cref="InstancjaIAD"/>
        /// </summary>
        /// <returns>Skopiowana instancja</returns>
        public InstancjaIAD Klonuj()
        {
            // Returns the same object as Clone, already cast, so callers avoid the cast from
            // Object.
            return (InstancjaIAD)Clone();
        }
        /// <summary>
        /// Metoda kontorluje poprawność uzupełnienia obiektu
        /// </summary>
        /// <param name="pCzyDokladnie">Czy dokładne sprawdzanie</param>
        /// <param name="pToken">Token</param>
        /// <returns>Komunikaty kontroli</returns>
        public KomunikatyIAD Kontroluj(bool pCzyDokladnie = false, CancellationToken pToken = new CancellationToken())
        {
            // Collects every problem found rather than stopping at the first, each tagged with the
            // property it refers to. A default instance with an empty StringPolaczenia yields
            // three errors (data source, catalog, user); blanking Domena, SciezkaLDAP and
            // Uzytkownik as well raises that to six.
            KomunikatyIAD komunikaty = new KomunikatyIAD();
            if (String.IsNullOrWhiteSpace(Domena))
            {
                komunikaty.Add(new KomunikatIAD(RodzajeKomunikatuIAD.Blad, "Nie określono domeny").UstawWlasciwosc(nameof(Domena)));
            }
            if (String.IsNullOrWhiteSpace(SciezkaLDAP))
            {
                komunikaty.Add(new KomunikatIAD(RodzajeKomunikatuIAD.Blad, "Nie określono ścieżki LDAP").UstawWlasciwosc(nameof(SciezkaLDAP)));
            }
            if (String.IsNullOrWhiteSpace(Uzytkownik))
            {
                komunikaty.Add(new KomunikatIAD(RodzajeKomunikatuIAD.Blad, "Nie określono użytkwonika").UstawWlasciwosc(nameof(Uzytkownik)));
            }
            SqlConnectionStringBuilder scsb;
            // A connection string the builder cannot parse is replaced by an empty builder, so a
            // malformed value is reported through the same data-source and catalog errors as a
            // missing one instead of throwing out of the check.
            try
            {
                scsb = new SqlConnectionStringBuilder(StringPolaczenia);
            }
            catch
            {
                scsb = new SqlConnectionStringBuilder();
            }
            if (String.IsNullOrWhiteSpace(scsb.DataSource))
            {
                komunikaty.Add(new KomunikatIAD(RodzajeKomunikatuIAD.Blad, "Nie określono źródła danych").UstawWlasciwosc(nameof(StringPolaczenia)));
            }
            if (String.IsNullOrWhiteSpace(scsb.InitialCatalog))
            {
                komunikaty.Add(new KomunikatIAD(RodzajeKomunikatuIAD.Blad, "Nie określono bazy danych").UstawWlasciwosc(nameof(StringPolaczenia)));
            }
            // A user name is required only for SQL authentication; with Integrated Security the
            // Windows identity is used and UserID may stay blank. No password is checked, neither
            // for SQL nor for the directory account.
            if (!scsb.IntegratedSecurity && String.IsNullOrWhiteSpace(scsb.UserID))
            {
                komunikaty.Add(new KomunikatIAD(RodzajeKomunikatuIAD.Blad, "Nie określono użytkownika").UstawWlasciwosc(nameof(StringPolaczenia)));
            }
            return komunikaty;
        }

        /// <summary>
        /// Uruchamia synchronizację danych pracownika w AD
        /// </summary>
        /// <param name="pCzyCichyTryb">Czy w cichym trybie</param>
        /// <param name="pToken">Token</param>
        /// <returns>Komunikaty po uruchomieniu synchronizacji</returns>
        public async Task<KomunikatyIAD> SynchronizujAsync(Boolean pCzyCichyTryb, CancellationToken pToken = new CancellationToken())
        {
            // A second caller during a run gets an empty KomunikatyIAD, with no start or end
            // messages and nothing written to the trail.
            if (_czyTrwaSynchronizacja)
                return new KomunikatyIAD();
            Int32 ilosc = 0;
            KomunikatyIAD rezultat = new KomunikatyIAD();
            // Taken before any work, so the elapsed time in the closing message covers validation,
            // the query and all directory updates.
            var start = DateTime.Now;
            _czyTrwaSynchronizacja = true;
            try
            {
                // The silent-mode note in the detail text comes from the global
                // UstawieniaIAD.CzyCichyTryb setting, not from the pCzyCichyTryb argument.
                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja,
                    $"Rozpoczęto synchronizację z AD: '{Domena}'", $"Rozpoczęto o {start:HH:mm:ss (yyyy.MM.dd)}{(UstawieniaIAD.CzyCichyTryb ? ", w cichym trybie" : String.Empty)}"));
                // Kontroluj's messages are merged in, and the CzyPozytywny flag of the object
                // Insert returns decides whether to go on. Returning here still passes through the
                // finally block, so a failed check still produces the closing message, the trail
                // entry and the trace output.
                if (!rezultat.Insert(0, Kontroluj(), false).CzyPozytywny)
                    return rezultat;
                // OpenAsync honours pToken, so a cancellation before the connection opens lands in
                // the OperationCanceledException handler below.
                using (SqlConnection polaczenie = new SqlConnection(StringPolaczenia))
                {
                    await polaczenie.OpenAsync(pToken);
                    // Selects K_K1 rows valid on the current day: DU must not be later than
                    // @DZIEN, and DR must be empty or not earlier. Both are compared as text, so
                    // they must share the parameter's year-month-day digit layout. Office, job
                    // title and department come from K_BKODY entries matched by trimmed,
                    // upper-cased code symbol under fixed KODNUM values. An empty source code
                    // skips its join, giving NULL and later an empty string. PRZEOCENY0 from
                    // K_OSOBY1 supplies the supervisor's number.
                    String tekstKomendy = @"SELECT A.NREWID,B.IMIE,B.NAZWISKO,C.TRESC OFFICE,D.TRESC JOB_TITLE,E.TRESC DEPARTMENT,F.PRZEOCENY0 FROM K_K1 A LEFT OUTER JOIN K_OSOBY B ON B.NREWID = A.NREWID LEFT OUTER JOIN K_BKODY C ON C.KODNUM = 54 AND LTRIM(RTRIM(UPPER(C.KODSYMB))) = LTRIM(RTRIM(UPPER(A.REGION))) AND A.REGION <> '' LEFT OUTER JOIN K_BKODY D ON D.KODNUM = 5 AND LTRIM(RTRIM(UPPER(D.KODSYMB))) = LTRIM(RTRIM(UPPER(A.ST))) AND A.ST <> '' LEFT OUTER JOIN K_BKODY E ON E.KODNUM = 2 AND LTRIM(RTRIM(UPPER(E.KODSYMB))) = LTRIM(RTRIM(UPPER(A.KM))) AND A.KM <> '' LEFT OUTER JOIN K_OSOBY1 F ON F.NREWID = A.NREWID WHERE A.DU <= @DZIEN AND (A.DR = '' OR A.DR >= @DZIEN)";
                    if (Nrewidy.Count > 0)
                    {
                        // Nrewidy holds Int32 values, so the joined text is only digits, minus
                        // signs and commas; for example {12, 305} gives " AND A.NREWID IN
                        // (12,305)". An empty list adds nothing, and every row valid today is
                        // processed.
                        tekstKomendy += $" AND A.NREWID IN ({String.Join(",", Nrewidy.ToArray())})";
                    }
                    using (SqlCommand komenda = new SqlCommand(tekstKomendy, polaczenie))
                    {
                        // The day is passed as an eight-digit year-month-day string to match the
                        // text comparison in the WHERE clause; DateTime.Today uses the local
                        // clock.
                        komenda.Parameters.AddWithValue("DZIEN", DateTime.Today.ToString("yyyyMMdd"));
                        // ExecuteReaderAsync receives no token, so cancellation is observed only
                        // while opening the connection and between rows.
                        using (SqlDataReader czytelnik = await komenda.ExecuteReaderAsync())
                        {
                            while (await czytelnik.ReadAsync())
                            {
                                // Checked once per row before any directory work, so cancellation
                                // takes effect after the current employee is finished; messages
                                // gathered so far are kept and a warning is added.
                                pToken.ThrowIfCancellationRequested();
                                // NREWID is read as Decimal; NULL becomes 0, which the
                                // positive-number test below treats as a row to skip.
                                var nrewid = (czytelnik["NREWID"] == DBNull.Value) ? 0 : (Decimal)czytelnik["NREWID"];
                                // Text columns map both DBNull and null to an empty string. The
                                // office, title and department values handed on are therefore
                                // never null from this path, and a missing code clears the
                                // attribute in the directory instead of leaving it alone.
                                var imie = (czytelnik["IMIE"] != DBNull.Value) ? (String)czytelnik["IMIE"] ?? String.Empty : String.Empty;
                                var nazwisko = (czytelnik["NAZWISKO"] != DBNull.Value) ? (String)czytelnik["NAZWISKO"] ?? String.Empty : String.Empty;
                                var office = (czytelnik["OFFICE"] != DBNull.Value) ? (String)czytelnik["OFFICE"] ?? String.Empty : String.Empty;
                                var jobTitle = (czytelnik["JOB_TITLE"] != DBNull.Value) ? (String)czytelnik["JOB_TITLE"] ?? String.Empty : String.Empty;
                                var department = (czytelnik["DEPARTMENT"] != DBNull.Value) ? (String)czytelnik["DEPARTMENT"] ?? String.Empty : String.Empty;
                                // A missing supervisor becomes 0, which makes
                                // AktualizujUzytkownikaAD skip the manager lookup and keep the
                                // current manager attribute.
                                var przelozony = (czytelnik["PRZEOCENY0"] == DBNull.Value) ? 0 : (Decimal)czytelnik["PRZEOCENY0"];
                                // Label used in every message about this employee; for nrewid 12
                                // and supervisor 0 it is "12 - " followed by surname, first name
                                // and "(kierownik 0)".
                                var nazwaPracownika = $"{nrewid} - {nazwisko} {imie} (kierownik {przelozony})";
                                // Only positive numbers are processed and counted; ilosc includes
                                // employees whose update failed but not skipped rows.
                                if (nrewid > 0)
                                {
                                    try
                                    {
                                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja, $"Synchronizacja pracownika: {nazwaPracownika}"));
                                        // Runs synchronously inside the read loop while the reader
                                        // stays open. It turns its own failures into messages, so
                                        // this catch handles only exceptions that escape it.
                                        var komunikaty = AktualizujUzytkownikaAD(nrewid, nazwaPracownika, office, jobTitle, department, przelozony);
                                        rezultat.Insert(0, komunikaty, false);
                                    }
                                    catch (Exception e)
                                    {
                                        // e.ToString() keeps the exception type, message and stack
                                        // trace in the detail text.
                                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Błąd podczas synchronizacji użytkownika: '{nazwaPracownika}' w AD", e.ToString()));
                                    }
                                    ilosc++;
                                }
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Comes from OpenAsync or the per-row cancellation check; the inner per-employee
                // catch does not intercept it, because that check runs outside the inner try.
                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Ostrzezenie, "Przerwano synchronizację na życzenie użytkwonika"));
            }
            catch (Exception e)
            {
                // Any other failure ends the run, such as a connection or query error, or a column
                // holding an unexpected type for its cast. Messages collected up to that point are
                // kept.
                rezultat.Insert(0, new KomunikatIAD(e));
            }
            finally
            {
                // Cleared before the trail write below, so the instance can run again even if that
                // write throws.
                _czyTrwaSynchronizacja = false;
                var koniec = DateTime.Now;
                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja,
                    $"Zakończono synchronizację z AD: '{Domena}'",
                    $"Zakończono o {koniec:HH:mm:ss (yyyy.MM.dd)}, w czasie: {(koniec - start).ToString("hh\\:mm\\:ss")}, przetwarzając {ilosc} pracowników"));
                // In silent mode nothing is written to the trail; the trace output below happens
                // in both modes.
                if (!pCzyCichyTryb)
                    await rezultat.WpiszDoSladuAsync($"Przeprowadzono synchronizację z AD: '{Domena}'", this);
                // Every collected message, including the closing one, goes to
                // System.Diagnostics.Trace as kind and title, with the detail on the next line.
                foreach (var k in rezultat)
                {
                    System.Diagnostics.Trace.WriteLine($"{k.Rodzaj}: {k.Tytul}\r\n{k.Tresc}");
                }
            }
            // The same collection the finally block completed is returned whether the run
            // finished, failed validation, failed or was cancelled.
            return rezultat;
        }
        /// <summary>
        /// Aktualizacja dnaych pracownika w Acive Directory
        /// </summary>
        /// <param name="pNrewid">Nrewid pracownika</param>
        /// <param name="pNazwaPracownika">Nazwa pracownika</param>
        /// <param name="pOffice">Office</param>
        /// <param name="pJobTitle">Job title</param>
        /// <param name="pDepartment">department</param>
        /// <returns>Komunikaty</returns>
        public KomunikatyIAD AktualizujUzytkownikaAD(Decimal pNrewid, String pNazwaPracownika, String pOffice, String pJobTitle, String pDepartment, Decimal pPrzelozony)
        {
            // Every failure below becomes an error message in this result instead of an exception,
            // so the caller's row loop keeps going.
            KomunikatyIAD rezultat = new KomunikatyIAD();
            try
            {
                using DirectoryEntry de = DajPolaczenie();

                // Stays null when pPrzelozony is not positive, or when the lookup finds no entry
                // or several. A null value makes the manager step further down leave the attribute
                // unchanged; the two lookup failures are each recorded as an error.
                String sciezkaPrzelozonego = null;
                if (pPrzelozony > 0)
                {
                    using DirectorySearcher dsPrzelozony = new DirectorySearcher(de)
                    {
                        Filter = $"(&(objectClass=user)(initials={pPrzelozony}))"
                    };
                    using SearchResultCollection wyszukanyPrzelozony = dsPrzelozony.FindAll();
                    // The supervisor is found through the same initials attribute that identifies
                    // employees; for supervisor 7 the filter is
                    // "(&(objectClass=user)(initials=7))".
                    if (wyszukanyPrzelozony.Count == 0)
                    {
                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o przełożonym (manager) użytkownika: '{pNazwaPracownika}' w AD.", $"Nie znaleziono przełożonego o numerze: '{pPrzelozony}'"));
                    }
                    else if (wyszukanyPrzelozony.Count == 1)
                    {
                        using DirectoryEntry deuPrzelozony = wyszukanyPrzelozony[0].GetDirectoryEntry();
                        // The manager attribute holds a distinguished name, so that is what gets
                        // written later, not the supervisor's number.
                        sciezkaPrzelozonego = deuPrzelozony.Properties["distinguishedName"]?.Value.ToString();
                    }
                    else
                    {
                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o przełożonym (manager) użytkownika: '{pNazwaPracownika}' w AD.", $"Znaleziono więcej niż jednego przełożonego o numerze: '{pPrzelozony}'"));
                    }
                }
                using DirectorySearcher ds = new DirectorySearcher(de)
                {
                    Filter = $"(&(objectClass=user)(initials={pNrewid}))"
                };
                // The employee is looked up the same way, by initials equal to pNrewid. Only a
                // single match is updated; zero or several matches produce an error and change
                // nothing.
                ds.PropertiesToLoad.Add("department");
                ds.PropertiesToLoad.Add("manager");
                ds.PropertiesToLoad.Add("physicalDeliveryOfficeName");
                ds.PropertiesToLoad.Add("title");
                using SearchResultCollection wyszukany = ds.FindAll();
                if (wyszukany.Count == 0)
                {
                    rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"W AD nie znaleziono użytkownika: '{pNazwaPracownika}'"));
                }
                else if (wyszukany.Count == 1)
                {
                    using DirectoryEntry dea = wyszukany[0].GetDirectoryEntry();
                    // Gets one line per attribute actually changed; its length decides which
                    // success message closes the update.
                    System.Text.StringBuilder logZmian = new System.Text.StringBuilder();
                    // Office, title and department share one scheme. A null value leaves the
                    // attribute alone and an empty one clears it. A missing value is created, and
                    // an existing one is overwritten only when it differs ignoring case, so
                    // "Biuro" and "BIURO" count as equal and cause no write.
                    if (pOffice != null)
                    {
                        if (String.IsNullOrEmpty(pOffice))
                        {
                            try
                            {
                                dea.Properties["physicalDeliveryOfficeName"].Clear();
                                // Each change is committed at once, one CommitChanges per
                                // attribute. With CzyTest set, which is the default, the change
                                // stays only on the in-memory entry, yet the log line is still
                                // written as if it had been saved.
                                if (!CzyTest)
                                    dea.CommitChanges();
                                logZmian.AppendLine($"Wyczyszczono zapis o biurze (physicalDeliveryOfficeName: '{pOffice}') użytkownika: '{pNazwaPracownika}' w AD, wartość: '{pOffice}' (W Komax brak określenia regionu na umowie o pracę)");
                            }
                            catch (Exception e)
                            {
                                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie wyczyszczono wpisu o biurze (physicalDeliveryOfficeName: '{pOffice}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas czyszczenia biura: {e}"));
                                // After the specific error is recorded the exception is rethrown.
                                // The outer catch then adds a second, general error, and the
                                // remaining attributes of this user are not processed.
                                throw;
                            }
                        }
                        else
                        {
                            // A count of 0 means the entry has no value yet, so the log line says
                            // created rather than updated.
                            if (dea.Properties["physicalDeliveryOfficeName"].Count == 0)
                            {
                                try
                                {
                                    dea.Properties["physicalDeliveryOfficeName"].Value = pOffice;
                                    if (!CzyTest)
                                        dea.CommitChanges();
                                    logZmian.AppendLine($"Utworzono zapis o biurze (physicalDeliveryOfficeName: '{pOffice}') użytkownika: '{pNazwaPracownika}' w AD, wartość: '{pOffice}'");
                                }
                                catch (Exception e)
                                {
                                    rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o biurze (physicalDeliveryOfficeName: '{pOffice}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas aktualizacji biura: {e}"));
                                    throw;
                                }
                            }
                            else
                            {
                                var stara = dea.Properties["physicalDeliveryOfficeName"][0].ToString();
                                // Only the first stored value is compared, upper-cased on both
                                // sides with the invariant culture.
                                if (stara?.ToUpperInvariant() != pOffice.ToUpperInvariant())
                                {
                                    try
                                    {
                                        dea.Properties["physicalDeliveryOfficeName"].Value = pOffice;
                                        if (!CzyTest)
                                            dea.CommitChanges();
                                        logZmian.AppendLine($"Zaktualizowano zapis o biurze (physicalDeliveryOfficeName: '{pOffice}') użytkownika: '{pNazwaPracownika}' w AD. Stara warość: '{stara}', nowa wartość: '{pOffice}'");
                                    }
                                    catch (Exception e)
                                    {
                                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o biurze (physicalDeliveryOfficeName '{pOffice}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas aktualizacji biura: {e}"));
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                    // The title attribute follows the office's steps: null skips, empty clears,
                    // missing creates, a case-insensitive difference overwrites.
                    if (pJobTitle != null)
                    {
                        if (String.IsNullOrEmpty(pJobTitle))
                        {
                            try
                            {
                                dea.Properties["title"].Clear();
                                if (!CzyTest)
                                    dea.CommitChanges();
                                logZmian.AppendLine($"Wyczyszczono zapis o stanowisku (title: '{pJobTitle}') użytkownika: '{pNazwaPracownika}' w AD, wartość: '{pJobTitle}' (W Komax brak określenia stanowiska na umowie o pracę)");
                            }
                            catch (Exception e)
                            {
                                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie wyczyszczono wpisu o stanowisku (title: '{pJobTitle}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas czyszczenia stanowiska: {e}"));
                                throw;
                            }
                        }
                        else
                        {
                            if (dea.Properties["title"].Count == 0)
                            {
                                try
                                {
                                    dea.Properties["title"].Value = pJobTitle;
                                    if (!CzyTest)
                                        dea.CommitChanges();
                                    logZmian.AppendLine($"Utworzono zapis o stanowisku (title: '{pJobTitle}') użytkownika: '{pNazwaPracownika}' w AD, wartość: '{pJobTitle}'");
                                }
                                catch (Exception e)
                                {
                                    rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o stanowisku (title: '{pJobTitle}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas aktualizacji stanowiska: {e}"));
                                    throw;
                                }
                            }
                            else
                            {
                                var stara = dea.Properties["title"][0].ToString();
                                if (stara?.ToUpperInvariant() != pJobTitle.ToUpperInvariant())
                                {
                                    try
                                    {
                                        dea.Properties["title"].Value = pJobTitle;
                                        if (!CzyTest)
                                            dea.CommitChanges();
                                        logZmian.AppendLine($"Zaktualizowano zapis o stanowisku (title: '{pJobTitle}') użytkownika: '{pNazwaPracownika}' w AD. Stara warość: '{stara}', nowa wartość: '{pJobTitle}'");
                                    }
                                    catch (Exception e)
                                    {
                                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o stanowisku (title: '{pJobTitle}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas aktualizacji stanowiska: {e}"));
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                    // The department attribute follows the same steps as office and title.
                    if (pDepartment != null)
                    {
                        if (String.IsNullOrEmpty(pDepartment))
                        {
                            try
                            {
                                dea.Properties["department"].Clear();
                                if (!CzyTest)
                                    dea.CommitChanges();
                                logZmian.AppendLine($"Wyczyszczono zapis o dziale (department: '{pDepartment}') użytkownika: '{pNazwaPracownika}' w AD, wartość: '{pDepartment}' (W Komax brak określenia komórki na umowie o pracę)");
                            }
                            catch (Exception e)
                            {
                                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie wyczyszczono wpisu o dziele (department: '{pDepartment}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas czyszczenia działu: {e}"));
                                throw;
                            }
                        }
                        else
                        {
                            if (dea.Properties["department"].Count == 0)
                            {
                                try
                                {
                                    dea.Properties["department"].Value = pDepartment;
                                    if (!CzyTest)
                                        dea.CommitChanges();
                                    logZmian.AppendLine($"Utworzono zapis o dziale (department: '{pDepartment}') użytkownika: '{pNazwaPracownika}' w AD, wartość: '{pDepartment}'");
                                }
                                catch (Exception e)
                                {
                                    rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o dziele (department: '{pDepartment}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas aktualizacji działu: {e}"));
                                    throw;
                                }
                            }
                            else
                            {
                                var stara = dea.Properties["department"][0].ToString();
                                if (stara?.ToUpperInvariant() != pDepartment.ToUpperInvariant())
                                {
                                    try
                                    {
                                        dea.Properties["department"].Value = pDepartment;
                                        if (!CzyTest)
                                            dea.CommitChanges();
                                        logZmian.AppendLine($"Zaktualizowano zapis o dziele (department: '{pDepartment}') użytkownika: '{pNazwaPracownika}' w AD. Stara warość: '{stara}', nowa wartość: '{pDepartment}'");
                                    }
                                    catch (Exception e)
                                    {
                                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o dziele (department: '{pDepartment}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas aktualizacji działu: {e}"));
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                    // Null means no unique supervisor was found for a positive number, or none was
                    // given, and the stored manager is kept.
                    if (sciezkaPrzelozonego != null)
                    {
                        // Reached only when the found supervisor's distinguishedName text is
                        // empty.
                        if (String.IsNullOrEmpty(sciezkaPrzelozonego))
                        {
                            try
                            {
                                dea.Properties["manager"].Clear();
                                if (!CzyTest)
                                    dea.CommitChanges();
                                logZmian.AppendLine($"Wyczyszczono zapis o przełożonym (manager: '{sciezkaPrzelozonego}') użytkownika: '{pNazwaPracownika}' w AD, wartość: '{pPrzelozony}' (Nie znaleziono przełożonego)");
                            }
                            catch (Exception e)
                            {
                                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie wyczyszczono wpisu o przełożonym (manager: '{sciezkaPrzelozonego}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas czyszczenia przełożonego: {e}"));
                                throw;
                            }
                        }
                        else
                        {
                            if (dea.Properties["manager"].Count == 0)
                            {
                                try
                                {
                                    dea.Properties["manager"].Value = sciezkaPrzelozonego;
                                    if (!CzyTest)
                                        dea.CommitChanges();
                                    logZmian.AppendLine($"Utworzono zapis o przełożonym (manager: '{sciezkaPrzelozonego}') użytkownika: '{pNazwaPracownika}' w AD, wartość: '{pPrzelozony}'");
                                }
                                catch (Exception e)
                                {
                                    rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o przełożonym (manager: '{sciezkaPrzelozonego}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas aktualizacji przełożonego: {e}"));
                                    throw;
                                }
                            }
                            else
                            {
                                // Distinguished names are compared case-insensitively, so one that
                                // differs only in letter case is not rewritten; the log shows the
                                // supervisor's number as the new value.
                                var stara = dea.Properties["manager"][0].ToString() ?? String.Empty;
                                if (sciezkaPrzelozonego?.ToUpperInvariant() != stara.ToUpperInvariant())
                                {
                                    try
                                    {
                                        dea.Properties["manager"].Value = sciezkaPrzelozonego;
                                        if (!CzyTest)
                                            dea.CommitChanges();
                                        logZmian.AppendLine($"Zaktualizowano zapis o przełożonym (manager: '{sciezkaPrzelozonego}') użytkownika: '{pNazwaPracownika}' w AD. Stara warość: '{stara}', nowa wartość: '{pPrzelozony}'");
                                    }
                                    catch (Exception e)
                                    {
                                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Nie zaktualizowano wpisu o przełożonym (manager '{sciezkaPrzelozonego}') użytkownika: '{pNazwaPracownika}' w AD.", $"Błąd podczas aktualizacji przełożonego: {e}"));
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                    // Both outcomes are Sukces. In test mode a non-empty log describes changes
                    // that were not committed.
                    if (logZmian.Length > 0)
                    {
                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Sukces, $"Zaktualizowano dane użytkownika: '{pNazwaPracownika}' w AD", logZmian.ToString()));
                    }
                    else
                    {
                        rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Sukces, $"Dane użytkownika: '{pNazwaPracownika}' w AD są aktualne", logZmian.ToString()));
                    }
                }
                else
                {
                    // Several directory entries share this initials value, and none of them is
                    // changed.
                    rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"W AD znaleziono więcej niż jednego użytkownika: '{pNazwaPracownika}'"));
                }
            }
            catch (DirectoryServicesCOMException e)
            {
                // Directory COM errors and all other exceptions produce the same message,
                // including exceptions rethrown after their attribute-specific message.
                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Błąd podczas aktualizacji użytkownika: '{pNazwaPracownika}' w AD", e.ToString()));
            }
            catch (Exception e)
            {
                rezultat.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Blad, $"Błąd podczas aktualizacji użytkownika: '{pNazwaPracownika}' w AD", e.ToString()));
            }
            return rezultat;
        }
        /// <summary>
        /// Metoda zwraca obiekt połączenia i autentykacji w AD
        /// </summary>
        private DirectoryEntry DajPolaczenie()
        {
            // The initializer replaces the constructor's Domena path with SciezkaLDAP, so the LDAP
            // path decides where searches start. Binding uses Uzytkownik and Haslo with secure
            // authentication. Each call creates a new entry, which the caller disposes.
            return new DirectoryEntry(Domena)
            {
                AuthenticationType = AuthenticationTypes.Secure,
                Path = SciezkaLDAP,
                Username = Uzytkownik,
                Password = Haslo
            };
        }

        /// <summary>
        /// Metoda zwraca tekst, na temat zawartości obiektu <see cref="InstancjaIAD"/>
        /// </summary>
        /// <returns>Opis obiektu <see cref="InstancjaIAD"/></returns>
        public override String ToString()
        {
            // Describes the settings for display or logging. Haslo is left out, and only
            // DataSource and InitialCatalog are taken from the connection string.
            var rezultat = $"CzyTest = '{CzyTest}'\r\nDomena = '{Domena}'\r\n" +
                $"Gid = '{Gid}'\r\n" +
                $"Nrewidy = '{String.Join(",", Nrewidy)}'\r\n" +
                $"SciezkaLDAP = '{SciezkaLDAP}'\r\nUzytkownik = '{Uzytkownik}'\r\n";
            try
            {
                // A data source SRV with catalog KADRY appears as "SRV\KADRY"; a connection string
                // that fails to parse drops this line without any message.
                SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder(StringPolaczenia);
                rezultat += $"StringPolaczenia = '{scsb.DataSource}\\{scsb.InitialCatalog}'\r\n";
            }
            catch { }
            return rezultat;
        }
        /// <summary>
        /// Czy tryb testowy
        /// </summary>
        public Boolean CzyTest { get; set; } = true;
        /// <summary>
        /// Domena
        /// </summary>
        public String Domena { get; set; } = "acme.office";
        /// <summary>
        /// Guid
        /// </summary>
        public Guid Gid { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Hasło
        /// </summary>
        public String Haslo { get; set; } = String.Empty;
        /// <summary>
        /// Nrewid
        /// </summary>
        public List<Int32> Nrewidy { get; set; } = new List<Int32>();
        /// <summary>
        /// Ścieżka LDAP
        /// </summary>
        public String SciezkaLDAP { get; set; } = "LDAP://CN=Users;DC=acme;DC=office";
        /// <summary>
        /// String połączenia
        /// </summary>
        public String StringPolaczenia { get; set; } = String.Empty;
        /// <summary>
        /// Użytkownik
        /// </summary>
        public String Uzytkownik { get; set; } = "Administrator";
    }
}
