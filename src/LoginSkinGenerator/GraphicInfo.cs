/*
 * Holds the layout of a login skin: switches, positions, sizes and images for each control, plus
 * the title text position, font and colour. It converts that layout to and from one flat byte
 * blob. ToBytes first adds up the size of every field, then allocates one array and writes the
 * fields in a fixed order through a pinned pointer. ToImage reads the same order back with
 * BitConverter, so the two methods must always change together. Images travel as PNG bytes behind
 * a 4-byte length, and the font travels as a nested length-prefixed record. GetSkin cuts a key, an
 * IV and a ciphertext out of the end of a larger byte array and returns what AesEncryption.Decrypt
 * makes of them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LoginSkinGenerator
{
    /// <summary>
    /// Every field is a public or internal mutable field. In the blob, integers take 4 bytes and
    /// booleans take one byte. The three blocks after the title colour (progress bar 2, progress
    /// bar 1 and Control16) are optional when reading.
    /// </summary>
    public class GraphicInfo
    {
        /// <summary>
        /// The encoded length of the name is stored as a single byte in front of the name in the
        /// blob. ToString returns this field unchanged, so it may be null.
        /// </summary>
        public string SkinName;
        public bool BrandNameSwitch = false;                  //品牌标识开关
        public Size ControlbackSizet;                         //背景图片尺寸
        public Image ControlbackImage;                        //背景图片
        public Point ControlLoingPoint;                       //官网登录位置
        public Size ControlLoingSizet;                        //官网登录尺寸
        public Image ControLoing1Image;                       //官网登录1
        public Image ControLoing2Image;                       //官网登录2
        public bool ControlCustomerHubSwitch = false;         //微客服开关
        public Point ControlCustomerHubPoint;                //微客服位置
        public Size ControlCustomerHubSizet;                 //微客服尺寸
        public Image ControCustomerHub1Image;                //微客服图片
        public Image ControCustomerHub2Image;                //微客服图片
        public bool ControlwebsiteSwitch = false;            //官网开关
        public Point ControlwebsitePoint;                    //官网位置
        public Size ControlwebsiteSizet;                     //官网尺寸
        public Image Controlwebsite1Image;                   //官网图片
        public Image Controlwebsite2Image;                   //官网图片
        public bool ControlPlayerToolsSwitch = false;         //辅助中心开关
        public Point ControlPlayerToolsPoint;                //辅助中心位置
        public Size ControlPlayerToolsSizet;                 //辅助中心大小
        public Image ControlPlayerTools1Image;               //辅助工具图片
        public Image ControlPlayerTools2Image;               //辅助工具图片
        public bool ControlRegistrationSwitch = false;        //注册账号开关
        public Point ControlRegistrationPoint;               //注册账号位置
        public Size ControlRegistrationSizet;                //注册账号尺寸
        public Image ControlRegistration1Image;              //注册账号图片
        public Image ControlRegistration2Image;              //注册账号图片
        //5
        public bool Control5Switch = false;                   //按钮5开关
        public Point Control5Point;                           //按钮5位置
        public Size Control5Sizet;                            //按钮5尺寸
        public Image Contro5Image;                            //按钮5图片
                                                              //6
        public bool Control6Switch = false;                   //按钮6开关
        public Point Control6Point;                           //按钮6位置
        public Size Control6Sizet;                            //按钮6尺寸
        public Image Contro6Image;                            //按钮6图片
                                                              //7
        public bool Control7Switch = false;                   //按钮7开关
        public Point Control7Point;                           //按钮7位置
        public Size Control7Sizet;                            //按钮7尺寸
        public Image Contro7Image;                            //按钮7图片
                                                              //8
        public bool Control8Switch = false;                   //按钮8开关
        public Point Control8Point;                           //按钮8位置
        public Size Control8Sizet;                            //按钮8尺寸
        public Image Contro8Image;                            //按钮8图片
                                                              //9
        public bool Control9Switch = false;                   //按钮9开关
        public Point Control9Point;                           //按钮9位置
        public Size Control9Sizet;                            //按钮9尺寸
        public Image Contro9Image;                            //按钮9图片
                                                              //10
        public bool Control10Switch = false;                  //按钮10开关
        public Point Control10Point;                          //按钮10位置
        public Size Control10Sizet;                           //按钮10尺寸
        public Image Contro10Image;                           //按钮10图片
                                                              //11
        public bool Control11Switch = false;                  //按钮11开关
        public Point Control11Point;                          //按钮11位置
        public Size Control11Sizet;                           //按钮11尺寸
        public Image Contro11Image;                           //按钮11图片
                                                              //12
        public bool Control12Switch = false;                  //按钮12开关
        public Point Control12Point;                          //按钮12位置
        public Size Control12Sizet;                           //按钮12尺寸
        public Image Contro12Image;                           //按钮12图片
                                                              //13
        public bool Control13Switch = false;                  //按钮13开关
        public Point Control13Point;                          //按钮13位置
        public Size Control13Sizet;                           //按钮13尺寸
        public Image Contro13Image;                           //按钮13图片
                                                              //14
        public bool Control14Switch = false;                  //按钮14开关
        public Point Control14Point;                          //按钮14位置
        public Size Control14Sizet;                           //按钮14尺寸
        public Image Contro14Image;                           //按钮14图片
                                                              //15
        public bool Control15Switch = false;                  //按钮15开关
        public Point Control15Point;                          //按钮15位置
        public Size Control15Sizet;                           //按钮15尺寸
        public Image Contro15Image;                           //按钮15图片
                                                              //16
        public bool Control16Switch = false;                  //按钮16开关
        public Point Control16Point;                          //按钮16位置
        public Size Control16Sizet;                           //按钮16尺寸
        public Image Contro16Image;                           //按钮16图片

        //服务器列表类型[ 0:下拉框 1:单选框 ]
        internal byte ServerListType;
        /// <summary>
        /// This point is serialized only when ServerListType is 1. For any other type,
        /// ControlServerList1Point fills its 8-byte slot instead.
        /// </summary>
        internal Point ControlServerListPoint;                        //服务器列表位置
        public Size ControlServerListSizet;                           //服务器列表尺寸

        /// <summary>
        /// This point is written in place of ControlServerListPoint whenever ServerListType is not
        /// 1, for example 0. The slot has the same size either way, so the blob length does not
        /// depend on the type.
        /// </summary>
        internal Point ControlServerList1Point;                       //下拉框位置

        //尺寸也写这个，不需要写1的
        internal Point ControlNoticePoint;                               //公告列表位置
        public Size ControlNoticeListSizet;                              //公告列表大小
        internal Point ControlWindowModePoint;                           //窗口模式位置
        internal Point ControlResolutionPoint;                           //屏幕分辨率位置
        internal Point ControlInterfaceSelectionPoint;                   //界面选择位置
        internal Point ControlStateBoxPoint;                             //状态框位置
        internal Point ControlprogressBarPoint;                          //进度条位置
        internal Size ControlprogressBarSize;                            //进度条尺寸
        /// <summary>
        /// ToImage reads this only when the blob goes on past the title colour. A shorter blob
        /// leaves it at its current value, which starts as false.
        /// </summary>
        public bool ControlprogressBar2Switch = false;                   //进度条2开关
        internal Point ControlprogressBar2Point;                         //进度条2位置
        internal Size ControlprogressBar2Size;                           //进度条2尺寸
        /// <summary>
        /// Its block follows progress bar 2's block in the blob. It is also optional on read, so it
        /// is only filled when bytes remain after progress bar 2.
        /// </summary>
        public bool ControlprogressBar1Switch = false;                   //进度条1开关
        internal Point ControlprogressBar1Point;                         //进度条1位置
        internal Size ControlprogressBar1Size;                           //进度条1尺寸
        internal Point Controlbutton4Point;                              //检测更新按钮位置
        public Image Controlbutton41Image;                               //检测更新按钮图片
        public Image Controlbutton42Image;                               //检测更新按钮图片
        internal Point Controlbutton5Point;                              //开始游戏按钮位置
        public Image Controlbutton51Image;                               //开始游戏按钮图片
        public Image Controlbutton52Image;                               //开始游戏按钮图片
        internal Point ControltitletxtPoint;                             //标题文本位置
        /// <summary>
        /// This must be set before ToBytes runs, because FontToByteArray reads font.FontFamily with
        /// no null check.
        /// </summary>
        internal Font ControltitletxtFont;                               //标题文本字体
        /// <summary>
        /// The colour is stored as the 32-bit value from ToArgb and restored with Color.FromArgb,
        /// so a named colour comes back as a plain ARGB colour with the same components.
        /// </summary>
        internal Color ControltitletxtColor;                             //标题文本颜色

        /// <summary>
        /// Any code that formats this object as text gets the skin name, or null when no name has
        /// been set.
        /// </summary>
        public override string ToString()
        {
            return SkinName;
        }

        /// <summary>
        /// Serializes in two passes. The first pass converts the images and the font up front and
        /// adds their sizes into length. The second pass allocates exactly length bytes and writes
        /// each field at the running offset i. Ints and bools are stored through pointer casts in
        /// the machine's byte order, which matches BitConverter in ToImage on the same kind of
        /// machine. The write order below is the format itself.
        /// </summary>
        internal unsafe byte[] ToBytes()
        {
            // The grouped additions below don't line up field by field with the writes. The name's
            // length byte is left out near the top, and one byte too many is counted near the end.
            // The totals still match exactly. Any new field needs its size added here and its
            // write added below.
            int length = 0;

            // This is the one byte for BrandNameSwitch.
            length += 1;

            // ToImage decodes with the same Encoding.Default. A null SkinName is written as zero
            // name bytes.
            byte[] SkinNameBytes = System.Text.Encoding.Default.GetBytes(SkinName ?? "");
            // This counts the name bytes plus three ints: the background width, the background
            // height and the background image length.
            length += SkinNameBytes.Length + 4 + 4 + 4;

            // A null image becomes an empty array. Its length prefix is then 0, and ToImage turns
            // that back into null.
            byte[] ControlbackBytes = ImageToByteArray(ControlbackImage);
            // This counts the background PNG plus 20 bytes: the login button's X, Y, width and
            // height, and the length of its first image.
            length += ControlbackBytes.Length + 4 + 4 + 4 + 4 + 4;

            byte[] ControLoing1Bytes = ImageToByteArray(ControLoing1Image);
            length += ControLoing1Bytes.Length + 4;
            byte[] ControLoing2Bytes = ImageToByteArray(ControLoing2Image);
            // This counts the second login image plus 21 bytes: the next section's 1-byte switch,
            // its four geometry ints and the length of its first image. The same 4 and 21 pattern
            // repeats for the customer hub, website and player tools sections.
            length += ControLoing2Bytes.Length + 1 + 4 + 4 + 4 + 4 + 4;

            byte[] ControCustomerHub1Bytes = ImageToByteArray(ControCustomerHub1Image);
            length += ControCustomerHub1Bytes.Length + 4;
            byte[] ControCustomerHub2Bytes = ImageToByteArray(ControCustomerHub2Image);
            length += ControCustomerHub2Bytes.Length + 1 + 4 + 4 + 4 + 4 + 4;

            byte[] website1Bytes = ImageToByteArray(Controlwebsite1Image);
            length += website1Bytes.Length + 4;
            byte[] website2Bytes = ImageToByteArray(Controlwebsite2Image);
            length += website2Bytes.Length + 1 + 4 + 4 + 4 + 4 + 4;

            byte[] PlayerTools1Bytes = ImageToByteArray(ControlPlayerTools1Image);
            length += PlayerTools1Bytes.Length + 4;
            byte[] PlayerTools2Bytes = ImageToByteArray(ControlPlayerTools2Image);
            length += PlayerTools2Bytes.Length + 1 + 4 + 4 + 4 + 4 + 4;

            byte[] Registration1Bytes = ImageToByteArray(ControlRegistration1Image);
            length += Registration1Bytes.Length + 4;
            byte[] Registration2Bytes = ImageToByteArray(ControlRegistration2Image);
            // Here the 21 bytes cover ServerListType, the 8-byte server list point, the 8-byte
            // server list size and the notice point's X.
            length += Registration2Bytes.Length + 1 + 4 + 4 + 4 + 4 + 4;

            // These are nine 8-byte groups, 72 bytes in all. They cover the notice point's Y, the
            // notice size, the window mode, resolution, interface selection and state box points,
            // the progress bar point and size, button 4's point, and the length of button 4's
            // first image.
            length += 4 + 4; length += 4 + 4; length += 4 + 4; length += 4 + 4; length += 4 + 4; length += 4 + 4;
            length += 4 + 4; length += 4 + 4; length += 4 + 4;

            byte[] Controlbutton41Bytes = ImageToByteArray(Controlbutton41Image);
            length += Controlbutton41Bytes.Length + 4;
            byte[] Controlbutton42Bytes = ImageToByteArray(Controlbutton42Image);
            // This counts button 4's second image plus button 5's point and the length of button
            // 5's first image.
            length += Controlbutton42Bytes.Length + 4 + 4 + 4;
            byte[] Controlbutton51Bytes = ImageToByteArray(Controlbutton51Image);
            length += Controlbutton51Bytes.Length + 4;
            byte[] Controlbutton52Bytes = ImageToByteArray(Controlbutton52Image);
            // This counts button 5's second image plus 9 bytes, 8 of which are the title text X
            // and Y.
            length += Controlbutton52Bytes.Length + 1 + 4 + 4;

            // FontToByteArray throws if ControltitletxtFont is null, so a font must be assigned
            // before serializing.
            byte[] fontData = FontToByteArray(ControltitletxtFont);

            // This counts the font record with its 4-byte length, the 4-byte colour and three
            // 17-byte blocks (a switch plus X, Y, width and height). Together with the 9 above,
            // this counts one byte more than is written, which balances the name length byte left
            // out near the top.
            length += 4 + fontData.Length + 4 + 1 + 4 + 4 + 4 + 4 + 1 + 4 + 4 + 4 + 4 + 1 + 4 + 4 + 4 + 4;

            // The array is sized once. The pointer writes below do not check bounds, so every
            // write must fall inside the total computed above.
            byte[] result = new byte[length];

            int i = 0;

            // Pinning keeps the address valid while the garbage collector runs. Each bool is
            // stored as one byte, and ToImage treats any nonzero byte as true.
            fixed (byte* addr = result)
            {
                *((bool*)(addr + i)) = BrandNameSwitch;
                i++;

                // The name length is cast to one byte to match the one-byte strlen in ToImage. For
                // example, a 6-byte name writes the value 6 followed by the six bytes.
                addr[i] = (byte)(SkinNameBytes.Length);
                i++;
                for (int j = 0; j < SkinNameBytes.Length; j++)
                {
                    addr[i] = SkinNameBytes[j];
                    i++;
                }

                *((int*)(addr + i)) = ControlbackSizet.Width;
                i += 4;
                *((int*)(addr + i)) = ControlbackSizet.Height;
                i += 4;
                *((int*)(addr + i)) = ControlbackBytes.Length;
                i += 4;
                // Each image is a 4-byte length followed by the PNG bytes. For a missing image the
                // length is 0 and this loop copies nothing.
                for (int j = 0; j < ControlbackBytes.Length; j++)
                {
                    addr[i] = ControlbackBytes[j];
                    i++;
                }

                *((int*)(addr + i)) = ControlLoingPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlLoingPoint.Y;
                i += 4;
                *((int*)(addr + i)) = ControlLoingSizet.Width;
                i += 4;
                *((int*)(addr + i)) = ControlLoingSizet.Height;
                i += 4;
                *((int*)(addr + i)) = ControLoing1Bytes.Length;
                i += 4;
                for (int j = 0; j < ControLoing1Bytes.Length; j++)
                {
                    addr[i] = ControLoing1Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = ControLoing2Bytes.Length;
                i += 4;
                for (int j = 0; j < ControLoing2Bytes.Length; j++)
                {
                    addr[i] = ControLoing2Bytes[j];
                    i++;
                }

                *((bool*)(addr + i)) = ControlCustomerHubSwitch;
                i++;

                *((int*)(addr + i)) = ControlCustomerHubPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlCustomerHubPoint.Y;
                i += 4;
                *((int*)(addr + i)) = ControlCustomerHubSizet.Width;
                i += 4;
                *((int*)(addr + i)) = ControlCustomerHubSizet.Height;
                i += 4;

                *((int*)(addr + i)) = ControCustomerHub1Bytes.Length;
                i += 4;
                for (int j = 0; j < ControCustomerHub1Bytes.Length; j++)
                {
                    addr[i] = ControCustomerHub1Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = ControCustomerHub2Bytes.Length;
                i += 4;
                for (int j = 0; j < ControCustomerHub2Bytes.Length; j++)
                {
                    addr[i] = ControCustomerHub2Bytes[j];
                    i++;
                }

                *((bool*)(addr + i)) = ControlwebsiteSwitch;
                i++;

                *((int*)(addr + i)) = ControlwebsitePoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlwebsitePoint.Y;
                i += 4;
                *((int*)(addr + i)) = ControlwebsiteSizet.Width;
                i += 4;
                *((int*)(addr + i)) = ControlwebsiteSizet.Height;
                i += 4;

                *((int*)(addr + i)) = website1Bytes.Length;
                i += 4;
                for (int j = 0; j < website1Bytes.Length; j++)
                {
                    addr[i] = website1Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = website2Bytes.Length;
                i += 4;
                for (int j = 0; j < website2Bytes.Length; j++)
                {
                    addr[i] = website2Bytes[j];
                    i++;
                }

                *((bool*)(addr + i)) = ControlPlayerToolsSwitch;
                i++;

                *((int*)(addr + i)) = ControlPlayerToolsPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlPlayerToolsPoint.Y;
                i += 4;
                *((int*)(addr + i)) = ControlPlayerToolsSizet.Width;
                i += 4;
                *((int*)(addr + i)) = ControlPlayerToolsSizet.Height;
                i += 4;

                *((int*)(addr + i)) = PlayerTools1Bytes.Length;
                i += 4;
                for (int j = 0; j < PlayerTools1Bytes.Length; j++)
                {
                    addr[i] = PlayerTools1Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = PlayerTools2Bytes.Length;
                i += 4;
                for (int j = 0; j < PlayerTools2Bytes.Length; j++)
                {
                    addr[i] = PlayerTools2Bytes[j];
                    i++;
                }

                *((bool*)(addr + i)) = ControlRegistrationSwitch;
                i++;

                *((int*)(addr + i)) = ControlRegistrationPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlRegistrationPoint.Y;
                i += 4;
                *((int*)(addr + i)) = ControlRegistrationSizet.Width;
                i += 4;
                *((int*)(addr + i)) = ControlRegistrationSizet.Height;
                i += 4;

                *((int*)(addr + i)) = Registration1Bytes.Length;
                i += 4;
                for (int j = 0; j < Registration1Bytes.Length; j++)
                {
                    addr[i] = Registration1Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = Registration2Bytes.Length;
                i += 4;
                for (int j = 0; j < Registration2Bytes.Length; j++)
                {
                    addr[i] = Registration2Bytes[j];
                    i++;
                }

                // ServerListType is one raw byte, and it decides which of the two server list
                // points fills the next 8 bytes.
                addr[i] = ServerListType;
                i++;

                // Type 1 writes ControlServerListPoint, while 0 or any other value writes
                // ControlServerList1Point. Both branches write 8 bytes, so the precomputed length
                // still holds.
                if (ServerListType == 1)
                {
                    *((int*)(addr + i)) = ControlServerListPoint.X;
                    i += 4;
                    *((int*)(addr + i)) = ControlServerListPoint.Y;
                    i += 4;
                }
                else
                {
                    *((int*)(addr + i)) = ControlServerList1Point.X;
                    i += 4;
                    *((int*)(addr + i)) = ControlServerList1Point.Y;
                    i += 4;
                }

                *((int*)(addr + i)) = ControlServerListSizet.Width;
                i += 4;
                *((int*)(addr + i)) = ControlServerListSizet.Height;
                i += 4;

                *((int*)(addr + i)) = ControlNoticePoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlNoticePoint.Y;
                i += 4;

                *((int*)(addr + i)) = ControlNoticeListSizet.Width;
                i += 4;
                *((int*)(addr + i)) = ControlNoticeListSizet.Height;
                i += 4;

                *((int*)(addr + i)) = ControlWindowModePoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlWindowModePoint.Y;
                i += 4;

                *((int*)(addr + i)) = ControlResolutionPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlResolutionPoint.Y;
                i += 4;

                *((int*)(addr + i)) = ControlInterfaceSelectionPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlInterfaceSelectionPoint.Y;
                i += 4;

                *((int*)(addr + i)) = ControlStateBoxPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlStateBoxPoint.Y;
                i += 4;

                *((int*)(addr + i)) = ControlprogressBarPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControlprogressBarPoint.Y;
                i += 4;

                *((int*)(addr + i)) = ControlprogressBarSize.Width;
                i += 4;
                *((int*)(addr + i)) = ControlprogressBarSize.Height;
                i += 4;

                *((int*)(addr + i)) = Controlbutton4Point.X;
                i += 4;
                *((int*)(addr + i)) = Controlbutton4Point.Y;
                i += 4;

                *((int*)(addr + i)) = Controlbutton41Bytes.Length;
                i += 4;
                for (int j = 0; j < Controlbutton41Bytes.Length; j++)
                {
                    addr[i] = Controlbutton41Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = Controlbutton42Bytes.Length;
                i += 4;
                for (int j = 0; j < Controlbutton42Bytes.Length; j++)
                {
                    addr[i] = Controlbutton42Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = Controlbutton5Point.X;
                i += 4;
                *((int*)(addr + i)) = Controlbutton5Point.Y;
                i += 4;

                *((int*)(addr + i)) = Controlbutton51Bytes.Length;
                i += 4;
                for (int j = 0; j < Controlbutton51Bytes.Length; j++)
                {
                    addr[i] = Controlbutton51Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = Controlbutton52Bytes.Length;
                i += 4;
                for (int j = 0; j < Controlbutton52Bytes.Length; j++)
                {
                    addr[i] = Controlbutton52Bytes[j];
                    i++;
                }

                *((int*)(addr + i)) = ControltitletxtPoint.X;
                i += 4;
                *((int*)(addr + i)) = ControltitletxtPoint.Y;
                i += 4;

                *((int*)(addr + i)) = fontData.Length;
                i += 4;

                // The font record is copied verbatim after its length, so ToImage can slice it out
                // and hand it to ByteArrayToFont.
                for (int j = 0; j < fontData.Length; j++)
                {
                    addr[i] = fontData[j];
                    i++;
                }

                *((int*)(addr + i)) = ControltitletxtColor.ToArgb();
                // After the colour come three 17-byte blocks. ToImage reads each one only while
                // unread bytes remain at that block's start.
                i += 4;

                *((bool*)(addr + i)) = ControlprogressBar2Switch;
                i++;

                *((int*)(addr + i)) = ControlprogressBar2Point.X;
                i += 4;
                *((int*)(addr + i)) = ControlprogressBar2Point.Y;
                i += 4;

                *((int*)(addr + i)) = ControlprogressBar2Size.Width;
                i += 4;
                *((int*)(addr + i)) = ControlprogressBar2Size.Height;
                i += 4;

                *((bool*)(addr + i)) = ControlprogressBar1Switch;
                i++;

                *((int*)(addr + i)) = ControlprogressBar1Point.X;
                i += 4;
                *((int*)(addr + i)) = ControlprogressBar1Point.Y;
                i += 4;

                *((int*)(addr + i)) = ControlprogressBar1Size.Width;
                i += 4;
                *((int*)(addr + i)) = ControlprogressBar1Size.Height;
                i += 4;

                *((bool*)(addr + i)) = Control16Switch;
                i++;

                *((int*)(addr + i)) = Control16Point.X;
                i += 4;
                *((int*)(addr + i)) = Control16Point.Y;
                i += 4;

                *((int*)(addr + i)) = Control16Sizet.Width;
                i += 4;
                *((int*)(addr + i)) = Control16Sizet.Height;
                i += 4;
            }

            // When the size pass and the writes agree, i equals length at this point.
            return result;
        }

        /// <summary>
        /// Packs a font as a 4-byte name length, the family name in Encoding.Default, the size as a
        /// 4-byte float and the style as a 4-byte int. For example, a 5-byte family name gives 4 +
        /// 5 + 4 + 4 = 17 bytes. Only the family, size and style are carried. ByteArrayToFont
        /// rebuilds the font in points, so a font measured in another unit comes back with the same
        /// number in points.
        /// </summary>
        public byte[] FontToByteArray(Font font)
        {
            byte[] fontFamilyNameAsBytes = Encoding.Default.GetBytes(font.FontFamily.Name);
            byte[] nameLengthAsBytes = BitConverter.GetBytes(fontFamilyNameAsBytes.Length);
            byte[] sizeAsBytes = BitConverter.GetBytes(font.Size);
            byte[] fontStyleAsBytes = BitConverter.GetBytes((int)font.Style);
            byte[] bytes = new byte[nameLengthAsBytes.Length + fontFamilyNameAsBytes.Length + sizeAsBytes.Length + fontStyleAsBytes.Length];

            int currentIndex = 0;

            // 将fontFamily.Name长度与fontFamily.Name拼接
            Array.Copy(nameLengthAsBytes, 0, bytes, currentIndex, nameLengthAsBytes.Length);
            currentIndex += nameLengthAsBytes.Length;
            Array.Copy(fontFamilyNameAsBytes, 0, bytes, currentIndex, fontFamilyNameAsBytes.Length);
            currentIndex += fontFamilyNameAsBytes.Length;

            // 将size追加到现有的数组
            Array.Copy(sizeAsBytes, 0, bytes, currentIndex, sizeAsBytes.Length);
            currentIndex += sizeAsBytes.Length;

            // 将fontStyle追加到现有的数组
            Array.Copy(fontStyleAsBytes, 0, bytes, currentIndex, fontStyleAsBytes.Length);

            return bytes;
        }

        /// <summary>
        /// Extracts an encrypted skin from the end of data. Counting from the end, the data holds
        /// 32 trailing bytes this method skips, a 4-byte ciphertext length, the ciphertext, a
        /// 16-byte IV and a 32-byte key. exelen and loginInfolen are used only in the size check:
        /// if they plus the 36 trailer bytes leave nothing over, it returns null.
        /// </summary>
        internal unsafe byte[] GetSkin(byte[] data, int exelen, int loginInfolen)
        {
            if ((data.Length - exelen - loginInfolen - 4 - 32) <= 0)
            {
                return null;
            }

            fixed (byte* addr = data)
            {
                // The length sits just before the final 32 bytes. For example, with data.Length
                // 10000 it is read from offset 9964. A stored length that points outside data
                // makes one of the array operations below throw.
                int fullLength = BitConverter.ToInt32(data, data.Length - 4 - 32);
                byte[] cipher = new byte[fullLength];
                byte[] key = new byte[32];
                byte[] iv = new byte[16];

                // The offset steps back from the length field over the ciphertext, IV and key.
                // With data.Length 10000 and fullLength 1000, the key starts at 10000 - 1000 - 16
                // - 32 - 4 - 32 = 8916, the IV at 8948 and the ciphertext at 8964.
                int index = data.Length - fullLength - iv.Length - key.Length - 4 - 32;

                Array.Copy(data, index, key, 0, key.Length);
                index += key.Length;

                Array.Copy(data, index, iv, 0, iv.Length);
                index += iv.Length;

                // This start offset is 10000 - 1000 - 4 - 32 = 8964 in the same example, so the
                // key, IV and ciphertext lie next to each other.
                Array.Copy(data, data.Length - cipher.Length - 4 - 32, cipher, 0, cipher.Length);

                // The result is whatever AesEncryption.Decrypt returns for this ciphertext, key
                // and IV.
                return AesEncryption.Decrypt(cipher, key, iv);
            }
        }

        /// <summary>
        /// Fills this object's fields from a blob in ToBytes order, moving index forward by each
        /// field's width. A null blob is ignored. Everything up to the title colour must be
        /// present. The last three blocks are read only while data remains, so a blob that ends
        /// after the colour leaves those fields unchanged. A blob cut short earlier makes
        /// BitConverter or Array.Copy throw, and any fields already read stay changed.
        /// </summary>
        internal unsafe void ToImage(byte[] data)
        {
            if (data == null) return;
            fixed (byte* addr = data)
            {
                int index = 0;

                BrandNameSwitch = (data[index] != 0);
                index++;
                // strlen is the single length byte that ToBytes wrote. After decoding, trailing
                // NUL characters are stripped from the name.
                byte strlen = data[index++];
                SkinName = System.Text.Encoding.Default.GetString(data, index, strlen);
                SkinName = SkinName.TrimEnd('\0');

                index += strlen;


                ControlbackSizet.Width = ReadInt32(data, index);
                index += 4;
                ControlbackSizet.Height = ReadInt32(data, index);
                index += 4;
                int ControlbackImageLen = ReadInt32(data, index);
                index += 4;
                // ByteArrayToImage returns null for a zero length. In every case index then moves
                // on by the stored length, so the next field is still found.
                ControlbackImage = ByteArrayToImage(data, index, ControlbackImageLen);
                index += ControlbackImageLen;

                ControlLoingPoint.X = ReadInt32(data, index);
                index += 4;
                ControlLoingPoint.Y = ReadInt32(data, index);
                index += 4;
                ControlLoingSizet.Width = ReadInt32(data, index);
                index += 4;
                ControlLoingSizet.Height = ReadInt32(data, index);
                index += 4;
                int ControLoing1ImageLen = ReadInt32(data, index);
                index += 4;
                ControLoing1Image = ByteArrayToImage(data, index, ControLoing1ImageLen);
                index += ControLoing1ImageLen;
                int ControLoing2ImageLen = ReadInt32(data, index);
                index += 4;
                ControLoing2Image = ByteArrayToImage(data, index, ControLoing2ImageLen);
                index += ControLoing2ImageLen;
                // The switch, geometry and two-image pattern read here repeats for each button
                // section until ServerListType.
                ControlCustomerHubSwitch = (data[index] != 0);
                index++;
                ControlCustomerHubPoint.X = ReadInt32(data, index);
                index += 4;
                ControlCustomerHubPoint.Y = ReadInt32(data, index);
                index += 4;
                ControlCustomerHubSizet.Width = ReadInt32(data, index);
                index += 4;
                ControlCustomerHubSizet.Height = ReadInt32(data, index);
                index += 4;
                int ControCustomerHub1ImageLen = ReadInt32(data, index);
                index += 4;
                ControCustomerHub1Image = ByteArrayToImage(data, index, ControCustomerHub1ImageLen);
                index += ControCustomerHub1ImageLen;
                int ControCustomerHub2ImageLen = ReadInt32(data, index);
                index += 4;
                ControCustomerHub2Image = ByteArrayToImage(data, index, ControCustomerHub2ImageLen);
                index += ControCustomerHub2ImageLen;
                ControlwebsiteSwitch = (data[index] != 0);
                index++;
                ControlwebsitePoint.X = ReadInt32(data, index);
                index += 4;
                ControlwebsitePoint.Y = ReadInt32(data, index);
                index += 4;
                ControlwebsiteSizet.Width = ReadInt32(data, index);
                index += 4;
                ControlwebsiteSizet.Height = ReadInt32(data, index);
                index += 4;
                int ControlwebsiteImage1Len = ReadInt32(data, index);
                index += 4;
                Controlwebsite1Image = ByteArrayToImage(data, index, ControlwebsiteImage1Len);
                index += ControlwebsiteImage1Len;
                int ControlwebsiteImage2Len = ReadInt32(data, index);
                index += 4;
                Controlwebsite2Image = ByteArrayToImage(data, index, ControlwebsiteImage2Len);
                index += ControlwebsiteImage2Len;
                ControlPlayerToolsSwitch = (data[index] != 0);
                index++;
                ControlPlayerToolsPoint.X = ReadInt32(data, index);
                index += 4;
                ControlPlayerToolsPoint.Y = ReadInt32(data, index);
                index += 4;
                ControlPlayerToolsSizet.Width = ReadInt32(data, index);
                index += 4;
                ControlPlayerToolsSizet.Height = ReadInt32(data, index);
                index += 4;
                int ControlPlayerToolsImage1Len = ReadInt32(data, index);
                index += 4;
                ControlPlayerTools1Image = ByteArrayToImage(data, index, ControlPlayerToolsImage1Len);
                index += ControlPlayerToolsImage1Len;
                int ControlPlayerToolsImage2Len = ReadInt32(data, index);
                index += 4;
                ControlPlayerTools2Image = ByteArrayToImage(data, index, ControlPlayerToolsImage2Len);
                index += ControlPlayerToolsImage2Len;
                ControlRegistrationSwitch = (data[index] != 0);
                index++;
                ControlRegistrationPoint.X = ReadInt32(data, index);
                index += 4;
                ControlRegistrationPoint.Y = ReadInt32(data, index);
                index += 4;
                ControlRegistrationSizet.Width = ReadInt32(data, index);
                index += 4;
                ControlRegistrationSizet.Height = ReadInt32(data, index);
                index += 4;
                int ControlRegistrationImage1Len = ReadInt32(data, index);
                index += 4;
                ControlRegistration1Image = ByteArrayToImage(data, index, ControlRegistrationImage1Len);
                index += ControlRegistrationImage1Len;
                int ControlRegistrationImage2Len = ReadInt32(data, index);
                index += 4;
                ControlRegistration2Image = ByteArrayToImage(data, index, ControlRegistrationImage2Len);
                index += ControlRegistrationImage2Len;
                // Only one of the two server list points is present in the blob, and the other
                // keeps its current value. Type 1 fills ControlServerListPoint; any other value
                // fills ControlServerList1Point.
                ServerListType = data[index];
                index++;
                if (ServerListType == 1)
                {
                    ControlServerListPoint.X = ReadInt32(data, index);
                    index += 4;
                    ControlServerListPoint.Y = ReadInt32(data, index);
                    index += 4;
                }
                else
                {
                    ControlServerList1Point.X = ReadInt32(data, index);
                    index += 4;
                    ControlServerList1Point.Y = ReadInt32(data, index);
                    index += 4;
                }

                ControlServerListSizet.Width = ReadInt32(data, index);
                index += 4;
                ControlServerListSizet.Height = ReadInt32(data, index);
                index += 4;

                ControlNoticePoint.X = ReadInt32(data, index);
                index += 4;
                ControlNoticePoint.Y = ReadInt32(data, index);
                index += 4;

                ControlNoticeListSizet.Width = ReadInt32(data, index);
                index += 4;
                ControlNoticeListSizet.Height = ReadInt32(data, index);
                index += 4;

                ControlWindowModePoint.X = ReadInt32(data, index);
                index += 4;
                ControlWindowModePoint.Y = ReadInt32(data, index);
                index += 4;

                ControlResolutionPoint.X = ReadInt32(data, index);
                index += 4;
                ControlResolutionPoint.Y = ReadInt32(data, index);
                index += 4;

                ControlInterfaceSelectionPoint.X = ReadInt32(data, index);
                index += 4;
                ControlInterfaceSelectionPoint.Y = ReadInt32(data, index);
                index += 4;

                ControlStateBoxPoint.X = ReadInt32(data, index);
                index += 4;
                ControlStateBoxPoint.Y = ReadInt32(data, index);
                index += 4;

                ControlprogressBarPoint.X = ReadInt32(data, index);
                index += 4;
                ControlprogressBarPoint.Y = ReadInt32(data, index);
                index += 4;

                ControlprogressBarSize.Width = ReadInt32(data, index);
                index += 4;
                ControlprogressBarSize.Height = ReadInt32(data, index);
                index += 4;

                Controlbutton4Point.X = ReadInt32(data, index);
                index += 4;
                Controlbutton4Point.Y = ReadInt32(data, index);
                index += 4;
                int Controlbutton41Length = ReadInt32(data, index);
                index += 4;
                Controlbutton41Image = ByteArrayToImage(data, index, Controlbutton41Length);
                index += Controlbutton41Length;
                int Controlbutton42Length = ReadInt32(data, index);
                index += 4;
                Controlbutton42Image = ByteArrayToImage(data, index, Controlbutton42Length);
                index += Controlbutton42Length;

                Controlbutton5Point.X = ReadInt32(data, index);
                index += 4;
                Controlbutton5Point.Y = ReadInt32(data, index);
                index += 4;
                int Controlbutton51Length = ReadInt32(data, index);
                index += 4;
                Controlbutton51Image = ByteArrayToImage(data, index, Controlbutton51Length);
                index += Controlbutton51Length;
                int Controlbutton52Length = ReadInt32(data, index);
                index += 4;
                Controlbutton52Image = ByteArrayToImage(data, index, Controlbutton52Length);
                index += Controlbutton52Length;

                ControltitletxtPoint.X = ReadInt32(data, index);
                index += 4;
                ControltitletxtPoint.Y = ReadInt32(data, index);
                index += 4;

                // The font record is copied out whole and decoded separately. Its inner name
                // length is read by ByteArrayToFont, not here.
                int fontLength = ReadInt32(data, index);
                index += 4;

                byte[] fontdata = new byte[fontLength];
                Array.Copy(data, index, fontdata, 0, fontdata.Length);

                ControltitletxtFont = ByteArrayToFont(fontdata);
                index += fontdata.Length;

                ControltitletxtColor = Color.FromArgb(ReadInt32(data, index));
                index += 4;

                // Each optional block is checked only at its start. A blob that ends exactly here
                // stops cleanly, but one that ends partway through a block still throws on the
                // next read.
                if (index >= data.Length) return;

                ControlprogressBar2Switch = (data[index] != 0);
                index++;
                ControlprogressBar2Point.X = ReadInt32(data, index);
                index += 4;
                ControlprogressBar2Point.Y = ReadInt32(data, index);
                index += 4;

                ControlprogressBar2Size.Width = ReadInt32(data, index);
                index += 4;
                ControlprogressBar2Size.Height = ReadInt32(data, index);
                index += 4;

                // Progress bar 1's 17-byte block is read only when bytes remain after progress bar
                // 2.
                if (index >= data.Length) return;

                ControlprogressBar1Switch = (data[index] != 0);
                index++;
                ControlprogressBar1Point.X = ReadInt32(data, index);
                index += 4;
                ControlprogressBar1Point.Y = ReadInt32(data, index);
                index += 4;

                ControlprogressBar1Size.Width = ReadInt32(data, index);
                index += 4;
                ControlprogressBar1Size.Height = ReadInt32(data, index);
                index += 4;

                // The Control16 block comes last and is also optional.
                if (index >= data.Length) return;

                Control16Switch = (data[index] != 0);
                index++;
                Control16Point.X = ReadInt32(data, index);
                index += 4;
                Control16Point.Y = ReadInt32(data, index);
                index += 4;

                Control16Sizet.Width = ReadInt32(data, index);
                index += 4;
                Control16Sizet.Height = ReadInt32(data, index);
                index += 4;
            }
        }

        /// <summary>
        /// Reads 4 bytes in the machine's byte order, matching the int pointer writes in ToBytes.
        /// BitConverter throws when fewer than 4 bytes remain at index.
        /// </summary>
        private static int ReadInt32(byte[] data, int index)
        {
            return BitConverter.ToInt32(data, index);
        }

        /// <summary>
        /// Reverses FontToByteArray, reading the name length, the name, the float size and the int
        /// style in that order. It builds a new Font from the family name, size and style, so the
        /// result is measured in points.
        /// </summary>
        public static Font ByteArrayToFont(byte[] bytes)
        {
            int currentIndex = 0;
            int fontFamilyLength = BitConverter.ToInt32(bytes, currentIndex);
            currentIndex += sizeof(int);

            // 将字节数组转换回fontFamilyName
            string fontFamilyName = Encoding.Default.GetString(bytes, currentIndex, fontFamilyLength);
            currentIndex += fontFamilyLength;

            // 将字节数组转换回size和fontStyle
            float size = BitConverter.ToSingle(bytes, currentIndex);
            currentIndex += sizeof(float);
            FontStyle fontStyle = (FontStyle)BitConverter.ToInt32(bytes, currentIndex);

            // 创建Font对象
            Font font = new Font(fontFamilyName, size, fontStyle);

            return font;
        }

        /// <summary>
        /// Draws the image into a new Bitmap and saves that as PNG, so every source format is
        /// stored as PNG and the source image itself is not changed. A null image gives an empty
        /// array, which ToBytes writes as a zero length.
        /// </summary>
        private Byte[] ImageToByteArray(Image image)
        {
            if (image == null)
            {
                return new byte[0];
            }

            using (Image bmpCopy = new Bitmap(image))
            using (MemoryStream ms = new MemoryStream())
            {
                bmpCopy.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns null for a null array, a length of zero or less, or a range that runs past the
        /// end; this covers the zero length written for a missing image. Otherwise it decodes a
        /// copied slice, and bytes that are not a valid image make Image.FromStream throw.
        /// </summary>
        private Image ByteArrayToImage(byte[] bytes, int startIndex, int length)
        {
            if (bytes == null || startIndex < 0 || length <= 0 || startIndex > bytes.Length || length > bytes.Length - startIndex)
            {
                return null;
            }

            byte[] subset = new byte[length];
            Array.Copy(bytes, startIndex, subset, 0, length);

            Image image = null;
            using (MemoryStream ms = new MemoryStream(subset))
            {
                image = Image.FromStream(ms);

                if (image == null)
                {
                    return image;
                }

                // GDI+ needs the stream behind an image from FromStream to stay open, so the image
                // is copied into an independent Bitmap. The stream-backed image is then disposed
                // along with the stream.
                using (image)
                {
                    return new Bitmap(image);
                }
            }
        }
    }
}
