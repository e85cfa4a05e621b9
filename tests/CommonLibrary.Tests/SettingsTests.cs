/*
 * Tests ApplicationSettings against an encrypted defaults file beside the executable and a
 * per-user file in a fixed folder. xUnit builds a new instance of this class for each test, so the
 * constructor removes the user file and writes fresh defaults under Key before every test. Dispose
 * then deletes both files and any folder left empty. GetSerialization(n) stores one user's e-mail
 * list in the shared user file, and OverrideDefaultSetting(n) swaps that list in.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CommonLibrary.Tests
{
    public class SettingsTests : System.IDisposable
    {
        const string Key = "test-key-4711";
        // Where ApplicationSettings keeps the user file; under Mono a folder of that literal name
        // in the current directory.
        static readonly string UserFolder = @"C:\ProgramData" + @"\Garranex";
        static readonly string UserFile = Path.Combine(UserFolder, "UAppConfig.wenc");
        static readonly string DefaultsFile = Path.Combine(Application.StartupPath, "WAppConfig.wenc");

        const string Defaults =
            "<Configuration><SecureKey>S-1</SecureKey><AppConnectionURL>http://127.0.0.1:8080/app</AppConnectionURL>" +
            "<DefaultSMTPEmail><EmailAddress>app@example.com</EmailAddress><EmailPassword>pw</EmailPassword>" +
            "<EmailServer>127.0.0.1</EmailServer><EmailName>App</EmailName><EmailPort>2525</EmailPort></DefaultSMTPEmail>" +
            "<EmailSetup><Email><EmailAddress>shared@example.com</EmailAddress><EmailPort>25</EmailPort></Email></EmailSetup>" +
            "</Configuration>";

        /// <summary>
        /// The initializer sets EncryptKey after the constructor has run, and each check starts
        /// from such a fresh instance, so values come from the files and not from an earlier
        /// object.
        /// </summary>
        static ApplicationSettings Settings(string key)
        {
            return new ApplicationSettings { EncryptKey = key };
        }

        /// <summary>
        /// The port also varies the password, so compared entries differ in more than their
        /// address.
        /// </summary>
        static Email Mail(string address, int port)
        {
            return new Email { EmailAddress = address, EmailPassword = "p-" + port, EmailServer = "smtp.example.com", EmailName = address, EmailPort = port };
        }

        public SettingsTests()
        {
            File.Delete(UserFile);
            EncryptionTool.Encrypt(Defaults, DefaultsFile, Key);
        }

        public void Dispose()
        {
            File.Delete(DefaultsFile);
            File.Delete(UserFile);
            // Folders are removed only when empty, so other content already in them survives.
            foreach (string folder in new[] { UserFolder, @"C:\ProgramData" })
            {
                if (Directory.Exists(folder) && !Directory.EnumerateFileSystemEntries(folder).Any())
                {
                    Directory.Delete(folder);
                }
            }
        }

        [Fact]
        public void DefaultsAndEachUsersEmailSetupLoadFromTheEncryptedFiles()
        {
            var settings = Settings(Key);
            Assert.Equal("S-1", settings.SecureKey);
            Assert.Equal("http://127.0.0.1:8080/app", settings.AppConnectionURL);
            Assert.Equal("app@example.com", settings.DefaultSMTPEmail.EmailAddress);
            Assert.Equal(2525, settings.DefaultSMTPEmail.EmailPort);
            Assert.Equal("shared@example.com", settings.Emails.Single().EmailAddress);

            settings.Emails = new List<Email> { Mail("seven@example.com", 587) };
            // Users 7 and 8 are saved into the same user file, and saving 7 again below must
            // replace its list without touching 8's.
            settings.GetSerialization(7);
            var other = Settings(Key);
            other.Emails = new List<Email> { Mail("eight@example.com", 465), Mail("eight.b@example.com", 25) };
            other.GetSerialization(8);
            settings.Emails.Add(Mail("seven.b@example.com", 2587));
            settings.GetSerialization(7);

            var seven = Settings(Key);
            seven.OverrideDefaultSetting(7);
            Assert.Equal(new[] { "seven@example.com", "seven.b@example.com" }, seven.Emails.Select(e => e.EmailAddress));
            Same.Properties(settings.Emails[1], seven.Emails[1]);
            // Overriding swaps only the e-mail list; SecureKey still comes from the defaults.
            Assert.Equal("S-1", seven.SecureKey);

            var eight = Settings(Key);
            eight.OverrideDefaultSetting(8);
            Assert.Equal(new[] { "eight@example.com", "eight.b@example.com" }, eight.Emails.Select(e => e.EmailAddress));

            var nobody = Settings(Key);
            // A user with no saved entry keeps the shared list from the defaults.
            nobody.OverrideDefaultSetting(9);
            Assert.Equal("shared@example.com", nobody.Emails.Single().EmailAddress);
        }

        [Fact]
        public void AWrongKeyLeavesTheDefaultsAndTheUserFile()
        {
            var settings = Settings(Key);
            settings.Emails = new List<Email> { Mail("seven@example.com", 587) };
            settings.GetSerialization(7);

            var wrong = Settings("another-key");
            // With the wrong key none of the defaults are read: SecureKey stays null, while the
            // default SMTP address is an empty string, not null.
            Assert.Null(wrong.SecureKey);
            Assert.Equal(string.Empty, wrong.DefaultSMTPEmail.EmailAddress);
            wrong.OverrideDefaultSetting(7);
            Assert.Null(wrong.Emails);
            wrong.Emails = new List<Email> { Mail("intruder@example.com", 25) };
            wrong.GetSerialization(7);
            // The wrong key reads the user file as an empty string, and the right key still finds
            // user 7's single entry, so the wrong-key save did not replace it.
            Assert.Equal(string.Empty, EncryptionTool.DecryptToString(UserFile, "another-key"));

            var seven = Settings(Key);
            seven.OverrideDefaultSetting(7);
            Assert.Equal("seven@example.com", seven.Emails.Single().EmailAddress);
        }
    }
}
