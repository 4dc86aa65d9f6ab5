/*
 * Checks the Gallefen helper classes by their results. IniFile is round-tripped through a
 * temporary file. FormUtil saves the captions and list items of a nested form into an ini section
 * and reads edited values back into a fresh copy of the form. DateUtil, StrUtil and Utils are
 * checked value by value. MakeForm builds the same control tree on every call, so what one copy
 * saves can be read into another.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BtnBarUpd;
using Gallefen;
using Xunit;

namespace Tests
{
    public class GallefenHelperTests
    {
        readonly string iniFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        [Fact]
        public void IniFileReadsWritesAndSaves()
        {
            // The input has an indented key, a value that holds '=' and a blank line between
            // sections. The test expects the indentation trimmed and the line split at its first
            // '=', so A reads as "x=y". A missing key or a missing section gives the default.
            File.WriteAllText(iniFile, "[Main]\n  AB=1\nA=x=y\n\n[Other]\nK=v\n");
            IniFile ini = new IniFile(iniFile);
            Assert.Equal(new[] { "x=y", "1", "d", "d" }, new[] { ini.ReadString("Main", "A"), ini.ReadString("Main", "AB"), ini.ReadString("Main", "K", "d"), ini.ReadString("None", "A", "d") });
            // ReadSection returns the keys in file order, or the whole key=value lines when its
            // second argument is true.
            Assert.Equal(new[] { "AB", "A" }, ini.ReadSection("Main"));
            Assert.Equal(new[] { "AB=1", "A=x=y" }, ini.ReadSection("Main", true));

            ini.WriteString("Main", "A", "2");
            ini.WriteString("Main", "C", "3");
            ini.WriteString("Other", "L", "4");
            ini.WriteString("New", "N", "5");
            ini.DeleteKey("Main", "AB");
            // A new key is appended after the section's existing keys, as L follows K here.
            Assert.Equal(new[] { "K=v", "L=4" }, ini.ReadSection("Other", true));
            ini.EraseSection("Other");
            ini.UpdateFile();

            // AB is gone and A is rewritten in place with C after it. Other is dropped with all
            // its lines, and the new section comes last, after a blank line.
            Assert.Equal(new[] { "[Main]", "A=2", "C=3", "", "[New]", "N=5" }, File.ReadAllLines(iniFile));
            Assert.Equal("5", new IniFile(iniFile).ReadString("New", "N"));
        }

        static Form MakeForm()
        {
            // Named items become keys in the section. The unnamed menu strip, tool strip and tab
            // control give no entries.
            Form form = new Form { Name = "FmOrder", Text = "Order" };
            ToolStripMenuItem file = new ToolStripMenuItem("File") { Name = "mnFile" };
            file.DropDownItems.Add(new ToolStripMenuItem("Exit") { Name = "mnExit" });
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(file);
            ToolStrip tools = new ToolStrip();
            tools.Items.Add(new ToolStripButton("Save") { Name = "tbSave" });
            GroupBox group = new GroupBox { Name = "gbPay", Text = "Pay" };
            group.Controls.Add(new RadioButton { Name = "rbCash", Text = "Cash" });
            Panel panel = new Panel { Name = "pnBottom" };
            panel.Controls.Add(new Button { Name = "btnOk", Text = "OK" });
            TabPage page = new TabPage("Detail") { Name = "tpDetail" };
            page.Controls.AddRange(new Control[] { group, panel, new Label { Name = "lbName", Text = "Name" }, new CheckBox { Name = "chkVip", Text = "VIP" } });
            TabControl tabs = new TabControl();
            tabs.TabPages.Add(page);
            ComboBox combo = new ComboBox { Name = "cbCity" };
            combo.Items.AddRange(new object[] { "Taipei", "Tainan" });
            // A bound ComboBox fills its Items from DataSource only once it has a BindingContext,
            // which a form that is never shown does not supply.
            ComboBox bound = new ComboBox { Name = "cbKind", BindingContext = new BindingContext(), DataSource = new[] { "F", "V" } };
            DataGridView grid = new DataGridView { Name = "dgItems" };
            grid.Columns.Add("Code", "Code");
            grid.Columns.Add("Qty", "Qty");
            form.Controls.AddRange(new Control[] { menu, tools, tabs, combo, bound, grid });
            return form;
        }

        [Fact]
        public void FormCaptionsGoIntoTheIniFileAndComeBack()
        {
            IniFile ini = new IniFile(iniFile);
            FormUtil.SaveToIni(MakeForm(), ini);
            // Entries follow the control tree depth first, after Caption. List items and grid
            // column headers are joined with #13#10. There is no entry for pnBottom or for the
            // bound cbKind.
            Assert.Equal(new[] { "Caption=Order", "mnFile=File", "mnExit=Exit", "tbSave=Save", "tpDetail=Detail", "gbPay=Pay", "rbCash=Cash", "btnOk=OK", "lbName=Name", "chkVip=VIP", "cbCity=Taipei#13#10Tainan", "dgItems=Code#13#10Qty" },
                new IniFile(iniFile).ReadSection("FmOrder", true));

            // Seven captions get a star prefix, so the check below shows which texts came from the
            // file.
            foreach (string key in new[] { "Caption", "mnExit", "tbSave", "tpDetail", "rbCash", "btnOk", "chkVip" })
            {
                ini.WriteString("FmOrder", key, "*" + key);
            }
            ini.WriteString("FmOrder", "cbCity", "Taichung#13#10Hsinchu");
            // The grid has two columns but three headers are stored, and the test expects the two
            // columns renamed and the extra value ignored.
            ini.WriteString("FmOrder", "dgItems", "No#13#10Count#13#10Extra");
            // A list bound to a data source keeps its items, even where an older file holds some.
            ini.WriteString("FmOrder", "cbKind", "System.String#13#10System.String");
            Form copy = MakeForm();
            FormUtil.ReadFromIni(copy, ini);

            Func<string, Control> find = name => copy.Controls.Find(name, true)[0];
            // lbName has no key in the file, so it keeps its design caption "Name".
            Assert.Equal(new[] { "*Caption", "*mnExit", "*tbSave", "*tpDetail", "*rbCash", "*btnOk", "*chkVip", "Name" },
                new[] { copy.Text, ((ToolStripMenuItem)((MenuStrip)copy.Controls[0]).Items[0]).DropDownItems[0].Text, ((ToolStrip)copy.Controls[1]).Items[0].Text, find("tpDetail").Text, find("rbCash").Text, find("btnOk").Text, find("chkVip").Text, find("lbName").Text });
            Assert.Equal(new object[] { "Taichung", "Hsinchu" }, ((ComboBox)find("cbCity")).Items.Cast<object>());
            Assert.Equal(new object[] { "F", "V" }, ((ComboBox)find("cbKind")).Items.Cast<object>());
            Assert.Equal(new[] { "No", "Count" }, ((DataGridView)find("dgItems")).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
        }

        [Fact]
        public void DateUtilCountsCalendarDaysAndWholeMinutesAndNames()
        {
            // DaysBetween counts calendar days, not elapsed time: 23:59 to 00:01 the next day
            // gives 1 although two minutes pass. With a later first argument the result is still
            // positive, 2 here.
            Assert.Equal(1, DateUtil.DaysBetween(new DateTime(2024, 2, 28, 23, 59, 0), new DateTime(2024, 2, 29, 0, 1, 0)));
            Assert.Equal(2, DateUtil.DaysBetween(new DateTime(2024, 3, 1), new DateTime(2024, 2, 28)));
            // MinutesBetween counts crossed minute marks: 10:00:59 to 10:01:00 gives 1 for a
            // single second. 00:30 back to 23:00 the evening before gives 90, positive in either
            // order.
            Assert.Equal(1, DateUtil.MinutesBetween(new DateTime(2024, 1, 1, 10, 0, 59), new DateTime(2024, 1, 1, 10, 1, 0)));
            Assert.Equal(90, DateUtil.MinutesBetween(new DateTime(2024, 1, 2, 0, 30, 0), new DateTime(2024, 1, 1, 23, 0, 0)));
            // Months are numbered from 1 and weekdays from 0 for Sunday. true asks for upper case,
            // and 13 is out of range.
            Assert.Equal(new[] { "Feb", "DEC", "Wed", "SUN", "六" }, new[] { DateUtil.EngMonName(2, false), DateUtil.EngMonName(12, true), DateUtil.EWeekName(3, false), DateUtil.EWeekName(0, true), DateUtil.CWeekName(6) });
            Assert.Throws<ArgumentOutOfRangeException>(() => DateUtil.EngMonName(13, false));
        }

        [Fact]
        public void StrUtilHelpers()
        {
            // Substring takes a zero-based start and clips the length: start 4 of "abcdef" is 'e',
            // so a length of 5 gives "ef", and a start at the end gives "".
            Assert.Equal(new[] { "ef", "", "ef", "ababab" }, new[] { StrUtil.Substring("abcdef", 4, 5), StrUtil.Substring("abc", 3, 1), StrUtil.Right("abcdef", 2), StrUtil.DupeString("ab", 3) });
            // StrLen counts the CJK character as two and A as one.
            Assert.Equal(3, StrUtil.StrLen("A中"));
            // Empty pieces between adjacent separators are kept.
            Assert.Equal(new[] { "a", "", "b" }, StrUtil.Split("a#13#10#13#10b", "#13#10"));
            // A string with trailing text, such as "1x", is not partly parsed; the default comes
            // back.
            Assert.Equal(new[] { 12, 7 }, new[] { StrUtil.StrToIntDef("12", 0), StrUtil.StrToIntDef("1x", 7) });
            Assert.Equal(new[] { 2.0, 1.5 }, new[] { StrUtil.StrToFloatDef("2", 0), StrUtil.StrToFloatDef("x", 1.5) });
            // Num2CNum covers 1 to 12 and gives "" for 0 and 13.
            Assert.Equal(new[] { "一", "十二", "", "" }, new[] { StrUtil.Num2CNum(1), StrUtil.Num2CNum(12), StrUtil.Num2CNum(0), StrUtil.Num2CNum(13) });
            // KeyName takes the text before the first '=', but a leading '=' is not a split point,
            // so "=b" comes back whole; null gives "".
            Assert.Equal(new[] { "a", "=b", "" }, new[] { StrUtil.KeyName("a=b=c"), StrUtil.KeyName("=b"), StrUtil.KeyName(null) });
            Assert.Equal(new[] { "b=c", "" }, new[] { StrUtil.KeyValue("a=b=c"), StrUtil.KeyValue("a") });
        }

        /// <summary>
        /// Owner points back to the Sample that holds this object, which makes a cycle the member
        /// listers must stop at.
        /// </summary>
        public class Inner
        {
            public int X { get; set; } = 3;
            public Sample Owner { get; set; }
        }

        public class Sample
        {
            public Sample() { Box.Owner = this; }

            public string Name { get; set; } = "pen & <ink>";
            public double Price { get; set; } = 2.5;
            public bool Sold { get; set; } = true;
            public string Note { get; set; }
            public Inner Box { get; set; } = new Inner();
        }

        [Fact]
        public void UtilsListsMembersAndPrinters()
        {
            string[] members = Utils.GetObjectValueOfMembers(new Sample());
            // The null Note is left out, the bool is written as lower-case "true" and the nested
            // object appears as its type name.
            Assert.Equal(new[] { "Name=pen & <ink>", "Price=2.5", "Sold=true", "Box=Tests.GallefenHelperTests+Inner" }, members);
            Assert.Equal("true", Utils.GetListValue(members.ToList(), "Sold"));
            // GetListValue matches the whole key, so "Sol" finds nothing in "Sold=true".
            Assert.Equal("", Utils.GetListValue(members.ToList(), "Sol"));
            // The XML form escapes &, < and > in text and indents two spaces per level. It expands
            // Box one level but writes its Owner only as a type name, which breaks the cycle.
            Assert.Equal(new[] { "<?xml version=\"1.0\" encoding=\"utf-8\"?>", "<Sample>", "  <Name>pen &amp; &lt;ink&gt;</Name>", "  <Price>2.5</Price>", "  <Sold>true</Sold>", "  <Box>", "    <X>3</X>", "    <Owner>Tests.GallefenHelperTests+Sample</Owner>", "  </Box>", "</Sample>" },
                Utils.GetObjectValueOfMembers(new Sample(), true));

            // Expects a printer named Office_Laser among those the host reports.
            Assert.Contains("Office_Laser", Utils.GetPrinters());
            Assert.NotEmpty(Utils.GetFonts());
            Assert.Equal("1.0.0.0", Utils.GetFileVersion(typeof(FmUpdate).Assembly.Location));
            // A path that is not a versioned file gives "".
            Assert.Equal("", Utils.GetFileVersion(iniFile));
        }

        [Fact]
        public void UtilsReadsHtmlAndXml()
        {
            // HtmlDecode decodes one level only: &amp;lt; becomes &lt;, not <, and &nbsp; becomes
            // a plain space.
            Assert.Equal("&lt;b> \"x\" &", Utils.HtmlDecode("&amp;lt;b&gt;&nbsp;&quot;x&quot;&nbsp;&amp;"));
            // Tags are dropped, BR becomes CR LF in either letter case and &nbsp; becomes a space.
            Assert.Equal("HelloWorld\r\na b", Utils.GetHtmlText("<p>Hello <b>World</b><BR>a&nbsp;b</p>"));
            // A '<' with no closing '>' is kept as text.
            Assert.Equal("a<b", Utils.GetHtmlText("a<b"));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<r><a>1</a><b/></r>");
            // An empty element and a missing one both give "".
            Assert.Equal(new[] { "1", "", "" }, new[] { Utils.GetXMLNodeValue(doc.DocumentElement, "a"), Utils.GetXMLNodeValue(doc.DocumentElement, "b"), Utils.GetXMLNodeValue(doc.DocumentElement, "c") });
        }
    }
}
