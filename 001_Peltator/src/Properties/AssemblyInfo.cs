using System.Runtime.CompilerServices;

// The FTP command handlers are internal; the tests call them directly.
[assembly: InternalsVisibleTo("GalriRo.Tests")]
