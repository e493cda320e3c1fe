/*
 * Data access for the TBLTEMPLATE_SET_DETAIL table.
 */
namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE_SET_DETAIL
    {
    }
}
