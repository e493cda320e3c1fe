/*
 * Holds two strings and an independent tag object, each with a get and a set method. ToString
 * returns only the first string, so anything showing this object through ToString shows that
 * value.
 */
namespace NamedValues
{
    internal class NamedValue
    {
        private string firstValue;
        private string secondValue;
        /// <summary>
        /// Not tied to either string; it is null until SetTag is called.
        /// </summary>
        private object tag;

        public NamedValue(string first, string second)
        {
            this.firstValue = first;
            this.secondValue = second;
        }

        public string GetFirstValue()
        {
            return this.firstValue;
        }

        public void SetFirstValue(string value)
        {
            this.firstValue = value;
        }

        public string GetSecondValue()
        {
            return this.secondValue;
        }

        public void SetSecondValue(string value)
        {
            this.secondValue = value;
        }

        public override string ToString()
        {
            return this.firstValue;
        }

        public object GetTag()
        {
            return this.tag;
        }

        public void SetTag(object value)
        {
            this.tag = value;
        }
    }
}
