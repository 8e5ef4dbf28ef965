/*
 * Edits the SMTP settings in a small window and writes every change straight to Settings.Default.
 * The constructor builds the controls and fills them from the stored settings, and only then sets
 * UI_Zaladowane. The shared change handler calls UI_Zapisz, which saves all six values at once but
 * does nothing until that flag is set. The test button saves first, then sends a message through
 * MailSender, which reads the same settings.
 */
using System;
using System.Windows.Forms;
using Subiekt_excel_import.Properties;

namespace Subiekt_excel_import
{
    public class FormUstawieniaEmail : Form
    {
        //czy zostało załadowane UI
        private bool UI_Zaladowane = false;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxMail;
        private TextBox textBoxMailAdres;
        private Label label24;
        private NumericUpDown numericMailPort;
        private Label label23;
        private Button buttonMailTest;
        private CheckBox checkBoxMailSsl;
        private Label label18;
        private TextBox textBoxMailHaslo;
        private Label label19;
        private TextBox textBoxMailUzytkownik;
        private Label label21;
        private TextBox textBoxMailSerwer;
        private Label label22;

        /// <summary>
        /// The order matters: the controls must exist before UI_Wczytaj fills them, and the flag is
        /// raised last so the change events fired while filling do not save.
        /// </summary>
        public FormUstawieniaEmail()
        {
            //component designer override
            InitializeComponent();

            //wczytaj UI
            UI_Wczytaj();

            //załadowano
            UI_Zaladowane = true;
        }

        //wczytaj UI
        private void UI_Wczytaj()
        {
            // Setting each control fires the change handler, but UI_Zapisz ignores it while
            // UI_Zaladowane is false. Otherwise, filling textBoxMailAdres would save the
            // designer's placeholder server, user and password over the stored ones. A failure
            // stops the remaining assignments and leaves those controls at their designer values;
            // for example, a stored port above the 9999999 maximum makes the NumericUpDown throw.
            try
            {
                textBoxMailAdres.Text = Settings.Default.UI_MailAdres;
                textBoxMailSerwer.Text = Settings.Default.UI_MailSerwer;
                textBoxMailUzytkownik.Text = Settings.Default.UI_MailUzytkownik;
                textBoxMailHaslo.Text = Settings.Default.UI_MailHaslo;
                numericMailPort.Value = Settings.Default.UI_MailPort;
                checkBoxMailSsl.Checked = Settings.Default.UI_MailSSL;
            }
            catch (Exception)
            {
            }
        }

        //zapisz dane w programie
        private void UI_Zapisz()
        {
            if (UI_Zaladowane)
            {
                try
                {
                    Settings.Default.UI_MailAdres = textBoxMailAdres.Text;
                    Settings.Default.UI_MailSerwer = textBoxMailSerwer.Text;
                    Settings.Default.UI_MailUzytkownik = textBoxMailUzytkownik.Text;
                    Settings.Default.UI_MailHaslo = textBoxMailHaslo.Text;
                    // The port box allows 0 to 9999999, so the cast to int cannot overflow.
                    Settings.Default.UI_MailPort = (int)numericMailPort.Value;
                    Settings.Default.UI_MailSSL = checkBoxMailSsl.Checked;
                    Settings.Default.Save();
                    Settings.Default.Reload();
                }
                catch (Exception)
                {
                }
            }
        }

