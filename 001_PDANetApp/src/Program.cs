/*
 * Runs a login dialog and, if it is accepted, makes sure GlobalData holds a Cenik, fetched from
 * the service or read from the local file, before opening Form1; otherwise Main simply returns.
 */
using System;
using System.Windows.Forms;

namespace PDANetApp
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            frmLogin _frmLogin = new frmLogin();
            // Any result other than OK skips everything below, so the program exits without
            // opening a form.
            if (_frmLogin.ShowDialog() == DialogResult.OK)
            {
                GlobalData gd = GlobalData.GetInstance();
                if (MessageBox.Show("Jste přihlášený jako '" + gd._username + "'.\n" +
                    "\nPřejete si nyní stáhnout ceník ze serveru?", "Dotaz", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    gd.LoadCenikFromService();
                    if (gd.IsCenik())
                    {
                        // Saving only when IsCenik is true keeps a failed download from being
                        // written to the file.
                        gd.SaveCenikToFile();
                    }
                }
                else
                {
                    gd.LoadCenikFromFile();
                    if (!gd.IsCenik())
                    {
                        MessageBox.Show("Vzhledem k tomu, že dosud nebyl žádný pracovní ceník ze serveru stažen, " +
                            "dojde nyní k jeho stažení do PDA!", "Info");
                        // When the file yields no Cenik, the service is tried anyway, so answering
                        // No to the download question is not final.
                        gd.LoadCenikFromService();
                        if (gd.IsCenik())
                        {
                            gd.SaveCenikToFile();
                        }
                    }
                }
                if (!gd.IsCenik())
                {
                    MessageBox.Show("Vzhledem k tomu, že se nepodařilo žádným způsobem načíst ceník, " +
                        "není možné dále pokračovat!", "Chyba");
                    return;
                }
                Application.Run(new Form1());
            }
        }
    }
}
