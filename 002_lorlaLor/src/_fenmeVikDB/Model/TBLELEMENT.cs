/*
 * One row of the TBLELEMENT table: an element (image or text) that a template places.
 */

namespace _fenmeVikDB.Model
{
    public class TBLELEMENT
    {
        public string ElementID { get; set; }
        public string ObjectName { get; set; }
        public string OwnerNativePath { get; set; }
        public string ElementType { get; set; }
        public string ElementStatus { get; set; }
        public string ElementText { get; set; }
        public string UserId { get; set; }
    }
}
