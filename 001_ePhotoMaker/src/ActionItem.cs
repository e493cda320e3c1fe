/*
 * One action applied to a photo.
 */
namespace ePhotoMaker
{
    public class ActionItem
    {
    }
}
