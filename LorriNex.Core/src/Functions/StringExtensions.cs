using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;

namespace LorriNex.Core.Functions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Removes illegal path/file characters from a string.
        /// </summary>
        /// <param name="str">The input string</param>
        /// <returns>Stripped string.</returns>
        public static string StripIllegalChars(this string str) => ReplaceIllegalChars(str, "");

        /// <summary>
        /// Removes illegal path/file characters from a string and replaces them with a given pattern.
        /// </summary>
        /// <param name="str">The input string</param>
        /// <param name="replacement">Pattern to replace the illegal chars with.</param>
        /// <returns>Stripped/replaced string.</returns>
        public static string ReplaceIllegalChars(this string str, string replacement)
        {
            // Besides the characters Windows forbids in file names, %, ; and ' are also matched.
            // Example: "a:b/c%d" stripped gives "abcd".
            return Regex.Replace(str, "\\:|\\?|\\\\|\\*|\"|\\<|\\>|\\||\\/|\\%|\\;|\\'", replacement);
        }

        /// <summary>
        /// Removes a supplied list of characters from a given string.
        /// </summary>
        /// <param name="str">The input string</param>
        /// <param name="chars">A list of single characters to remove, e.g. ';:' </param>
        /// <returns>Stripped/replaced string.</returns>
        public static string StripSpecificChars(this string str, string chars) => ReplaceSpecificChars(str, chars, "");

        /// <summary>
        /// Removes a supplied list of characters from a given string and replaces them with a given pattern.
        /// </summary>
        /// <param name="str">The input string</param>
        /// <param name="chars">A list of single characters to remove, e.g. ';:' </param>
        /// <param name="replacement">Pattern to replace the removed chars with.</param>
        /// <returns>Stripped/replaced string.</returns>
        public static string ReplaceSpecificChars(this string str, string chars, string replacement)
        {
            // Characters are replaced one after another, so a later character also applies to text
            // an earlier replacement produced. Example: stripping ";:" from "a;b:c" gives "abc".
            return chars.Aggregate(str, (current, c) => current.Replace(c.ToString(), replacement));
        }

        /// <summary>
        /// Checks to see if a given string is an email.
        /// Provided as an extension for ease of use e.g. "email@email.com".IsEmail();
        /// </summary>
        /// <param name="str">The input string</param>
        /// <returns>True if the string appears to be an email (does not confirm its validity!)</returns>
        public static bool IsEmail(this string str)
        {
            // The pattern is not anchored, so the string counts if any part of it matches.
            return Regex.IsMatch(str,
                @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Checks to see if a given string is a phone number.
        /// </summary>
        /// <param name="str">The input string</param>
        /// <returns>True if the string appears to be an phone number (does not confirm its validity!)</returns>
        public static bool IsPhoneNumber(this string str)
        {
            // Not anchored. True if the string contains a run of 7 to 19 characters that starts
            // and ends with a digit, + or (.
            return Regex.IsMatch(str, @"([+(\d]{1})(([\d+() .-]){5,17})([+(\d]{1})");
        }

        /// <summary>
        /// Check wether a string is null or empty.
        /// </summary>
        /// <param name="value">The string to check</param>
        /// <returns>
        /// Returns true if string is null or empty
        /// </returns>
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// Check whether a string is null or consists of only empty spaces.
        /// </summary>
        /// <param name="value">The string to check</param>
        /// <returns>
        /// Returns true if string is null or empty-space.
        /// </returns>
        public static bool IsNullOrWhiteSpace(this string value) =>
            string.IsNullOrWhiteSpace(value) || value.All(char.IsWhiteSpace);

        /// <summary>
        /// Check if a string is populated (has data)
        /// E.g. ...Contract.accountNumber.IsPopulated() instead of parsing extremely long line checks. Neat stuff. 
        /// </summary>
        /// <param name="value">The string to check</param>
        /// <returns>
        /// Returns true if string is not null and has data (not empty or all spaces).
        /// </returns>
        public static bool IsPopulated(this string value) =>
            value?.Length > 0 && !IsNullOrEmpty(value) && !IsNullOrWhiteSpace(value);

        /// <summary>
        /// Decrypt aes-encrypted text using a unique machine code based on installation info.
        /// Used to safely store server password details that are generated at runtime.
        /// </summary>
        /// <param name="value">Encrypted value, stored to local files.</param>
        /// <returns>Plaintext password.</returns>
        public static string DecryptSfText(this string value)
        {
            // Only values encrypted on a machine with the same machine ID can be decrypted here.
            return CryptoUtils.DecryptText(value, InteractionUtils.GetAesSafeMachineId());
        }

        /// <summary>
        /// Encrypt plaintext text using a unique machine code based on installation info.
        /// Used to safely store server password details that are generated at runtime.
        /// </summary>
        /// <param name="value">Plaintext password.</param>
        /// <returns>Encrypted value to be stored.</returns>
        public static string EncryptSfText(this string value)
        {
            // The key comes from this machine's ID, so the stored value cannot be read back on a
            // machine with a different ID.
            return CryptoUtils.EncryptText(value, InteractionUtils.GetAesSafeMachineId());
        }

        /// <summary>
        /// Convert a supplied string to a Gravatar (md5) hash string. Useful for avatar generation/retrieval.
        /// </summary>
        /// <param name="value">String to be hashed. Should be the email.</param>
        /// <returns>MD5 Hash</returns>
        public static string AsGravatarHash(this string value)
        {
            return CryptoUtils.CreateMD5(value.Trim().ToLowerInvariant()).ToLowerInvariant();
        }

        /// <summary>
        /// Returns a byte array decoded from a given Base64 string.
        /// </summary>
        /// <param name="value">String to be decoded.</param>
        /// <returns>Decoded byte array.</returns>
        public static byte[] FromBase64(this string value)
        {
            // Throws FormatException when the input is not valid Base64.
            return Convert.FromBase64String(value);
        }
        
        /// <summary>
        /// Generates a new non-colliding filename based on the current filename.
        /// E.g. helloWorld.txt becomes helloWorld (1).txt.
        /// </summary>
        /// <param name="fileName">The full filepath, e.g. Home/Documents/helloWorld.txt</param>
        /// <returns>A filepath which does not currently exist e.g. /Users/LorriNex/Documents/helloWorld (1).txt</returns>
        public static string GetAvailableFileName(this string fileName)
        {
            // Keep searching for a free filepath until one is found (and
            // no more than 5 seconds have elapsed)
            var cancel = false;
            // Caps the search at five seconds. When time runs out, the last candidate is returned
            // even if that file exists.
            using var timer = new Timer(5000);
            timer.Elapsed += (_, _) => cancel = true;
            
            // Ensure that the string is the correct type (e.g. directory, not just a filename)
            fileName = fileName.NormaliseDirectoryInfo();
            
            // Numbering starts at 1, e.g. with test.txt and test (1).txt taken, the result is test
            // (2).txt.
            var i = 1;

            var fileNameOnly = Path.GetFileNameWithoutExtension(fileName);
            var extension = Path.GetExtension(fileName);
            var path = Path.GetDirectoryName(fileName);
            // If the normalised path is free, it is returned unchanged.
            var newFullPath = fileName;

            timer.Start();

            while (File.Exists(newFullPath) && !cancel)
            {
                var tempFileName = $"{fileNameOnly} ({i++})";
                if (path != null) newFullPath = Path.Combine(path, tempFileName + extension);
            }
            
            return newFullPath;
        }

        /// <summary>
        /// Returns a simple filename (filename + extension) based on a supplied filepath.
        /// </summary>
        /// <param name="path">Whole filepath, e.g. Users/HelloWorld/test.txt</param>
        /// <returns>Single filename only, e.g. test.txt</returns>
        public static string RemoveDirectoryInfo(this string path)
        {
            // Strip any unneeded path info
            var lastPathIndex = path.LastIndexOfAny("\\/".ToCharArray());
            // With no separator, LastIndexOfAny gives -1, so the whole string is kept before
            // stripping.
            return path.Substring(lastPathIndex + 1).StripIllegalChars();
        }

        /// <summary>
        /// Normalises a directory/filepath, by replacing slashes with the correct directory indicators.
        /// Useful for avoiding errors relating to / and \ being used interchangeably.
        /// </summary>
        /// <param name="path">The path to normalise.</param>
        /// <returns>Normalised filepath.</returns>
        public static string NormaliseDirectoryInfo(this string path)
        {
            // Ensure paths are in the correct format
            var directoryPath = path;
            var filename = "";
            // Only an existing file is split and rebuilt from its absolute parent path. Any other
            // path keeps its own form, relative or not.
            if (File.Exists(path))
            {
                directoryPath = Directory.GetParent(path).FullName;
                filename = new FileInfo(path).Name;
            }

            // Backslashes become forward slashes, e.g. a non-existent C:\Docs\ becomes C:/Docs
            // once the trailing slash is dropped.
            var justPath = directoryPath.ReplaceSpecificChars("\\/", "/");
            
            // Either the last character should be a / or a filename appended to the address
            if (justPath.Last() == '/' && filename == "")
                justPath = justPath[..^1];
            else if (filename.Length > 0)
                justPath += justPath.Last() == '/' ? filename : $"/{filename}";

            return justPath;
        }
    }
}
