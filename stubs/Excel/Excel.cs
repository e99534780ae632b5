// Stand-in for the Excel automation objects (Excel is a host program that cannot be had here).
// Only the members that Frame.Basic's BOptExcel.BCreateExcel calls; SaveAs writes the cells,
// one row per line and tab between columns, to the named file.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Excel
{
    public enum XlVAlign { xlVAlignCenter = -4108 }

    public enum XlSaveAsAccessMode { xlShared = 2 }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public Range Cells { get { return ((_Worksheet)Workbooks.Active.ActiveSheet).Cells; } }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public void Quit() { }
    }

    public class Workbooks
    {
        internal _Workbook Active;

        public _Workbook Add(object Template)
        {
            return Active = new _Workbook();
        }

        public void Close() { Active = null; }
    }

    public class _Workbook
    {
        public object ActiveSheet { get; } = new _Worksheet();

        /// <summary>
        /// Writes tab-separated text and ignores FileFormat and every other argument, unlike Excel,
        /// which saves a workbook in the requested format.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            var cells = ((_Worksheet)ActiveSheet).Cells.Values;
            var rows = cells.Keys.GroupBy(k => k.Key).OrderBy(g => g.Key).Select(g =>
            {
                var line = new string[g.Max(k => k.Value)];
                foreach (var k in g) line[k.Value - 1] = cells[k];
                return string.Join("\t", line);
            });
            File.WriteAllLines((string)Filename, rows);
        }
    }

    public class _Worksheet
    {
        public string Name { get; set; }
        public Range Cells { get; } = new Range();

        public Range get_Range(object Cell1, object Cell2)
        {
            return (Range)Cell1;
        }
    }

    public class Range
    {
        internal readonly Dictionary<KeyValuePair<int, int>, string> Values = new Dictionary<KeyValuePair<int, int>, string>();

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(); }
            set { Values[new KeyValuePair<int, int>((int)RowIndex, (int)ColumnIndex)] = value.ToString(); }
        }

        public object HorizontalAlignment { get; set; }
        public Font Font { get; } = new Font();
    }

    public class Font
    {
        public object Bold { get; set; }
    }
}
