/*
 * Stores objects as files under CommonVars.DataDir and keeps one database row per file, recording
 * the file's relative path, the object's type name, an optional unique name and an expiry.
 * SaveData serializes an object with BinaryFormatter, either encrypted through CryptoUtils or as
 * plain bytes, and returns the relative path or null. GetFilePath and GetData find rows by the
 * short type name and optionally by unique name, and GetData can delete both file and row after
 * reading. Every method shares one lazily created HomeDbContext. A read must use the same insecure
 * flag that the save used.
 */
using Microsoft.EntityFrameworkCore;
using LorriNex.Core.Functions;
using LorriNex.Core.Models;
using LorriNex.Home.Core.Data;
using LorriNex.Home.Core.Data.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;

namespace LorriNex.Home.Core.Functions
{
    public static class SavedDataHandler
    {
        /// <summary>
        /// Created on first access and then reused by all calls for the life of the process, so
        /// tracked entities persist between calls.
        /// </summary>
        private static HomeDbContext _context;
        private static HomeDbContext HomeDbContext => _context ?? (_context = new HomeDbContext());

        public static async Task<string> SaveData<T>(T t, string? uniqueName = null, bool insecure = false)
        {
            var typeName = t.GetType().Name;

            // An unexpired row with this unique name is overwritten in place. Its file is
            // rewritten and its type name updated, but its path and expiry stay unchanged.
            if (uniqueName != null && HomeDbContext.SavedData.Any(entity => entity.UniqueName == uniqueName && entity.Expiry > DateTime.UtcNow))
            {
                var entity = await HomeDbContext.SavedData.Where(entity => entity.UniqueName == uniqueName && entity.Expiry > DateTime.UtcNow).FirstAsync();

                try
                {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    await using (var file = File.Create(CommonVars.DataDir + entity.RelativeFilePath))
                    {
                        if (insecure)
                        {
                            // If writing fails, null is returned before the row is touched.
                            if (!await WriteInsecure(t, file))
                                return null;
                        }
                        else
                        {
                            if (!await WriteSecure(t, file))
                                return null;
                        }

                        entity.ObjectType = typeName;

                        HomeDbContext.SavedData.Update(entity);
                        await HomeDbContext.SaveChangesAsync();

                        return entity.RelativeFilePath;
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception);
                    return null;
                }
            }

            // The new path is two random 16-character segments, a folder and a file name, e.g.
            // "abc…/xyz…".
            var relativePath = CryptoUtils.RandomString(16) + '/' + CryptoUtils.RandomString(16);

            try
            {
                // The random folder does not exist yet, and OpenWrite would fail without it.
                Directory.CreateDirectory(Path.GetDirectoryName(CommonVars.DataDir + relativePath));

                await using (var file = File.OpenWrite(CommonVars.DataDir + relativePath))
                {
                    if (insecure)
                    {
                        if (!await WriteInsecure(t, file))
                            return null;
                    }
                    else
                    {
                        if (!await WriteSecure(t, file))
                            return null;
                    }

                    // A null unique name is stored as an empty string. New rows expire 14 days
                    // after the save.
                    var entry = await HomeDbContext.SavedData.AddAsync(new SavedDataEntity
                    {
                        ObjectType = typeName,
                        RelativeFilePath = relativePath,
                        UniqueName = uniqueName ?? "",
                        Expiry = DateTime.UtcNow + TimeSpan.FromDays(14)
                    });

                    await HomeDbContext.SaveChangesAsync();

                    return entry.Entity.RelativeFilePath;
                }
            }
            catch (Exception exception)
            {
                // Any failure, including in the database, is printed to the console and reported
                // as null rather than thrown.
                Console.WriteLine(exception);
                return null;
            }
        }

        private static async Task<bool> WriteSecure<T>(T t, Stream file)
        {
            var data = CryptoUtils.EncryptData(t);
            // A null result from EncryptData is treated as a failed write, so nothing is written
            // to the stream.
            if (data == null) return false;

            await file.WriteAsync(data);
            return true;
        }

        private static async Task<bool> WriteInsecure<T>(T t, Stream file)
        {
            // Always reports success. A serialization error propagates to SaveData's catch
            // instead.
            await file.WriteAsync(t.ToByteArray());
            return true;
        }

