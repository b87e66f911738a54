using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutDesigner;
using Dalvato.Tools.LayoutDesigner.EnvironmentHost;
using Dalvato.Tools.LayoutDesigner.Hosting;
using Dalvato.Tools.LayoutDesigner.LayoutServices;
using Dalvato.Tools.LayoutDesigner.Managers;
using Dalvato.Tools.LayoutDesigner.Serialization;
using Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget;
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

    // The stored position is the picture's: the control starts a border up and left of it, and a caption's height higher
    // when the caption is above; here the picture is wider than the caption.
    [Fact]
    public void An_image_text_widget_is_placed_a_caption_higher_only_when_its_caption_is_above()
    {
        var surface = new LayoutDesignSurface();
        surface.InitService(typeof(INameCreationService), new LayoutNameCreationService());
        surface.CreateRootComponent(typeof(Form), new Size(800, 480), new BasicLayoutXMLLoader(typeof(Form)));
        var manager = new ImportExportManager(surface);
        byte[] picture = Dalvato.Go.Constants.LayoutHelper.SerializeImageToBytes(new Bitmap(60, 40));
        foreach (var (position, top) in new[] { (CaptionPosition.Top, 28), (CaptionPosition.Bottom, 48) })
        {
            var widget = new Widget
            {
                Position = "106;50", Size = "60;40", Caption = new Caption { Text = "Pump", Position = position, Size = "40;20", Font = { Family = "Arial", Size = "9" } },
                Specific = new WidgetType { Item = new Dalvato.Go.BusinessObjects.Xml.Image { Format = { BorderWidth = "2" }, Picture = { Binary = picture } } }
            };
            Assert.Equal(new Point(104, top), manager.ConvertWidget2ImageTextPattern(widget).Location);
        }
        surface.Dispose();
    }

    [Fact]
    public void The_children_of_an_aggregate_are_stacked_against_each_other_not_the_host()
    {
        var host = new Form();
        var aggregate = new AggregateControl();
        host.Controls.AddRange(new Control[] { new TextBoxControl(), new TextBoxControl(), aggregate });
        var children = new[] { new TextBoxControl(), new TextBoxControl() };
        aggregate.Controls.AddRange(children);
        foreach (var child in children) child.SetAttributesFromDesign(child);
        var layout = new Layout();

        int id = 0;
        new ImportExportManager(null) { FormHostControls = host.Controls }.ConvertAggregate2Widget(aggregate, ref id, layout);

        Assert.Equal(new[] { 1, 0 }, layout.Widgets.Select(w => w.NumericZIndex));
        host.Dispose();
    }

    // A layout file without the form file beside it, as when it is copied alone.
    [Fact]
    public void A_layout_without_its_form_file_is_reported_and_not_thrown_at_the_open_menu()
    {
        string file = Path.Combine(TempFolder(), "Plant.xml");
        var surface = new LayoutDesignSurface();
        surface.InitService(typeof(INameCreationService), new LayoutNameCreationService());
        var loader = new BasicLayoutXMLLoader(typeof(Form));
        surface.CreateRootComponent(typeof(Form), new Size(800, 480), loader);
        loader.Save(file, true);
        surface.Dispose();
        var designer = new LayoutSurfaceHost();
        var closer = new Timer { Interval = 200 };
        closer.Tick += (sender, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != designer).ToList()) f.Close(); };
        closer.Start();

        typeof(LayoutSurfaceHost).GetMethod("LoadLayout", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(designer, new object[] { file });

        closer.Dispose();
        designer.Dispose();
    }

    // A naming rule or template without a description adds no node of its own: its children go to the parent's node.
    [Fact]
    public void A_rule_or_template_without_a_description_leaves_the_next_one_its_own_children()
    {
        var xml = new XmlDocument();
        xml.LoadXml("<networkNamingRulesExport><networkNamingRules>" +
            "<networkNamingRule><networkNamingRuleSetting alias=\"Fan\" address=\"1.2\" /></networkNamingRule>" +
            "<networkNamingRule description=\"Boiler\"><networkNamingRuleSetting alias=\"Pump\" address=\"1.1\"><controllerTemplateSettings>" +
            "<controllerTemplateSetting id=\"2\" alias=\"Flow\" /></controllerTemplateSettings></networkNamingRuleSetting></networkNamingRule>" +
            "</networkNamingRules></networkNamingRulesExport>");
        var rules = new TreeNode();
        typeof(TreeViewManager).GetMethod("LoadNetworkNaming", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { xml.DocumentElement, rules });
        Assert.Equal(new[] { "networkNamingRuleSetting", "[description]<Boiler> " }, rules.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        TreeNode setting = rules.Nodes[0].Nodes[1].Nodes[0];
        Assert.Equal(new[] { "controllerTemplateSettings", "[alias]<Pump> ", "[address]<1.1> " }, setting.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(new[] { "[id]<2> ", "[alias]<Flow> " }, setting.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

        xml.LoadXml("<controllerTemplatesExport><controllerTemplates><controllerTemplate><settings /></controllerTemplate>" +
            "<controllerTemplate description=\"Boiler\"><settings><controllerTemplateSetting id=\"2\" alias=\"Flow\" /></settings></controllerTemplate>" +
            "</controllerTemplates></controllerTemplatesExport>");
        var templates = new TreeNode();
        typeof(TreeViewManager).GetMethod("LoadControllerTemplates", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { xml.DocumentElement, templates });
        Assert.Equal(new[] { "settings", "[description]<Boiler> " }, templates.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("controllerTemplateSetting", templates.Nodes[0].Nodes[1].Nodes[0].Nodes[0].Text);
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
