/*
 * Checks that a skin written by ToBytes reads back through ToImage with its pictures, switches,
 * sizes, points, font and colour intact. It also checks that GetSkin finds the skin bytes inside a
 * packed launcher file. Most tests start from the same sample skin built by Skin, whose pictures
 * come from Picture and are compared pixel by pixel. Further cases cover the server list type
 * choosing which of two points survives, data cut short by whole trailing groups, and a file with
 * nothing after the launcher.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using LoginSkinGenerator;
using Xunit;

namespace Tests
{
    public class GraphicInfoTests
    {
        /// <summary>
        /// Makes a 3x2 picture in which every pixel differs: red is the seed, green is x times 80
        /// and blue is y times 100. With seed 10, the pixel at (2, 1) is ARGB 255, 10, 160, 100.
        /// </summary>
        private static Bitmap Picture(int seed)
        {
            Bitmap bitmap = new Bitmap(3, 2);
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    bitmap.SetPixel(x, y, Color.FromArgb(255, seed, x * 80, y * 100));
            return bitmap;
        }

        /// <summary>
        /// Compares the size first and then each pixel's ARGB value, so the round trip must
        /// reproduce the pictures exactly, not only their dimensions.
        /// </summary>
        private static void AssertSamePicture(Image expected, Image actual)
        {
            Bitmap wanted = (Bitmap)expected, got = (Bitmap)actual;
            Assert.Equal(wanted.Size, got.Size);
            for (int x = 0; x < wanted.Width; x++)
                for (int y = 0; y < wanted.Height; y++)
                    Assert.Equal(wanted.GetPixel(x, y).ToArgb(), got.GetPixel(x, y).ToArgb());
        }

        /// <summary>
        /// ControLoing1Image and both server list points are left unset, and the font size is not a
        /// whole number, so the loaded value also shows that the fraction is kept.
        /// </summary>
        private static GraphicInfo Skin()
        {
            return new GraphicInfo
            {
                SkinName = "Spring",
                BrandNameSwitch = true,
                ControlbackSizet = new Size(3, 2),
                ControlbackImage = Picture(10),
                ControLoing2Image = Picture(20),
                ControlRegistrationSwitch = true,
                ControlRegistrationSizet = new Size(30, 40),
                ControlNoticePoint = new Point(5, 6),
                Controlbutton52Image = Picture(30),
                ControltitletxtPoint = new Point(11, 12),
                ControltitletxtFont = new Font("DejaVu Sans", 14.5f, FontStyle.Italic),
                ControltitletxtColor = Color.FromArgb(200, 10, 20, 30),
                ControlprogressBar2Switch = true,
                ControlprogressBar1Switch = true,
                Control16Switch = true,
                Control16Point = new Point(7, 8)
            };
        }

        [Fact]
        public void SkinComesBackFromItsBytes()
        {
            GraphicInfo skin = Skin();
            GraphicInfo loaded = new GraphicInfo();
            loaded.ToImage(skin.ToBytes());

            Assert.Equal("Spring", loaded.SkinName);
            Assert.True(loaded.BrandNameSwitch);
            Assert.Equal(skin.ControlbackSizet, loaded.ControlbackSizet);
            AssertSamePicture(skin.ControlbackImage, loaded.ControlbackImage);
            Assert.Null(loaded.ControLoing1Image);
            AssertSamePicture(skin.ControLoing2Image, loaded.ControLoing2Image);
            AssertSamePicture(skin.Controlbutton52Image, loaded.Controlbutton52Image);
            Assert.True(loaded.ControlRegistrationSwitch);
            Assert.Equal(skin.ControlRegistrationSizet, loaded.ControlRegistrationSizet);
            Assert.Equal(skin.ControlNoticePoint, loaded.ControlNoticePoint);
            Assert.Equal(skin.ControltitletxtPoint, loaded.ControltitletxtPoint);
            Assert.Equal(skin.ControltitletxtFont.FontFamily.Name, loaded.ControltitletxtFont.FontFamily.Name);
            Assert.Equal(14.5f, loaded.ControltitletxtFont.Size);
            Assert.Equal(FontStyle.Italic, loaded.ControltitletxtFont.Style);
            Assert.Equal(skin.ControltitletxtColor.ToArgb(), loaded.ControltitletxtColor.ToArgb());
            Assert.Equal(skin.Control16Point, loaded.Control16Point);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void ServerListTypeDecidesWhichPointIsKept(byte type)
        {
            GraphicInfo skin = Skin();
            skin.ServerListType = type;
            skin.ControlServerListPoint = new Point(1, 2);
            skin.ControlServerList1Point = new Point(3, 4);
            GraphicInfo loaded = new GraphicInfo();
            loaded.ToImage(skin.ToBytes());

            Assert.Equal(type, loaded.ServerListType);
            // With type 1 only ControlServerListPoint comes back and ControlServerList1Point stays
            // empty; with type 0 it is the other way round.
            Assert.Equal(type == 1 ? new Point(1, 2) : Point.Empty, loaded.ControlServerListPoint);
            Assert.Equal(type == 1 ? Point.Empty : new Point(3, 4), loaded.ControlServerList1Point);
            // The notice point is checked too, to show that the choice between the two points
            // leaves this other field reading correctly.
            Assert.Equal(skin.ControlNoticePoint, loaded.ControlNoticePoint);
        }

        // Older skins end after the title colour, or after progress bar 2 or 1: 17 bytes a group.
        [Theory]
        [InlineData(51)]
        [InlineData(34)]
        [InlineData(17)]
        public void OlderDataWithoutTheLastFieldsStillLoads(int missing)
        {
            GraphicInfo skin = Skin();
            byte[] data = skin.ToBytes();
            // Trimming from the end removes whole groups: 17 drops the Control16 group, 34 also
            // drops progress bar 1, and 51 also drops progress bar 2.
            Array.Resize(ref data, data.Length - missing);
            GraphicInfo loaded = new GraphicInfo();
            loaded.ToImage(data);

            Assert.Equal(skin.ControltitletxtColor.ToArgb(), loaded.ControltitletxtColor.ToArgb());
            // Missing groups leave their defaults: with 34 cut, bar 2 still reads true but bar 1
            // and Control16 read false.
            Assert.Equal(missing < 51, loaded.ControlprogressBar2Switch);
            Assert.Equal(missing < 34, loaded.ControlprogressBar1Switch);
            Assert.False(loaded.Control16Switch);
        }

        [Fact]
        public void GetSkinTakesTheSkinOutOfALaunchersFile()
        {
            byte[] skin = Skin().ToBytes();
            byte[] launcher = { 0x4d, 0x5a, 1, 2, 3 };
            byte[] loginInfo = { 9, 8, 7 };
            byte[] packed;
            using (Aes aes = Aes.Create())
            using (MemoryStream file = new MemoryStream())
            {
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(skin, 0, skin.Length);
                // Laid out as the loader expects: the launcher bytes, a login-info block, the key,
                // the IV, the cipher text, its length as four bytes, and 32 zero bytes.
                foreach (byte[] part in new[] { launcher, loginInfo, aes.Key, aes.IV, cipher, BitConverter.GetBytes(cipher.Length), new byte[32] })
                    file.Write(part, 0, part.Length);
                packed = file.ToArray();
            }

            GraphicInfo loaded = new GraphicInfo();
            // The launcher and login-info lengths mark where the key begins in this layout, and
            // the result must equal the plain skin bytes exactly before ToImage reads them.
            byte[] found = loaded.GetSkin(packed, launcher.Length, loginInfo.Length);
            Assert.Equal(skin, found);
            loaded.ToImage(found);
            Assert.Equal("Spring", loaded.SkinName);
        }

        [Fact]
        public void GetSkinOfAFileWithoutSkinIsNull()
        {
            // The launcher length covers the whole array, so nothing follows it and GetSkin is
            // expected to return null.
            byte[] launcher = new byte[100];
            Assert.Null(new GraphicInfo().GetSkin(launcher, launcher.Length, 0));
        }
    }
}
