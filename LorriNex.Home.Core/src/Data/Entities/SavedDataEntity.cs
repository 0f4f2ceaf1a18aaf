using Microsoft.EntityFrameworkCore;
using Refit;
using LorriNex.Home.Core.Data;
using LorriNex.Home.Core.Data.Entities;
using LorriNex.Home.Core.Data.Entities.Base;
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace LorriNex.Home.Core.Data.Entities
{
    /// <summary>
    /// Row of the SavedData table; no uniqueness constraint exists on UniqueName in the schema, so
    /// duplicates are not rejected by the database.
    /// </summary>
    public class SavedDataEntity : BaseEntity<long>
    {
        public string? ObjectType { get; set; }

        public string? UniqueName { get; set; }

        /// <summary>
        /// Stored as text exactly as given; the table keeps no file contents, only this path.
        /// </summary>
        public string? RelativeFilePath { get; set; }

        /// <summary>
        /// After this (UTC) a save under the same UniqueName makes a new entry.
        /// </summary>
        public DateTime Expiry { get; set; }

        public SavedDataEntity() : base() { }
    }
}
