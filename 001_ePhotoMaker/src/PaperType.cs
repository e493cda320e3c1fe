/*
 * The side of the paper a template is laid out on.
 */
namespace ePhotoMaker
{
    public enum PaperType
    {
        Both_Page,
        Left_Page,
        Right_Page,
        Flip_Book
    }
}
