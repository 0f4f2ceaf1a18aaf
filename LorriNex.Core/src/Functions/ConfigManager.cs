/*
 * Stores config objects as base64 text of AES-encrypted JSON under CommonVars.ConfigDir, keyed by
 * the machine id from InteractionUtils with a fixed IV. UpdateConfig serializes, pads, encrypts
 * and writes, and GetConfigData reverses this with up to ten attempts. When the file is missing or
 * fails to decrypt or parse, CreateConfig moves it aside to a .bak name and writes DefaultData, so
 * the next attempt reads the defaults. If every attempt fails, DefaultData itself is returned.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LorriNex.Core.Interfaces;
using LorriNex.Core.Models;

namespace LorriNex.Core.Functions
{
    public static class ConfigManager
    {
        private static byte[] AesIv => Encoding.UTF8.GetBytes("IV_PLACEHOLDER16");

        public static async Task UpdateConfig(IConfigFile config)
        {
            var configFile = CommonVars.ConfigDir + config.FileName;
            // The appended spaces are whitespace, which JsonConvert ignores when the text is read
            // back.
            var jsonToEncrypt =
                CryptoUtils.PadStringMod(JsonConvert.SerializeObject(config), 16);

            using var aes = Aes.Create();
            if (aes == null) return;

            aes.Padding = PaddingMode.Zeros;
            // The machine id's UTF-8 bytes must be 16, 24 or 32 long, or setting Key throws.
            aes.Key = Encoding.UTF8.GetBytes(InteractionUtils.GetAesSafeMachineId());
            aes.IV = AesIv;
            using var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            await using var resultStream = new MemoryStream();

            await using var aesStream =
                new CryptoStream(resultStream, encrypt, CryptoStreamMode.Write);
            aesStream.Write(Encoding.UTF8.GetBytes(jsonToEncrypt));
            // The final block must be flushed before ToArray, or the last cipher block would be
            // missing from the file.
            aesStream.FlushFinalBlock();
            await File.WriteAllTextAsync(configFile, Convert.ToBase64String(resultStream.ToArray()));

            aesStream.Flush();
            resultStream.Flush();
        }

        public static T GetConfigData<T>(IConfigFile config) where T : IConfigFile
        {
            // Each pass rereads the file, and an IOException waits 100 ms and retries without
            // recreating anything.
            for (var i = 0; i < 10; i++)
            {
                var configFile = CommonVars.ConfigDir + config.FileName;
                var failed = false;
                if (File.Exists(configFile))
                {
                    using var aes = Aes.Create();
                    if (aes != null)
                    {
                        try
                        {
                            aes.Padding = PaddingMode.Zeros;
                            aes.Key = Encoding.UTF8.GetBytes(InteractionUtils
                                .GetAesSafeMachineId());
                            aes.IV = AesIv;
                            using var decrypt =
                                aes.CreateDecryptor(aes.Key, aes.IV);

                            using var resultStream =
                                new MemoryStream();
                            using var aesStream =
                                new CryptoStream(resultStream, decrypt,
                                    CryptoStreamMode.Write, true);

                            var inputFileContents = File.ReadAllText(configFile);
                            var decodedBase64 = Convert.FromBase64String(inputFileContents);

                            aesStream.Write(decodedBase64);
                            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(resultStream.ToArray()));
                        }
                        catch (IOException)
                        {
                            // ignored
                            Thread.Sleep(100);
                        }
                        catch (Exception e)
                        {
                            // Any other failure, such as bad base64, a different key or invalid
                            // JSON, marks this pass as failed, so defaults are written before the
                            // next try.
                            failed = true;
                            Console.Error.WriteLine(e);
                        }
                    }
                }
                else
                {
                    // Config didn't exist
                    failed = true;
                }

                if (failed) CreateConfig(config);
            }

            return (T)config.DefaultData;
        }

        private static void CreateConfig(IConfigFile config)
        {
            if (!Directory.Exists(CommonVars.ConfigDir))
            {
                Directory.CreateDirectory(CommonVars.ConfigDir);
            }

            var configFile = CommonVars.ConfigDir + config.FileName;
            
            if (File.Exists(configFile))
            {
                // The existing file is moved to the name that GetAvailableFileName returns,
                // overwriting a file already at that name.
                File.Move(configFile, (configFile + ".bak").GetAvailableFileName(), true);
            }

            // Blocks until the write finishes, and the target file name comes from DefaultData's
            // own FileName.
            Task.Run(() => UpdateConfig(config.DefaultData)).Wait();
        }
    }
}
