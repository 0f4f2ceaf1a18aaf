namespace LorriNex.Core.Models
{
    /// <summary>
    /// Model for the group information
    /// </summary>
    public class Group
    {
        /// <summary>
        /// Both identifier and name are strings; no format is checked here.
        /// </summary>
        public string GroupId { get; set; }
        public string GroupName { get; set; }
    }
}
