using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common;
using Dalvato.Tools.LayoutDesigner.Hosting;
using Dalvato.Tools.LayoutDesigner.LayoutServices;
using Dalvato.Tools.LayoutDesigner.Managers;
using Dalvato.Tools.LayoutDesigner.Serialization;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget;
using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>A web layout the designer exports, read by the service's layout page (015 Layout02) on the pages' host.
    /// The host's Web API is left to the Pages collection's teardown: it can't start again once stopped.</summary>
    [Collection("Pages")]
    public class LayoutWebTests
    {
        /// <summary>The designer's export of a text widget and an image-text widget, as ImportExportManager converts them.</summary>
        private static Layout Export()
        {
            var surface = new LayoutDesignSurface();
            surface.InitService(typeof(INameCreationService), new LayoutNameCreationService());
            surface.CreateRootComponent(typeof(Form), new Size(800, 480), new BasicLayoutXMLLoader(typeof(Form)));
            var text = (TextBoxControl)surface.CreateControl(typeof(TextBoxControl), new Size(120, 30), new Point(10, 10));
            text.SetAttributesFromDesign(text);
            text.Attributes.Text = "Boiler room";
            var imageText = (ImageTextPattern)surface.CreateControl(typeof(ImageTextPattern), new Size(80, 115), new Point(200, 40));
            imageText.SetAttributesFromDesign(imageText);
            imageText.Attributes.Text = "Pump 1";
            var exporter = new ImportExportManager(surface);
            var layout = new Layout { Canvas = "800;480", Title = { Text = "Plant room" } };
            layout.Widgets.Add(exporter.ConvertTextBoxControl2Widget(text, 0));
            layout.Widgets.Add(exporter.ConvertImageTextPattern2Widget(imageText, 1));
            surface.Dispose();
            return layout;
        }

        [Fact]
        public void ALayoutTheDesignerExportsShowsItsWidgetsInTheLayoutPage()
        {
            string name = "web-" + Path.GetRandomFileName().Replace(".", "");
            string file = Path.Combine(Paths.LayoutFolder, name + ".xml");
            Directory.CreateDirectory(Paths.LayoutFolder);
            Export().SaveToFileSavingMemory(file);
            // The service numbers the layouts that load in the order the folder lists them.
            int id = Directory.GetFiles(Paths.LayoutFolder, "*.xml").Where(f => Layout.LoadFromFile(f, out _)).ToList().IndexOf(file);
            string url = WebPagesTests.Host.Value.Start();
            try
            {
                string userName = WebPagesTests.Host.Value.AddUser("secret");
                using (var client = new BrowserClient())
                {
                    client.Open(url + "Login.aspx", WebPagesTests.LoginForm(client.Open(url + "Login.aspx"), userName, "secret"));
                    string page = client.Open(url + "Tools/Layout02.aspx?layoutId=" + id);
                    Assert.Null(client.Redirected);
                    Assert.Contains("<div id=\"layoutCanvas\"", page);
                    Assert.Contains(">Plant room</label>", page);
                    Assert.Contains(">Boiler room</label>", page);
                    Assert.Contains(">Pump 1</label>", page);
                    Assert.Contains("src=\"/bin/Layouts/" + name + "/", page);

                    // The page's poller (LayoutInvocation.rix) answers for the layout's widgets; plain captions poll nothing.
                    string polled = client.Open(url + "LayoutInvocation.rix?id=" + id + "&req=chevron&keys=0-1");
                    Assert.Contains("\"AcceleratePolling\":false", polled);
                    Assert.Contains("\"Text\":{}", polled);

                }
            }
            finally
            {
                WebPagesTests.Host.Value.Stop();
                File.Delete(file);
                if (Directory.Exists(Path.Combine(Paths.LayoutFolder, name)))
                    Directory.Delete(Path.Combine(Paths.LayoutFolder, name), true);
            }
        }
    }
}
