/*
 * One element of a template, read from the TBLELEMENT table.
 */
namespace ePhotoMaker
{
    public class ElementItem
    {
    }
}
