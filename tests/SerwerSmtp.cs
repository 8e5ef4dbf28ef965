using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Tests
{
    /// <summary>
    /// Stand-in for an SMTP server with login: takes one mail on a free port of localhost.
    /// netDumbster 3.1.1 can't serve here: under Mono it drops the connection on any mail of more
    /// than one part, since its part parser reads System.Net.Mail internals that Mono lacks.
    /// </summary>
    internal sealed class SerwerSmtp : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Task<string> odbior;

        public SerwerSmtp()
        {
            listener.Start();
            odbior = Task.Run(Odbierz);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>
        /// The password of AUTH PLAIN.
        /// </summary>
        public string Haslo { get; private set; }

        /// <summary>
        /// The mail as sent, once the client has quit.
        /// </summary>
        public string Wiadomosc => odbior.Result;

        private string Odbierz()
        {
            using (var klient = listener.AcceptTcpClient())
            using (var strumien = klient.GetStream())
            {
                var czytnik = new StreamReader(strumien);
                var pisarz = new StreamWriter(strumien) { AutoFlush = true, NewLine = "\r\n" };
                var dane = new StringBuilder();
                pisarz.WriteLine("220 localhost");
                for (string linia = czytnik.ReadLine(); linia != null && linia != "QUIT"; linia = czytnik.ReadLine())
                {
                    if (linia.StartsWith("EHLO"))
                        pisarz.WriteLine("250-localhost\r\n250 AUTH PLAIN");
                    else if (linia.StartsWith("AUTH PLAIN"))
                    {
                        Haslo = Encoding.UTF8.GetString(Convert.FromBase64String(linia.Substring(11))).Split('\0')[2];
                        pisarz.WriteLine("235 OK");
                    }
                    else if (linia == "DATA")
                    {
                        pisarz.WriteLine("354 OK");
                        for (linia = czytnik.ReadLine(); linia != "."; linia = czytnik.ReadLine())
                            dane.Append(linia).Append("\r\n");
                        pisarz.WriteLine("250 OK");
                    }
                    else
                        pisarz.WriteLine("250 OK");
                }
                pisarz.WriteLine("221 OK");
                return dane.ToString();
            }
        }

        public void Dispose() => listener.Stop();
    }
}
