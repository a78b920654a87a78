using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;

namespace Peltator.Android.General
{
    /// <summary>
    /// This class contains helper functions for socket operations
    /// </summary>
    public sealed class SocketHelpers
    {
        /// <summary>
        /// Private constructor because sealed class
        /// </summary>
        private SocketHelpers()
        {
        }

        /// <summary>
        /// Send an array of bytes via a socket
        /// </summary>
        /// <param name="socket">The socket to use</param>
        /// <param name="abMessage">The byte array to send</param>
        /// <returns>true if successful</returns>
        public static bool Send(TcpClient socket, byte[] abMessage)
        {
            return Send(socket, abMessage, 0, abMessage.Length);
        }

        /// <summary>
        /// Send an array of bytes via a socket, starting at a specifc location in
        /// in the array
        /// </summary>
        /// <param name="socket">The socket to use</param>
        /// <param name="abMessage">The byte array to send</param>
        /// <param name="nStart">The starting position in the array</param>
        /// <returns>true if successful</returns>
        public static bool Send(TcpClient socket, byte[] abMessage, int nStart)
        {
            // Sends from nStart to the end of the array, so nStart 4 on a 10-byte array sends 6
            // bytes.
            return Send(socket, abMessage, nStart, abMessage.Length - nStart);
        }

        /// <summary>
        /// Send an array of bytes via a socket, starting at a specifc location in
        /// in the array and for a specfied length
        /// </summary>
        /// <param name="socket">The socket to use</param>
        /// <param name="abMessage">The byte array to send</param>
        /// <param name="nStart">The starting position in the array</param>
        /// <param name="nLength">The length of bytes to send</param>
        /// <returns>true if successful</returns>
        public static bool Send(TcpClient socket, byte[] abMessage, int nStart, int nLength)
        {
            bool bRetCode = true;

            // The BinaryWriter is never disposed, so the socket's stream stays open after the
            // send.
            try
            {
                // create a stream on our socket
                BinaryWriter bw = new BinaryWriter(socket.GetStream());

                // send the data
                bw.Write(abMessage, nStart, nLength);

                // and flush
                bw.Flush();
            }
            catch(IOException)
            {
                // Only IO and socket errors turn into false. Others still reach the caller, such
                // as ArgumentOutOfRangeException for a bad nStart or nLength, or
                // InvalidOperationException from GetStream on an unconnected client.
                bRetCode = false;
            }
            catch(System.Net.Sockets.SocketException)
            {
                bRetCode = false;
            }
            return bRetCode;
        }

        /// <summary>
        /// Sends a string via a socket
        /// </summary>
        /// <param name="socket">The socket to use</param>
        /// <param name="sMessage">The string to send</param>
        /// <returns>true if successful.</returns>
        public static bool Send(TcpClient socket, string sMessage)
        {
            // convert string to byte array
            byte[] abData = System.Text.Encoding.ASCII.GetBytes(sMessage);

            // and send it
            return Send(socket, abData);
        }

        /// <summary>
        /// Closes a TCP/IP socket, and catches any exceptions
        /// </summary>
        /// <param name="socket">The socket to close</param>
        public static void Close(TcpClient socket)
        {
            // A null socket is ignored, so callers can close without checking first.
            if(socket == null)
            {
                return;
            }

            // GetStream throws InvalidOperationException on an unconnected client. That is caught
            // below, so the client itself is still closed.
            try
            {
                // Do we have a stream
                if(socket.GetStream() != null)
                {
                    // Flush and close are guarded separately, so a failed flush does not stop the
                    // stream from being closed.
                    try
                    {
                        // yes, so flush it
                        socket.GetStream().Flush();
                    }
                    catch(System.Net.Sockets.SocketException)
                    {
                        // ignore error messages
                    }
                    
                    // and close it
                    try
                    {
                        socket.GetStream().Close();
                    }
                    catch(SocketException)
                    {
                        // ignore error
                    }
                }
            }
            catch (SocketException)
            {
                // some error handling to stop problems with clients
            }
            catch(System.InvalidOperationException)
            {
                // some more error handling to stop problems with clients
            }

            // Runs whatever happened with the stream above, so the client is always released.
            try
            {
                // finally close the socket
                socket.Close();
            }
            catch(SocketException)
            {
                // ignore error
            }
        }

        /// <summary>
        /// Creates a TCP client socket connection to a specifed address/port. Returns
        /// a valid socket or null on failure.
        /// </summary>
        /// <param name="sAddress">The address to connect to</param>
        /// <param name="nPort">The port to connect to</param>
        /// <returns>A TCP client socket or null</returns>
        public static TcpClient CreateTcpClient(string sAddress, int nPort)
        {
            TcpClient tcp = null;

            // The constructor connects synchronously. Resolve or connect failures raise
            // SocketException and give null, while a null address or a port outside 0 to 65535
            // still throws.
            try
            {
                // create the socket connection
                tcp = new TcpClient(sAddress, nPort);
            }
            catch(SocketException)
            {
                tcp = null;
            }

            return tcp;
        }

        /// <summary>
        /// Creates a TCP listener socket connection to a specifed address/port. Returns
        /// a valid socket or null on failure.
        /// </summary>
        /// <param name="nPort">The port to listen on</param>
        /// <returns>A TCP client socket or null</returns>
        public static TcpListener CreateTcpListener(int nPort)
        {
            TcpListener tcp = null;

            // The listener is created for all interfaces but not started, so the caller must call
            // Start. Binding, and any port-in-use error, happens there rather than here.
            try
            {
                // create the socket connection
                tcp = new TcpListener(System.Net.IPAddress.Any, nPort);
            }
            catch(SocketException)
            {
                tcp = null;
            }

            return tcp;
        }

        /// <summary>
        /// Gets the local IP address
        /// </summary>
        /// <returns>The local IP address</returns>
        public static IPAddress GetLocalAddress()
        {
            // Get the host IP address.Given a host name, this method returns an array of 
            // IP addresses, one for each network interface card (NIC) on the host. 
            IPHostEntry phe = Dns.Resolve(Dns.GetHostName());

            // check the entry is valid
            if(phe == null || phe.AddressList.Length == 0)
            {
                // Covers only an empty result; a failed lookup throws from Dns.Resolve instead.
                return null;
            }

            // Only the first address is returned, which on a host with several interfaces may not
            // be the one peers can reach.
            return phe.AddressList[0];
        }
    }
}
