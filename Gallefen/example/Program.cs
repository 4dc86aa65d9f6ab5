/*
 * Opens a database connection on the file given as the first argument, creates the Customer table
 * if it is absent and loads that table into a DataTable. It inserts C001 and C002 only where
 * Locate does not already find them, so running it again adds no duplicates. It then edits the
 * first code that starts with C00 and saves only the columns it changed. Last, it reloads the
 * table from the file and prints each row, tab-separated.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Gallefen.Example
{
    /// <summary>
    /// Saves two customers through DBUtil into the database file given as the first argument
    /// (customers.db when none), and prints what the table then holds.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + (args.Length > 0 ? args[0] : "customers.db"));
            connection.Open();
            OleDbCommand command = new OleDbCommand();
            command.Connection = connection;
            DBUtil.ExecSQL(command, "create table if not exists Customer (Code varchar(10) primary key, Name varchar(50), Active bit)");

            DataTable dt = new DataTable("Customer");
            // LoadData and ApplyUpdates are given only the table, and this property is what ties
            // them to the open connection, so it must be set before the first load.
            dt.ExtendedProperties["DbCommand"] = command;
            DBUtil.LoadData(dt);
            // The key is set once the columns exist after loading, and from then on the table
            // refuses a second row with the same Code.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };
            BindingSource bs = new BindingSource(dt, "");

            foreach (string code in new string[] { "C001", "C002" })
            {
                if (DBUtil.Locate(bs, "Code", code)) continue;
                DataRow row = dt.Rows.Add(code, "Customer " + code, false);
                // ChangedColumns lists, after a leading comma, the columns that ApplyUpdates saves.
                dt.ExtendedProperties["ChangedColumns"] = ",Code,Name,Active";
                DBUtil.ApplyUpdates(dt, row);
                row.AcceptChanges();
            }

            // true makes Locate match by prefix, so "C00" stops at the first code that begins with
            // it and bs.Current is then that row.
            if (DBUtil.Locate(bs, "Code", "C00", true))
            {
                DataRow row = ((DataRowView)bs.Current).Row;
                row["Name"] = "First customer";
                row["Active"] = true;
                dt.ExtendedProperties["ChangedColumns"] = ",Name,Active";
                DBUtil.ApplyUpdates(dt, row);
            }

            DBUtil.LoadData(dt);
            foreach (DataRow row in dt.Rows)
            {
                Console.WriteLine("{0}\t{1}\t{2}", row["Code"], row["Name"], row["Active"]);
            }
        }
    }
}
