/*
 * Checks whether a host answers a web request and classifies the outcome as reachable, timed out,
 * refused credentials or not reachable. Host, optional port, credentials and timeout are set as
 * properties before sending. Send blocks and returns only the outcome. AsyncSend runs the same
 * request on a new thread and raises PseudoPingResult with the outcome and the measured duration.
 */
namespace Peltator.Android.Network
{
	using System;
	using System.IO;
	using System.Net;
	using System.Threading;

	public class PseudoPing
	{
		public event EventHandler<PseudoPingResultEventArgs> PseudoPingResult;

		#region Properties

		/// <summary>
		/// Milliseconds, as WebRequest.Timeout takes them; the default waits four seconds.
		/// </summary>
		private int _TimeOut = 4000;
		private string _host = "";
		private string _user = "";
		private string _pw = "";
		/// <summary>
		/// -1 and any other value up to 0 leave the URI on the builder's default port.
		/// </summary>
		private int _port = -1;
		
		public int TimeOut
		{
			get { return this._TimeOut; }
			set { this._TimeOut = value; }
		}

		public string Host
		{
			get { return this._host; }
			set { this._host = value; }
		}

		public string User
		{
			get { return this._user; }
			set { this._user = value; }
		}

		public string Password
		{
			get { return this._pw; }
			set { this._pw = value; }
		}

		public int Port
		{
			get { return this._port; }
			set { this._port = value; }
		}

		#endregion

		public PseudoPing(string host)
		{
			this.Host = host;
		}

		public PseudoPingResult Send()
		{
			long useless;
			return this.SendPing(out useless);
		}

		public void AsyncSend()
		{
			// Each call starts its own thread, and the event is raised on that thread rather than
			// the caller's, so handlers that touch UI must switch back themselves.
			var thread = new Thread(this.SendAsyncPing);
			thread.Start();
		}

		private void SendAsyncPing()
		{
			// -1 is reported whenever no response stream was read, including when an invalid host
			// throws.
			long duration = -1;
			var result = global::Peltator.Android.Network.PseudoPingResult.NotReachable;
			// A host that makes no valid address throws before any request is sent; nothing could
			// catch that on this thread, so it is reported as not reachable.
			try { result = SendPing(out duration); }
			catch (UriFormatException) { }
			if (this.PseudoPingResult != null)
			{
				this.PseudoPingResult(this, new PseudoPingResultEventArgs(result, duration));
			}
		}

		private PseudoPingResult SendPing(out long duration)
		{
			// Stays NotReachable for any exception that is not a WebException, which propagates
			// after the finally.
			var result = global::Peltator.Android.Network.PseudoPingResult.NotReachable;
			WebResponse response = null;
			duration = -1;
			try
			{
				var uri = new UriBuilder();
				uri.Host = this.Host;
				if (this.Port > 0)
				{
					uri.Port = this.Port;
				}

				var web = WebRequest.Create(uri.Uri);
				web.Timeout = this.TimeOut;
				// Credentials are attached when either value is non-empty; a null one is sent as
				// an empty string.
				if (!string.IsNullOrEmpty(this.User) || !string.IsNullOrEmpty(this.Password))
				{
					web.Credentials = new NetworkCredential(this.User == null ? "" : this.User, this.Password == null ? "" : this.Password);
				}

				// Duration is in DateTime ticks of 100 ns, covering the request and obtaining the
				// stream: 2,500,000 ticks is 250 ms.
				var startTic = DateTime.Now.Ticks;
				response = web.GetResponse();
				var stream = response.GetResponseStream();
				duration = DateTime.Now.Ticks - startTic;

				if (stream != null)
				{
					result = global::Peltator.Android.Network.PseudoPingResult.Reachable;
					stream.Close();
				}
				else
				{
					result = global::Peltator.Android.Network.PseudoPingResult.NotReachable;
				}
			}
			catch (WebException ex)
			{
				// A 401 is recognised by the message text, a timeout by the exception's status.
				if (ex.Message.Contains("401"))
				{
					result = global::Peltator.Android.Network.PseudoPingResult.WrongCredentials;
				}
				else if (ex.Status == WebExceptionStatus.Timeout)
				{
					result = global::Peltator.Android.Network.PseudoPingResult.Timeout;
				}
				else
				{
					result = global::Peltator.Android.Network.PseudoPingResult.NotReachable;
				}
			}
			finally
			{
				// The response is closed on every path, including after an exception.
				if (response != null)
				{
					response.Close();
				}
			}

			return result;
		}
	}
}
