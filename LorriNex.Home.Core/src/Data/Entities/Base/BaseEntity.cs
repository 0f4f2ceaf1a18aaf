namespace LorriNex.Home.Core.Data.Entities.Base
{
    /// <summary>
    /// Base of every table's row; Id is the key the database fills in on insert.
    /// </summary>
    public class BaseEntity<T>
    {
        public T Id { get; set; }
    }
}
