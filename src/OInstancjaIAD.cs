/*
 * Edits an InstancjaIAD object in a dialog. Text boxes and the check box are data-bound to its
 * properties, and the connection string is edited through a PropertyGrid over a
 * SqlConnectionStringBuilder. Every edit is written to the object at once and then Kontroluj
 * re-runs validation, which marks the offending controls through the ErrorProvider. Closing with
 * OK is allowed only when validation passes and a test SQL connection opens; otherwise closing is
 * cancelled and the reason stays in the status label. The object comes from the parameterized
 * constructor, and without it OnLoad sets up nothing.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;

namespace TeldaLin
{
	public partial class OInstancjaIAD : Form
	{

		/// <summary>
		/// Captured in OnLoad on the UI thread; the FormClosing handler marshals every UI update
		/// through it.
		/// </summary>
		Dispatcher _dyspozytor;
		/// <summary>
		/// The PropertyGrid edits this builder directly; its ConnectionString is copied back to the
		/// object after every change.
		/// </summary>
		SqlConnectionStringBuilder _budowniczy;
		readonly InstancjaIAD _instancjaIAD;

		public OInstancjaIAD()
		{
			InitializeComponent();
		}

		public OInstancjaIAD(InstancjaIAD pInstancjaIAD) : this()
		{
			_instancjaIAD = pInstancjaIAD ?? throw new ArgumentNullException();
		}

		private bool Kontroluj()
		{
			// Old marks are cleared first so a field that is now correct loses its error icon.
			_blad.Clear();
			KomunikatyIAD komunikaty = _instancjaIAD.Kontroluj(false, default(CancellationToken));
			foreach (KomunikatIAD komunikat in komunikaty)
			{
				// Each message is searched for from the form itself, so any nested control can be
				// marked.
				UstawKomunikat(this, komunikat);
			}
			return komunikaty.CzyPozytywny;
		}

		private void NrewidyFormat(object sender, ConvertEventArgs e)
		{
			if (e.DesiredType == typeof(string) && e.Value is System.Collections.Generic.List<int> nrewidy)
			{
				// For example, a list holding 3 and 7 is shown as "3,7".
				e.Value = string.Join(",", nrewidy);
			}
		}

		private void NrewidyParse(object sender, ConvertEventArgs e)
		{
			if (e.DesiredType == typeof(System.Collections.Generic.List<int>) && e.Value is string tekst)
			{
				if (string.IsNullOrWhiteSpace(tekst))
				{
					e.Value = new System.Collections.Generic.List<int>();
					return;
				}

				// Pieces that do not parse or are not positive are dropped silently: "3, x,-2,7"
				// gives 3 and 7, and ",,," gives an empty list.
				string[] czesci = tekst.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (czesci == null || czesci.Length == 0)
				{
					e.Value = new System.Collections.Generic.List<int>();
					return;
				}

				System.Collections.Generic.List<int> nrewidy = new System.Collections.Generic.List<int>();
				foreach (string czesc in czesci)
				{
					if (int.TryParse(czesc, out int wartosc) && wartosc > 0)
					{
						nrewidy.Add(wartosc);
					}
				}

				e.Value = nrewidy;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (DesignMode || _instancjaIAD == null) return;
			try 
			{
				// A stored connection string that cannot be parsed falls back to an empty builder
				// so the dialog still opens.
				_budowniczy = new SqlConnectionStringBuilder(_instancjaIAD.StringPolaczenia);
			}
			catch 
			{
				_budowniczy = new SqlConnectionStringBuilder();
			}

			_anulujPrzycisk.DialogResult = DialogResult.Cancel;
			_dyspozytor = Dispatcher.CurrentDispatcher;
			_zapiszPrzycisk.DialogResult = DialogResult.OK;
			this.AcceptButton = _zapiszPrzycisk;
			this.CancelButton = _anulujPrzycisk;
			_czyTest.DataBindings.Add("Checked", _instancjaIAD, nameof(_instancjaIAD.CzyTest));
			_domena.DataBindings.Add("Text", _instancjaIAD, nameof(_instancjaIAD.Domena));
			_gid.DataBindings.Add("Text", _instancjaIAD, nameof(_instancjaIAD.Gid));
			_haslo.DataBindings.Add("Text", _instancjaIAD, nameof(_instancjaIAD.Haslo));
			_sciezkaLDAP.DataBindings.Add("Text", _instancjaIAD, nameof(_instancjaIAD.SciezkaLDAP));
			_stringPolaczenia.SelectedObject = _budowniczy;
			// The PropertyGrid has no binding, so this Tag lets UstawKomunikat match messages
			// about the connection string to it.
			_stringPolaczenia.Tag = nameof(_instancjaIAD.StringPolaczenia);
			_uzytkownik.DataBindings.Add("Text", _instancjaIAD, nameof(_instancjaIAD.Uzytkownik));
			// No TextChanged handler is attached to this field, so its value reaches the object
			// only through the binding's own update and does not re-run validation by itself.
			System.Windows.Forms.Binding nrewidyBinding = new Binding("Text", _instancjaIAD, nameof(_instancjaIAD.Nrewidy), true);
			nrewidyBinding.Format += NrewidyFormat;
			nrewidyBinding.Parse += NrewidyParse;
			_nrewidy.DataBindings.Add(nrewidyBinding);
			_czyTest.CheckedChanged += (sender, args) =>
			{
				// Each handler uses DataBindings[0], the single binding added above, and writes it
				// before validating so Kontroluj sees the current value.
				_czyTest.DataBindings[0].WriteValue();
				Kontroluj();
			};
			_domena.TextChanged += (sender, args) =>
			{
				_domena.DataBindings[0].WriteValue();
				Kontroluj();
			};
			_haslo.TextChanged += (sender, args) =>
			{
				_haslo.DataBindings[0].WriteValue();
				Kontroluj();
			};
			_sciezkaLDAP.TextChanged += (sender, args) =>
			{
				_sciezkaLDAP.DataBindings[0].WriteValue();
				Kontroluj();
			};
			_stringPolaczenia.PropertyValueChanged += (sender, args) =>
			{
				_instancjaIAD.StringPolaczenia = _budowniczy.ConnectionString;
				Kontroluj();
			};
			_uzytkownik.TextChanged += (sender, args) =>
			{
				_uzytkownik.DataBindings[0].WriteValue();
				Kontroluj();
			};
			this.Shown += (sender, args) =>
			{
				// Validates once on first display so existing errors are visible immediately.
				Kontroluj();
			};
			this.FormClosing += (sender, args) =>
			{
				// Only the Zapisz path runs the checks; Anuluj closes without them.
				if (this.DialogResult == DialogResult.OK)
				{
					_dyspozytor.Invoke(() => _informacja.Text = string.Empty);
					_dyspozytor.Invoke(() => _informacja.Refresh());
					_dyspozytor.Invoke(() => this.Cursor = Cursors.WaitCursor);
					_dyspozytor.Invoke(() => Cursor.Show());
					try
					{
						// Sprawdzanie spójności właściwości obiektu InstancjaIAD pod kontem Komunikatów
						_dyspozytor.Invoke(() => _informacja.Text = "Kontrola konfiguracji, proszę czekać...");
						_dyspozytor.Invoke(() => _informacja.Refresh());
						bool czyPozytywny = Kontroluj();
						if (!czyPozytywny)
						{
							_dyspozytor.Invoke(() => _informacja.Text = "Konfiguracja jest błędna");
							_dyspozytor.Invoke(() => _informacja.Refresh());
							args.Cancel = true;
							return;
						}

						// Próba nawiązania testowego połączenia z serwerem MSSQL
						try
						{
							_dyspozytor.Invoke(() => _informacja.Text = "Trwa test połączenia z serwerem MSSQL, proszę czekać...");
							_dyspozytor.Invoke(() => _informacja.Refresh());
							// Waits one second synchronously before connecting.
							Task.Delay(1000).Wait();

							// The connection is opened and disposed at once; any exception's
							// message is shown and closing is cancelled.
							using (SqlConnection polaczenie = new SqlConnection(_instancjaIAD.StringPolaczenia))
							{
								polaczenie.Open();
							}
						}
						catch (Exception x)
						{
							_dyspozytor.Invoke(() => _informacja.Text = x.Message);
							_dyspozytor.Invoke(() => _informacja.Refresh());
							args.Cancel = true;
						}
					}
					finally
					{
						// A refused save keeps its reason on screen.
						if (!args.Cancel)
							_dyspozytor.Invoke(() => _informacja.Text = string.Empty);
						_dyspozytor.Invoke(() => _informacja.Refresh());
						// Runs whether or not closing was cancelled, so the wait cursor is always
						// reset.
						_dyspozytor.Invoke(() => this.Cursor = Cursors.Default);
					}
				}
			};
		}

		private void GdyFormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void UstawKomunikat(Control pRodzic, KomunikatIAD pKomunikat)
		{
			//Ta metoda rekurencyjnie obiega komponenty okna w poszukiwaniu źródła komunikatu
			if (pKomunikat == null || string.IsNullOrWhiteSpace(pKomunikat.Wlasciwosc)) return;

			// A control matches when its first binding's field name or its string Tag equals the
			// message's property; matching continues through all children, so several controls can
			// be marked.
			if (pRodzic.DataBindings.Count > 0 && pRodzic.DataBindings[0].BindingMemberInfo.BindingField == pKomunikat.Wlasciwosc)
			{
				_blad.SetError(pRodzic, pKomunikat.Tytul);
			}
			else if (pRodzic.Tag is string sciezka && sciezka == pKomunikat.Wlasciwosc)
			{
				_blad.SetError(pRodzic, pKomunikat.Tytul);
			}

			//Sprawdzanie komunikatu, obiega wszystkie elementy interfejsu
			foreach (Control kontrolka in pRodzic.Controls)
			{
				UstawKomunikat(kontrolka, pKomunikat);
			}
		}

	}
}
