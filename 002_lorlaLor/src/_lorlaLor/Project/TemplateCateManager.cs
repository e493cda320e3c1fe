/*
 * Loads special entries once from CategoryListBuilder and filters them by property code.
 * GetSpecial and GetSpecial2 behave the same. Each stores the integer as text in _sProperty, runs
 * FindAll with MatchesProperty, and returns the SP_CONTENT of each match in list order; a null
 * SpecialList gives an empty list.
 */
namespace _lorlaLor.Project
{
    using _fenmeVikDB.Model;
    using _lorlaLor;
    using _lorlaLor.Builder;
    using System;
    using System.Collections.Generic;

    public class TemplateCateManager : List<string>
    {
        private CategoryListBuilder _builder;
        public List<TBLSPECIAL> SpecialList;
        /// <summary>
        /// Filter value read by MatchesProperty; it must be set before FindAll runs, as both
        /// getters do.
        /// </summary>
        private string _sProperty;

        public TemplateCateManager()
        {
            this._builder = new CategoryListBuilder();
            this.SpecialList = this._builder.GetMenuCateSpecials();
        }

        public List<string> GetSpecial2(int I_Property)
        {
            List<string> list = new List<string>();
            this._sProperty = I_Property.ToString();
            if (this.SpecialList != null)
            {
                foreach (TBLSPECIAL tblspecial in this.SpecialList.FindAll(new Predicate<TBLSPECIAL>(this.MatchesProperty)))
                {
                    list.Add(tblspecial.SP_CONTENT);
                }
            }
            return list;
        }

        public List<string> GetSpecial(int I_Property)
        {
            List<string> list = new List<string>();
            this._sProperty = I_Property.ToString();
            if (this.SpecialList != null)
            {
                foreach (TBLSPECIAL tblspecial in this.SpecialList.FindAll(new Predicate<TBLSPECIAL>(this.MatchesProperty)))
                {
                    list.Add(tblspecial.SP_CONTENT);
                }
            }
            return list;
        }

        private bool MatchesProperty(TBLSPECIAL e)
        {
            // Plain string equality, so 3 matches an I_SPROPERTY of 3 but not 03.
            return (e.I_SPROPERTY == this._sProperty);
        }
    }
}
