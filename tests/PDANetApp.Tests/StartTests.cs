/*
 * Runs the client's startup, main menu, settings, import and exit against the test server, with
 * the forms driven by Ui.Drive. Startup goes through the non-public Program.Main and logs in with
 * LogIn. It then shows a question box, and the answer passed to Drive decides whether the price
 * list is downloaded from the server or read from cenik.sdf. Tests that point GlobalData at an
 * unreachable server set the real address back right after Drive returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PDANetApp.Tests
{
    /// <summary>
    /// The client's start (login, price list), settings, import and exit.
    /// </summary>
    public class StartTests
    {
        readonly Restaurant r = new Restaurant();
        readonly GlobalData gd = Client.Data();

        static void Main()
        {
            // Program and its Main are not public, so they are found by name and Main is invoked
            // with no arguments.
            typeof(Form1).Assembly.GetType("PDANetApp.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        static void LogIn(Form f, string password)
        {
            Ui.Get<TextBox>(f, "txtJmeno").Text = "karel";
            Ui.Get<TextBox>(f, "txtHeslo").Text = password;
            // Submits the login the way the OK menu item does.
            Ui.Call(f, "mnuOK_Click");
        }

        [Fact]
        public void Start_LogsInThenDownloadsAndSavesThePriceList()
        {
            File.Delete("cenik.sdf");
            bool mainWindow = false;
            List<string> boxes = Ui.Drive(Main, f =>
            {
                if (f is frmLogin) LogIn(f, "tajne");
                // Closing the main window lets Main return.
                if (f is Form1) { mainWindow = true; f.Close(); }
            }, DialogResult.Yes);
            Assert.Equal(new[] { "Dotaz" }, boxes);
            Assert.True(mainWindow);
            Assert.Equal(r.Waiter, gd.UserID);
            Assert.Equal("karel", gd.UserName);
            Assert.Equal(3, File.ReadAllLines("cenik.sdf").Length);
        }

        [Fact]
        public void Start_TakesThePriceListFromCenikSdf()
        {
            // Both lines follow the layout the import writes, but the first has ten fields and the
            // second has eleven.
            File.WriteAllLines("cenik.sdf", new[] { "7|1|0|77|1||Voda|20|18|1", "8|1|0|a|b|78||Rum|50|40|1" });
            List<string> boxes = Ui.Drive(Main, f =>
            {
                if (f is frmLogin) LogIn(f, "tajne");
                if (f is Form1) f.Close();
            }, DialogResult.No);
            Assert.Equal(new[] { "Dotaz" }, boxes);
            // the line with eleven fields is skipped
            WSPriceListService.TariffItem water = Assert.Single(gd.TarifItems);
            Assert.Equal("Voda", water.Name);
            // 18 is the ninth field, the personal price, which sits next to the price of 20.
            Assert.Equal(18.0, water.PricePersonal);
        }

        [Fact]
        public void Start_WithNoPriceListAnywhere_EndsWithItsMessage()
        {
            File.Delete("cenik.sdf");
            bool mainWindow = false;
            List<string> boxes = Ui.Drive(Main, f =>
            {
                if (f is frmLogin) LogIn(f, "tajne");
                // the server goes away after the login
                if (Ui.IsMessageBox(f) && f.Text == "Dotaz") gd.Url = Client.Unreachable;
                if (f is Form1) mainWindow = true;
            }, DialogResult.No);
            gd.Url = Client.Url;
            // With neither a server nor a file, an Info box and then an error box follow the
            // question, and the main window never opens.
            Assert.Equal(new[] { "Dotaz", "Info", "Chyba" }, boxes);
            Assert.False(mainWindow);
            Assert.False(gd.IsCenik());
            Assert.False(File.Exists("cenik.sdf"));
        }

        [Fact]
        public void Login_WrongPasswordOrNoServer_IsToldAndTheDialogStays()
        {
            frmLogin login = new frmLogin();
            List<bool> stayed = new List<bool>();
            List<string> boxes = Ui.Drive(() => login.ShowDialog(), f =>
            {
                if (f != login) return;
                LogIn(f, "spatne");
                // After each failed try the dialog has no result, so it stays open.
                stayed.Add(f.DialogResult == DialogResult.None);
                // An unreachable server gives the same caption as a wrong password.
                gd.Url = Client.Unreachable;
                LogIn(f, "tajne");
                stayed.Add(f.DialogResult == DialogResult.None);
                gd.Url = Client.Url;
                Ui.Call(f, "OnMnuCancel");
            });
            Assert.Equal(new[] { "Chyba přihlášení", "Chyba přihlášení" }, boxes);
            Assert.Equal(new[] { true, true }, stayed);
            Assert.Equal(DialogResult.Cancel, login.DialogResult);
        }

        [Fact]
        public void Settings_SavesTheUrlThatTheNextStartReadsButNoPassword()
        {
            // A password is set so the test can check that it is not written to srv.cfg.
            gd._password = "tajne";
            Form1 main = new Form1();
            Ui.Drive(() => Ui.Call(main, "OnSettings"), f =>
            {
                if (!(f is frmSettings)) return;
                // The settings form starts from the current address.
                Assert.Equal(Client.Url, Ui.Get<TextBox>(f, "txtUrl").Text);
                Ui.Get<TextBox>(f, "txtUrl").Text = "http://127.0.0.1:8099/";
                Ui.Call(f, "mnuOK_Click");
            });
            // The address is cleared so that LoadCfg must read it back from srv.cfg.
            gd.Url = "";
            Assert.DoesNotContain("tajne", File.ReadAllLines("srv.cfg"));
            gd.LoadCfg();
            Assert.Equal("http://127.0.0.1:8099/", gd.Url);
            gd.Url = Client.Url;
            // Puts the real address back both in memory and in srv.cfg for the tests that follow.
            gd.SaveCfg();
        }

        [Fact]
        public void Import_DownloadsAndSavesThePriceList()
        {
            File.Delete("cenik.sdf");
            Form1 main = new Form1();
            // A single Info box reports the finished import.
            Assert.Equal(new[] { "Info" }, Ui.Drive(() => Ui.Call(main, "menuImportCenik_Click")));
            string[] lines = File.ReadAllLines("cenik.sdf");
            Assert.Equal(3, lines.Length);
            // The beer's fields are written with | between them and its prices with a decimal
            // point.
            Assert.Equal(r.Beer + "|" + r.Drinks + "|1|01|1|85901|Pivo|45.5|40|1", lines[0]);
        }

        [Fact]
        public void Import_FailedDownload_LeavesNoPriceListAndWritesNoFile()
        {
            File.Delete("cenik.sdf");
            gd.Url = Client.Unreachable;
            Form1 main = new Form1();
            List<string> boxes = Ui.Drive(() => Ui.Call(main, "menuImportCenik_Click"));
            gd.Url = Client.Url;
            // A failed download shows no message box at all.
            Assert.Empty(boxes);
            Assert.False(gd.IsCenik());
            Assert.False(File.Exists("cenik.sdf"));
        }

        [Fact]
        public void Exit_AsksAndEndsOnlyOnYes()
        {
            Form1 main = new Form1();
            Queue<DialogResult> answers = new Queue<DialogResult>(new[] { DialogResult.No, DialogResult.Yes });
            bool stayed = false;
            Ui.Drive(() => main.ShowDialog(), f =>
            {
                // The message boxes take the queued answers in order, No and then Yes.
                if (Ui.IsMessageBox(f)) f.DialogResult = answers.Dequeue();
                if (f != main) return;
                Ui.Call(main, "menuKonec_Click");
                // After No the main window is still shown.
                stayed = main.Visible;
                Ui.Call(main, "menuKonec_Click");
            });
            Assert.True(stayed);
            Assert.False(main.Visible);
            // With both answers used up, each exit attempt asked exactly once.
            Assert.Empty(answers);
        }
    }
}
