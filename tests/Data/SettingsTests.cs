using GalriRo.DataStructures;
using GalriRo.Repositories;
using Xunit;

namespace GalriRo.Tests.Data
{
    /// <summary>
    /// The settings row keeps its password through Crypt and SQLite.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void PasswordReadsBackAfterEverySave()
        {
            DataTestDatabase.Create();
            var repository = new SQLiteSettingsRepository();

            // Crypt draws random bytes, so one save proves little: a NUL byte cut the text short
            // about once in eight saves.
            for (int i = 0; i < 100; i++)
            {
                repository.Save(new Settings { ServerName = "127.0.0.1", Port = 32080, DeviceNumber = "7", Password = "geheim" });
                Assert.Equal("geheim", repository.Get().Password);
            }
        }
    }
}
