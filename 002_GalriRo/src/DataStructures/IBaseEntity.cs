namespace GalriRo.DataStructures
{
    /// <summary>
    /// Common type of every entity that the importer reads and the repositories save.
    /// </summary>
    public interface IBaseEntity
    {
    }
}
