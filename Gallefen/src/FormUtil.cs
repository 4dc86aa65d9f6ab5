/*
 * Copies a form's user-visible texts to and from an IniFile section named after the form, and
 * binds its controls to a DataTable by matching control names to column names. SaveToIni erases
 * the section, writes the caption, has WriteAllControl walk the control tree writing Name=Text
 * entries, then writes the file. ReadFromIni walks the same tree with ReadAllControl, passing each
 * control's current text as the default so a missing key leaves that text unchanged. All entries
 * share one section keyed by control name, so two controls with the same Name share one value.
 * DataBinding ties the radio buttons of a GroupBox to one column through the group's Tag.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace Gallefen
{
    class FormUtil
    {
        /// <summary>
        /// 儲存視窗內容至 ini檔裡
        /// </summary>
        public static void SaveToIni(Form fm, IniFile ini)
        {
            // The section is erased first so entries of controls that no longer exist do not
            // linger.
            ini.EraseSection(fm.Name);
            ini.WriteString(fm.Name, "Caption", fm.Text);
            WriteAllControl(fm.Name, fm, ini);
            ini.UpdateFile();
        }

        /// <summary>
        /// Branch order matters: ComboBox and DataGridView are Controls, so they must be tested
        /// before the Control branch, or they would be handled only as containers and their lists
        /// never saved.
        /// </summary>
        private static void WriteAllControl(string section, object sender, IniFile ini)
        {
            try
            {
                string sList;
                int k;

                if (sender is MenuStrip)
                {
                    MenuStrip ctrl = sender as MenuStrip;
                    for (k = 0; k < ctrl.Items.Count; k++)
                    {
                        // Items with empty text, such as separators, get no entry, but each item
                        // is still passed down so its submenus are written.
                        if (ctrl.Items[k].Text != "") ini.WriteString(section, ctrl.Items[k].Name, ctrl.Items[k].Text);
                        WriteAllControl(section, ctrl.Items[k], ini);
                    }
                }
                else if (sender is ToolStripMenuItem)
                {
                    ToolStripMenuItem ctrl = sender as ToolStripMenuItem;
                    for (k = 0; k < ctrl.DropDownItems.Count; k++)
                    {
                        if (ctrl.DropDownItems[k].Text != "") ini.WriteString(section, ctrl.DropDownItems[k].Name, ctrl.DropDownItems[k].Text);
                        WriteAllControl(section, ctrl.DropDownItems[k], ini);
                    }
                }
                else if (sender is ToolStrip)
                {
                    ToolStrip ctrl = sender as ToolStrip;
                    for (k = 0; k < ctrl.Items.Count; k++)
                    {
                        if (ctrl.Items[k].Text != "") ini.WriteString(section, ctrl.Items[k].Name, ctrl.Items[k].Text);
                        // A ToolStripButton reached here is written again by the recursive call,
                        // this time even when its text is empty.
                        WriteAllControl(section, ctrl.Items[k], ini);
                    }
                }
                else if (sender is ToolStripButton)
                {
                    ToolStripButton ctrl = sender as ToolStripButton;
                    ini.WriteString(section, ctrl.Name, ctrl.Text);
                }
                else if (sender is ComboBox)
                {
                    ComboBox ctrl = sender as ComboBox;
                    sList = "";
                    for (k = 0; k < ctrl.Items.Count; k++)
                    {
                        // Items are joined with the six-character separator "#13#10": items A and
                        // B build "#13#10A#13#10B" and are saved as "A#13#10B".
                        sList += "#13#10" + ctrl.Items[k];
                    }
                    // Substring(6) removes the leading separator, which is exactly six characters
                    // long. A list bound to a data source fills itself, so it is not saved.
                    if (sList != "" && ctrl.DataSource == null) ini.WriteString(section, ctrl.Name, sList.Substring(6));
                }
                else if (sender is DataGridView)
                {
                    DataGridView ctrl = sender as DataGridView;
                    sList = "";
                    for (k = 0; k < ctrl.Columns.Count; k++)
                    {
                        sList += "#13#10" + ctrl.Columns[k].HeaderText;
                    }
                    // Column headers are saved in column order, one list per grid.
                    if (sList != "") ini.WriteString(section, ctrl.Name, sList.Substring(6));
                }
                else if (sender is Control)
                {
                    Control obj = sender as Control;

                    foreach (Control ctrl in obj.Controls)
                    {
                        // Only these types save their Text; other controls such as TextBox are not
                        // saved, but the walk still enters their children.
                        if (ctrl is TabPage ||
                            ctrl is Button ||
                            ctrl is CheckBox ||
                            ctrl is GroupBox ||
                            ctrl is Label ||
                            ctrl is LinkLabel ||
                            ctrl is Panel ||
                            ctrl is RadioButton)
                        {
                            if (ctrl.Text != "") ini.WriteString(section, ctrl.Name, ctrl.Text);
                        }
                        WriteAllControl(section, ctrl, ini);
                    }
                }
            }
            catch (Exception e)
            {
                // Each recursive call has its own try, so an error inside a child's walk is
                // reported there and the parent goes on with its next control.
                MessageBox.Show("Error(WriteAllControl) ->" + e.Message);
            }
        }

        /// <summary>
        /// 從ini檔裡載入視窗介面
        /// </summary>
        public static void ReadFromIni(Form fm, IniFile ini)
        {
            // The current caption is the default, so a missing file or key leaves it unchanged.
            fm.Text = ini.ReadString(fm.Name, "Caption", fm.Text);
            ReadAllControl(fm.Name, fm, ini);
        }

        private static void ReadAllControl(string section, object sender, IniFile ini)
        {
            try
            {
                string sList;
                int k;
                if (sender is MenuStrip)
                {
                    MenuStrip ctrl = sender as MenuStrip;
                    for (k = 0; k < ctrl.Items.Count; k++)
                    {
                        // A key present with an empty value sets the text to empty; only a missing
                        // key keeps the current text.
                        ctrl.Items[k].Text = ini.ReadString(section, ctrl.Items[k].Name, ctrl.Items[k].Text);
                        ReadAllControl(section, ctrl.Items[k], ini);
                    }
                }
                else if (sender is ToolStripMenuItem)
                {
                    ToolStripMenuItem ctrl = sender as ToolStripMenuItem;
                    for (k = 0; k < ctrl.DropDownItems.Count; k++)
                    {
                        ctrl.DropDownItems[k].Text = ini.ReadString(section, ctrl.DropDownItems[k].Name, ctrl.DropDownItems[k].Text);
                        ReadAllControl(section, ctrl.DropDownItems[k], ini);
                    }
                }
                else if (sender is ToolStrip)
                {
                    ToolStrip ctrl = sender as ToolStrip;
                    for (k = 0; k < ctrl.Items.Count; k++)
                    {
                        ctrl.Items[k].Text = ini.ReadString(section, ctrl.Items[k].Name, ctrl.Items[k].Text);
                        ReadAllControl(section, ctrl.Items[k], ini);
                    }
                }
                else if (sender is ToolStripButton)
                {
                    ToolStripButton ctrl = sender as ToolStripButton;
                    ctrl.Text = ini.ReadString(section, ctrl.Name, ctrl.Text);
                }
                else if (sender is ComboBox)
                {
                    ComboBox ctrl = sender as ComboBox;
                    sList = ini.ReadString(section, ctrl.Name, "");
                    if (sList != "" && ctrl.DataSource == null)
                    {
                        // Items are replaced only when the file holds a list and no data source
                        // fills them; an empty value keeps the design-time items.
                        ctrl.Items.Clear();
                        // The saved list is split on the same separator it was joined with, giving
                        // one item per entry.
                        string[] items = StrUtil.Split(sList, "#13#10");
                        for (k = 0; k < items.Length; k++) ctrl.Items.Add(items[k]);
                    }
                }
                else if (sender is DataGridView)
                {
                    DataGridView ctrl = sender as DataGridView;
                    sList = ini.ReadString(section, ctrl.Name, "");
                    if (sList != "")
                    {
                        string[] items = StrUtil.Split(sList, "#13#10");
                        for (k = 0; k < items.Length; k++)
                        {
                            try
                            {
                                // Each header is set in its own try, so a saved list longer than
                                // the grid sets what fits and ignores the rest; a shorter one
                                // leaves the remaining columns unchanged.
                                ctrl.Columns[k].HeaderText = items[k];
                            }
                            catch { }
                        }
                    }
                }

                else if (sender is Control)
                {
                    Control obj = sender as Control;
                    foreach (Control ctrl in obj.Controls)
                    {
                        if (ctrl is TabPage || 
                            ctrl is Button || 
                            ctrl is CheckBox || 
                            ctrl is GroupBox || 
                            ctrl is Label || 
                            ctrl is LinkLabel || 
                            ctrl is Panel || 
                            ctrl is RadioButton)
                        {
                            ctrl.Text = ini.ReadString(section, ctrl.Name, ctrl.Text);
                        }
                        ReadAllControl(section, ctrl, ini);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error(WriteAllControl) ->" + e.Message);
            }
        }

        /// <summary>
        /// Data Binding 物件與db
        /// </summary>
        /// <param name="obj">form或container物件 PreBillOpdEditor是this</param>
        /// <param name="bs">BindingSource</param>
        /// <param name="dt">DataTable</param>
        public static void DataBinding(Control obj, BindingSource bs, DataTable dt)
        {
            //bug http://social.msdn.microsoft.com/Forums/windows/en-US/933a9a6b-acec-4427-ab66-e0b10ae885bc/binding-data-of-radiobutton-in-wnfrom?forum=winforms
            foreach (Control ctrl in obj.Controls)
            {
                // A GroupBox named after a column is bound as a whole: its Tag holds the column
                // value, and the Format handler checks each radio whose Tag text equals it. With
                // column value M and radios tagged M and F, only M is checked; DBNull prints as
                // empty and checks none unless a Tag is empty. The handler expects every child to
                // be a RadioButton with a Tag.
                if (ctrl is GroupBox)
                {
                    if (!dt.Columns.Contains(ctrl.Name))
                    {
                        // continue also skips the group's children, so controls inside an
                        // unmatched GroupBox are never bound.
                        continue;
                    }
                    Binding b = new Binding("Tag", bs, ctrl.Name);
                    b.Format += (s, e) =>
                    {
                        Binding ss = s as Binding;
                        if (ss == null) return;
                        GroupBox gb = ss.Control as GroupBox;
                        foreach (Control c2 in gb.Controls)
                        {
                            RadioButton rdo = c2 as RadioButton;
                            rdo.Checked = rdo.Tag.ToString() == e.Value.ToString();
                        }
                    };
                    ctrl.DataBindings.Add(b);
                    foreach (Control c in ctrl.Controls)
                    {
                        if (!(c is RadioButton)) continue;
                        RadioButton rd = c as RadioButton;//回寫DataBase
                        // Checking a radio copies its Tag into the group's Tag, the property the
                        // binding is attached to.
                        rd.CheckedChanged += new EventHandler(RadioButtonCheckedChange);
                    }
                }
                else if (ctrl.Controls.Count != 0)
                {
                    // Any other control with children is searched as a container and is not bound
                    // itself, even when its name matches a column.
                    DataBinding(ctrl, bs, dt);  //子容器繼續尋找
                }
                else if (dt.Columns.Contains(ctrl.Name))
                {
                    if (ctrl is TextBox || ctrl is RichTextBox)
                    {
                        ctrl.DataBindings.Add("text", bs, ctrl.Name);
                    }
                    else if (ctrl is ComboBox)
                    {
                        ComboBox cb = ctrl as ComboBox;
                        // A combo filled from a DataSource binds SelectedValue, so the column
                        // receives the ValueMember value rather than the displayed text; a plain
                        // combo binds its Text.
                        if (cb.DataSource == null)
                        {
                            ctrl.DataBindings.Add("text", bs, ctrl.Name);
                        }
                        else
                        {
                            ctrl.DataBindings.Add("selectedvalue", bs, ctrl.Name);
                        }
                    }
                    else if (ctrl is CheckBox)
                    {
                        Binding b = new Binding("Checked", bs, ctrl.Name);
                        b.Format += (s, e) =>
                        {
                            // DBNull prints as an empty string and is shown unchecked; any other
                            // value goes on unchanged to the Checked property.
                            e.Value = e.Value.ToString() == "" ? false : e.Value;
                        };
                        ctrl.DataBindings.Add(b);
                    }
                }
            }
        }

        private static void GroupBoxTextChanged(object sender, EventArgs e)
        {//繫結DB Edit,但沒作用
            TextBox t1 = sender as TextBox;
            GroupBox gb = t1.Parent as GroupBox;
            foreach (Control c in gb.Controls)
            {
                if (c is RadioButton && c.Tag != null)
                {
                    (c as RadioButton).Checked = c.Tag.ToString().Equals(t1.Text);
                }
            }
        }

        private static void RadioButtonCheckedChange(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Both the radio losing the check and the one gaining it raise CheckedChanged; the
            // unchecked one returns here, so the group Tag ends with the new choice.
            if (!rb.Checked) return;
            GroupBox gb = rb.Parent as GroupBox;
            gb.Tag = rb.Tag;
        }
    }
}
