/*
 * Maps matrix types to TRX names in t_trxtypes and uses them to switch a diagram's matrix on and
 * off through direct SQL. CreateMatrixInDiagram loads the type's rows through
 * ExtractMatrixFromRepository and inserts one t_xref row per entry, using the diagram GUID as
 * Client. It then edits the diagram's StyleEx flags. RemoveExistingMatrixFromDiagram deletes the
 * diagram's t_xref rows of Type 'matrixitem' and clears MatrixActive. CheckForExistingMatrix maps
 * the first such row's Name back to a type.
 */
using EA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrilaRa.Model;

namespace BrilaRa.Logic
{
    public class MatrixLogic
    {
        /// <summary>
        /// Holds one TRX name per concrete matrix type. None and Unknown have no entry, so a lookup
        /// for them returns an empty string.
        /// </summary>
        private static readonly Dictionary<TELTETIXMatrixTypes, string> MatrixToTRXEntry = new Dictionary<TELTETIXMatrixTypes, string>
        {
            { TELTETIXMatrixTypes.BusinessLayer, "TELTETIX_Business_Layer" },
            { TELTETIXMatrixTypes.CommunicationLayer, "TELTETIX_Communication_Layer" },
            { TELTETIXMatrixTypes.ComponentLayer, "TELTETIX_Component_Layer" },
            { TELTETIXMatrixTypes.FunctionLayer, "TELTETIX_Function_Layer" },
            { TELTETIXMatrixTypes.InformationLayer, "TELTETIX_Information_Layer" }
        };


        public static string GetTRXEntryFromMatrixType(TELTETIXMatrixTypes matrixType)
        {
            string trxEntry;
            if (!MatrixToTRXEntry.TryGetValue(matrixType, out trxEntry))
            {
                return string.Empty;
            }
            return trxEntry;
        }

        public static TELTETIXMatrixTypes GetMatrixTypeFromTRXEntry(string trxEntry)
        {
            // A linear scan in which the first matching pair wins; any name outside the map gives
            // Unknown.
            foreach (var kvp in MatrixToTRXEntry.Where(kvp => kvp.Value == trxEntry))
            {
                return kvp.Key;
            }

            return TELTETIXMatrixTypes.Unknown;
        }

        public static TELTETIXMatrix ExtractMatrixFromRepository(Repository repository, TELTETIXMatrixTypes matrixType)
        {
            // None and Unknown are turned away here, so their empty TRX name never reaches the
            // query.
            if (repository == null || matrixType == TELTETIXMatrixTypes.None || matrixType == TELTETIXMatrixTypes.Unknown)            
                return null;            

            var matrixName = GetTRXEntryFromMatrixType(matrixType);
            var matrix = new TELTETIXMatrix(matrixType);            
            // Every t_trxtypes row with this TRX becomes one matrix entry, in ascending
            // NumericWeight order.
            var result = repository.SQLQuery($"Select TRX, Description, Notes from t_trxtypes where TRX = '{DBLogic.EscapeSqlString(matrixName)}' order by NumericWeight;");
            XDocument doc = XDocument.Parse(result);

            var rows = doc.Root.Descendants("Row")
                .Select(row => new { TRX = row.Element("TRX").Value, Description = row.Element("Description").Value, Notes = row.Element("Notes").Value });

            // Partitions are numbered from 0 in that order, so the lowest-weight row gets 0, the
            // next gets 1, and so on.
            int partition = 0;
            foreach (var row in rows)
                matrix.AddEntry(partition++, row.TRX, row.Description, row.Notes);            

            return matrix;
        }

