// Stand-in for the ministry's servers the program queries with the lawyer's certificate: the court
// registries (https://ext.processotelematico.giustizia.it/pda/pycons/{distretto}/{JPW_SICID|JPW_SIECIC|JPW_SIGP|JPW_CASS})
// and the case-law archive (…/AGN/ricerche). It answers on 127.0.0.1 over plain HTTP from a registry
// data file (see Registro.cs); point the keys `polisweburl` and `giurisprudenzaurl` of Agenda.exe.config
// at http://127.0.0.1:<port>/pda/pycons/ and http://127.0.0.1:<port>/AGN/ricerche.
// The code pins the Host header to the ministry's name, so the server reads no Host: it is a plain
// HTTP/1.0 listener bound to the loopback address (HttpListener would match prefixes on that Host).
// Use: mono RegistryServer.exe <data file> [port]   (default port 8082)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RegistryServer
{
    public class Server
    {
        private readonly TcpListener _listener;
        private readonly Registro _registro;

        public Server(string fileDati, int porta)
        {
            _registro = new Registro(fileDati);
            _listener = new TcpListener(IPAddress.Loopback, porta);
        }

        public int Porta { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = _listener.AcceptTcpClient(); }
                    catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Servi(client));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { _listener.Stop(); }

        private void Servi(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    // Request line and headers up to the blank line, then Content-Length bytes of body.
                    string metodo = "", percorso = "";
                    int lunghezza = 0;
                    string riga;
                    while ((riga = LeggiRiga(stream)) != "")
                    {
                        if (metodo == "")
                        {
                            string[] parti = riga.Split(' ');
                            metodo = parti[0];
                            percorso = parti.Length > 1 ? parti[1] : "/";
                        }
                        else if (riga.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            lunghezza = int.Parse(riga.Substring(15).Trim());
                    }
                    byte[] corpo = new byte[lunghezza];
                    for (int letti = 0; letti < lunghezza;)
                    {
                        int n = stream.Read(corpo, letti, lunghezza - letti);
                        if (n <= 0) break;
                        letti += n;
                    }
                    Console.WriteLine(metodo + " " + percorso);

                    int stato = 200;
                    byte[] risposta = metodo == "HEAD" ? new byte[0] : _registro.Rispondi(percorso, Encoding.UTF8.GetString(corpo), out stato);
                    string testa = "HTTP/1.0 " + stato + (stato == 200 ? " OK" : stato == 404 ? " Not Found" : " Internal Server Error") + "\r\n" +
                        "Content-Type: text/xml; charset=utf-8\r\nContent-Length: " + risposta.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] t = Encoding.ASCII.GetBytes(testa);
                    stream.Write(t, 0, t.Length);
                    if (metodo != "HEAD")
                        stream.Write(risposta, 0, risposta.Length);
                }
                catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
            }
        }

        private static string LeggiRiga(Stream stream)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
                if (b != '\r') sb.Append((char)b);
            return sb.ToString();
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            int porta = args.Length > 1 ? int.Parse(args[1]) : 8082;
            Server server = new Server(args[0], porta);
            server.Start();
            Console.WriteLine("RegistryServer: " + Path.GetFullPath(args[0]) + " on http://127.0.0.1:" + porta + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