        public static async Task<List<string>> GetFilePath<T>(
            string? uniqueName = null
        )
            where T : class
        {
            // Unlike SaveData, lookups here ignore Expiry and match only the short type name, so
            // equally named types in other namespaces share rows.
            if (uniqueName != null)
            {
                try
                {
                    var entity = await HomeDbContext.SavedData
                        .Where(e => e.ObjectType == typeof(T).Name && e.UniqueName == uniqueName).FirstAsync();

                    return new List<string> {entity.RelativeFilePath};
                }
                catch
                {
                    // FirstAsync throws when no row matches, and that case yields an empty list.
                    return new List<string>();
                }
            }

            var paths = new List<string>();

            await HomeDbContext.SavedData
                .Where(entity => entity.ObjectType == typeof(T).Name)
                .ForEachAsync(e => paths.Add(e.RelativeFilePath));

            return paths;
        }

        public static async Task<List<T>> GetData<T>(
            bool deleteData = false, string? uniqueName = null,
            bool insecure = false) where T : class
        {
            var list = new List<T>();

            if (uniqueName != null)
            {
                // FirstOrDefaultAsync returns null on no match, which gives an empty list instead
                // of an exception.
                var entity = await HomeDbContext.SavedData
                    .Where(e => e.ObjectType == typeof(T).Name && e.UniqueName == uniqueName).FirstOrDefaultAsync();

                if (entity == null)
                    return list;

                list.Add(await ReadData<T>(entity, deleteData, insecure));

                // ReadData has already deleted the file, so the row is removed only after a
                // successful read.
                if (deleteData)
                {
                    HomeDbContext.SavedData.Remove(entity);
                    await HomeDbContext.SaveChangesAsync();
                }

                return list;
            }

            // The rows are materialized first, so the same set is read and then passed to
            // RemoveRange.
            var objects = await HomeDbContext.SavedData.Where(entity => entity.ObjectType == typeof(T).Name).ToListAsync();

            foreach (var entity in objects)
            {
                list.Add(await ReadData<T>(entity, deleteData, insecure));
            }

            // All rows are removed in one save, after every file was read and deleted. If any read
            // throws, no row is removed.
            if (deleteData)
            {
                HomeDbContext.SavedData.RemoveRange(objects);
                await HomeDbContext.SaveChangesAsync();
            }

            return list;
        }

        private static async Task<T> ReadData<T>(SavedDataEntity entity, bool deleteData = false, bool insecure = false) where T : class
        {
            byte[] bytes;
            // ReSharper disable once AssignNullToNotNullAttribute
            await using (var file = File.OpenRead(CommonVars.DataDir + entity.RelativeFilePath))
            {
                // The whole file is read before decoding, since both decoders take a byte array.
                // It is closed again before a delete below.
                bytes = ReadBytes(file);
            }

            // The result is null when the decoded object is not a T, because ToObject uses "as".
            var t = insecure ? bytes.ToObject<T>() : CryptoUtils.DecryptData<T>(bytes);

            if (deleteData)
            {
                File.Delete(CommonVars.DataDir + entity.RelativeFilePath);
            }

            return t;
        }

        private static byte[] ReadBytes(Stream input)
        {
            // Copies in 16 KiB chunks until Read returns 0, handling streams that return fewer
            // bytes than requested.
            var buffer = new byte[16 * 1024];
            using var ms = new MemoryStream();

            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                ms.Write(buffer, 0, read);
            }

            return ms.ToArray();
        }

        #region Converters

        /// <summary>
        /// Extension method usable on any value. BinaryFormatter throws for types not marked
        /// serializable.
        /// </summary>
        public static byte[] ToByteArray<T>(this T t)
        {
            var bf = new BinaryFormatter();
            using var ms = new MemoryStream();
            bf.Serialize(ms, t);
            return ms.ToArray();
        }

        public static T ToObject<T>(this byte[] arrBytes) where T : class
        {
            using var ms = new MemoryStream(arrBytes);
            var bf = new BinaryFormatter();
            return bf.Deserialize(ms) as T;
        }

        #endregion

        public static void ClearCache()
        {
            try
            {
                var cacheDirPath = CommonVars.DataDir + "cache/";
                // Rows flagged Outdated are removed and saved before the cache folder is deleted.
                // If the save fails, the folder is kept.
                HomeDbContext.UserPendingDocs.RemoveRange(
                    HomeDbContext.UserPendingDocs.Where(entity => entity.Outdated)
                );

                HomeDbContext.SaveChanges();

                // Deletes the folder recursively. A missing folder throws, and that exception is
                // swallowed like every other error here.
                Directory.Delete(cacheDirPath, true);
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
