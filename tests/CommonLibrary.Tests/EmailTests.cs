/*
 * Starts a Python SMTP server script as a child process for each test. The server listens on a
 * free port, stores mail under a temporary folder and accepts only the account the tests use. The
 * constructor waits for the script's "ready" line, then trusts exactly the server's certificate by
 * comparing its raw bytes with cert.pem. Dispose resets that callback, stops the server and
 * deletes the folder. The tests expect Email.SendEmail to skip empty and malformed addresses and
 * to keep the BCC address out of the message body. It must also send HTML and return false on
 * wrong credentials or when nothing listens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace CommonLibrary.Tests
{
    public class EmailTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly int port = FreePort();
        readonly Process server;

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public EmailTests()
        {
            Directory.CreateDirectory(folder);
            string script = Path.GetFullPath("smtp_server.py");
            // The arguments are the script, port, storage folder, account address and password,
            // with paths quoted in case they contain spaces.
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + script + "\" " + port + " \"" + folder + "\" app@example.com s3cret")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // ReadLine blocks until the script reports it is listening. Any other first line fails
            // the constructor before a test runs.
            Assert.Equal("ready", server.StandardOutput.ReadLine());

            // The caller trusts the server's own certificate.
            string pem = File.ReadAllText(Path.Combine(folder, "cert.pem"));
            // Dropping the PEM header and footer lines and decoding the base64 body gives the
            // certificate's raw DER bytes.
            byte[] trusted = Convert.FromBase64String(string.Concat(pem.Split('\n').Where(line => !line.StartsWith("-----"))));
            // This is a process-wide setting that accepts only a certificate with exactly those
            // bytes, and Dispose resets it.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.GetRawCertData().SequenceEqual(trusted);
        }

        public void Dispose()
        {
            ServicePointManager.ServerCertificateValidationCallback = null;
            server.Kill();
            server.WaitForExit();
            Directory.Delete(folder, true);
        }

        Email Account(string password, int port)
        {
            return new Email { EmailAddress = "app@example.com", EmailPassword = password, EmailServer = "127.0.0.1", EmailPort = port, EmailName = "App" };
        }

        [Fact]
        public void SendsHtmlMailToTheValidRecipientsOverStartTls()
        {
            Assert.True(Email.SendEmail("ann@example.com,,bad@,bo@example.com", "cy@example.com,nobody", "di@example.com",
                "Monthly report", "<p><b>Paid</b> in full</p>", Account("s3cret", port)));

            string message = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "Maildir", "new")).Single());
            // The envelope is expected to list recipients in To, CC, BCC order, with the skipped
            // addresses absent.
            Assert.Contains("X-RcptTo: ann@example.com, bo@example.com, cy@example.com, di@example.com\n", message);
            Assert.Contains("X-MailFrom: app@example.com", message);
            Assert.Contains("Subject: Monthly report", message);
            Assert.Contains("text/html", message);
            Assert.Contains("<p><b>Paid</b> in full</p>", message);
            // Only the text after the first blank line must lack the BCC address, since the header
            // block holds it in X-RcptTo.
            Assert.DoesNotContain("di@example.com", message.Substring(message.IndexOf("\n\n")));
        }

        [Fact]
        public void SendingFailsWhenTheServerRefusesOrIsAbsent()
        {
            // A wrong password and a fresh port with no listener must each give false.
            Assert.False(Email.SendEmail("ann@example.com", null, null, "Hi", "<p>Hi</p>", Account("wrong", port)));
            Assert.False(Email.SendEmail("ann@example.com", null, null, "Hi", "<p>Hi</p>", Account("s3cret", FreePort())));
            // Neither failed attempt may leave a stored message.
            Assert.False(Directory.Exists(Path.Combine(folder, "Maildir", "new")) && Directory.GetFiles(Path.Combine(folder, "Maildir", "new")).Any());
        }
    }
}
