using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutDesigner.EnvironmentHost;
using Dalvato.Tools.LayoutDesigner.Hosting;
using Dalvato.Tools.LayoutDesigner.LayoutServices;
using Dalvato.Tools.LayoutDesigner.Managers;
using Dalvato.Tools.LayoutDesigner.Serialization;
using Dalvato.Tools.LayoutObjectsLibrary.FormSurface;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget;
using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;
using Xunit;

public class LayoutDesignerTests
{
    private static string TempFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "layout-" + Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void A_new_layout_with_a_text_and_an_image_text_widget_is_saved_opened_again_and_exported()
    {
        string folder = TempFolder();
        string layoutFile = Path.Combine(folder, "Plant.xml");
        string hostFile = Path.Combine(folder, "Plant.xmlh");

        var surface = new LayoutDesignSurface();
        surface.InitService(typeof(INameCreationService), new LayoutNameCreationService());
        var loader = new BasicLayoutXMLLoader(typeof(Form));
        surface.CreateRootComponent(typeof(Form), new Size(800, 480), loader);
        var text = (TextBoxControl)surface.CreateControl(typeof(TextBoxControl), new Size(120, 30), new Point(10, 10));
        text.SetAttributesFromDesign(text);
        text.Attributes.Text = "Boiler";
        var imageText = (ImageTextPattern)surface.CreateControl(typeof(ImageTextPattern), new Size(80, 115), new Point(200, 40));
        imageText.SetAttributesFromDesign(imageText);
        imageText.Attributes.Text = "Pump";
        imageText.Attributes.TextPosition = CaptionPosition.Top;
        loader.Save(layoutFile, true);
        var hostData = new FormHostData { HostTitle = "Plant" };
        var hostSerializable = new FormHostDataSerializable();
        hostSerializable.SerializeFromAttributes(hostData, ref hostSerializable);
        hostSerializable.Serialize(hostFile);

        var reopened = new LayoutDesignSurface();
        reopened.InitService(typeof(INameCreationService), new LayoutNameCreationService());
        reopened.BeginLoad(new BasicLayoutXMLLoader(layoutFile));
        var components = reopened.GetDesignerHost().Container.Components.Cast<IComponent>().ToList();
        Assert.IsType<Form>(reopened.GetDesignerHost().RootComponent);
        Assert.Equal("Boiler", components.OfType<TextBoxControl>().Single().Attributes.Text);
        var reopenedImageText = components.OfType<ImageTextPattern>().Single();
        Assert.Equal("Pump", reopenedImageText.Attributes.Text);
        Assert.Equal(CaptionPosition.Top, reopenedImageText.Attributes.TextPosition);
        Assert.Equal("Plant", FormHostDataSerializable.DeserializeAndInitialize(hostFile).Title);

        var exporter = new ImportExportManager(reopened);
        var layout = new Layout();
        layout.Widgets.Add(exporter.ConvertTextBoxControl2Widget(components.OfType<TextBoxControl>().Single(), 0));
        layout.Widgets.Add(exporter.ConvertImageTextPattern2Widget(reopenedImageText, 1));
        string webLayout = Path.Combine(folder, "Plant.web.xml");
        layout.SaveToFileSavingMemory(webLayout);
        var read = Layout.LoadFromFile(webLayout);
        Assert.Equal(new[] { "Boiler", "Pump" }, read.Widgets.Select(w => w.Caption.Text));
        Assert.IsType<Dalvato.Go.BusinessObjects.Xml.Image>(read.Widgets[1].Specific.Item);
        Assert.Equal(CaptionPosition.Top, read.Widgets[1].Caption.Position);
        surface.Dispose();
        reopened.Dispose();
    }

    [Fact]
    public void A_file_that_is_not_a_layout_leaves_the_surface_without_its_form()
    {
        string file = Path.Combine(TempFolder(), "notes.xml");
        File.WriteAllText(file, "<notes><note>not a layout</note></notes>");

        var surface = new LayoutDesignSurface();
        surface.BeginLoad(new BasicLayoutXMLLoader(file));

        Assert.Null(surface.GetDesignerHost().RootComponent);
        surface.Dispose();
    }

    [Fact]
    public void Deleting_the_selected_widget_tells_the_selection_listeners_the_form_is_selected()
    {
        var surface = new LayoutDesignSurface();
        surface.InitService(typeof(INameCreationService), new LayoutNameCreationService());
        var selection = new LayoutSelectionService(surface.GetDesignerHost());
        surface.InitService(typeof(ISelectionService), selection);
        surface.CreateRootComponent(typeof(Form), new Size(800, 480), new BasicLayoutXMLLoader(typeof(Form)));
        var text = (TextBoxControl)surface.CreateControl(typeof(TextBoxControl), new Size(120, 30), new Point(10, 10));
        selection.SetSelectedComponents(new object[] { text });
        int changes = 0;
        selection.SelectionChanged += (sender, e) => changes++;

        surface.GetDesignerHost().DestroyComponent(text);

        Assert.NotEqual(0, changes);
        Assert.Same(surface.GetDesignerHost().RootComponent, selection.PrimarySelection);
        surface.Dispose();
    }

    [Fact]
    public void A_widget_renamed_to_its_type_name_and_a_word_leaves_new_widgets_of_that_type_named()
    {
        var container = new Container();
        container.Add(new TextBoxControl(), "TextBoxControlMain");

        Assert.Equal("TextBoxControl1", new LayoutNameCreationService().CreateName(container, typeof(TextBoxControl)));
        container.Dispose();
    }
}
