/*
 * Runs raw SQL against the EA repository. It escapes string literals, picks the LIKE wildcard the
 * database accepts, and seeds reference rows into t_trxtypes and t_template from an XML file
 * beside the assembly. SetSqlLikeOperatorAccordingToDb should run before UpdateReferenceData,
 * because the existence check in UpdateReferenceData builds its LIKE pattern from SqlLikeOperator.
 * SQLQuery returns XML, and each reader takes the named column of the first Row. It parses that
 * value to an int, which stays 0 when the value is absent or cannot be parsed.
 */
using EA;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BrilaRa.BaseGUI;
using System.Windows.Threading;
using BrilaRa.Helpers;

namespace BrilaRa.Logic
{
    public class DBLogic
    {
        private const string SqlLikeOperatorStar = "*";
        private const string SqlLikeOperatorPercent = "%";
        /// <summary>
        /// The wildcard used in the LIKE patterns built here. It stays "*" until
        /// SetSqlLikeOperatorAccordingToDb chooses one.
        /// </summary>
        public static string SqlLikeOperator { get; set; } = SqlLikeOperatorStar;               

        /// <summary>
        /// The directory of the executing assembly, taken from its CodeBase URI with escapes such
        /// as %20 decoded to spaces. Reference Data.xml is looked up here.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, so it's becomes
        /// it''s. A null value stays null.
        /// </summary>
        public static string EscapeSqlString(string value)
        {
            return value?.Replace("'", "''");
        }

        public static void SetSqlLikeOperatorAccordingToDb(Repository repository)
        {            
            try
            {
                // Counts usystables names that match a "*" pattern. A nonzero count shows "*"
                // worked as a wildcard, so it is kept; zero switches SqlLikeOperator to "%".
                XDocument result = XDocument.Parse(repository.SQLQuery($"select count(*) as RowCount from usystables where tablename like 't_{SqlLikeOperatorStar}'"));

                // A result without a root element leaves SqlLikeOperator as it was.
                if (result.Root == null)
                {
                    return;
                }                

                var rowCount = result.Root.Descendants("Row")
                    .Select(row => new { row, RowCount = row.Element("RowCount") })
                    .Where(a => a.RowCount != null)
                    .Select(a => a.RowCount.Value)
                    .FirstOrDefault();

                int tableCount = 0;
                if (rowCount != null)
                {
                    int.TryParse(rowCount, out tableCount);
                }

                DBLogic.SqlLikeOperator = (tableCount != 0) ? SqlLikeOperatorStar : SqlLikeOperatorPercent;
            }
            catch
            {
                // Any failure while querying or parsing falls back to "*".
                DBLogic.SqlLikeOperator = SqlLikeOperatorStar;
            }
        }

        /// <summary>
        /// Reference data counts as present when any t_trxtypes row has a TRX starting with "TELTETIX".
        /// Insertion only runs when that count is zero, so later calls change nothing.
        /// </summary>
        public static void UpdateReferenceData(Repository repository)
        {
            try
            {                
                // The pattern uses whatever SqlLikeOperator currently holds, so the check depends
                // on the wildcard chosen earlier.
                var result = repository.SQLQuery($"Select count(*) as RowCount from t_trxtypes where TRX like 'TELTETIX{SqlLikeOperator}'");
                Logger.Debug($">>> UpdateReferenceData - SQL Query: {result} ");
                XDocument doc = XDocument.Parse(result);
                Logger.Debug($">>> UpdateReferenceData - XML-Result has a root?: {doc.Root != null} ");

                if (doc.Root == null)
                {
                    return;
                }

                var rowCount = doc.Root.Descendants("Row")
                            .Select(row => new { row, RowCount = row.Element("RowCount") })
                            .Where(a => a.RowCount != null)
                            .Select(a => a.RowCount.Value)
                            .FirstOrDefault();

                // The count stays 0 when no RowCount comes back or it does not parse, and that is
                // treated as no reference data.
                int trxCount = 0;
                if (rowCount != null)
                {
                    int.TryParse(rowCount, out trxCount);
                }

                if (trxCount == 0)
                { 
                    InsertReferenceData(repository);
                }                
            }
            catch (Exception ex)
            {
                // Errors from the query, the parsing or the insertion are shown in a MessageDialog
                // and do not propagate to the caller.
                var mdlg = new MessageDialog { ErrorMessageShort = "SQL Error at updating Reference Data", ErrorMessage = ex.Message, Title = "Update Reference Data" };
                mdlg.ShowDialog();
            }

        }

