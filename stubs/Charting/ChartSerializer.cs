// Part of the plain chart stand-in (see Chart.cs): saves a chart's areas, series with their
// points, and legends with their columns and items as XML, and loads them back, so that a
// saved chart comes back as it was. Only the values set on each element are written.
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartSerializer
    {
        private readonly Chart chart;

        internal ChartSerializer(Chart owner)
        {
            chart = owner;
            Format = SerializationFormat.Xml;
            Content = SerializationContents.Default;
        }

        /// <summary>
        /// Format and Content are kept but never read here, so Save always writes this XML and Load
        /// always reads it, whatever they are set to; the library honours both, and writes a binary
        /// form when Format is Binary.
        /// </summary>
        public SerializationFormat Format { get; set; }
        public SerializationContents Content { get; set; }

        public void Save(Stream stream)
        {
            XElement root = new XElement("Chart",
                WriteCollection("ChartAreas", chart.ChartAreas),
                WriteCollection("Series", chart.Series),
                WriteCollection("Legends", chart.Legends));
            new XDocument(root).Save(stream);
        }

        /// <summary>
        /// Replaces the chart's areas, series and legends with the saved ones. A text that is not
        /// a saved chart throws an XmlException.
        /// </summary>
        public void Load(TextReader reader)
        {
            XElement root = XDocument.Load(reader).Root;
            try
            {
                chart.Legends.Clear();
                chart.Series.Clear();
                chart.ChartAreas.Clear();
                ReadCollection(root.Element("ChartAreas"), chart.ChartAreas);
                ReadCollection(root.Element("Series"), chart.Series);
                ReadCollection(root.Element("Legends"), chart.Legends);
            }
            catch (Exception e)
            {
                throw new XmlException("Not a saved chart: " + e.Message, e);
            }
        }

        private static XElement WriteCollection(string name, IEnumerable items)
        {
            XElement element = new XElement(name);
            foreach (object item in items)
                element.Add(WriteElement(item.GetType().Name, (ChartElement)item));
            return element;
        }

        private static XElement WriteElement(string name, ChartElement item)
        {
            XElement element = new XElement(name);
            foreach (var value in item.Values)
                element.SetAttributeValue(value.Key, ToText(value.Value));
            DataPoint point = item as DataPoint;
            if (point != null)
            {
                element.SetAttributeValue("XValue", ToText(point.XValue));
                element.SetAttributeValue("YValues", string.Join(";", point.YValues.Select(y => ToText(y)).ToArray()));
            }
            // Owned parts (positions, axes, grids) and collections; never the owner of an item.
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanWrite || property.GetIndexParameters().Length > 0) continue;
                if (typeof(IList).IsAssignableFrom(property.PropertyType))
                    element.Add(WriteCollection(property.Name, (IEnumerable)property.GetValue(item, null)));
                else if (typeof(ChartElement).IsAssignableFrom(property.PropertyType) && !typeof(ChartNamedElement).IsAssignableFrom(property.PropertyType))
                    element.Add(WriteElement(property.Name, (ChartElement)property.GetValue(item, null)));
            }
            return element;
        }

        private static void ReadCollection(XElement element, IList items)
        {
            if (element == null) return;
            foreach (XElement itemElement in element.Elements())
            {
                Type type = typeof(Chart).Assembly.GetType(typeof(Chart).Namespace + "." + itemElement.Name.LocalName, true);
                ChartElement item = (ChartElement)Activator.CreateInstance(type);
                ReadElement(itemElement, item);
                items.Add(item);
            }
        }

        private static void ReadElement(XElement element, ChartElement item)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                DataPoint point = item as DataPoint;
                if (point != null && name == "XValue")
                    point.XValue = (double)FromText(attribute.Value, typeof(double));
                else if (point != null && name == "YValues")
                    point.YValues = attribute.Value.Split(';').Select(y => (double)FromText(y, typeof(double))).ToArray();
                else
                    // Stored as it was set, without the side effects of the property's setter.
                    item.Values[name] = FromText(attribute.Value, item.GetType().GetProperty(name).PropertyType);
            }
            foreach (XElement child in element.Elements())
            {
                object part = item.GetType().GetProperty(child.Name.LocalName).GetValue(item, null);
                if (part is IList)
                    ReadCollection(child, (IList)part);
                else
                    ReadElement(child, (ChartElement)part);
            }
        }

        private static string ToText(object value)
        {
            if (value is Color)
            {
                Color color = (Color)value;
                if (color.IsEmpty) return "Empty";
                return color.IsNamedColor ? color.Name : "#" + color.ToArgb().ToString("X8");
            }
            if (value is Font)
            {
                Font font = (Font)value;
                return font.FontFamily.Name + ";" + ToText(font.Size) + ";" + font.Style;
            }
            if (value is double)
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float)
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(Color))
            {
                if (text == "Empty") return Color.Empty;
                return text.StartsWith("#") ? Color.FromArgb(int.Parse(text.Substring(1), NumberStyles.HexNumber)) : Color.FromName(text);
            }
            if (type == typeof(Font))
            {
                string[] parts = text.Split(';');
                return new Font(parts[0], (float)FromText(parts[1], typeof(float)), (FontStyle)Enum.Parse(typeof(FontStyle), parts[2]));
            }
            if (type.IsEnum)
                return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
