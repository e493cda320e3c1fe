/*
 * Registration data: the registry values the program keeps, their encoding, the code check, the
 * trial length and the parameter rows a registration code carries.
 */
using System;
using System.Data;
using System.Xml;

namespace _lorlaLor
{
    public class CheckData
    {
        public static string ReadRestry(int key)
        {
            throw new NotImplementedException();
        }

        public static void WriteRestry(int key, string value)
        {
            throw new NotImplementedException();
        }

        public static string DecodingData(string data)
        {
            throw new NotImplementedException();
        }

        public static string EncodingData(string data)
        {
            throw new NotImplementedException();
        }

        public static int GetRegcode(string code, string saved)
        {
            throw new NotImplementedException();
        }

        public static int GetRegcode(string code, bool business)
        {
            throw new NotImplementedException();
        }

        public static bool BuildDataFromData(ref XmlDocument doc, string data)
        {
            throw new NotImplementedException();
        }

        public static DataRowCollection GetVinciParam(DataSet ds)
        {
            throw new NotImplementedException();
        }

        public static bool IsReg(int key)
        {
            throw new NotImplementedException();
        }

        public static bool IsReg(int key, ref string code)
        {
            throw new NotImplementedException();
        }

        public static bool IsReg(string data, ref string code)
        {
            throw new NotImplementedException();
        }

        public static int TrialVersion()
        {
            throw new NotImplementedException();
        }

        public static int VinciSysDate()
        {
            throw new NotImplementedException();
        }
    }
}
