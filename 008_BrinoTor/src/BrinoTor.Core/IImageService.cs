using System.Drawing;

namespace BrinoTor.Core
{
    /// <summary>
    /// Resizes image files on disk, either into a separate target file or in place.
    /// </summary>
    public interface IImageService
    {
        void ResizeToTarget(string originalPath, string targetPath, Size size);
        void ResizeOriginal(string originalPath, Size size);
    }
}
