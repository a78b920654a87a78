namespace GalriRo.DataStructures
{
    /// <summary>
    /// Connection settings for the DAS server; stored as the single row of Einstellungen. The
    /// password is held in plain text here, the repository encrypts it.
    /// </summary>
    public class Settings
    {
        public string DeviceNumber { get; set; }
        public string ServerName { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
    }
}
