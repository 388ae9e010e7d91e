/*
 * Reads command-line switches, loads the saved configurations, and then either runs one
 * synchronization without a window or opens the main form. A static session log and session id
 * hold state for the whole run, and new messages are inserted at index 0. After a silent run, the
 * log is written to the chosen configuration's trace and then reset with a new id. An extension
 * method maps message kinds to numeric entry codes.
 */
namespace TeldaLin {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Newtonsoft.Json;
    
    
    /// <summary>Funkcje i procedury elementów interfejsy graficznego</summary>
    internal static class Program {
        
        #region  PROPERTIES
        /// <summary>Globalny identyfikator bieżącej sesji</summary>
        public static System.Guid GidSesji {get; private set;} = System.Guid.NewGuid();
        
        /// <summary>Globalny rejestr komunikatów</summary>
        public static KomunikatyIAD LogSesji {get;} = new KomunikatyIAD();
        #endregion
        
        #region METHODS
        /// <summary>Główna procedura programu</summary>
        /// <param name="pParametry">Parametry wywołania aplikacji</param>
        [STAThread()]
        private static void Main(string[] pParametry) {
            // Declared outside the try block so the finally block can see which configuration ran.
            // It stays null in window mode, so nothing is flushed there.
            InstancjaIAD zIAD = null;
            try {
                #region PRZYGOTOWANIE

                // Stays null unless a /K: argument parses as a GUID. A later valid /K: argument
                // overwrites an earlier one.
                System.Guid? zIDIAD = null;

                if ((pParametry != null)) {
                    foreach (string zParametr in pParametry) {
                        // The comparison ignores case and surrounding spaces, so "/c" and " /C "
                        // also switch on silent mode.
                        if ((zParametr ?? string.Empty).ToUpperInvariant().Trim() == "/C") {
                                //// ... określenie trybu "cichego"
                                UstawieniaIAD.CzyCichyTryb = true;
    
                                //// przepisujemy informację z logu sesji do dziennika
                                LogSesji.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja, "Cichy tryb"));
    
                                System.Console.WriteLine("Cichy tryb");
                        }
                        else if ((zParametr ?? string.Empty).ToUpperInvariant().Trim().StartsWith("/K:")) {
                                //// odczyt gid
                                System.Guid zGidTmp;
                                // Substring(3) drops the three-character "/K:" prefix from the
                                // trimmed argument. Text that does not parse as a GUID is ignored
                                // without any message.
                                if (System.Guid.TryParse(zParametr.Trim().Substring(3), out zGidTmp)) {
                                    zIDIAD = zGidTmp;
    
                                    //// przepisujemy informację z logu sesji do dziennika
                                    LogSesji.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja, string.Format("Przekazano identyfikator konfiguracji: \'{0}\'", zIDIAD)));
    
                                    System.Console.WriteLine(string.Format("Przekazano identyfikator konfiguracji: \'{0}\'", zIDIAD));
                                }
                        }

                    }
                }

                // Configurations are loaded in both modes, before the silent-mode check.
                InstancjeIAD zInstancje = InstancjeIAD.Zaladuj();
                                //// cichy tryb - bez uruchamiania interfejsu
                                if (UstawieniaIAD.CzyCichyTryb) {
                                    // In silent mode without a valid /K: id, Obsluz logs the error
                                    // and the method returns. The finally block then writes
                                    // nothing, because zIAD is still null.
                                    if ((zIDIAD == null)) {
                                        //// logowanie błędu
                                        new System.Exception().Obsluz("Nie określono identyfikatora konfiguracji");
    
                                        return;
                                    }

                                    // A null result is treated as an unknown id by the check
                                    // below.
                                    zIAD = zInstancje[zIDIAD.Value];

                                    if ((zIAD == null)) {
                                        //// logowanie błędu
                                        new System.Exception().Obsluz(string.Format("Nie znaleziono konfiguracji o identyfikatorze: \'{0}\'", zIDIAD.Value));
                                        return;
                                    }
                                    //// przepisujemy informację z logu sesji do dziennika
                                    LogSesji.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja, string.Format("Uruchamianie synchronizacji wegług konfiguracji: {0}", zIAD)));
                                    // Task.Run moves the async synchronization onto a thread-pool
                                    // thread, and .Result blocks the STA main thread until it
                                    // finishes. The returned messages are inserted at the front of
                                    // the session log. The finally block records the end message
                                    // even if synchronization throws, and that exception then
                                    // reaches the outer catch.
                                    try {
                                        //// tu coś wykonujemy
                                        LogSesji.Insert(0, System.Threading.Tasks.Task.Run(() => zIAD.SynchronizujAsync(true, System.Threading.CancellationToken.None)).Result, false);
                                    }
                                    finally {
                                        //// przepisujemy informację z logu sesji do dziennika
                                        LogSesji.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja, string.Format("Zakończono synchronizację wegług konfiguracji: {0}", zIAD)));
                                    }
                                    return;
                                }
                                else {
                                    //// standardowo - interfejs
                                    Application.EnableVisualStyles();
                                    Application.SetCompatibleTextRenderingDefault(false);
                                    // Blocks until the main window closes.
                                    Application.Run(new OknoGlowneAplikacji());
                                }

                #endregion

            }
            catch (Exception zBlad) {
                //// loguj błąd
                zBlad.Obsluz("Ogólny błąd aplikacji");

            }
            finally {
                // Runs after success, after an early return or after a caught error. In silent
                // mode, once a configuration has been found, the log is flushed to that
                // configuration's trace.
                if (((zIAD != null) 
                            && (LogSesji.Count > 0))) {
                    //// przepisujemy informację z logu sesji do dziennika
                    ZapiszLogSesji(zIAD);

                }

            }
        }
        
        /// <summary>Zapisuje log sesji do śladu konfiguracji</summary>
        /// <param name="pUstawienia">Konfiguracja, do której śladu wpisywany jest log</param>
        public static void ZapiszLogSesji(InstancjaIAD pUstawienia) {
            // The closing message is added even when the log will not be written out;
            // InicjujLogSesji then discards it together with the rest.
            LogSesji.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja, string.Format("Zakończono sesję synchronizacji AD {0:yyyy.MM.dd HH:mm:ss}, gid sesji: \'{1}\'", System.DateTime.Now, GidSesji)));
            // Writing requires a non-blank connection string; otherwise the log is only cleared.
            // The Count check always passes here, because a message was just inserted.
            if (((pUstawienia != null) 
                        && (string.IsNullOrWhiteSpace(pUstawienia.StringPolaczenia) == false) 
                        && (LogSesji.Count > 0))) {
                //// przepisujemy informację z logu sesji do dziennika
                System.Threading.Tasks.Task.Run(() => LogSesji.WpiszDoSladuAsync("", pUstawienia)).Wait();
            }
            // Clearing always happens, whether or not the log was written, so the next session
            // starts fresh.
            InicjujLogSesji();
        }
        
        /// <summary>Inicjuje log sessji (czyści)</summary>
        public static void InicjujLogSesji() {
            LogSesji.Clear();
            // Each session after a reset gets its own id, while the first session uses the id from
            // the property initializer.
            GidSesji = System.Guid.NewGuid();
            LogSesji.Insert(0, new KomunikatIAD(RodzajeKomunikatuIAD.Informacja, string.Format("Rozpoczęto sesję synchronizacji AD {0:yyyy.MM.dd HH:mm:ss}, gid sesji: \'{1}\'", System.DateTime.Now, GidSesji)));
        }
        #endregion
    }
    
    /// <summary>
    /// Maps message kinds to entry numbers: error 0, warning 1, information 2, success 4. Any other
    /// value falls back to 2, the same as information.
    /// </summary>
    public static class RodzajeKomunikatuIADRozszerzenia {
        public static int DajNumerWpisu(this RodzajeKomunikatuIAD pRodzaj) {
            switch (pRodzaj) {
                case RodzajeKomunikatuIAD.Blad:
                    return 0;
                case RodzajeKomunikatuIAD.Informacja:
                    return 2;
                case RodzajeKomunikatuIAD.Sukces:
                    return 4;
                case RodzajeKomunikatuIAD.Ostrzezenie:
                    return 1;
                default:
                    return 2;
            }
        }
    }
}
