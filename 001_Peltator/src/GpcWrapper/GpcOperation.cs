namespace GpcWrapper
{
    /// <summary>
    /// Adaption of the C project gpcWrapper
    /// </summary>
    public enum GpcOperation : int
    {
        ///<summary>
        ///Update the target region to have the difference between her previous content
        ///and the operated region.
        ///</summary>
        Difference = 0,
        ///<summary>
        ///Update the target region to have the intersection between her previous content
        ///and the operated region.
        ///</summary>
        Intersection = 1,
        ///<summary>
        ///Update the target region to have the exclusive-OR between her previous content
        ///and the operated region.
        ///</summary>
        XOr = 2,
        ///<summary>
        ///Update the target region to have the union between her previous content and
        ///the operated region.
        ///</summary>
        Union = 3
    }
}
