/*
 * A category of template sets, as the template-set importer lists them.
 */

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SET_CATEGORY
    {
    }
}
