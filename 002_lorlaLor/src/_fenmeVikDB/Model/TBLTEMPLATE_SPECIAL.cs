/*
 * One row of the TBLTEMPLATE_SPECIAL table: the special a template belongs to.
 */
using System;
using System.Data;
using System.Drawing;

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SPECIAL
    {
    }
}
