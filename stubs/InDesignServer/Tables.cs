/*
 * STAND-IN for InDesign Server (see Server.cs): tables in stories. A table stands in its story's
 * text as one character (U+0016); its cells hold text, may be merged, and keep the border and fill
 * properties that are set on them. Cell names are "column:row", counted from 1.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text.RegularExpressions;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    /// <summary>Border, edge and fill properties, kept by name (an unknown name is refused).</summary>
    public abstract class Formatted : DynamicObject
    {
        private static readonly Regex Names = new Regex(@"^((Top|Left|Bottom|Right)(Border|Edge)Stroke(Weight|Color|Tint|Type)|(Start|End)(Row|Column)Fill(Color|Tint)|Fill(Color|Tint))$");
        internal Dictionary<string, object> Properties = new Dictionary<string, object>();

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            if (!Names.IsMatch(binder.Name))
                return false;
            Properties[binder.Name] = value is INamed named ? named.Name : value;
            return true;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // A property that was never set reads back as "None" for a colour or type, and as 0
            // for a weight or tint. InDesign Server gives the document's table defaults instead.
            result = Properties.TryGetValue(binder.Name, out var value) ? value : binder.Name.EndsWith("Color") || binder.Name.EndsWith("Type") ? "None" : (object)0d;
            return Names.IsMatch(binder.Name);
        }
    }

    public class Table : Formatted, ID.Table
    {
        internal Story Story;
        internal List<double> Widths = new List<double> { 72 };
        internal List<double?> Heights = new List<double?> { null };
        internal List<double> MinimumHeights = new List<double> { 0 };
        internal List<ID.idVerticalJustification> Justifications = new List<ID.idVerticalJustification> { ID.idVerticalJustification.idTopAlign };
        internal List<Cell> CellList = new List<Cell>();

        public Table(Story story)
        {
            Story = story;
            CellList.Add(new Cell(this, 1, 1));
        }

        private double Weight(string side) => Convert.ToDouble(Properties.TryGetValue(side + "BorderStrokeWeight", out var v) ? v : 0d);
        public dynamic TopBorderStrokeWeight { get => Weight("Top"); set => Properties["TopBorderStrokeWeight"] = value; }
        public dynamic LeftBorderStrokeWeight { get => Weight("Left"); set => Properties["LeftBorderStrokeWeight"] = value; }
        public dynamic BottomBorderStrokeWeight { get => Weight("Bottom"); set => Properties["BottomBorderStrokeWeight"] = value; }
        public dynamic RightBorderStrokeWeight { get => Weight("Right"); set => Properties["RightBorderStrokeWeight"] = value; }

        internal double RowHeight(int row) => Heights[row - 1] ?? Math.Max(MinimumHeights[row - 1], CellList.Where(c => c.Row == row && c.RowSpan == 1)
            .Select(c => c.Text.NeededHeight(Widths.Skip(c.Column - 1).Take(c.ColumnSpan).Sum(), 1)).DefaultIfEmpty(14.4).Max());

        /// <summary>The widths of the columns; setting it scales them.</summary>
        public dynamic Width
        {
            get => Widths.Sum();
            set
            {
                double scale = Convert.ToDouble(value) / Widths.Sum();
                Widths = Widths.Select(w => w * scale).ToList();
            }
        }

        public dynamic Height
        {
            get => Enumerable.Range(1, Heights.Count).Sum(RowHeight);
            // Setting the height is ignored in this stub, so the table stays as tall as its rows
            // add up to. InDesign Server resizes the rows to the height that is set.
            set { }
        }

        /// <summary>Adds or removes rows at the bottom.</summary>
        public int BodyRowCount
        {
            get => Heights.Count;
            set
            {
                for (int row = Heights.Count + 1; row <= value; row++)
                {
                    Heights.Add(null);
                    MinimumHeights.Add(0);
                    Justifications.Add(ID.idVerticalJustification.idTopAlign);
                    CellList.AddRange(Enumerable.Range(1, Widths.Count).Select(c => new Cell(this, c, row)));
                }
                Resize(value, Widths.Count);
            }
        }

        /// <summary>Adds or removes columns at the right, each as wide as the last.</summary>
        public int ColumnCount
        {
            get => Widths.Count;
            set
            {
                for (int column = Widths.Count + 1; column <= value; column++)
                {
                    Widths.Add(Widths.Last());
                    CellList.AddRange(Enumerable.Range(1, Heights.Count).Select(r => new Cell(this, column, r)));
                }
                Resize(Heights.Count, value);
            }
        }

        private void Resize(int rows, int columns)
        {
            Heights = Heights.Take(rows).ToList();
            MinimumHeights = MinimumHeights.Take(rows).ToList();
            Justifications = Justifications.Take(rows).ToList();
            Widths = Widths.Take(columns).ToList();
            CellList = CellList.Where(c => c.Row <= rows && c.Column <= columns).OrderBy(c => c.Row).ThenBy(c => c.Column).ToList();
        }

        public ID.Rows Rows => new Rows(Enumerable.Range(1, Heights.Count).Select(r => new Row(this, r)).ToList());
        public ID.Columns Columns => new Columns(Enumerable.Range(1, Widths.Count).Select(c => new Column(this, c)).ToList());

        /// <summary>Deletes the table and its character.</summary>
        public void Delete()
        {
            int index = Story.TableList.IndexOf(this);
            string text = Story.Contents;
            int offset = -1;
            for (int i = 0; i <= index; i++)
                offset = text.IndexOf('\u0016', offset + 1);
            Story.TableList.Remove(this);
            Story.Replace(offset, offset + 1, "");
        }

        internal Table Clone(Story story)
        {
            var copy = (Table)MemberwiseClone();
            copy.Story = story;
            copy.Widths = Widths.ToList();
            copy.Heights = Heights.ToList();
            copy.MinimumHeights = MinimumHeights.ToList();
            copy.Justifications = Justifications.ToList();
            copy.CellList = CellList.Select(c => c.Clone(copy)).ToList();
            copy.Properties = new Dictionary<string, object>(Properties);
            return copy;
        }
    }

    public class Tables : Collection<Table>, ID.Tables
    {
        private readonly InsertionPoint _point;

        public Tables(InsertionPoint point) : base(() => point.Story.TableList)
        {
            _point = point;
        }

        /// <summary>Adds a table of one cell at the insertion point.</summary>
        public ID.Table Add(ID.idLocationOptions To = ID.idLocationOptions.idUnknown, object Reference = null)
        {
            // The location and reference arguments are ignored, and the table always goes in at
            // this insertion point. InDesign Server places the table where those arguments say.
            var story = _point.Story;
            var table = new Table(story);
            int before = ((string)story.Contents).Substring(0, _point.Index).Count(c => c == '\u0016');
            story.TableList.Insert(before, table);
            _point.Contents = "\u0016";
            return table;
        }
    }

    public class Row : ID.Row
    {
        private readonly Table _table;
        private readonly int _row;

        public Row(Table table, int row)
        {
            _table = table;
            _row = row;
        }

        public dynamic Height { get => _table.RowHeight(_row); set => _table.Heights[_row - 1] = Convert.ToDouble(value); }
        public dynamic MinimumHeight { get => _table.MinimumHeights[_row - 1]; set => _table.MinimumHeights[_row - 1] = Convert.ToDouble(value); }
        public ID.idVerticalJustification VerticalJustification { get => _table.Justifications[_row - 1]; set => _table.Justifications[_row - 1] = value; }

        /// <summary>The cells that start in the row.</summary>
        public ID.Cells Cells => new Cells(_table.CellList.Where(c => c.Row == _row).ToList());
    }

    public class Rows : Collection<Row>, ID.Rows
    {
        public Rows(List<Row> rows) : base(rows)
        {
        }
    }

    public class Column : ID.Column
    {
        private readonly Table _table;
        private readonly int _column;

        public Column(Table table, int column)
        {
            _table = table;
            _column = column;
        }

        public dynamic Width { get => _table.Widths[_column - 1]; set => _table.Widths[_column - 1] = Convert.ToDouble(value); }

        /// <summary>The cells that start in the column.</summary>
        public ID.Cells Cells => new Cells(_table.CellList.Where(c => c.Column == _column).ToList());
    }

    public class Columns : Collection<Column>, ID.Columns
    {
        public Columns(List<Column> columns) : base(columns)
        {
        }
    }

    public class Cell : Formatted, ID.Cell, INamed
    {
        internal Table Table;
        internal Story Text;

        public Cell(Table table, int column, int row)
        {
            Table = table;
            Column = column;
            Row = row;
            Text = new Story(table.Story.Document, false);
            Id = table.Story.Document.NextId();
        }

        internal int Column, Row, ColumnSpan = 1, RowSpan = 1;
        public int Id { get; private set; }
        public string Name => Column + ":" + Row;
        public ID.idVerticalJustification VerticalJustification { get; set; } = ID.idVerticalJustification.idTopAlign;
        public dynamic Contents { get => Text.Contents; set => Text.Contents = value; }
        public ID.InsertionPoints InsertionPoints => Text.InsertionPoints;
        public ID.Columns Columns => new Columns(new List<Column> { new Column(Table, Column) });

        /// <summary>Merges the cells of the rectangle from this cell to another into this one.</summary>
        public ID.Cell Merge(object With = null)
        {
            var other = (Cell)With;
            int lastColumn = Math.Max(Column + ColumnSpan, other.Column + other.ColumnSpan) - 1;
            int lastRow = Math.Max(Row + RowSpan, other.Row + other.RowSpan) - 1;
            foreach (var cell in Table.CellList.Where(c => c != this && c.Column >= Column && c.Column <= lastColumn && c.Row >= Row && c.Row <= lastRow).ToList())
            {
                Text.Runs.AddRange(cell.Text.Runs);
                Table.CellList.Remove(cell);
            }
            (ColumnSpan, RowSpan) = (lastColumn - Column + 1, lastRow - Row + 1);
            return this;
        }

        internal Cell Clone(Table table)
        {
            var copy = (Cell)MemberwiseClone();
            copy.Table = table;
            copy.Id = table.Story.Document.NextId();
            copy.Properties = new Dictionary<string, object>(Properties);
            copy.Text = new Story(table.Story.Document, false);
            copy.Text.Runs.AddRange(Text.Runs.Select(r => new Run { Text = r.Text, Format = r.Format.Clone() }));
            return copy;
        }
    }

    public class Cells : Collection<Cell>, ID.Cells
    {
        public Cells(List<Cell> cells) : base(cells)
        {
        }
    }

    /// <summary>A character of a story; a table's character carries its table.</summary>
    public class Character : ID.Character
    {
        private readonly Story _story;
        private readonly int _index;

        public Character(Story story, int index)
        {
            _story = story;
            _index = index;
        }

        public dynamic Contents => ((string)_story.Contents)[_index].ToString();

        /// <summary>Copies the character (with its table) at the beginning or the end of a text.</summary>
        public ID.Text Duplicate(ID.idLocationOptions To, object Reference = null)
        {
            var target = ((Text)Reference).Story;
            // Any location other than idAtEnd counts as the beginning, and the reference text only
            // gives the story. InDesign Server can also place the copy before or after the
            // reference.
            bool atEnd = To == ID.idLocationOptions.idAtEnd;
            new InsertionPoint(target, atEnd ? -1 : 0).Contents = (string)Contents;
            if (Contents == "\u0016")
            {
                int table = ((string)_story.Contents).Substring(0, _index).Count(c => c == '\u0016');
                target.TableList.Insert(atEnd ? target.TableList.Count : 0, _story.TableList[table].Clone(target));
            }
            return new Text(target);
        }
    }
}
