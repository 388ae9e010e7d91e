namespace TeldaLin
{
	partial class OKomunikatyIAD
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel _dolnaTabela;
		private System.Windows.Forms.Button _koniecPrzycisk;
		private System.Windows.Forms.TextBox _trescPole;
		private System.Windows.Forms.Splitter _rozdzielacz;
		private System.Windows.Forms.DataGridView _siatka;
		private System.Windows.Forms.Button _drukujPrzycisk;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OKomunikatyIAD));
			this._dolnaTabela = new System.Windows.Forms.TableLayoutPanel();
			this._koniecPrzycisk = new System.Windows.Forms.Button();
			this._trescPole = new System.Windows.Forms.TextBox();
			this._rozdzielacz = new System.Windows.Forms.Splitter();
			this._siatka = new System.Windows.Forms.DataGridView();
			this._drukujPrzycisk = new System.Windows.Forms.Button();
			this._dolnaTabela.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._siatka)).BeginInit();
			this.SuspendLayout();
			// 
			// _dolnaTabela
			// 
			this._dolnaTabela.AutoSize = true;
			this._dolnaTabela.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._dolnaTabela.ColumnCount = 2;
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._dolnaTabela.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._dolnaTabela.Controls.Add(this._koniecPrzycisk, 1, 0);
			this._dolnaTabela.Controls.Add(this._drukujPrzycisk, 0, 0);
			this._dolnaTabela.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._dolnaTabela.Location = new System.Drawing.Point(0, 432);
			this._dolnaTabela.Name = "_dolnaTabela";
			this._dolnaTabela.RowCount = 1;
			this._dolnaTabela.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._dolnaTabela.Size = new System.Drawing.Size(684, 29);
			this._dolnaTabela.TabIndex = 0;
			// 
			// _koniecPrzycisk
			// 
			this._koniecPrzycisk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._koniecPrzycisk.Location = new System.Drawing.Point(606, 3);
			this._koniecPrzycisk.Name = "_koniecPrzycisk";
			this._koniecPrzycisk.Size = new System.Drawing.Size(75, 23);
			this._koniecPrzycisk.TabIndex = 0;
			this._koniecPrzycisk.Text = "&Koniec";
			this._koniecPrzycisk.UseVisualStyleBackColor = true;
			// 
			// _trescPole
			// 
			this._trescPole.AcceptsReturn = true;
			this._trescPole.AcceptsTab = true;
			this._trescPole.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._trescPole.Location = new System.Drawing.Point(0, 277);
			this._trescPole.Multiline = true;
			this._trescPole.Name = "_trescPole";
			this._trescPole.ReadOnly = true;
			this._trescPole.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._trescPole.Size = new System.Drawing.Size(684, 155);
			this._trescPole.TabIndex = 1;
			// 
			// _rozdzielacz
			// 
			this._rozdzielacz.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._rozdzielacz.Location = new System.Drawing.Point(0, 274);
			this._rozdzielacz.Name = "_rozdzielacz";
			this._rozdzielacz.Size = new System.Drawing.Size(684, 3);
			this._rozdzielacz.TabIndex = 2;
			this._rozdzielacz.TabStop = false;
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
			this._siatka.Size = new System.Drawing.Size(684, 274);
			this._siatka.TabIndex = 3;
			// 
			// _drukujPrzycisk
			// 
			this._drukujPrzycisk.Enabled = false;
			this._drukujPrzycisk.Location = new System.Drawing.Point(3, 3);
			this._drukujPrzycisk.Name = "_drukujPrzycisk";
			this._drukujPrzycisk.Size = new System.Drawing.Size(75, 23);
			this._drukujPrzycisk.TabIndex = 1;
			this._drukujPrzycisk.Text = "&Drukuj";
			this._drukujPrzycisk.UseVisualStyleBackColor = true;
			this._drukujPrzycisk.Visible = false;
			// 
			// OKomunikatyIAD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(684, 461);
			this.Controls.Add(this._siatka);
			this.Controls.Add(this._rozdzielacz);
			this.Controls.Add(this._trescPole);
			this.Controls.Add(this._dolnaTabela);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(700, 500);
			this.Name = "OKomunikatyIAD";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rezultat";
			this._dolnaTabela.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._siatka)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
