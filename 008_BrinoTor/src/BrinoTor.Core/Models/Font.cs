/*
 * A font entry pairing a numeric ID with its face name.
 */
namespace BrinoTor.Core.Models
{
    public class Font
    {
        public int FontID;
        public string FontFace;

        public Font()
        {

        }
    }
}
