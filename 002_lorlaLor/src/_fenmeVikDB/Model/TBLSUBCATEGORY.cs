/*
 * One row of the TBLSUBCATEGORY table: a sub-category of template sets.
 */
using System;
using System.Data;
using System.Drawing;

namespace _fenmeVikDB.Model
{
    public class TBLSUBCATEGORY
    {
    }
}
