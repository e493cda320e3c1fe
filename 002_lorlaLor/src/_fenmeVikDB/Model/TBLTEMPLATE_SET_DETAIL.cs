/*
 * One row of the TBLTEMPLATE_SET_DETAIL table: a page of a template set and the element it shows.
 */
using System;
using System.Data;
using System.Drawing;

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SET_DETAIL
    {
        public DataRowCollection WTNHJXIr2q1uXVUBf
        {
            get { throw new NotImplementedException(); }
        }

        public void jBdgFOc4DoByl52Ixx(string value)
        {
            throw new NotImplementedException();
        }

        public void EHNKE1CDEsJLhIKpj(string value)
        {
            throw new NotImplementedException();
        }

        public void yt52GStPBXGtsYMXL(string value)
        {
            throw new NotImplementedException();
        }

        public void Oesa6iHxbkQN87eO6V(string value)
        {
            throw new NotImplementedException();
        }

        public void dIsIME31m6pHCKtAes(string value)
        {
            throw new NotImplementedException();
        }

        public void XiCKyp4p6mLXRrdg0Q(string value)
        {
            throw new NotImplementedException();
        }

        public void mZEaUaQHPg79wf8fm(string value)
        {
            throw new NotImplementedException();
        }

        public void iRvCl6pczXK6BN7WBK(_lorlaLor.Handle.LocalUser user)
        {
            throw new NotImplementedException();
        }
    }
}
