namespace GalriRo.DataStructures
{
    /// <summary>
    /// A record of the file "Arbeitsverfahren_Benutzerindikationen"; its repository stores nothing,
    /// so no element is read.
    /// </summary>
    public class WorkProcessIndicator : BaseEntity
    {
    }
}
