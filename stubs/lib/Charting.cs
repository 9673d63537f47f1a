// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono's assembly throws as soon as
// a series, area or legend is added, and no package serves one for net48. It keeps what the
// program gives it (areas, axes, series and their points) so the program runs and a test can read
// what was plotted, and it draws each series as a plain line of its Y values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Plain holders stand in for the chart's elements: the Chart control keeps its areas, series
    /// and legends in name-keyed lists, each series keeps its points, and painting reads only the
    /// points of enabled series.
    /// </summary>
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Spline, Column, StackedBar100, Pie, Doughnut }
    public enum AxisType { Primary, Secondary }
    public enum AxisEnabled { Auto, True, False }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum Docking { Top, Right, Bottom, Left }

    public class ChartNamedElement
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Elements looked up by position or by name; an unknown name throws, as in the real control.
    /// </summary>
    public class ChartNamedElementCollection<T> : List<T> where T : ChartNamedElement, new()
    {
        public T this[string name]
        {
            get
            {
                T found = Find(e => e.Name == name);
                if (found == null)
                    throw new ArgumentException("No chart element named " + name);
                return found;
            }
        }

        /// <summary>
        /// This stub accepts a second element with the same name, and the name indexer then gives
        /// the first one; the library throws an ArgumentException when a name is already in the
        /// collection.
        /// </summary>
        public T Add(string name)
        {
            T added = new T();
            added.Name = name;
            Add(added);
            return added;
        }
    }

    public class Grid
    {
        public bool Enabled { get; set; }
        public Color LineColor { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public string Format { get; set; }
    }

    public class Axis
    {
        public bool IsMarginVisible { get; set; }
        public AxisEnabled Enabled { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
    }

    public class ChartArea : ChartNamedElement
    {
        public Color BackColor { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
    }

    public class Legend : ChartNamedElement
    {
        public bool Enabled { get; set; } = true;
        public StringAlignment Alignment { get; set; }
        public Docking Docking { get; set; }
        public Color TitleBackColor { get; set; }
    }

    public class DataPoint
    {
        public object XValue { get; set; }
        public double[] YValues { get; set; }
        public Color Color { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public int AddY(double y)
        {
            Add(new DataPoint { XValue = Count, YValues = new[] { y } });
            return Count - 1;
        }

        public DataPoint Add(params double[] y)
        {
            Add(new DataPoint { XValue = Count, YValues = y });
            return this[Count - 1];
        }

        public int AddXY(object x, double y)
        {
            Add(new DataPoint { XValue = x, YValues = new[] { y } });
            return Count - 1;
        }

        /// <summary>
        /// Replaces the points with one point for each X value, taking Y from the first Y list.
        /// </summary>
        public void DataBindXY(IEnumerable xValues, params IEnumerable[] yValues)
        {
            Clear();
            IEnumerator y = yValues[0].GetEnumerator();
            foreach (object x in xValues)
            {
                y.MoveNext();
                AddXY(x, Convert.ToDouble(y.Current));
            }
        }
    }

    public class Series : ChartNamedElement
    {
        private readonly Dictionary<string, string> customProperties = new Dictionary<string, string>();

        public SeriesChartType ChartType { get; set; }
        public AxisType XAxisType { get; set; }
        public AxisType YAxisType { get; set; }
        public int BorderWidth { get; set; } = 1;
        /// <summary>
        /// This stub starts each series Blue, where the library starts it with an empty color and
        /// takes one from the chart's palette when drawing.
        /// </summary>
        public Color Color { get; set; } = Color.Blue;
        public Color BorderColor { get; set; }
        public bool Enabled { get; set; } = true;
        public bool IsValueShownAsLabel { get; set; }
        public bool IsVisibleInLegend { get; set; } = true;
        public string LegendText { get; set; }
        public string ChartArea { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();

        public string this[string name]
        {
            get { return customProperties.ContainsKey(name) ? customProperties[name] : null; }
            set { customProperties[name] = value; }
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        public Color BorderlineColor { get; set; }
        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();
        public ChartNamedElementCollection<Series> Series { get; } = new ChartNamedElementCollection<Series>();
        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// This stub does nothing here, unlike the library, which resets automatically calculated
        /// values such as axis ranges.
        /// </summary>
        public void ResetAutoValues()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Series s in Series)
            {
                if (!s.Enabled || s.Points.Count < 2)
                    continue;
                double min = double.MaxValue, max = double.MinValue;
                foreach (DataPoint p in s.Points)
                {
                    min = Math.Min(min, p.YValues[0]);
                    max = Math.Max(max, p.YValues[0]);
                }
                double span = max > min ? max - min : 1;
                PointF[] line = new PointF[s.Points.Count];
                for (int i = 0; i < line.Length; i++)
                    line[i] = new PointF(i * (Width - 1f) / (line.Length - 1),
                                         (float)((Height - 1) * (1 - (s.Points[i].YValues[0] - min) / span)));
                using (Pen pen = new Pen(s.Color, Math.Max(1, s.BorderWidth)))
                    e.Graphics.DrawLines(pen, line);
            }
        }
    }
}
