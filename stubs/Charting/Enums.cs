// Part of the plain chart stand-in (see Chart.cs): the enumerations that the program uses.
using System;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// ViewEventArgs is empty in this stub, whereas the library's class carries the axis, the chart
    /// area and the new view position and size.
    /// </summary>
    public enum SeriesChartType { Point, Line }
    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum ChartColorPalette { None, BrightPastel }
    public enum Docking { Top, Right, Bottom, Left }
    public enum LegendStyle { Column, Row, Table }
    public enum LegendItemOrder { Auto, ReversedSeriesOrder, SameAsSeriesOrder }
    public enum LegendCellColumnType { Text, SeriesSymbol }
    public enum LegendCellType { Text, SeriesSymbol, Image }
    public enum LegendImageStyle { Rectangle, Line, Marker }
    public enum IntervalAutoMode { FixedCount, VariableCount }
    [Flags]
    public enum LabelAutoFitStyles { None = 0, IncreaseFont = 1, DecreaseFont = 2, StaggeredLabels = 4, LabelsAngleStep30 = 8, LabelsAngleStep45 = 16, LabelsAngleStep90 = 32, WordWrap = 64 }
    public enum SerializationFormat { Xml, Binary }
    [Flags]
    public enum SerializationContents { Default = 1, Data = 2, Appearance = 4, All = 7 }

    public class ViewEventArgs : EventArgs
    {
    }
}
