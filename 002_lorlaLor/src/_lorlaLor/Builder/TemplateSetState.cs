/*
 * The state of a template set that a page image is rendered onto.
 */
namespace _lorlaLor.Builder
{
    public class TemplateSetState
    {
    }
}
