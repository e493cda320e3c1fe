/*
 * The special a template set belongs to, as the template-set importer keeps them by name.
 */

namespace _fenmeVikDB.Model
{
    public class TBLTEMPSET_SPECIAL
    {
    }
}
