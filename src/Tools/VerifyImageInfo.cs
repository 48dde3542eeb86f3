using System.Drawing;
using System.Drawing.Imaging;

namespace Game.Web.Tools
{
    /// <summary>
    /// 验证码图片及其输出格式
    /// </summary>
    public class VerifyImageInfo
    {
        public VerifyImageInfo(string contentType, ImageFormat imageFormat)
        {
            ContentType = contentType;
            ImageFormat = imageFormat;
        }

        public string ContentType { get; private set; }
        public ImageFormat ImageFormat { get; private set; }
        public Image Image { get; set; }
    }
}
