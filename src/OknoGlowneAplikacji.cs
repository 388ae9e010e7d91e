/*
 * Main window that lists the saved InstancjaIAD configurations in a grid and lets the user add,
 * edit, delete and synchronize them. The grid binds through a BindingSource to the form's one
 * InstancjeIAD list, which Odswiez refills from InstancjeIAD.Zaladuj, first on Shown, after OnLoad
 * has created that BindingSource. Dodaj, Edytuj and Usun each change the list, persist it with
 * Zapisz and reload it with Odswiez.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TeldaLin
{
	public partial class OknoGlowneAplikacji : Form
	{
		private readonly InstancjeIAD _instancje = new InstancjeIAD();
		private BindingSource _zrodlo;

		public OknoGlowneAplikacji()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Being async void, it must catch its own errors: a failing SynchronizujAsync and a
		/// failure while showing the result dialog both go to Obsluz. Nothing happens unless
		/// exactly one bound row is selected.
		/// </summary>
		private async void UruchomSynchronizacje()
		{
			if (_siatka.SelectedRows.Count == 1)
			{
				var wybrany = _siatka.SelectedRows[0].DataBoundItem as InstancjaIAD;
				if (wybrany != null)
				{
					try
					{
						KomunikatyIAD komunikaty = await wybrany.SynchronizujAsync(false);
						using (var okienko = new OKomunikatyIAD(komunikaty))
						{
							okienko.ShowDialog(this);
						}
					}
					catch (Exception wyjatek)
					{
						wyjatek.Obsluz("Nie można uruchomić synchronizacji");
					}
				}
			}
		}

		private void Dodaj()
		{
			try
			{
				var nowaInstancja = new InstancjaIAD();
				// The same nowaInstancja goes back into the dialog after a duplicate-domain
				// warning, so the user's input is kept; only Cancel or a successful save leaves
				// the loop.
				while (true)
				{
					using (var okienko = new OInstancjaIAD(nowaInstancja))
					{
						if (okienko.ShowDialog(this) == DialogResult.OK)
						{
							// A null lookup by domain is taken to mean that no configuration uses
							// this domain yet.
							if (_instancje[nowaInstancja.Domena] == null)
							{
								_instancje.Add(nowaInstancja);
								_instancje.Zapisz();
								Odswiez(nowaInstancja.Gid);
								break;
							}
							else
							{
								MessageBox.Show(
									this,
									"Istnieje już instancja dla domeny: '" + nowaInstancja.Domena + "'",
									"Uwaga:",
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
								);
							}
						}
						else
						{
							break;
						}
					}
				}
			}
			catch (Exception wyjatek)
			{
				wyjatek.Obsluz("Nie można dodać konfiguracji");
			}
			finally
			{
				_siatka.Focus();
			}
		}

		private void Edytuj()
		{
			if (_siatka.SelectedRows.Count == 1)
			{
				try
				{
					InstancjaIAD wybrany = _siatka.SelectedRows[0].DataBoundItem as InstancjaIAD;
					if (wybrany != null)
					{
						// The row's object is looked up again by Gid in the list; if it is not
						// found there or by IndexOf, the list is reloaded instead of being edited.
						wybrany = _instancje[wybrany.Gid];
						if (wybrany != null)
						{
							int index = _instancje.IndexOf(wybrany);
							if (0<=index)
							{
								// The dialog edits the clone, so Cancel leaves the listed item
								// untouched; only a save puts the clone at the index found above.
								wybrany = wybrany.Klonuj();
								while (true)
								{
									using (var okienko = new OInstancjaIAD(wybrany))
									{
										if (okienko.ShowDialog(this) == DialogResult.OK)
										{
											// A domain already in use is accepted only when it
											// belongs to this same Gid, so leaving the domain
											// unchanged is not reported as a duplicate.
											if (_instancje[wybrany.Domena] == null || _instancje[wybrany.Domena].Gid == wybrany.Gid)
											{
												_instancje[index] = wybrany;
												_instancje.Zapisz();
												Odswiez(wybrany.Gid);
												break;
											}
											else
											{
												MessageBox.Show(
													this,
													"Istnieje już instancja dla domeny: '" + wybrany.Domena + "'",
													"Uwaga:",
													MessageBoxButtons.OK,
													MessageBoxIcon.Warning
												);
											}
										}
										else
										{
											break;
										}
									}
								}
							}
							else
							{ // - nietypowa, ale ...
								Odswiez();
							}
						}
						else
						{ // - nietypowa, ale ...
							Odswiez();
						}
					}
					else
					{ // - nietypowa, ale ...
						Odswiez();
					}
				}
				catch (Exception wyjatek)
				{
					wyjatek.Obsluz("Nie można edytować konfiguracji");
				}
				finally
				{
					_siatka.Focus();
				}
			}
		}

		/// <summary>
		/// Binding is suspended while the list contents are replaced, and ResetBindings(true) tells
		/// the grid the metadata may have changed. With a Gid given, such as the new item's after
		/// Dodaj, the first row bound to it is selected; with none, the grid keeps its own
		/// selection.
		/// </summary>
		private void Odswiez(Guid? pGid=null)
		{
			_zrodlo.SuspendBinding();
			_instancje.Zastap(InstancjeIAD.Zaladuj(), false);
			_zrodlo.ResetBindings(true);
			_zrodlo.ResumeBinding();
			if (pGid != null)
			{
				foreach (DataGridViewRow wiersz in _siatka.Rows)
				{
					InstancjaIAD pozycja = wiersz.DataBoundItem as InstancjaIAD;
					if (pozycja != null && pozycja.Gid == pGid.Value)
					{
						wiersz.Selected = true;
						break;
					}
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			_koniecPrzycisk.DialogResult = DialogResult.Cancel;
			_zrodlo = new BindingSource(_instancje, null);

			CancelButton = _koniecPrzycisk;
			Text += " (" + UstawieniaIAD.PlikUstawien + ")";

			_dodajPrzycisk.Click += (sender, args) => { Dodaj(); };
			_edytujPrzycisk.Click += (sender, args) => { Edytuj(); };
			_koniecPrzycisk.Click += (sender, args) => { Close(); };
			_uruchomSynchronizacjeEMK.Click += (sender, args) => { UruchomSynchronizacje(); };
			_usunPrzycisk.Click += (sender, args) => { Usun(); };
			_wersjaNapis.Text = "Wersja: " + Application.ProductVersion;

			// The first load waits for Shown, when the BindingSource exists and the grid is on
			// screen.
			Shown += (sender, args) => { Odswiez(); };

			_siatka.MultiSelect = false;
			_siatka.AllowUserToResizeRows = false;
			_siatka.EditMode = DataGridViewEditMode.EditProgrammatically;
			_siatka.RowHeadersVisible = false;
			_siatka.AutoGenerateColumns = false;
			_siatka.ReadOnly = true;
			_siatka.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			_siatka.ContextMenuStrip = _menuKontekstowe;
			_siatka.Columns.Add(new DataGridViewTextBoxColumn() { AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells, DataPropertyName = "Domena", HeaderText = "Domena" });
			_siatka.Columns.Add(new DataGridViewTextBoxColumn() { AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells, DataPropertyName = nameof(InstancjaIAD.SciezkaLDAP), HeaderText = nameof(InstancjaIAD.SciezkaLDAP) });
			// This third column is bound to nothing; with Fill sizing and an empty header it takes
			// up the remaining width.
			_siatka.Columns.Add(new DataGridViewTextBoxColumn() { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, HeaderText = string.Empty });

			_siatka.DataSource = _zrodlo;

			_siatka.CellDoubleClick += (sender, args) => { Edytuj(); };
		}//OnLoad

		private void Usun()
		{
			if (_siatka.SelectedRows.Count == 1)
			{
				try
				{
					InstancjaIAD wybrany = _siatka.SelectedRows[0].DataBoundItem as InstancjaIAD;
					if (wybrany != null)
					{
						wybrany = _instancje[wybrany.Gid];
						if (wybrany != null)
						{
							// Button2 makes No the default answer, so Enter does not delete; after
							// Yes the item is removed, the list saved and then reloaded from
							// storage.
							if (MessageBox.Show(
								this,
								"Czy na pewno chcesz usunąć konfigurację dla domeny: '" + wybrany.Domena + "'?",
								"Odpowiedz na pytanie:",
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button2
								) == DialogResult.Yes)
							{
								_instancje.Remove(wybrany);
								_instancje.Zapisz();
								Odswiez();
							}
						}
						else // - nietypowa, ale ...
							Odswiez();
					}
					else // - nietypowa, ale ...
						Odswiez();
				}
				catch (Exception wyjatek)
				{
					wyjatek.Obsluz("Nie można usunąć konfiguracji");
				}
				finally
				{
					_siatka.Focus();
				}
			}
		}
	}
}
