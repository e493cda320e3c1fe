/*
 * Business rules over the TBLTEMPLATE table.
 */
namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE_BLL : TBLTEMPLATE
    {
    }
}
