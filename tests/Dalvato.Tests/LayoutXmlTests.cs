using System.Linq;
using Dalvato.Go.BusinessObjects.Xml;
using Xunit;

namespace Dalvato.Tests
{
    public class LayoutXmlTests
    {
        [Fact]
        public void LayoutKeepsItsWidgetsAndAggregatorsThroughItsXml()
        {
            var layout = new Layout { Canvas = "800;600", Title = { Text = "Plant", Position = TitlePosition.Left } };
            layout.Widgets.Add(new Widget { NumericId = 3, Position = "10;20", Caption = new Caption { Text = "T", Position = CaptionPosition.Bottom, Size = "40;20" }, Specific = new WidgetType { Item = new Image { Format = { BorderWidth = "2px" } } } });
            layout.Aggregators.Add(new Aggregator { Device = "0.02:00", Position = "100;50", Widgets = { "3" } });

            var read = Layout.Deserialize(layout.Serialize());

            var widget = read.Widgets.Single();
            Assert.Equal(2, ((Image)widget.Specific.Item).NumericBorderWidth);
            // Bottom caption: centred under the widget (80 wide by default), below its 2px border.
            Assert.Equal(new System.Drawing.Rectangle(32, 44, 40, 20), widget.CaptionBounds);
            Assert.Equal(new System.Drawing.Point(100, 50), read.Aggregators.Single().Location);
            Assert.Equal("Plant", read.Title.Text);
        }
    }
}
