/*
 * Business rules over the TBLELEMENT table: look-up by fields.
 */
using System;

namespace _fenmeVikDB.DAL
{
    public class TBLELEMENT_BLL : TBLELEMENT
    {
        public void ZA3RXieI7waScwc7G0(string[] fields, string[] values)
        {
            throw new NotImplementedException();
        }
    }
}