        /// <summary>
        /// Reads Reference Data.xml from AssemblyDirectory and inserts each Row of its t_trxtypes
        /// Datatable, then each Row of its t_template Datatable. A missing section is skipped. Any
        /// exception, such as a missing file or a Row without an expected child element, goes up to
        /// UpdateReferenceData.
        /// </summary>
        private static void InsertReferenceData(Repository repository)
        {
            string filename = Path.Combine(AssemblyDirectory, "Reference Data.xml");
            var referenceDataXmlString = File.ReadAllText(filename);                       
            Logger.Debug($">>> InsertReferenceData - Data: {referenceDataXmlString.Substring(0,30)} ");
            XDocument refDataXDoc = XDocument.Parse(referenceDataXmlString);
            // Takes the first Datatable element whose name attribute is exactly "t_trxtypes"; the
            // XAttribute test skips elements that lack the attribute.
            var datatableElement = refDataXDoc.Root?.Descendants("Datatable")
                .FirstOrDefault(d => d.Attribute("name") is XAttribute && d.HasAttributes &&
                     d.Attribute("name").Value.Equals("t_trxtypes"));

            if (datatableElement != null)
            {
                // New TRX_IDs continue after the current maximum. With a maximum of 41 and three
                // rows, they get 42, 43 and 44. When no usable MaxId comes back, trxMaxId stays 0
                // and numbering starts at 1.
                var queryResultXMLString = repository.SQLQuery("Select max(TRX_ID) as MaxId from t_trxtypes");
                XDocument doc = XDocument.Parse(queryResultXMLString);

                if (doc.Root != null)
                {
                    var maxId = doc.Root.Descendants("Row")
                        .Select(row => new {row, MaxId = row.Element("MaxId")})
                        .Where(a => a.MaxId != null)
                        .Select(a => a.MaxId.Value)
                        .FirstOrDefault();

                    int trxMaxId = 0;
                    if (maxId != null)
                    {
                        int.TryParse(maxId, out trxMaxId);
                    }                       

                    //Parse rows in dataTableElement
                    foreach (var row in datatableElement.Descendants("Row"))
                    {
                        string description = EscapeSqlString(row.Element("Description").Value);
                        // NumericWeight goes into the statement unquoted and unescaped, so it has
                        // to be numeric text.
                        string numericWeight = row.Element("NumericWeight").Value;
                        string notes = EscapeSqlString(row.Element("Notes").Value);
                        string trx = EscapeSqlString(row.Element("TRX").Value);                            
                        int trxId = ++trxMaxId;
                        string style = EscapeSqlString(row.Element("Style").Value);

                        // The INSERT gives no column list, so the values in the order description,
                        // weight, notes, TRX, id and style must match the column order of
                        // t_trxtypes.
                        string insertTrxString = $"INSERT INTO t_trxtypes VALUES('{description}',{numericWeight},'{notes}','{trx}',{trxId},'{style}');";

                        Logger.Debug($">>> InsertReferenceData - Data: {insertTrxString} ");
                        repository.Execute(insertTrxString);
                    }
                }
            }

            var templateTableElement = refDataXDoc.Root?.Descendants("Datatable")
                .FirstOrDefault(d => d.Attribute("name") is XAttribute && d.HasAttributes &&
                     d.Attribute("name").Value.Equals("t_template"));

            // Without a t_template section, only the trx type rows are inserted.
            if (templateTableElement == null)
            {
                return;
            }

            //Parse rows in dataTableElement
            foreach (var row in templateTableElement.Descendants("Row"))
            {
                string templateID = EscapeSqlString(row.Element("TemplateID").Value);
                string templateType = EscapeSqlString(row.Element("TemplateType").Value);
                string templateName = EscapeSqlString(row.Element("TemplateName").Value);
                string notes = EscapeSqlString(row.Element("Notes").Value);
                string style = EscapeSqlString(row.Element("Style").Value);
                string templatefield = EscapeSqlString(row.Element("Template").Value);

                // Same positional form as above; here all six values are quoted and escaped, and
                // no id is generated.
                string insertTemplateString = $"INSERT INTO t_template VALUES('{templateID}','{templateType}','{templateName}','{notes}','{style}','{templatefield}');";

                Logger.Debug($">>> InsertReferenceData - Data: {insertTemplateString} ");
                repository.Execute(insertTemplateString);
            }
        }
    }
}
