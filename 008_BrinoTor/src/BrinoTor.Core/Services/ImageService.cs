using ImageProcessor;
using System.Drawing;
using System.IO;

namespace BrinoTor.Core.Services
{
    public class ImageService : IImageService
    {
        public ImageService()
        {
        }

        // Use to resize image to a target location
        public void ResizeToTarget(string originalPath, string targetPath, Size size)
        {
            // Reading the whole file into memory first means the file is closed before Save
            // writes, so the target may be the same path as the source.
            using (MemoryStream inStream = new MemoryStream(File.ReadAllBytes(originalPath)))
            {
                using (ImageFactory imageFactory = new ImageFactory(true))
                {
                    //Load the stream into the image factory.
                    imageFactory.Load(inStream)
                        .Resize(size)
                        .Save(targetPath);
                }
            }
        }

        // Use to resize an uploaded image in place. No need to return it as it's already been mutated
        public void ResizeOriginal(string originalPath, Size size)
        {
            // The in-memory copy is what lets Save overwrite originalPath, which would otherwise
            // still be open for reading.
            using (MemoryStream inStream = new MemoryStream(File.ReadAllBytes(originalPath)))
            {
                using (MemoryStream outStream = new MemoryStream())
                {
                    using (ImageFactory imageFactory = new ImageFactory(true))
                    {
                        //Load the stream into the image factory.
                        imageFactory.Load(inStream)
                                    .Resize(size)
                                    .Save(originalPath);
                    }
                }
            }
        }
    }
}
