/*
 * Sends one HTML email over SMTP with MailKit, optionally with Excel and XML files attached. Each
 * SendMail call first reloads the server, sender address, credentials, port and SSL flag from
 * Settings.Default. It then builds a MimeMessage whose mixed body holds the attachments followed
 * by the HTML text. Finally it opens a fresh SmtpClient to connect, authenticate, send and
 * disconnect. Every failure reaches the caller as an exception.
 */
using MailKit.Net.Smtp;
using MimeKit;
using System;
using System.Collections.Generic;
using System.IO;
using Subiekt_excel_import.Properties;

namespace Subiekt_excel_import
{
    public class MailSender
    {
        private string Serwer { get; set; }
        private string User { get; set; }
        private string Pass { get; set; }
        private int Port { get; set; }
        private string Adres { get; set; }
        private bool SSL { get; set; }

        private void LoadConfig()
        {
            Serwer = Settings.Default.UI_MailSerwer;
            Adres = Settings.Default.UI_MailAdres;
            User = Settings.Default.UI_MailUzytkownik;
            Pass = Settings.Default.UI_MailHaslo;
            Port = Settings.Default.UI_MailPort;
            SSL = Settings.Default.UI_MailSSL;
        }

        /// <summary>
        /// Null attachment lists mean no attachments; email may hold several addresses separated by
        /// commas.
        /// </summary>
        public void SendMail(string email, string topic, string body, List<string> filesExcel = null, List<string> filesXml = null)
        {
            try
            {
                this.LoadConfig();
            }
            catch (Exception c)
            {
                throw new Exception("Wystąpił błąd podczas pobierania ustawień konfiguracji maila: " + c.Message);
            }

            Multipart multipart = null;
            try
            {
                // Spaces are removed before splitting and empty pieces are dropped, so "x , y,,"
                // yields two recipients, x and y. A null email throws from Replace and is rethrown
                // below.
                string[] em = email.Replace(" ", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (em.Length == 0)
                {
                    throw new Exception("Nie wskazano żadnego maila odbiorcy");
                }

                MimeMessage mimeMessage = new MimeMessage();
                // The configured Adres serves as both the display name and the address of the
                // sender.
                mimeMessage.From.Add(new MailboxAddress(Adres, Adres));
                foreach (string mail in em)
                {
                    // The address, its spaces already stripped, is also the display name.
                    mimeMessage.To.Add(new MailboxAddress(mail, mail));
                }

                mimeMessage.Subject = topic;
                // Disposing it in finally closes the attachment files, on errors too.
                multipart = new Multipart("mixed");
                if (filesExcel != null)
                {
                    foreach (string fileExcel in filesExcel)
                    {
                        // Each file is opened here, before any connection is made, so a missing or
                        // locked file aborts the send without contacting the server.
                        var mPart = new MimePart("application", "vnd.ms-excel")
                        {
                            Content =
                                new MimeContent(File.OpenRead(fileExcel)),
                            ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                            ContentTransferEncoding = ContentEncoding.Base64,
                            FileName = Path.GetFileName(fileExcel)
                        };
                        multipart.Add(mPart);
                    }
                }

                if (filesXml != null)
                {
                    foreach (var fileXml in filesXml)
                    {
                        MimePart mPart = new MimePart("application", "xml")
                        {
                            Content =
                                new MimeContent(File.OpenRead(fileXml)),
                            ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                            ContentTransferEncoding = ContentEncoding.Base64,
                            FileName = Path.GetFileName(fileXml)
                        };
                        multipart.Add(mPart);
                    }
                }

                TextPart textPart = new TextPart("html")
                {
                    Text = body
                };

                // The HTML text is added after all attachments, so it is the last part of the
                // mixed body.
                multipart.Add(textPart);
                mimeMessage.Body = multipart;

                using (SmtpClient smtpClient = new SmtpClient())
                {
                    // MailKit measures this in milliseconds, so each network operation may take up
                    // to 30 seconds.
                    smtpClient.Timeout = 30000;
                    // With SSL true the connection is encrypted from the start; host, port and
                    // flag are the values LoadConfig just read.
                    smtpClient.Connect(Serwer, Port, SSL);
                    smtpClient.Authenticate(User, Pass);
                    smtpClient.Send(mimeMessage);
                    smtpClient.Disconnect(true);
                }
            }
            catch (Exception ec)
            {
                throw ec;
            }
            finally
            {
                multipart?.Dispose();
            }
        }
    }
}