        public static TELTETIXMatrixTypes CheckForExistingMatrix(Repository repository, string diagramGuid)
        {            
            // A null repository or an empty GUID reports None without querying.
            if (repository == null || diagramGuid == string.Empty)
                return TELTETIXMatrixTypes.None;

            var result = repository.SQLQuery($"Select Name from t_xref where Type = 'matrixitem' and Client = '{DBLogic.EscapeSqlString(diagramGuid)}';");

            XDocument doc = XDocument.Parse(result);

            var rows = doc.Root.Descendants("Row")
                .Select(row => new { Name = row.Element("Name").Value });

            // No matrixitem row means the diagram has no matrix. Otherwise the first Name decides,
            // and a name outside the map yields Unknown.
            if (rows.Any() == false)            
                return TELTETIXMatrixTypes.None;            

            var firstrow = rows.First();
            return GetMatrixTypeFromTRXEntry(firstrow.Name);
        }

        public static void RemoveExistingMatrixFromDiagram(Repository repository,int diagramID ,string diagramGuid)
        {            
            if (repository == null || diagramGuid == string.Empty)
                return;

            //t_xref remove Matrix
            repository.Execute($"DELETE FROM t_xref WHERE Client='{DBLogic.EscapeSqlString(diagramGuid)}' AND Type='matrixitem'");

            //t_diagram            
            var resultStyleEx = repository.SQLQuery($"Select StyleEx from t_diagram where Diagram_ID = {diagramID};");
            
            // The t_xref rows are deleted first. StyleEx is rewritten only when the diagram row is
            // found.
            XDocument doc = XDocument.Parse(resultStyleEx);

            var rows = doc.Root.Descendants("Row")
                .Select(row => new { StyleEx = row.Element("StyleEx").Value });

            if (rows.Any() == false)
                return;

            var firstrow = rows.First();
            string newStyleEx = firstrow.StyleEx;
            // Only the exact text "MatrixActive=1;" is switched; a StyleEx without it is written
            // back unchanged.
            newStyleEx = newStyleEx.Replace("MatrixActive=1;", "MatrixActive=0;");

            repository.Execute($"UPDATE t_diagram SET StyleEx='{DBLogic.EscapeSqlString(newStyleEx)}' WHERE Diagram_ID={diagramID};");
        }

        public static void CreateMatrixInDiagram(Repository repository, Diagram diagram, TELTETIXMatrixTypes matrixType)
        {
            // None and Unknown have no matrix in the repository, so they change nothing.
            if (repository == null || diagram == null || matrixType == TELTETIXMatrixTypes.None || matrixType == TELTETIXMatrixTypes.Unknown)
                return;

            // Entries get fresh GUIDs on each call, so running this twice without removing first
            // adds a second set of t_xref rows.
            var matrix = ExtractMatrixFromRepository(repository, matrixType);
            int diagramID = diagram.DiagramID;
            string diagramGuid = diagram.DiagramGUID;            

            // Each entry is a preformatted list of quoted values from TELTETIXMatrix.AddEntry. The
            // diagram GUID and two empty strings complete the positional t_xref row.
            foreach (var entry in matrix.EntryList)
                repository.Execute($"INSERT INTO t_xref VALUES({entry},'{DBLogic.EscapeSqlString(diagramGuid)}', '', '');");


            //t_diagram            
            var resultStyleEx = repository.SQLQuery($"Select StyleEx from t_diagram where Diagram_ID = {diagramID};");            
            XDocument doc = XDocument.Parse(resultStyleEx);

            var rows = doc.Root.Descendants("Row")
                .Select(row => new { StyleEx = row.Element("StyleEx").Value });

            if (rows.Any() == false)
                return;

            var firstrow = rows.First();
            string newStyleEx = firstrow.StyleEx;
            // Swimlanes are turned off and the matrix is turned on in one StyleEx update. Each
            // Replace acts only when its exact "key=value;" text is present.
            newStyleEx = newStyleEx.Replace("SwimlanesActive=1;", "SwimlanesActive=0;");
            newStyleEx = newStyleEx.Replace("MatrixActive=0;", "MatrixActive=1;");
            repository.Execute($"UPDATE t_diagram SET StyleEx='{DBLogic.EscapeSqlString(newStyleEx)}' WHERE Diagram_ID={diagramID};");
        }
    }
}
