/*
 * One row of the TBLELEMENT table: an element (image or text) that a template places.
 */
using System;
using System.Data;
using System.Drawing;

namespace _fenmeVikDB.Model
{
    public class TBLELEMENT
    {
    }
}
