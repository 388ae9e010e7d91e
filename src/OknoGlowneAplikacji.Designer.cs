namespace TeldaLin
{
	partial class OknoGlowneAplikacji
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel _dolnaTabela;
		private System.Windows.Forms.Button _koniecPrzycisk;
		private System.Windows.Forms.Button _dodajPrzycisk;
		private System.Windows.Forms.Button _edytujPrzycisk;
		private System.Windows.Forms.Button _usunPrzycisk;
		private System.Windows.Forms.DataGridView _siatka;
		private System.Windows.Forms.ContextMenuStrip _menuKontekstowe;
		private System.Windows.Forms.ToolStripMenuItem _uruchomSynchronizacjeEMK;
		private System.Windows.Forms.Label _wersjaNapis;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OknoGlowneAplikacji));
			this._dolnaTabela = new System.Windows.Forms.TableLayoutPanel();
			this._koniecPrzycisk = new System.Windows.Forms.Button();
			this._dodajPrzycisk = new System.Windows.Forms.Button();
			this._edytujPrzycisk = new System.Windows.Forms.Button();
			this._usunPrzycisk = new System.Windows.Forms.Button();
			this._siatka = new System.Windows.Forms.DataGridView();
			this._menuKontekstowe = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._uruchomSynchronizacjeEMK = new System.Windows.Forms.ToolStripMenuItem();
			this._wersjaNapis = new System.Windows.Forms.Label();
			this._dolnaTabela.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._siatka)).BeginInit();
			this._menuKontekstowe.SuspendLayout();
			this.SuspendLayout();
			// 
			// _dolnaTabela
			// 
			this._dolnaTabela.AutoSize = true;
			this._dolnaTabela.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._dolnaTabela.ColumnCount = 5;
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._dolnaTabela.Controls.Add(this._koniecPrzycisk, 4, 0);
			this._dolnaTabela.Controls.Add(this._dodajPrzycisk, 3, 0);
			this._dolnaTabela.Controls.Add(this._edytujPrzycisk, 2, 0);
			this._dolnaTabela.Controls.Add(this._usunPrzycisk, 1, 0);
			this._dolnaTabela.Controls.Add(this._wersjaNapis, 0, 0);
			this._dolnaTabela.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._dolnaTabela.Location = new System.Drawing.Point(0, 421);
			this._dolnaTabela.Name = "_dolnaTabela";
			this._dolnaTabela.RowCount = 1;
			this._dolnaTabela.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._dolnaTabela.Size = new System.Drawing.Size(800, 29);
			this._dolnaTabela.TabIndex = 0;
			// 
			// _koniecPrzycisk
			// 
			this._koniecPrzycisk.Location = new System.Drawing.Point(722, 3);
			this._koniecPrzycisk.Name = "_koniecPrzycisk";
			this._koniecPrzycisk.Size = new System.Drawing.Size(75, 23);
			this._koniecPrzycisk.TabIndex = 0;
			this._koniecPrzycisk.Text = "&Koniec";
			this._koniecPrzycisk.UseVisualStyleBackColor = true;
			// 
			// _dodajPrzycisk
			// 
			this._dodajPrzycisk.Location = new System.Drawing.Point(641, 3);
			this._dodajPrzycisk.Name = "_dodajPrzycisk";
			this._dodajPrzycisk.Size = new System.Drawing.Size(75, 23);
			this._dodajPrzycisk.TabIndex = 1;
			this._dodajPrzycisk.Text = "&Dodaj";
			this._dodajPrzycisk.UseVisualStyleBackColor = true;
			// 
			// _edytujPrzycisk
			// 
			this._edytujPrzycisk.Location = new System.Drawing.Point(560, 3);
			this._edytujPrzycisk.Name = "_edytujPrzycisk";
			this._edytujPrzycisk.Size = new System.Drawing.Size(75, 23);
			this._edytujPrzycisk.TabIndex = 2;
			this._edytujPrzycisk.Text = "&Edytuj";
			this._edytujPrzycisk.UseVisualStyleBackColor = true;
			// 
			// _usunPrzycisk
			// 
			this._usunPrzycisk.Location = new System.Drawing.Point(479, 3);
			this._usunPrzycisk.Name = "_usunPrzycisk";
			this._usunPrzycisk.Size = new System.Drawing.Size(75, 23);
			this._usunPrzycisk.TabIndex = 3;
			this._usunPrzycisk.Text = "&Usuń";
			this._usunPrzycisk.UseVisualStyleBackColor = true;
			// 
			// _siatka
			// 
			this._siatka.AllowUserToAddRows = false;
			this._siatka.AllowUserToDeleteRows = false;
			this._siatka.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._siatka.Dock = System.Windows.Forms.DockStyle.Fill;
			this._siatka.Location = new System.Drawing.Point(0, 0);
			this._siatka.Name = "_siatka";
			this._siatka.ReadOnly = true;
			this._siatka.Size = new System.Drawing.Size(800, 421);
			this._siatka.TabIndex = 1;
			// 
			// _menuKontekstowe
			// 
			this._menuKontekstowe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this._uruchomSynchronizacjeEMK });
			this._menuKontekstowe.Name = "_menuKontekstowe";
			this._menuKontekstowe.Size = new System.Drawing.Size(206, 26);
			// 
			// _uruchomSynchronizacjeEMK
			// 
			this._uruchomSynchronizacjeEMK.Name = "_uruchomSynchronizacjeEMK";
			this._uruchomSynchronizacjeEMK.Size = new System.Drawing.Size(205, 22);
			this._uruchomSynchronizacjeEMK.Text = "Uruchom synchronizację";
			// 
			// _wersjaNapis
			// 
			this._wersjaNapis.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._wersjaNapis.AutoSize = true;
			this._wersjaNapis.Location = new System.Drawing.Point(3, 8);
			this._wersjaNapis.Name = "_wersjaNapis";
			this._wersjaNapis.Size = new System.Drawing.Size(16, 13);
			this._wersjaNapis.TabIndex = 4;
			this._wersjaNapis.Text = "...";
			// 
			// OknoGlowneAplikacji
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Controls.Add(this._siatka);
			this.Controls.Add(this._dolnaTabela);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "OknoGlowneAplikacji";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Konfiguracje integracji Komax - AD";
			this._dolnaTabela.ResumeLayout(false);
			this._dolnaTabela.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._siatka)).EndInit();
			this._menuKontekstowe.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
