namespace PDANetApp
{
    partial class Form1
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.inpPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuObjednavka = new System.Windows.Forms.MenuItem();
            this.menuSkupina = new System.Windows.Forms.MenuItem();
            this.menuSk1 = new System.Windows.Forms.MenuItem();
            this.menuSk2 = new System.Windows.Forms.MenuItem();
            this.menuSk3 = new System.Windows.Forms.MenuItem();
            this.menuSk4 = new System.Windows.Forms.MenuItem();
            this.mnuMenu = new System.Windows.Forms.MenuItem();
            this.mnuNewUcet = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuImportCenik = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnSetting = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuKonec = new System.Windows.Forms.MenuItem();
            this.timer1 = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.Add(this.columnHeader1);
            this.listView1.Columns.Add(this.columnHeader2);
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(240, 294);
            this.listView1.TabIndex = 2;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.OnChangeIndex);
            this.listView1.GotFocus += new System.EventHandler(this.OnListGotFocus);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Účet";
            this.columnHeader1.Width = 123;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Peníze";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 97;
            // 
            // inpPanel
            // 
            this.inpPanel.EnabledChanged += new System.EventHandler(this.OnInpPanelEnableChanged);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuObjednavka);
            this.mainMenu1.MenuItems.Add(this.menuSkupina);
            this.mainMenu1.MenuItems.Add(this.mnuMenu);
            // 
            // mnuObjednavka
            // 
            this.mnuObjednavka.Text = "Účet";
            this.mnuObjednavka.Click += new System.EventHandler(this.mnuObjednavka_Click);
            // 
            // menuSkupina
            // 
            this.menuSkupina.MenuItems.Add(this.menuSk1);
            this.menuSkupina.MenuItems.Add(this.menuSk2);
            this.menuSkupina.MenuItems.Add(this.menuSk3);
            this.menuSkupina.MenuItems.Add(this.menuSk4);
            this.menuSkupina.Text = "Skupina";
            // 
            // menuSk1
            // 
            this.menuSk1.Text = "Účty1";
            this.menuSk1.Click += new System.EventHandler(this.menuSk1_Click);
            // 
            // menuSk2
            // 
            this.menuSk2.Text = "Účty2";
            this.menuSk2.Click += new System.EventHandler(this.menuSk2_Click);
            // 
            // menuSk3
            // 
            this.menuSk3.Text = "Účty3";
            this.menuSk3.Click += new System.EventHandler(this.menuSk3_Click);
            // 
            // menuSk4
            // 
            this.menuSk4.Text = "Účty4";
            this.menuSk4.Click += new System.EventHandler(this.menuSk4_Click);
            // 
            // mnuMenu
            // 
            this.mnuMenu.MenuItems.Add(this.mnuNewUcet);
            this.mnuMenu.MenuItems.Add(this.menuItem7);
            this.mnuMenu.MenuItems.Add(this.menuImportCenik);
            this.mnuMenu.MenuItems.Add(this.menuItem2);
            this.mnuMenu.MenuItems.Add(this.mnSetting);
            this.mnuMenu.MenuItems.Add(this.menuItem1);
            this.mnuMenu.MenuItems.Add(this.menuKonec);
            this.mnuMenu.Text = "Menu";
            // 
            // mnuNewUcet
            // 
            this.mnuNewUcet.Text = "Nový účet";
            this.mnuNewUcet.Click += new System.EventHandler(this.OnMnuNewUcet);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "-";
            // 
            // menuImportCenik
            // 
            this.menuImportCenik.Text = "Import ceníku...";
            this.menuImportCenik.Click += new System.EventHandler(this.menuImportCenik_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // mnSetting
            // 
            this.mnSetting.Text = "Nastavení";
            this.mnSetting.Click += new System.EventHandler(this.OnSettings);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // menuKonec
            // 
            this.menuKonec.Text = "Konec";
            this.menuKonec.Click += new System.EventHandler(this.menuKonec_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.listView1);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Pokladna";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.OnDeactivated);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Activated += new System.EventHandler(this.OnActivated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion
        
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuObjednavka;
        private System.Windows.Forms.MenuItem mnuMenu;
        private System.Windows.Forms.MenuItem mnuNewUcet;
        private System.Windows.Forms.MenuItem menuItem7;
        private Microsoft.WindowsCE.Forms.InputPanel inpPanel;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuItem menuImportCenik;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem mnSetting;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuKonec;
        private System.Windows.Forms.MenuItem menuSkupina;
        private System.Windows.Forms.MenuItem menuSk1;
        private System.Windows.Forms.MenuItem menuSk2;
        private System.Windows.Forms.MenuItem menuSk3;
        private System.Windows.Forms.MenuItem menuSk4;
    }
}
