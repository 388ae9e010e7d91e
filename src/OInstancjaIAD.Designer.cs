namespace TeldaLin
{
	partial class OInstancjaIAD
	{
		/// <summary>
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel _dolnaTabela;
		private System.Windows.Forms.Button _anulujPrzycisk;
		private System.Windows.Forms.Button _zapiszPrzycisk;
		private System.Windows.Forms.TableLayoutPanel _tabelaUkladu;
		private System.Windows.Forms.TextBox _gid;
		private System.Windows.Forms.Label _gidNapis;
		private System.Windows.Forms.TextBox _domena;
		private System.Windows.Forms.Label _domenaNapis;
		private System.Windows.Forms.Label _sciezkaLDAPNapis;
		private System.Windows.Forms.TextBox _sciezkaLDAP;
		private System.Windows.Forms.TextBox _uzytkownik;
		private System.Windows.Forms.Label _uzytkownikNapis;
		private System.Windows.Forms.TextBox _haslo;
		private System.Windows.Forms.Label _hasloNapis;
		private System.Windows.Forms.TextBox _nrewidy;
		private System.Windows.Forms.Label _stringPolaczeniaNapis;
		private System.Windows.Forms.Label _nrewidyNapis;
		private System.Windows.Forms.CheckBox _czyTest;
		private System.Windows.Forms.PropertyGrid _stringPolaczenia;
		private System.Windows.Forms.ErrorProvider _blad;
		private System.Windows.Forms.Label _informacja;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Wyczyść wszystkie używane zasoby.
		/// </summary>
		/// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kod generowany przez Projektanta formularzy systemu Windows

		/// <summary>
		/// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
		/// jej zawartości w edytorze kodu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OInstancjaIAD));
			this._dolnaTabela = new System.Windows.Forms.TableLayoutPanel();
			this._zapiszPrzycisk = new System.Windows.Forms.Button();
			this._anulujPrzycisk = new System.Windows.Forms.Button();
			this._informacja = new System.Windows.Forms.Label();
			this._tabelaUkladu = new System.Windows.Forms.TableLayoutPanel();
			this._nrewidyNapis = new System.Windows.Forms.Label();
			this._haslo = new System.Windows.Forms.TextBox();
			this._hasloNapis = new System.Windows.Forms.Label();
			this._uzytkownik = new System.Windows.Forms.TextBox();
			this._uzytkownikNapis = new System.Windows.Forms.Label();
			this._sciezkaLDAPNapis = new System.Windows.Forms.Label();
			this._domena = new System.Windows.Forms.TextBox();
			this._domenaNapis = new System.Windows.Forms.Label();
			this._gid = new System.Windows.Forms.TextBox();
			this._gidNapis = new System.Windows.Forms.Label();
			this._sciezkaLDAP = new System.Windows.Forms.TextBox();
			this._nrewidy = new System.Windows.Forms.TextBox();
			this._stringPolaczeniaNapis = new System.Windows.Forms.Label();
			this._stringPolaczenia = new System.Windows.Forms.PropertyGrid();
			this._czyTest = new System.Windows.Forms.CheckBox();
			this._blad = new System.Windows.Forms.ErrorProvider(this.components);
			this._dolnaTabela.SuspendLayout();
			this._tabelaUkladu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._blad)).BeginInit();
			this.SuspendLayout();
			// 
			// _dolnaTabela
			// 
			this._dolnaTabela.AutoSize = true;
			this._dolnaTabela.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._dolnaTabela.ColumnCount = 3;
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._dolnaTabela.Controls.Add(this._zapiszPrzycisk, 1, 0);
			this._dolnaTabela.Controls.Add(this._anulujPrzycisk, 2, 0);
			this._dolnaTabela.Controls.Add(this._informacja, 0, 0);
			this._dolnaTabela.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._dolnaTabela.Location = new System.Drawing.Point(0, 632);
			this._dolnaTabela.Name = "_dolnaTabela";
			this._dolnaTabela.RowCount = 1;
			this._dolnaTabela.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._dolnaTabela.Size = new System.Drawing.Size(584, 29);
			this._dolnaTabela.TabIndex = 1;
			// 
			// _zapiszPrzycisk
			// 
			this._zapiszPrzycisk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._zapiszPrzycisk.Location = new System.Drawing.Point(425, 3);
			this._zapiszPrzycisk.Name = "_zapiszPrzycisk";
			this._zapiszPrzycisk.Size = new System.Drawing.Size(75, 23);
			this._zapiszPrzycisk.TabIndex = 0;
			this._zapiszPrzycisk.Text = "&Zapisz";
			this._zapiszPrzycisk.UseVisualStyleBackColor = true;
			// 
			// _anulujPrzycisk
			// 
			this._anulujPrzycisk.Location = new System.Drawing.Point(506, 3);
			this._anulujPrzycisk.Name = "_anulujPrzycisk";
			this._anulujPrzycisk.Size = new System.Drawing.Size(75, 23);
			this._anulujPrzycisk.TabIndex = 1;
			this._anulujPrzycisk.Text = "&Anuluj";
			this._anulujPrzycisk.UseVisualStyleBackColor = true;
			// 
			// _informacja
			// 
			this._informacja.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._informacja.AutoSize = true;
			this._informacja.Location = new System.Drawing.Point(3, 8);
			this._informacja.Name = "_informacja";
			this._informacja.Size = new System.Drawing.Size(16, 13);
			this._informacja.TabIndex = 2;
			this._informacja.Text = "...";
			// 
			// _tabelaUkladu
			// 
			this._tabelaUkladu.ColumnCount = 3;
			this._tabelaUkladu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tabelaUkladu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tabelaUkladu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._tabelaUkladu.Controls.Add(this._nrewidyNapis, 0, 5);
			this._tabelaUkladu.Controls.Add(this._haslo, 1, 4);
			this._tabelaUkladu.Controls.Add(this._hasloNapis, 0, 4);
			this._tabelaUkladu.Controls.Add(this._uzytkownik, 1, 3);
			this._tabelaUkladu.Controls.Add(this._uzytkownikNapis, 0, 3);
			this._tabelaUkladu.Controls.Add(this._sciezkaLDAPNapis, 0, 2);
			this._tabelaUkladu.Controls.Add(this._domena, 1, 1);
			this._tabelaUkladu.Controls.Add(this._domenaNapis, 0, 1);
			this._tabelaUkladu.Controls.Add(this._gid, 1, 0);
			this._tabelaUkladu.Controls.Add(this._gidNapis, 0, 0);
			this._tabelaUkladu.Controls.Add(this._sciezkaLDAP, 1, 2);
			this._tabelaUkladu.Controls.Add(this._nrewidy, 1, 5);
			this._tabelaUkladu.Controls.Add(this._stringPolaczeniaNapis, 0, 8);
			this._tabelaUkladu.Controls.Add(this._stringPolaczenia, 0, 9);
			this._tabelaUkladu.Controls.Add(this._czyTest, 1, 6);
			this._tabelaUkladu.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabelaUkladu.Location = new System.Drawing.Point(0, 0);
			this._tabelaUkladu.Name = "_tabelaUkladu";
			this._tabelaUkladu.Padding = new System.Windows.Forms.Padding(6);
			this._tabelaUkladu.RowCount = 10;
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tabelaUkladu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tabelaUkladu.Size = new System.Drawing.Size(584, 632);
			this._tabelaUkladu.TabIndex = 0;
			// 
			// _nrewidyNapis
			// 
			this._nrewidyNapis.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nrewidyNapis.AutoSize = true;
			this._nrewidyNapis.Location = new System.Drawing.Point(9, 142);
			this._nrewidyNapis.Name = "_nrewidyNapis";
			this._nrewidyNapis.Size = new System.Drawing.Size(108, 13);
			this._nrewidyNapis.TabIndex = 10;
			this._nrewidyNapis.Text = "Numery ewidencyjne:";
			// 
			// _haslo
			// 
			this._haslo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._haslo.Location = new System.Drawing.Point(140, 113);
			this._haslo.Name = "_haslo";
			this._haslo.PasswordChar = '*';
			this._haslo.Size = new System.Drawing.Size(415, 20);
			this._haslo.TabIndex = 9;
			// 
			// _hasloNapis
			// 
			this._hasloNapis.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._hasloNapis.AutoSize = true;
			this._hasloNapis.Location = new System.Drawing.Point(9, 116);
			this._hasloNapis.Name = "_hasloNapis";
			this._hasloNapis.Size = new System.Drawing.Size(39, 13);
			this._hasloNapis.TabIndex = 8;
			this._hasloNapis.Text = "Hasło:";
			// 
			// _uzytkownik
			// 
			this._uzytkownik.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._uzytkownik.Location = new System.Drawing.Point(140, 87);
			this._uzytkownik.Name = "_uzytkownik";
			this._uzytkownik.Size = new System.Drawing.Size(415, 20);
			this._uzytkownik.TabIndex = 7;
			// 
			// _uzytkownikNapis
			// 
			this._uzytkownikNapis.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._uzytkownikNapis.AutoSize = true;
			this._uzytkownikNapis.Location = new System.Drawing.Point(9, 90);
			this._uzytkownikNapis.Name = "_uzytkownikNapis";
			this._uzytkownikNapis.Size = new System.Drawing.Size(65, 13);
			this._uzytkownikNapis.TabIndex = 6;
			this._uzytkownikNapis.Text = "Użytkownik:";
			// 
			// _sciezkaLDAPNapis
			// 
			this._sciezkaLDAPNapis.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._sciezkaLDAPNapis.AutoSize = true;
			this._sciezkaLDAPNapis.Location = new System.Drawing.Point(9, 64);
			this._sciezkaLDAPNapis.Name = "_sciezkaLDAPNapis";
			this._sciezkaLDAPNapis.Size = new System.Drawing.Size(79, 13);
			this._sciezkaLDAPNapis.TabIndex = 4;
			this._sciezkaLDAPNapis.Text = "Ścieżka LDAP:";
			// 
			// _domena
			// 
			this._domena.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._domena.Location = new System.Drawing.Point(140, 35);
			this._domena.Name = "_domena";
			this._domena.Size = new System.Drawing.Size(415, 20);
			this._domena.TabIndex = 3;
			// 
			// _domenaNapis
			// 
			this._domenaNapis.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._domenaNapis.AutoSize = true;
			this._domenaNapis.Location = new System.Drawing.Point(9, 38);
			this._domenaNapis.Name = "_domenaNapis";
			this._domenaNapis.Size = new System.Drawing.Size(50, 13);
			this._domenaNapis.TabIndex = 2;
			this._domenaNapis.Text = "Domena:";
			// 
			// _gid
			// 
			this._gid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._gid.Location = new System.Drawing.Point(140, 9);
			this._gid.Name = "_gid";
			this._gid.ReadOnly = true;
			this._gid.Size = new System.Drawing.Size(415, 20);
			this._gid.TabIndex = 1;
			// 
			// _gidNapis
			// 
			this._gidNapis.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._gidNapis.AutoSize = true;
			this._gidNapis.Location = new System.Drawing.Point(9, 12);
			this._gidNapis.Name = "_gidNapis";
			this._gidNapis.Size = new System.Drawing.Size(125, 13);
			this._gidNapis.TabIndex = 0;
			this._gidNapis.Text = "Identyfikator konfiguracji:";
			// 
			// _sciezkaLDAP
			// 
			this._sciezkaLDAP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._sciezkaLDAP.Location = new System.Drawing.Point(140, 61);
			this._sciezkaLDAP.Name = "_sciezkaLDAP";
			this._sciezkaLDAP.Size = new System.Drawing.Size(415, 20);
			this._sciezkaLDAP.TabIndex = 5;
			// 
			// _nrewidy
			// 
			this._nrewidy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._nrewidy.Location = new System.Drawing.Point(140, 139);
			this._nrewidy.Name = "_nrewidy";
			this._nrewidy.Size = new System.Drawing.Size(415, 20);
			this._nrewidy.TabIndex = 11;
			// 
			// _stringPolaczeniaNapis
			// 
			this._stringPolaczeniaNapis.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._stringPolaczeniaNapis.AutoSize = true;
			this._tabelaUkladu.SetColumnSpan(this._stringPolaczeniaNapis, 2);
			this._stringPolaczeniaNapis.Location = new System.Drawing.Point(9, 205);
			this._stringPolaczeniaNapis.Name = "_stringPolaczeniaNapis";
			this._stringPolaczeniaNapis.Size = new System.Drawing.Size(136, 13);
			this._stringPolaczeniaNapis.TabIndex = 13;
			this._stringPolaczeniaNapis.Text = "Połączenie z bazą danych:";
			// 
			// _stringPolaczenia
			// 
			this._tabelaUkladu.SetColumnSpan(this._stringPolaczenia, 2);
			this._stringPolaczenia.Dock = System.Windows.Forms.DockStyle.Fill;
			this._stringPolaczenia.Location = new System.Drawing.Point(9, 221);
			this._stringPolaczenia.Name = "_stringPolaczenia";
			this._stringPolaczenia.Size = new System.Drawing.Size(546, 402);
			this._stringPolaczenia.TabIndex = 14;
			// 
			// _czyTest
			// 
			this._czyTest.AutoSize = true;
			this._czyTest.Location = new System.Drawing.Point(140, 165);
			this._czyTest.Name = "_czyTest";
			this._czyTest.Size = new System.Drawing.Size(372, 17);
			this._czyTest.TabIndex = 12;
			this._czyTest.Text = "Funkcja w trybie testowym (nie dokonuje rzeczywistych zmian w domenie)";
			this._czyTest.UseVisualStyleBackColor = true;
			// 
			// _blad
			// 
			this._blad.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._blad.ContainerControl = this;
			// 
			// OInstancjaIAD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 661);
			this.Controls.Add(this._tabelaUkladu);
			this.Controls.Add(this._dolnaTabela);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(600, 700);
			this.MinimumSize = new System.Drawing.Size(600, 700);
			this.Name = "OInstancjaIAD";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Konfiguracja integracji AD";
			this._dolnaTabela.ResumeLayout(false);
			this._dolnaTabela.PerformLayout();
			this._tabelaUkladu.ResumeLayout(false);
			this._tabelaUkladu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._blad)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
