/*
 * Builds a skin from the image named by the first argument and hides it behind a copy of this
 * program's own bytes, the way a launcher carries it. It then reads the skin back through GetSkin
 * and ToImage and prints its fields. Next it prints the version string Config.LoadVersion gives
 * for the second argument. Last, it registers two server entries under one group in
 * Config.Groupinglists and prints them. The steps run once, in this order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Launcher_win;
using LoginSkinGenerator;

namespace Example
{
    /// <summary>
    /// Runs the jobs as a caller would: Example.exe IMAGE VERSIONFILE.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // UTF-8 without a byte order mark, so non-ASCII text in the printed entries reaches
            // the console intact.
            Console.OutputEncoding = new UTF8Encoding(false);

            Image image = Image.FromFile(args[0]);
            GraphicInfo skin = new GraphicInfo
            {
                SkinName = Path.GetFileName(args[0]),
                ControlbackImage = image,
                ControlbackSizet = image.Size,
                ControltitletxtFont = new Font("DejaVu Sans", 12f, FontStyle.Bold),
                ControltitletxtColor = Color.Gold
            };
            byte[] skinBytes = skin.ToBytes();

            // A launcher carries its skin after its own bytes: AES key, IV, cipher text, its length, 32 bytes.
            byte[] launcher = File.ReadAllBytes(Assembly.GetExecutingAssembly().Location);
            byte[] packed;
            // Aes.Create starts with a fresh random 256-bit key and IV, in CBC mode with PKCS7
            // padding, which is the block form the loader decrypts.
            using (Aes aes = Aes.Create())
            using (MemoryStream file = new MemoryStream())
            {
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(skinBytes, 0, skinBytes.Length);
                foreach (byte[] part in new[] { launcher, aes.Key, aes.IV, cipher, BitConverter.GetBytes(cipher.Length), new byte[32] })
                    file.Write(part, 0, part.Length);
                packed = file.ToArray();
            }

            GraphicInfo loaded = new GraphicInfo();
            // The third argument is zero because no login-info block sits between the launcher
            // bytes and the key.
            loaded.ToImage(loaded.GetSkin(packed, launcher.Length, 0));
            Console.WriteLine("skin {0}: background {1}x{2}, title font {3} {4}pt {5}, colour {6}", loaded,
                loaded.ControlbackSizet.Width, loaded.ControlbackSizet.Height, loaded.ControltitletxtFont.FontFamily.Name,
                loaded.ControltitletxtFont.Size, loaded.ControltitletxtFont.Style, loaded.ControltitletxtColor);

            Console.WriteLine("version: " + Config.LoadVersion(args[1]));

            Config.Groupinglists.Add("Example", new List<Person>
            {
                new Person("Example", "North", "North 1", "127.0.0.1", 7000, 7001, 1, 1, "0", "Client.exe"),
                new Person("Example", "South", "South 1", "127.0.0.1", 7100, 7101, 2, 1, "0", "Client.exe")
            });
            foreach (Person person in Config.Groupinglists["Example"])
                Console.WriteLine(person);
        }
    }
}
