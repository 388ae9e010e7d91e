/*
 * Shows a list of KomunikatIAD messages in a read-only grid with Rodzaj and Tytuł columns, and
 * puts the Tresc of the selected message into the multiline text box below it. The constructor
 * hands the given messages to the form's own KomunikatyIAD through Zastap, and OnLoad binds that
 * list through a BindingSource, so the grid sees the messages only once the form loads.
 */
using System;
using System.Windows.Forms;

namespace TeldaLin
{
	public partial class OKomunikatyIAD : Form
	{
		private readonly KomunikatyIAD _komunikaty = new KomunikatyIAD();
		private BindingSource _zrodlo = null;

		public OKomunikatyIAD()
		{
			InitializeComponent();
		}

		public OKomunikatyIAD(KomunikatyIAD pKomunikaty)
			: this()
		{
			_komunikaty.Zastap(pKomunikaty, false);
		}

		public void Drukuj()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			_drukujPrzycisk.Click += (sender, args) => { Drukuj(); };
			_koniecPrzycisk.DialogResult = DialogResult.Cancel;
			_zrodlo = new BindingSource(_komunikaty, null);

			CancelButton = _koniecPrzycisk;
			Text = UstawieniaIAD.Tytul + " (rezultat)";

			_siatka.AllowUserToResizeRows = false;
			_siatka.AutoGenerateColumns = false;
			_siatka.EditMode = DataGridViewEditMode.EditProgrammatically;
			_siatka.MultiSelect = false;
			_siatka.ReadOnly = true;
			_siatka.RowHeadersVisible = false;
			_siatka.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			_siatka.Columns.Add(new DataGridViewTextBoxColumn() { AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells, DataPropertyName = "Rodzaj", HeaderText = "Rodzaj", Name = "Rodzaj", });
			_siatka.Columns.Add(new DataGridViewTextBoxColumn() { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, DataPropertyName = "Tytul", HeaderText = "Tytuł", Name = "Tytul", });
			_siatka.DataSource = _zrodlo;
			_siatka.SelectionChanged += (sender, args) => { WyswietlTresc(); };

			// Shown refreshes the text once more so the box matches whichever row the grid
			// selected on first display.
			Shown += (sender, args) => { WyswietlTresc(); };
		}

		/// <summary>
		/// With MultiSelect off, at most one row can be selected; no selection, or a row not bound
		/// to a KomunikatIAD, clears the box.
		/// </summary>
		private void WyswietlTresc()
		{
			if (_siatka.SelectedRows.Count == 1)
			{
				var wybrany = _siatka.SelectedRows[0].DataBoundItem as KomunikatIAD;
				if (wybrany != null)
				{
					_trescPole.Text = wybrany.Tresc;
				}
				else
				{
					_trescPole.Clear();
				}
			}
			else
			{
				_trescPole.Clear();
			}
		}
	}
}
