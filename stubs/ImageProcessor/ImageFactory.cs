// Stands in for ImageProcessor's ImageFactory: load an image from a stream, resize it (a 0 width or height keeps the
// aspect ratio) and save it in the format it was loaded in, on System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ImageProcessor
{
    public class ImageFactory : IDisposable
    {
        private Image image;
        private ImageFormat format;

        public ImageFactory(bool preserveExifData)
        {
        }

        public ImageFactory Load(Stream stream)
        {
            image = Image.FromStream(stream);
            format = image.RawFormat;
            return this;
        }

        public ImageFactory Resize(Size size)
        {
            int width = size.Width > 0 ? size.Width : image.Width * size.Height / image.Height;
            int height = size.Height > 0 ? size.Height : image.Height * width / image.Width;
            var resized = new Bitmap(image, Math.Max(width, 1), Math.Max(height, 1));
            image.Dispose();
            image = resized;
            return this;
        }

        public ImageFactory Save(string path)
        {
            image.Save(path, format);
            return this;
        }

        public void Dispose()
        {
            if (image != null)
                image.Dispose();
            image = null;
        }
    }
}
