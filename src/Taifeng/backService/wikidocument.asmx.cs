/*
 * Web service callable from script that stores wiki documents in the WIKIDocument table through
 * WIKIDocument.Tunnel and reads them back. Documents with FTYPE 0 feed the subject and title
 * listings, which use raw OracleHelper readers on the shared connection string. A single FTYPE 2
 * record holds setup text. SaveAppSettup creates or overwrites that record and then evicts the
 * PAGELOADSETTUP cache entry that pageHeader fills. NewDocument and SaveDocument pass content
 * through RemoveLocalhost before writing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using ZHAPI.DATATABLE;
using Oracle.ManagedDataAccess.Client;
using System.Collections.Generic;
using DAL;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace Taifeng.backService
{
    /// <summary>
    /// wikidocument 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class wikidocument : System.Web.Services.WebService
    {
        /// <summary>
        /// Parses the content with HtmlAgilityPack and rewrites every img src. It returns the
        /// parser's re-serialized inner HTML, so markup can differ from the input even when no src
        /// changes.
        /// </summary>
        private string RemoveLocalhost(string content)
        {
            HtmlDocument html = new HtmlDocument();
            html.LoadHtml(content);

            // SelectNodes returns null, not an empty collection, when nothing matches, so the null
            // check is what prevents an exception on content without images.
            HtmlNodeCollection nodeCollection = html.DocumentNode.SelectNodes("//img");
            if (nodeCollection != null)
            {
                if (nodeCollection.Count > 0)
                {
                    foreach (HtmlNode node in nodeCollection)
                    {
                        // The null default lets img tags without a src be skipped.
                        string path = node.GetAttributeValue("src", null);
                        if (path != null)
                        {
                            string newpath = Regex.Replace(path, "http://localhost:[0-9]+", "");
                            node.SetAttributeValue("src", newpath);
                        }
                    }
                }
            }

            return html.DocumentNode.InnerHtml;
        }

        [WebMethod]
        public string NewDocument(string subject, string title, string content, int ftype)
        {
            content = RemoveLocalhost(content);

            // The key is generated here, so callers cannot choose it and learn it only from the
            // return value.
            WIKIDocument doc = new WIKIDocument()
            {
                KEYID = Guid.NewGuid().ToString(),
                SUBJECT = subject,
                TITLE = title,
                CONTENT = content,
                FTYPE = ftype
            };

            // Returns the new key only when Add reports true; otherwise the caller gets null.
            if (WIKIDocument.Tunnel.Add(doc) == true)
            {
                return doc.KEYID;
            }

            return null;
        }

        [WebMethod]
        public WIKIDocument GetDocument(string keyId)
        {
            return WIKIDocument.Tunnel.getModel("KEYID=:keyId", new OracleParameter(":keyId", keyId));
        }

        [WebMethod]
        public List<WIKIDocument> GetDocumentByType(int ftype)
        {
            // ftype is an int, so concatenating it into the filter can only produce a number.
            return  WIKIDocument.Tunnel.getList("FTYPE=" + ftype);
        }

        [WebMethod]
        public bool SaveDocument(string keyId, string subject,string title, string content)
        {
            content = RemoveLocalhost(content);

            // Only CONTENT, SUBJECT and TITLE are named as columns to write; FTYPE is not in the
            // list.
            return WIKIDocument.Tunnel.Update(new WIKIDocument()
            {
                KEYID = keyId,
                CONTENT = content,
                SUBJECT = subject,
                TITLE = title
            }, "CONTENT,SUBJECT,TITLE");
        }

        [WebMethod]
        public bool RemoveDocument(string keyId)
        {
            // True only when exactly one row is deleted, so an unknown key gives false.
            return WIKIDocument.Tunnel.Delete("KEYID=:keyId", null, new OracleParameter(":keyId", keyId)) == 1;
        }

        [WebMethod]
        public List<string> getSubjectList()
        {
            List<string> subjects = new List<string>();

            // DISTINCT over FTYPE 0 documents gives each subject once; the using block disposes
            // the reader even if reading throws.
            using (OracleDataReader dr = OracleHelper.ExecuteReader("SELECT DISTINCT(SUBJECT) FROM WIKIDocument WHERE FTYPE=0", WIKIDocument.Tunnel.connString))
            {
                while (dr.Read())
                {
                    // A database NULL becomes an empty string through DBNull.ToString.
                    subjects.Add(dr[0].ToString());
                }
            }

            return subjects;
        }

        [WebMethod]
        public List<string[]> getTitleList(string subject)
        {
            List<string[]> titles = new List<string[]>();

            using (OracleDataReader dr = OracleHelper.ExecuteReader("SELECT keyid, title FROM WIKIDocument WHERE subject=:subject AND FTYPE=0", WIKIDocument.Tunnel.connString
                , new OracleParameter(":subject", subject)))
            {
                while (dr.Read())
                {
                    // Each entry is a two-element array: key, then title.
                    titles.Add(new string[]{dr[0].ToString(),dr[1].ToString()});
                }
            }

            return titles;
        }

        [WebMethod]
        public List<string[]> getAllTitleList()
        {
            List<string[]> titles = new List<string[]>();

            using (OracleDataReader dr = OracleHelper.ExecuteReader("SELECT keyid,subject,title FROM WIKIDocument WHERE FTYPE=0", WIKIDocument.Tunnel.connString))
            {
                while (dr.Read())
                {
                    // Each entry is a three-element array: key, subject, then title.
                    titles.Add(new string[] { dr[0].ToString(), dr[1].ToString(), dr[2].ToString() });
                }
            }

            return titles;
        }

        [WebMethod]
        public void SaveAppSettup(string settup)
        {
            // With no FTYPE 2 record, NewDocument creates one with subject and title "settup".
            // That path also runs the text through RemoveLocalhost, which the update branch does
            // not.
            WIKIDocument model = WIKIDocument.Tunnel.getModel("FTYPE=2");
            if (model == null)
            {
                NewDocument("settup", "settup", settup, 2);
            }
            else
            {
                model.CONTENT = settup;
                // Only CONTENT is named, so the record's other columns are left as they are.
                WIKIDocument.Tunnel.Update(model, "CONTENT");
            }

            // Evicting the entry makes the next pageHeader load read the new setup instead of the
            // copy cached for a day.
            DAL.MyCacheManager.Remove("PAGELOADSETTUP");
        }

        [WebMethod]
        public string GetAppSettup()
        {
            WIKIDocument model = WIKIDocument.Tunnel.getModel("FTYPE=2");
            if (model == null)
            {
                // Callers get null when no setup record exists yet.
                return null;
            }

            return model.CONTENT;
        }
    }
}
