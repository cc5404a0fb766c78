/*
 * Collects, for one matrix type, preformatted SQL value lists that MatrixLogic inserts into t_xref
 * as matrix entries.
 */
using System;
using System.Collections.Generic;
using BrilaRa.Logic;

namespace BrilaRa.Model
{
    public class TELTETIXMatrix
    {
        public bool HasEntries { get { return (EntryList.Count > 0); } }
        public TELTETIXMatrixTypes MatrixType { get; private set; }
        public List<string> EntryList { get; } = new List<string>();

        public TELTETIXMatrix(TELTETIXMatrixTypes matrixType)
        {
            MatrixType = matrixType;            
        }

        /// <summary>
        /// Each call adds a new brace-formatted GUID, the escaped strings and the unquoted
        /// partition number, in the fixed order that the positional t_xref INSERT in MatrixLogic
        /// expects.
        /// </summary>
        public void AddEntry(int partition, string name, string type, string description)
        {            
            string guid = Guid.NewGuid().ToString("B");
            EntryList.Add(string.Format(@"'{0}', '{1}', '{2}', 'Public', '', '', '', '', {3}, '{4}'", guid, DBLogic.EscapeSqlString(name), DBLogic.EscapeSqlString(type), partition, DBLogic.EscapeSqlString(description)));
        }
    }
}
