namespace AK.Data
{
    /// <summary>
    /// Change state of an entity between two saves. Added, Updated and Deleted are read by the
    /// context savers, Added and Changed by the XML query providers; the other values only report
    /// the outcome of an edit.
    /// </summary>
    public enum ObjectState
    {
        Unchanged,
        Added,
        Updated,
        Modified,
        Changed,
        Deleted,
        New,
        Created,
        Error
    }

    /// <summary>
    /// Base of every stored model: it carries the state the next save acts on.
    /// </summary>
    public abstract class Entity
    {
        public ObjectState ObjectState { get; set; }
    }
}
