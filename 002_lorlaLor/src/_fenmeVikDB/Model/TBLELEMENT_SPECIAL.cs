/*
 * The special an element belongs to, as the template-set importer keeps them by name.
 */

namespace _fenmeVikDB.Model
{
    public class TBLELEMENT_SPECIAL
    {
    }
}
