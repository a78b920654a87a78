using System;
using Peltator.Android.General;

namespace Peltator.Android.Zip
{
    /// <summary>
    /// Enumeation for actions like the packing procedure
    /// </summary>
	public enum SuccessState
    {
        /// <summary>
        /// Destination file is not valid
        /// </summary>
		[StringValue("")]
        UndefinedDestination, 

        /// <summary>
        /// Source file is not valid 
        /// </summary>
		[StringValue("")]
        UndefinedSource, 

        /// <summary>
        /// Event was successful
        /// </summary>
		[StringValue("Everything's fine")]
        Succeeded
    }
}
