using Java.IO;
using Java.Util.Zip;

namespace Peltator.Android.Zip
{
    /// <summary>
    /// The callback reports the outcome of an asynchronous pack or unpack as a SuccessState.
    /// </summary>
    public delegate SuccessState SuccessCallback();

    /// <summary>
    /// Basic class for packing classes
    /// </summary>
    public abstract class IPacking
    {
        /// <summary>
        /// Source of this element
        /// </summary>
        protected string _Source;

         /// <summary>
        /// Destination of this element
        /// </summary>
        protected string _Destination;

         /// <summary>
         /// The buffer size
         /// </summary>
        protected static readonly int BUFFER_SIZE = 1024;

        /// <summary>
        /// The method to start the packing procedure
        /// </summary>
        /// <returns>The state of the packing</returns>
        public abstract SuccessState Start();

        /// <summary>
        /// The method to start the packing procedure asynchronous
        /// </summary>
        public abstract void StartAsync(SuccessCallback callback);


    }
}
