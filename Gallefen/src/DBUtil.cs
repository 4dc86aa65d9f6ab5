/*
 * Moves rows between a DataTable and an OLE DB database and positions a BindingSource on them.
 * Each table carries its state in ExtendedProperties: "ChangedColumns", a comma-separated list of
 * edited column names, and "DbCommand", the OleDbCommand every statement reuses. ApplyUpdates
 * turns the list into a parameterized INSERT or UPDATE, and Delete builds a DELETE on the primary
 * key. Both run through ExecuteWithParameters and then empty the list; CancelUpdates empties it
 * without touching the database. Database failures are shown in a message box and returned as
 * false instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Gallefen
{
    class DBUtil
    {
        /// <summary>
        /// BindingSource locate
        /// </summary>
        /// <param name="bs">BindingSource</param>
        /// <param name="isPartial">false=完全相符 true=部分比對 A-B 查 A* 開頭的往上找</param>
        /// <example>ctrl.Text="0001";
        /// if(!DBUtil.Locate(bsMaster,"Code",ctrl.Text,chkPartial.Checked)){
        /// MessageBox.Show("不可以有 Code=0001 的記錄");
        /// ctrl.Text=""; }
        /// ctrl.Select();</example>
        public static bool Locate(BindingSource bs, string key, string value, bool isPartial = false)
        {
            //先搜尋完整字串不成功再搜尋部份相似的字串
            int n = bs.Find(key, value);
            if (n < 0 && isPartial)
            {
                // The prefix search reads the DataTable behind bs through a new, unsorted
                // DataView, so it ignores any sort or filter set on bs.
                DataView dv = new DataView(bs.DataSource as DataTable);
                // Single quotes in value are doubled so they stay inside the filter literal, e.g.
                // O'Neil becomes 'O''Neil*'; the trailing * makes LIKE match every value that
                // starts with value.
                dv.RowFilter = string.Format(key + " LIKE '{0}*'", (value ?? "").Replace("'", "''"));   //要加"*"才能部份查詢
                if (dv.Count > 0)
                {
                    // The first match's own key is searched again through bs to turn it into a
                    // position in the binding source; with rows A105 and A100 and value A1, the
                    // one earlier in the table's row order is chosen.
                    n = bs.Find(key, dv[0][key]);
                }
            }
            if (n >= 0)
            {
                bs.Position = n;
            }
            // True when a row was found, at any position.
            return n >= 0;
        }

        /// <summary>
        /// 資料列是否已被更改
        /// </summary>
        public static bool chkDataChanged(DataTable dt)
        {
            // The ChangedColumns property must already exist: a missing entry gives null and the
            // ToString call throws.
            return !dt.ExtendedProperties["ChangedColumns"].ToString().Equals("");
        }

        /// <summary>
        /// 依據C# http://www.blueshop.com.tw/board/FUM20090429195121NNQ/BNContent.aspx?PageType=Search&Enter=Y&Key=C# 修改
        /// </summary>
        /// <param name="dt">內含 ExtendedProperties["ChangedColumns"] 及 ExtendedProperties["DbCommand"] 的資料表</param>
        /// <param name="dr">記錄</param>
        /// <returns></returns>
        public static bool ApplyUpdates(DataTable dt, DataRow dr)
        {
            string ChangedColumns = dt.ExtendedProperties["ChangedColumns"].ToString();
            // With nothing recorded, the row counts as saved and no statement is sent.
            if (ChangedColumns.Equals("")) return true;

            // The loop below starts at index 1, so whatever precedes the first comma is ignored:
            // ",Name,Qty" yields the columns Name and Qty.
            string[] changedColumns = ChangedColumns.Split(new char[] { ',' });
            string sql = "";
            string values = "";
            string where = "";
            List<object> paramValues = new List<object>();
            // An Added row becomes an INSERT; every other row state becomes an UPDATE keyed on the
            // primary key.
            bool isNew =dr.RowState==DataRowState.Added;
            if (isNew)
            {//檢查是否是新資料
                sql = "insert into " + dt.TableName + " (";
            }
            else
            {
                sql = "update " + dt.TableName + " set ";
                for (int i = 0; i < dt.PrimaryKey.Length; i++)
                {   //找出 where 條件值
                    where += "," + dt.PrimaryKey[i].ColumnName;
                }
                if (where != "") where += ",";  //尾巴加"," 方便在後面检查
            }

            object v;
            string s;
            for (int i = 1; i < changedColumns.Length; i++)
            {
                DataColumn c = dt.Columns[changedColumns[i]];
                v = dr[changedColumns[i]]; //取得資料欄的值
                s = v.ToString();
                // The value's text decides empties, and DBNull prints as an empty string. String
                // columns keep the text, so a null string is written as an empty string rather
                // than NULL. Numeric types turn empty text into DBNull, and unlisted types such as
                // DateTime pass through unchanged.
                if (c.DataType == System.Type.GetType("System.String"))
                {
                    v = s;
                }
                else if (c.DataType == System.Type.GetType("System.Int16"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.Int32"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.Int64"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.UInt16"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.UInt32"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.UInt64"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.Decimal"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.Double"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.Single"))
                {
                    if (s == "") { v = DBNull.Value; }
                }
                else if (c.DataType == System.Type.GetType("System.Boolean"))
                {
                    // Booleans are sent as 1 or 0: true, or the text 1, gives 1, and anything
                    // else, DBNull included, gives 0.
                    if (s.Equals("True") || s.Equals("1"))
                    { v = 1; }
                    else
                    { v = 0; }
                }
                // OLE DB parameters are matched by position, so values are added in the same order
                // as the ? marks written below.
                paramValues.Add(v);
                if (isNew)
                {//新資料
                    sql += changedColumns[i];
                    values += "?";
                    if (i < changedColumns.Length - 1)
                    {
                        sql += ",";
                        values += ",";
                    }
                }
                else
                {
                    sql += changedColumns[i] + "=?";
                    if (i < changedColumns.Length - 1)
                    {
                        sql += ",";
                    }
                }
            }
            // For ",Name,Qty" on table T keyed by Id, a new row gives "insert into T (Name,Qty)
            // values (?,?)", and an edited one gives "update T set Name=?,Qty=? where Id=?".
            if (isNew)
            {
                sql = sql + ") values (" + values + ")";
            }
            else
            {
                sql += " where ";
                for (int i = 0; i < dt.PrimaryKey.Length; i++)
                {
                    sql = sql + dt.PrimaryKey[i].ColumnName + "=?";
                    // The Original key values are used so that an edited key still finds the
                    // stored row. They are added after the column values, matching the order of
                    // the placeholders.
                    paramValues.Add(dr[dt.PrimaryKey[i].ColumnName, DataRowVersion.Original]);
                    if (i < dt.PrimaryKey.Length - 1) sql += " and ";
                }
            }
            try
            {
                OleDbCommand dbCommand = dt.ExtendedProperties["DbCommand"] as OleDbCommand;

                ExecuteWithParameters(dbCommand, sql, paramValues);
               
                // The list is cleared only after the statement succeeds, so on failure the changes
                // stay recorded and a later call sends them again.
                dt.ExtendedProperties["ChangedColumns"] = "";
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("錯誤: " + e.ToString() + "\r\n" + sql);
                return false;
            }
        }

        /// <summary>
        /// Runs sql on the shared command with paramValues bound in order; a null entry is sent as
        /// DBNull.Value.
        /// </summary>
        private static void ExecuteWithParameters(OleDbCommand dbCommand, string sql, List<object> paramValues)
        {
            dbCommand.CommandText = sql;
            dbCommand.Parameters.Clear();
            try
            {
                foreach (object p in paramValues)
                {
                    dbCommand.Parameters.AddWithValue("?", p ?? DBNull.Value);
                }
                dbCommand.ExecuteNonQuery();
            }
            finally
            {
                // Parameters are cleared even when execution fails, because LoadData and ExecSQL
                // set only CommandText and would otherwise send leftover values with their
                // statements.
                dbCommand.Parameters.Clear();
            }
        }

        /// <summary>
        /// 不需要更新伺服器
        /// </summary>
        public static void CancelUpdates(DataTable dt, DataRow dr)
        {
            // CancelEdit rolls back only an edit begun with BeginEdit; values already ended stay
            // in the row with their RowState.
            dr.CancelEdit();
            dt.ExtendedProperties["ChangedColumns"] = "";
        }

        /// <summary>
        /// 刪除記錄
        /// </summary>
        /// <param name="dt">內含 ExtendedProperties["DbCommand"] 的資料表</param>
        /// <param name="dr">記錄</param>
        public static bool Delete(DataTable dt, DataRow dr)
        {
            string sql = "";
            List<object> paramValues = new List<object>();
            try
            {
                sql = "delete from " + dt.TableName + " where ";
                for (int i = 0; i < dt.PrimaryKey.Length; i++)
                {
                    sql = sql + dt.PrimaryKey[i].ColumnName + "=?";
                    // Uses the original key values, as ApplyUpdates does, so an edited key still
                    // finds the stored row; a row never saved has only current ones.
                    paramValues.Add(dr[dt.PrimaryKey[i].ColumnName, dr.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Current]);
                    if (i < dt.PrimaryKey.Length - 1) sql += " and ";
                }

                OleDbCommand dbCommand = dt.ExtendedProperties["DbCommand"] as OleDbCommand;

                ExecuteWithParameters(dbCommand, sql, paramValues);
                
                // The row is gone from the database, so any changes recorded for it are dropped.
                dt.ExtendedProperties["ChangedColumns"] = "";
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("錯誤: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 讀取數據
        /// </summary>
        /// <param name="dt">data.NewRecord</param>
        /// <param name="commandText">Select sql語法</param>
        /// <param name="dbCommand">new OleDbCommand()</param>
        /// <returns>bool</returns>
        public static bool LoadData(DataTable dt, string commandText = "", OleDbCommand dbCommand = null)
        {
            OleDbCommand cmd = null;
            try
            {
                // The table is emptied first so the load replaces its rows instead of merging with
                // them.
                dt.Clear();
                cmd = (dbCommand == null) ? dt.ExtendedProperties["DbCommand"] as OleDbCommand : dbCommand;

                // An empty commandText loads the whole table by its TableName, and an explicitly
                // passed command takes precedence over the stored one.
                cmd.CommandText = commandText.Equals("") ? "select * from " + dt.TableName : commandText;

                dt.Load(cmd.ExecuteReader());
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("錯誤: " + e.ToString() + "\r" + commandText);
                return false;
            }
        }

        /// <summary>
        /// 執行 SQL 語法
        /// </summary>
        /// <param name="dbCommand">OleDbCommand</param>
        public static bool ExecSQL(OleDbCommand dbCommand, String commandText )
        {
            try
            {
                // Only CommandText is set, so the statement runs with whatever parameters the
                // command holds, which ExecuteWithParameters leaves empty.
                dbCommand.CommandText = commandText;
                dbCommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("錯誤: " + e.ToString() + "\r" + commandText);
                return false;
            }
        }
    }
}
