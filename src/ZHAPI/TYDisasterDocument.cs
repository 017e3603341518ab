/*
 * Stores and lists typhoon disaster documents through the T_TYDISASTERDOCUMENT table tunnel. It
 * has one insert and two queries, and both queries return the newest disaster start first.
 */
using System;
using System.Collections.Generic;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;

namespace ZHAPI
{
    /// <summary>
    /// 台风灾情文档
    /// </summary>
    public static class TYDisasterDocument
    {
        public static bool SaveTyphoonDisasterDocument(int tcidx, string docorigin, DateTime disas_start, DateTime disas_end, string title, string docContent, string disastertype, string disasterlocal)
        {
            // Each save builds a new row with a fresh Guid key, so saving the same document twice
            // gives two rows; the bool is whatever the tunnel's Add reports.
            return T_TYDISASTERDOCUMENT.Tunnel.Add(new T_TYDISASTERDOCUMENT
            {
                KEYID = Guid.NewGuid().ToString(), TCIDX = tcidx, DOCUMENT_ORIGIN = docorigin, DISASTER_START = disas_start, DISASTER_END = disas_end,
                DOCUMENT_TITLE = title, DOCUMENT_CONTENT = docContent, DISASTER_TYPE = disastertype, DISASTER_LOCAL = disasterlocal
            });
        }

        /// <summary>
        /// filter 为 0 时取全部，否则取灾情开始于该年的，由新到旧
        /// </summary>
        public static List<T_TYDISASTERDOCUMENT> GetDisasterDocument(int filter)
        {
            // For filter 2024 the condition becomes extract(year from DISASTER_START)=2024, so
            // only documents whose disaster began in that year come back.
            return T_TYDISASTERDOCUMENT.Tunnel.getList(filter == 0 ? null : "extract(year from DISASTER_START)=:year", "*",
                new[] { new OracleParameter(":year", filter) }, "DISASTER_START DESC");
        }

        public static List<T_TYDISASTERDOCUMENT> GetTyphoonDisasterDoc(int tcidx)
        {
            return T_TYDISASTERDOCUMENT.Tunnel.getList("TCIDX=:tcidx", "*", new[] { new OracleParameter(":tcidx", tcidx) }, "DISASTER_START DESC");
        }
    }
}
