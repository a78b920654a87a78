using System.Runtime.CompilerServices;

// The FTP command handlers, the OpenGL helper and the GPC clipping are internal; the tests
// call them directly.
[assembly: InternalsVisibleTo("GalriRo.Tests")]
