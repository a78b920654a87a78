/*
 * Calls small library helpers directly: attribute-backed enum values, SingletonBase, array and IP
 * conversions, socket helpers and PseudoPing against loopback listeners, OpenGL matrix helpers,
 * and FTP directory commands against an in-memory file system. StartHost runs an HttpListener on a
 * background thread that answers 200 to the right Basic credentials and 401 otherwise. Each test
 * closes its listener in finally. Within a test, the FTP handlers share one FtpConnectionObject,
 * so the directory set by CWD carries into the later commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Peltator.Android.Ftp;
using Peltator.Android.Ftp.FileSystem;
using Peltator.Android.Ftp.FtpCommands;
using Peltator.Android.General;
using Peltator.Android.Network;
using Peltator.Android.OpenGLES;
using Peltator.Android.Zip;
using Peltator.Api.Tools;
using Xunit;

namespace GalriRo.Tests.Peltator
{
    /// <summary>
    /// Enum metadata, singleton base, array/socket/IP helpers, PseudoPing, FTP commands.
    /// </summary>
    public class HelperTests
    {
        /// <summary>
        /// One carries one of each metadata attribute and Bare carries none, so the getters'
        /// defaults can be checked.
        /// </summary>
        enum Sample
        {
            [StringValue("one")] [NumericValue(1.5)] [BooleanValue(true)] [KeyAndValue("k", "v")]
            One,
            Bare
        }

        [Fact]
        public void L7_EnumMetadataAndItsDefaults()
        {
            Assert.Equal("one", Sample.One.GetStringValue());
            Assert.Equal(1.5, Sample.One.GetNumericValue());
            Assert.True(Sample.One.GetBooleanValue());
            Assert.Equal(new KeyValuePair<string, string>("k", "v"), Sample.One.GetKeyValuePair());
            // The library's own SuccessState is read through the same string getter.
            Assert.Equal("Everything's fine", SuccessState.Succeeded.GetStringValue());

            // Without attributes, the getters return an empty string, 0, false and a pair with a
            // null key, rather than throwing.
            Assert.Equal("", Sample.Bare.GetStringValue());
            Assert.Equal(0, Sample.Bare.GetNumericValue());
            Assert.False(Sample.Bare.GetBooleanValue());
            Assert.Null(Sample.Bare.GetKeyValuePair().Key);
        }

        /// <summary>
        /// Hidden has only a private constructor and Open a public one. SingletonBase is expected
        /// to accept the first and refuse the second.
        /// </summary>
        class Hidden : SingletonBase<Hidden> { private Hidden() { } }
        class Open : SingletonBase<Open> { public Open() { } }

        [Fact]
        public void L8_SingletonBaseGivesOneInstance()
        {
            Assert.Same(Hidden.Instance, Hidden.Instance);
            // For a type with a public constructor, Instance throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Open.Instance);
        }

        [Fact]
        public void L9_ArrayAndIpHelpers()
        {
            // Add returns an array that the test casts back. With null as the first array, the
            // result is just the second array.
            Assert.Equal(new[] { 1, 2, 3 }, (int[])ArrayHelpers.Add(new[] { 1, 2 }, new[] { 3 }));
            Assert.Equal(new[] { "a" }, (string[])ArrayHelpers.Add(null, new[] { "a" }));
            // Dotted text converted to the int form and back gives the same address.
            Assert.Equal("192.168.1.20", "192.168.1.20".ToIntIP().ToStringIP());
            Assert.Equal(new byte[] { 10, 0, 0, 1 }, "10.0.0.1".ToByteIP());
            Assert.Equal("0.0.1.2", new byte[] { 1, 2 }.ToStringIP());
        }

        [Fact]
        public void L9_HelpersRejectMismatchedOrMalformedInput()
        {
            // Arrays of different element types make Add throw.
            Assert.ThrowsAny<Exception>(() => ArrayHelpers.Add(new[] { 1 }, new[] { "x" }));
            // Three parts are not an address: the int form is 0 and the byte form is four zeros.
            Assert.Equal(0, "1.2.3".ToIntIP());
            Assert.Equal(new byte[4], "1.2.3".ToByteIP());
        }

        [Fact]
        public void L9_SocketHelpersOnLoopback()
        {
            // Port 0 lets the system pick a free port, which the next line reads back from
            // LocalEndpoint.
            var listener = SocketHelpers.CreateTcpListener(0);
            listener.Start();
            try
            {
                var client = SocketHelpers.CreateTcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                // AcceptTcpClient takes the connection that CreateTcpClient opened.
                using (var server = listener.AcceptTcpClient())
                {
                    Assert.True(SocketHelpers.Send(client, "hello"));
                    var buffer = new byte[5];
                    // Send writes the 5 ASCII bytes of hello, and the server reads exactly those
                    // as the first 5 bytes.
                    Assert.Equal(5, server.GetStream().Read(buffer, 0, 5));
                    Assert.Equal("hello", System.Text.Encoding.ASCII.GetString(buffer));
                }
                SocketHelpers.Close(client);
                // After Close, the client reports itself as not connected.
                Assert.False(client.Connected);
            }
            finally { listener.Stop(); }
            // With no listener on the port, CreateTcpClient returns null instead of throwing.
            Assert.Null(SocketHelpers.CreateTcpClient("127.0.0.1", LocalPort.Free()));
        }

        [Fact]
        public void OpenGlLookAtAndRotateAsAndroidsMatrix()
        {
            // Android's Matrix.setLookAtM for an eye at (5, 0, 0) looking at the origin with y up.
            Assert.Equal(new float[] { 0, 0, 1, 0, 0, 1, 0, 0, -1, 0, 0, 0, 0, 0, -5, 1 },
                Helper.TwoDimensionToOneDimension(Helper.LookAt(new[] { 5f, 0, 0 }, new[] { 0f, 0, 0 }, new[] { 0f, 1, 0 })));
            // A zero angle about any axis gives the identity matrix. The 90-degree case below is
            // rounded to 5 places because cos of a float pi/2 is not exactly 0.
            foreach (var axis in new[] { Coord.X, Coord.Y, Coord.Z })
                Assert.Equal(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }, Helper.TwoDimensionToOneDimension(Helper.Rotate(axis, 0)));
            // setRotateM by 90 degrees about z.
            Assert.Equal(new float[] { 0, 1, 0, 0, -1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 },
                Helper.TwoDimensionToOneDimension(Helper.Rotate(Coord.Z, (float)Math.PI / 2)).Select(v => (float)Math.Round(v, 5)));
        }

        /// <summary>
        /// A local HTTP host with Basic authentication for user "dev", password "pw".
        /// </summary>
        static HttpListener StartHost(out int port)
        {
            // A free port, handed back through out so the test can point PseudoPing at it.
            port = LocalPort.Free();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The exact header value for user dev and password pw. Any other header, or none, gets
            // 401.
            var expected = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("dev:pw"));
            // A background thread, so a thread still blocked in GetContext does not keep the test
            // process alive.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // Closing the listener makes GetContext throw, which ends the loop.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    var authorized = context.Request.Headers["Authorization"] == expected;
                    context.Response.StatusCode = authorized ? 200 : 401;
                    // A 401 carries a WWW-Authenticate challenge, as Basic authentication expects.
                    if (!authorized) context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"test\"");
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void L10_PseudoPingReachesAnHttpHost()
        {
            int port;
            var host = StartHost(out port);
            try
            {
                var ping = new PseudoPing("127.0.0.1") { Port = port, User = "dev", Password = "pw", TimeOut = 30000 };
                // With the right credentials the host answers 200, which Send reports as
                // Reachable.
                Assert.Equal(PseudoPingResult.Reachable, ping.Send());
            }
            finally { host.Close(); }
        }

        [Fact]
        public void L10_PseudoPingReportsWrongCredentialsNoHostAndTimeout()
        {
            int port;
            var host = StartHost(out port);
            try
            {
                // The wrong password gets a 401, reported as WrongCredentials.
                Assert.Equal(PseudoPingResult.WrongCredentials,
                    new PseudoPing("127.0.0.1") { Port = port, User = "dev", Password = "wrong", TimeOut = 30000 }.Send());
            }
            finally { host.Close(); }
            // A port with no listener gives NotReachable.
            Assert.Equal(PseudoPingResult.NotReachable, new PseudoPing("127.0.0.1") { Port = LocalPort.Free() }.Send());

            // This listener lets connections complete but never reads or answers, so with TimeOut
            // 300 the ping ends as Timeout.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                Assert.Equal(PseudoPingResult.Timeout,
                    new PseudoPing("127.0.0.1") { Port = ((IPEndPoint)silent.LocalEndpoint).Port, TimeOut = 300 }.Send());
            }
            finally { silent.Stop(); }

            var done = new ManualResetEventSlim();
            // Starts as Reachable, so the test passes only if the event writes a different value.
            var async = PseudoPingResult.Reachable;
            // A host name containing spaces cannot resolve. AsyncSend reports through the
            // PseudoPingResult event, which the test awaits for up to 10 seconds.
            var malformed = new PseudoPing("no such host");
            malformed.PseudoPingResult += (s, e) => { async = e.Result; done.Set(); };
            malformed.AsyncSend();
            Assert.True(done.Wait(10000));
            Assert.Equal(PseudoPingResult.NotReachable, async);
        }

        /// <summary>
        /// A file system of directories only, as the directory commands need.
        /// </summary>
        class DirectoryFileSystem : IFileSystem
        {
            /// <summary>
            /// Starts with / and /data. Create and Delete return whether the set changed, so
            /// creating an existing directory or deleting a missing one gives false.
            /// </summary>
            public HashSet<string> Directories = new HashSet<string> { "/", "/data" };
            public bool DirectoryExists(string sPath) { return Directories.Contains(sPath); }
            public bool CreateDirectory(string sPath) { return Directories.Add(sPath); }
            public bool Delete(string sPath) { return Directories.Remove(sPath); }
            /// <summary>
            /// Any call to these members fails the test with NotSupportedException, so passing
            /// tests show the handlers used only the directory members.
            /// </summary>
            public IFile OpenFile(string sPath, bool fWrite) { throw new NotSupportedException(); }
            public IFileInfo GetFileInfo(string sPath) { throw new NotSupportedException(); }
            public string[] GetFiles(string sPath) { throw new NotSupportedException(); }
            public string[] GetFiles(string sPath, string sWildcard) { throw new NotSupportedException(); }
            public string[] GetDirectories(string sPath) { throw new NotSupportedException(); }
            public string[] GetDirectories(string sPath, string sWildcard) { throw new NotSupportedException(); }
            public bool FileExists(string sPath) { return false; }
            public bool Move(string sOldPath, string sNewPath) { return false; }
        }

        [Fact]
        public void L11_FtpDirectoryCommands()
        {
            var fileSystem = new DirectoryFileSystem();
            var connection = new FtpConnectionObject(fileSystem);
            // The relative name is resolved against the current directory /, giving /data.
            Assert.Equal("250 CWD Successful (/data)\r\n", new CwdCommandHandler(connection).Process("data"));
            // The new directory is made under /data, the directory CWD left current.
            Assert.StartsWith("257 \"/data/new\"", new XMkdCommandHandler(connection).Process("new"));
            Assert.Contains("/data/new", fileSystem.Directories);
            // XPWD still reports /data, so making a directory did not move the current directory.
            Assert.StartsWith("257 \"/data\"", new XPwdCommandHandler(connection).Process(""));
            Assert.StartsWith("250 ", new XRmdCommandHandler(connection).Process("/data/new"));
            Assert.DoesNotContain("/data/new", fileSystem.Directories);
            // CDUP from /data returns to /.
            Assert.StartsWith("250 \"/\" CDUP", new CdUpCommandHandler(connection).Process(""));
        }

        [Fact]
        public void L11_FtpCommandsOnMissingDirectories()
        {
            var connection = new FtpConnectionObject(new DirectoryFileSystem());
            // CWD to a missing directory answers 550 and leaves the current directory at /.
            Assert.Equal("550 Not a valid directory.\r\n", new CwdCommandHandler(connection).Process("missing"));
            Assert.Equal("/", connection.CurrentDirectory);
            Assert.StartsWith("550 ", new XRmdCommandHandler(connection).Process("missing"));
            // /data already exists, and this file system's CreateDirectory returns false for a
            // duplicate; XMKD answers 550.
            Assert.StartsWith("550 ", new XMkdCommandHandler(connection).Process("data"));
            // At / there is no parent, so CDUP answers 300 and stays at the root.
            Assert.StartsWith("300 \"/\" Root Directory.", new CdUpCommandHandler(connection).Process(""));
        }
    }
}
