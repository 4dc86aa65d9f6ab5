/*
 * Each test gets a new SQLite file with an Item table, loaded into dt with the command in its
 * extended properties. Three rows are saved through ApplyUpdates: A1 with Qty 3 and Active true,
 * B1 with a null Qty and B2 with a null Active. xUnit creates a new instance for each test, so no
 * rows carry over. The tests cover loading, updating by original key, deleting, cancelling,
 * failures, Locate and FormUtil.DataBinding.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using Gallefen;
using Xunit;

namespace Tests
{
    /// <summary>DBUtil and FormUtil.DataBinding on a new SQLite file, through the OleDb stand-in.</summary>
    public class GallefenRecordTests
    {
        readonly OleDbCommand command = new OleDbCommand();
        readonly DataTable dt = new DataTable("Item");
        readonly BindingSource bs;

        public GallefenRecordTests()
        {
            OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            connection.Open();
            command.Connection = connection;
            Assert.True(DBUtil.ExecSQL(command, "create table Item (Code varchar(10) primary key, Name varchar(20), Qty integer, Active bit, Kind varchar(1))"));
            dt.ExtendedProperties["DbCommand"] = command;
            DBUtil.LoadData(dt);
            // The key is set after the first load creates the columns, so that Rows.Find works in
            // the tests.
            dt.PrimaryKey = new[] { dt.Columns["Code"] };
            bs = new BindingSource(dt, "");
            Add("A1", "Apple", "3", true, "F");
            Add("B1", "Bean", "", false, "V");
            Add("B2", "Beet", "5", null, "V");
        }

        DataRow Add(string code, string name, string qty, bool? active, string kind)
        {
            DataRow row = dt.NewRow();
            row["Code"] = code;
            row["Name"] = name;
            // An empty qty is stored as NULL rather than as text.
            row["Qty"] = qty == "" ? (object)DBNull.Value : qty;
            row["Active"] = active.HasValue ? (object)active.Value : DBNull.Value;
            row["Kind"] = kind;
            dt.Rows.Add(row);
            // A new row lists every column, because all of them must be inserted.
            dt.ExtendedProperties["ChangedColumns"] = ",Code,Name,Qty,Active,Kind";
            Assert.True(DBUtil.ApplyUpdates(dt, row));
            // AcceptChanges after saving makes the saved values the row's Original version. A
            // later update locates the stored row by that version.
            row.AcceptChanges();
            return row;
        }

        [Fact]
        public void LoadsTheWholeTableOrTheGivenSelect()
        {
            Assert.True(DBUtil.LoadData(dt));
            Assert.Equal(3, dt.Rows.Count);
            // NULL comes back as DBNull, and the bit column as a bool.
            Assert.Equal(DBNull.Value, dt.Rows.Find("B1")["Qty"]);
            Assert.Equal(true, dt.Rows.Find("A1")["Active"]);

            Assert.True(DBUtil.ExecSQL(command, "delete from Item where Qty is null"));
            DataTable some = new DataTable();
            DBUtil.LoadData(some, "select Code from Item", command);
            Assert.Equal(new object[] { "A1", "B2" }, new[] { some.Rows[0][0], some.Rows[1][0] });
        }

        [Fact]
        public void UpdatesAnEditedRowByItsOriginalKeyAndDeletesARow()
        {
            DataRow row = dt.Rows.Find("A1");
            // The key itself changes here. The test expects the stored row to be found by its
            // original Code A1 and Name to stay unchanged, since Name is not listed.
            row["Code"] = "A2";
            row["Qty"] = DBNull.Value;
            row["Active"] = false;
            dt.ExtendedProperties["ChangedColumns"] = ",Code,Qty,Active";
            Assert.True(DBUtil.ApplyUpdates(dt, row));
            // After a successful save the test expects no change still pending.
            Assert.False(DBUtil.chkDataChanged(dt));
            row.AcceptChanges();
            Assert.True(DBUtil.Delete(dt, dt.Rows.Find("B1")));

            DBUtil.LoadData(dt);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Null(dt.Rows.Find("B1"));
            DataRow saved = dt.Rows.Find("A2");
            Assert.Equal("Apple", saved["Name"]);
            Assert.Equal(DBNull.Value, saved["Qty"]);
            Assert.Equal(false, saved["Active"]);
        }

        [Fact]
        public void CancelUpdatesUndoesTheEdit()
        {
            DataRow row = dt.Rows.Find("B1");
            // BeginEdit keeps the proposed value apart, so that CancelUpdates can restore "Bean".
            row.BeginEdit();
            row["Name"] = "Broad bean";
            dt.ExtendedProperties["ChangedColumns"] = ",Name";
            Assert.True(DBUtil.chkDataChanged(dt));
            DBUtil.CancelUpdates(dt, row);
            Assert.Equal("Bean", row["Name"]);
            Assert.False(DBUtil.chkDataChanged(dt));
        }

        [Fact]
        public void AFailureIsShownAndKeepsTheChangesForAnotherTry()
        {
            using (Dialogs.AnswerMessageBoxes())
            {
                // Note exists only in dt and not in the database table, so the save fails. The
                // message box it shows is answered, and ChangedColumns is kept for another try.
                dt.Columns.Add("Note");
                DataRow row = dt.Rows.Add("C1");
                dt.ExtendedProperties["ChangedColumns"] = ",Code,Note";
                Assert.False(DBUtil.ApplyUpdates(dt, row));
                Assert.Equal(",Code,Note", dt.ExtendedProperties["ChangedColumns"]);

                // A select on a missing table returns false, and the test expects dt to hold no
                // rows afterwards.
                Assert.False(DBUtil.LoadData(dt, "select * from Missing"));
                Assert.Equal(0, dt.Rows.Count);
            }
        }

        [Fact]
        public void LocatesByValueOrPrefixAndMovesThere()
        {
            Assert.True(DBUtil.Locate(bs, "Code", "A1"));
            Assert.Equal(0, bs.Position);
            // Without the prefix flag the match is exact, so "B" finds nothing and the position
            // stays where it was.
            Assert.False(DBUtil.Locate(bs, "Code", "B"));
            Assert.Equal(0, bs.Position);
            // With prefix matching, the first row whose Code starts with B becomes current.
            Assert.True(DBUtil.Locate(bs, "Code", "B", true));
            Assert.Equal("B1", ((DataRowView)bs.Current)["Code"]);
            Assert.False(DBUtil.Locate(bs, "Code", "C", true));
        }

        [Fact]
        public void BindsAFormsControlsToTheRecords()
        {
            Form form = new Form();
            // The group is bound by its name, Kind, with each radio button's Tag as the value that
            // checks it. The boxes inside the panel are bound through the nested container by
            // their names.
            GroupBox kind = new GroupBox { Name = "Kind" };
            RadioButton fruit = new RadioButton { Tag = "F" }, vegetable = new RadioButton { Tag = "V" };
            kind.Controls.AddRange(new Control[] { fruit, vegetable });
            Panel panel = new Panel();
            TextBox name = new TextBox { Name = "Name" };
            ComboBox code = new ComboBox { Name = "Code" };
            CheckBox active = new CheckBox { Name = "Active" };
            panel.Controls.AddRange(new Control[] { name, code, active });
            form.Controls.AddRange(new Control[] { kind, panel });
            FormUtil.DataBinding(form, bs, dt);
            form.Show();

            // Position 2 is B2: its null Active shows unchecked, and Kind V checks the vegetable
            // button.
            bs.Position = 2;
            Assert.Equal(new object[] { "Beet", "B2", false, false, true }, new object[] { name.Text, code.Text, active.Checked, fruit.Checked, vegetable.Checked });
            bs.Position = 0;
            Assert.Equal(new object[] { "Apple", "A1", true, true, false }, new object[] { name.Text, code.Text, active.Checked, fruit.Checked, vegetable.Checked });
            form.Close();
        }
    }
}
