using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI
{
    /// <summary>
    /// 台风灾情文档
    /// </summary>
    public static class TYDisasterDocument
    {
        public static bool SaveTyphoonDisasterDocument(int tcidx, string docorigin, DateTime disas_start, DateTime disas_end, string title, string docContent, string disastertype, string disasterlocal)
        {
            throw new NotImplementedException();
        }

        public static List<T_TYDISASTERDOCUMENT> GetDisasterDocument(int filter)
        {
            throw new NotImplementedException();
        }

        public static List<T_TYDISASTERDOCUMENT> GetTyphoonDisasterDoc(int tcidx)
        {
            throw new NotImplementedException();
        }
    }
}
