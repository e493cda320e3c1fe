/*
 * A photo object that can be copied onto another page.
 */
namespace ePhotoMaker
{
    public class ExPhotoObject : PhotoObject
    {
        /// <summary>
        /// A copy with the same picture, place, size and sequence; the picture itself is shared.
        /// </summary>
        public ExPhotoObject Clone()
        {
            return (ExPhotoObject)MemberwiseClone();
        }
    }
}
