/*
 * Tests settings persistence through the static UstawieniaUI and Settings.Default, the mail
 * settings window, MailSender against the local SerwerSmtp, and the Towar record. Settings.Default
 * is shared by all the tests, so each test first calls Reload to drop in-memory changes left by
 * another test. The mail test changes settings only in memory, so later Reload calls return to the
 * saved values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MimeKit;
using Subiekt_excel_import;
using Subiekt_excel_import.Properties;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings, the mail settings window, mail sending and the product record.
    /// </summary>
    public class UstawieniaTests
    {
        [Fact]
        public void UstawieniaUI_ZapisaneWracajaPoReload_ZablokowaneNieZapisuja()
        {
            // Drops any unsaved mail settings another test left in memory.
            Settings.Default.Reload();
            UstawieniaUI.ZablokujZapis = false;
            UstawieniaUI.Dok_WZ = true;
            UstawieniaUI.DateFrom = new DateTime(2026, 11, 30, 8, 15, 0);
            UstawieniaUI.Logi_Email = "logi@example.com";
            UstawieniaUI.TrybAutoCoIle = 5;
            UstawieniaUI.Magazyn = "SKL";
            UstawieniaUI.KategoriaPW = "Produkcja";
            UstawieniaUI.PrzenosWartoscRWnaPW = true;
            UstawieniaUI.ZapiszUstawienia();
            UstawieniaUI.ZablokujZapis = true;
            UstawieniaUI.Logi_Email = "inny@example.com";
            UstawieniaUI.ZapiszUstawienia();

            Settings.Default.Reload();
            // These fields are overwritten so that PobierzUstawienia has to bring the saved values
            // back; leftovers could not pass the check.
            UstawieniaUI.Dok_WZ = false;
            UstawieniaUI.TrybAutoCoIle = 12;
            UstawieniaUI.PobierzUstawienia();

            Assert.True(UstawieniaUI.Dok_WZ);
            Assert.Equal(new DateTime(2026, 11, 30, 8, 15, 0), UstawieniaUI.DateFrom);
            Assert.Equal("logi@example.com", UstawieniaUI.Logi_Email);
            Assert.Equal(5, UstawieniaUI.TrybAutoCoIle);
            Assert.Equal("SKL", UstawieniaUI.Magazyn);
            Assert.Equal("Produkcja", UstawieniaUI.KategoriaPW);
            Assert.True(UstawieniaUI.PrzenosWartoscRWnaPW);
            // The mail address setting keeps its value through both saves.
            Assert.Equal("kontakt@mojadomena.pl", Settings.Default.UI_MailAdres);
        }

        [Fact]
        public void FormUstawieniaEmail_PokazujeIZapisujeOdRazu_ResztaZostaje()
        {
            Settings.Default.Reload();
            Settings.Default.UI_MailSerwer = "smtp.example.com";
            Settings.Default.UI_MailPort = 2525;
            Settings.Default.Save();

            // Building the form fills its controls from the saved settings.
            using (var form = new FormUstawieniaEmail())
            {
                Assert.Equal("smtp.example.com", form.Controls.Find("textBoxMailSerwer", true)[0].Text);
                Assert.Equal(2525m, ((NumericUpDown)form.Controls.Find("numericMailPort", true)[0]).Value);

                // No save call follows; after Dispose and Reload the new user is still stored, so
                // editing the box saves at once.
                form.Controls.Find("textBoxMailUzytkownik", true)[0].Text = "uzytkownik@example.com";
            }
            Settings.Default.Reload();

            Assert.Equal("uzytkownik@example.com", Settings.Default.UI_MailUzytkownik);
            // A setting the form does not show keeps its saved value.
            Assert.Equal("Domyślna", Settings.Default.UI_KatRW);
        }

        [Fact]
        public void MailSender_WysylaHtmlZZalacznikamiDoListyOdbiorcow()
        {
            string excel = Path.Combine(Path.GetTempPath(), "raport.xlsx");
            string xml = Path.Combine(Path.GetTempPath(), "raport.xml");
            File.WriteAllText(excel, "excel");
            File.WriteAllText(xml, "<xml/>");
            using (var serwer = new SerwerSmtp())
            {
                // These settings point at the local server and are never saved.
                Settings.Default.UI_MailSerwer = "127.0.0.1";
                Settings.Default.UI_MailPort = serwer.Port;
                Settings.Default.UI_MailSSL = false;
                Settings.Default.UI_MailAdres = "nadawca@example.com";
                Settings.Default.UI_MailUzytkownik = "nadawca@example.com";
                Settings.Default.UI_MailHaslo = "haslo";
                var sender = new MailSender();

                // A missing second attachment throws FileNotFoundException before any connection
                // is made. That matters because SerwerSmtp accepts only one client, and the good
                // send below needs it.
                Assert.Throws<FileNotFoundException>(() => sender.SendMail("a@example.com", "Brak", "<p/>", new List<string> { excel, excel + ".brak" }));
                // Opening the file with FileShare.None succeeds only if the failed send released
                // its handle to it.
                File.Open(excel, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
                // The comma-separated string yields two recipients, and the second list attaches
                // the XML file too.
                sender.SendMail("a@example.com, b@example.com", "Raport", "<p>Raport</p>", new List<string> { excel }, new List<string> { xml });

                // Wiadomosc waits until the client has sent QUIT, so the whole mail is here before
                // it is parsed.
                var mail = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(serwer.Wiadomosc)));
                Assert.Equal("haslo", serwer.Haslo);
                Assert.Equal(new[] { "a@example.com", "b@example.com" }, mail.To.Mailboxes.Select(m => m.Address));
                Assert.Equal("nadawca@example.com", mail.From.Mailboxes.Single().Address);
                // Excel files get application/vnd.ms-excel and XML files get application/xml.
                Assert.Equal(new[] { "raport.xlsx:application/vnd.ms-excel", "raport.xml:application/xml" },
                    mail.Attachments.Select(a => ((MimePart)a).FileName + ":" + a.ContentType.MimeType));
                // The HTML body is the last part of the multipart message, after the attachments.
                var ostatnia = (TextPart)((Multipart)mail.Body).Last();
                Assert.True(ostatnia.IsHtml);
                Assert.Equal("<p>Raport</p>", ostatnia.Text);
                // Both attachments must be closed once the mail has gone.
                foreach (string plik in new[] { excel, xml })
                    File.Open(plik, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            }
        }

        [Fact]
        public void Towar_JednaStawkaVatIOsiemCech()
        {
            var towar = new Towar();
            // A single rate of 23 sets both the sales VAT rate and the purchase VAT rate.
            towar.ustawTowar("POLKA", "Półka", 1, "szt", 23m);
            // Ten features are added, but only the first eight are kept.
            for (int i = 1; i <= 10; i++)
                towar.dodajCeche("Cecha " + i);

            Assert.Equal(23m, towar.StawkaVatSprzedazy);
            Assert.Equal(23m, towar.StawlaVatZakupu);
            Assert.Equal(Enumerable.Range(1, 8).Select(i => "Cecha " + i), towar.Cechy);
        }
    }
}
