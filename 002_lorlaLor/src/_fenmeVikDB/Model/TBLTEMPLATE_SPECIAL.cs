/*
 * The special a template belongs to, as the template-set importer keeps them by name.
 */

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SPECIAL
    {
    }
}