        private void buttonMailTest_Click(object sender, EventArgs e)
        {
            UI_Zapisz();
            MailSender ms = new MailSender();
            try
            {
                // The recipient is not on this form: it is the log address saved through
                // UstawieniaUI. An empty or blank one is reported through the catch below.
                var email = Settings.Default.UI_Logi_Email;
                if (string.IsNullOrWhiteSpace(email))
                    throw new Exception(
                        "Nie wpisano adresu e-mail odbiorcy. Wróć do głównego okna i wpisz adres e-mail, na który mają być wysyłane logi.");
                ms.SendMail(email, "Testowy mail z modułu automatycznego kompletowania dla Subiekta GT",
                    "To jest testowy mail z modułu automatyczne kompletowanie dla Subiekta GT.");
                MessageBox.Show("Wysłano maila na adres:\n" + email + "\nMożesz sprawdzić pocztę.", "Wysłano",
                    MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd:\n\n" + ex.Message);
            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            UI_Zapisz();
        }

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
            this.groupBoxMail = new System.Windows.Forms.GroupBox();
            this.textBoxMailAdres = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.numericMailPort = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.buttonMailTest = new System.Windows.Forms.Button();
            this.checkBoxMailSsl = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textBoxMailHaslo = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.textBoxMailUzytkownik = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxMailSerwer = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBoxMail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMailPort)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMail
            // 
            this.groupBoxMail.Controls.Add(this.textBoxMailAdres);
            this.groupBoxMail.Controls.Add(this.label24);
            this.groupBoxMail.Controls.Add(this.numericMailPort);
            this.groupBoxMail.Controls.Add(this.label23);
            this.groupBoxMail.Controls.Add(this.buttonMailTest);
            this.groupBoxMail.Controls.Add(this.checkBoxMailSsl);
            this.groupBoxMail.Controls.Add(this.label18);
            this.groupBoxMail.Controls.Add(this.textBoxMailHaslo);
            this.groupBoxMail.Controls.Add(this.label19);
            this.groupBoxMail.Controls.Add(this.textBoxMailUzytkownik);
            this.groupBoxMail.Controls.Add(this.label21);
            this.groupBoxMail.Controls.Add(this.textBoxMailSerwer);
            this.groupBoxMail.Controls.Add(this.label22);
            this.groupBoxMail.Location = new System.Drawing.Point(12, 12);
            this.groupBoxMail.Name = "groupBoxMail";
            this.groupBoxMail.Size = new System.Drawing.Size(522, 184);
            this.groupBoxMail.TabIndex = 2;
            this.groupBoxMail.TabStop = false;
            this.groupBoxMail.Text = "Ustawienia";
            // 
            // textBoxMailAdres
            // 
            this.textBoxMailAdres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMailAdres.Location = new System.Drawing.Point(86, 25);
            this.textBoxMailAdres.Name = "textBoxMailAdres";
            this.textBoxMailAdres.Size = new System.Drawing.Size(293, 20);
            this.textBoxMailAdres.TabIndex = 29;
            this.textBoxMailAdres.Text = "kontakt@mojadomena.pl";
            this.textBoxMailAdres.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(12, 28);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(67, 13);
            this.label24.TabIndex = 30;
            this.label24.Text = "Adres e-mail:";
            // 
            // numericMailPort
            // 
            this.numericMailPort.Location = new System.Drawing.Point(86, 129);
            this.numericMailPort.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.numericMailPort.Name = "numericMailPort";
            this.numericMailPort.Size = new System.Drawing.Size(109, 20);
            this.numericMailPort.TabIndex = 26;
            this.numericMailPort.Value = new decimal(new int[] {
            587,
            0,
            0,
            0});
            this.numericMailPort.ValueChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(50, 131);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(29, 13);
            this.label23.TabIndex = 25;
            this.label23.Text = "Port:";
            // 
            // buttonMailTest
            // 
            this.buttonMailTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMailTest.Location = new System.Drawing.Point(398, 51);
            this.buttonMailTest.Name = "buttonMailTest";
            this.buttonMailTest.Size = new System.Drawing.Size(118, 46);
            this.buttonMailTest.TabIndex = 24;
            this.buttonMailTest.Text = "Wyślij testowy mail";
            this.buttonMailTest.UseVisualStyleBackColor = true;
            this.buttonMailTest.Click += new System.EventHandler(this.buttonMailTest_Click);
            // 
            // checkBoxMailSsl
            // 
            this.checkBoxMailSsl.AutoSize = true;
            this.checkBoxMailSsl.Location = new System.Drawing.Point(86, 155);
            this.checkBoxMailSsl.Name = "checkBoxMailSsl";
            this.checkBoxMailSsl.Size = new System.Drawing.Size(75, 17);
            this.checkBoxMailSsl.TabIndex = 23;
            this.checkBoxMailSsl.Text = "Włączony";
            this.checkBoxMailSsl.UseVisualStyleBackColor = true;
            this.checkBoxMailSsl.CheckedChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(50, 156);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(30, 13);
            this.label18.TabIndex = 22;
            this.label18.Text = "SSL:";
            // 
            // textBoxMailHaslo
            // 
            this.textBoxMailHaslo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMailHaslo.Location = new System.Drawing.Point(86, 103);
            this.textBoxMailHaslo.Name = "textBoxMailHaslo";
            this.textBoxMailHaslo.PasswordChar = '*';
            this.textBoxMailHaslo.Size = new System.Drawing.Size(293, 20);
            this.textBoxMailHaslo.TabIndex = 18;
            this.textBoxMailHaslo.Text = "admin";
            this.textBoxMailHaslo.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(41, 106);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(39, 13);
            this.label19.TabIndex = 21;
            this.label19.Text = "Hasło:";
            // 
            // textBoxMailUzytkownik
            // 
            this.textBoxMailUzytkownik.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMailUzytkownik.Location = new System.Drawing.Point(86, 77);
            this.textBoxMailUzytkownik.Name = "textBoxMailUzytkownik";
            this.textBoxMailUzytkownik.Size = new System.Drawing.Size(293, 20);
            this.textBoxMailUzytkownik.TabIndex = 17;
            this.textBoxMailUzytkownik.Text = "kontakt@mojadomena.pl";
            this.textBoxMailUzytkownik.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(15, 80);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(65, 13);
            this.label21.TabIndex = 20;
            this.label21.Text = "Użytkownik:";
            // 
            // textBoxMailSerwer
            // 
            this.textBoxMailSerwer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMailSerwer.Location = new System.Drawing.Point(86, 51);
            this.textBoxMailSerwer.Name = "textBoxMailSerwer";
            this.textBoxMailSerwer.Size = new System.Drawing.Size(293, 20);
            this.textBoxMailSerwer.TabIndex = 16;
            this.textBoxMailSerwer.Text = "smtp.mojadomena.pl";
            this.textBoxMailSerwer.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(37, 54);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(43, 13);
            this.label22.TabIndex = 19;
            this.label22.Text = "Serwer:";
            // 
            // FormUstawieniaEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 207);
            this.Controls.Add(this.groupBoxMail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormUstawieniaEmail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ustawienia wysyłki email";
            this.groupBoxMail.ResumeLayout(false);
            this.groupBoxMail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMailPort)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
