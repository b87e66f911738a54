using System.ComponentModel;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget
{
    /// <summary>
    /// Designer widget for a device command shown as a picture (the button) with a caption: the
    /// image-with-caption widget whose data also names the command it sends.
    /// </summary>
    public class CommandControl : ImageTextPattern
    {
        public CommandControl()
        {
            pbxPicture.Image = Properties.Resources.Commands;
            Name = "CommandControl";
        }

        protected override ImageTextPatternData CreateData()
        {
            return new CommandControlData();
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new CommandControlData Attributes
        {
            get { return (CommandControlData)base.Attributes; }
            set { base.Attributes = value; }
        }

        public void CloneCommandProperties(CommandControl control, CommandControl controlToDuplicate, bool evaluateOnlyVisible)
        {
            CloneImageTextPatternDataProperties(control, controlToDuplicate, evaluateOnlyVisible);
        }
    }

    /// <summary>
    /// Property-grid data of the command widget; TextCommand is the command's id.
    /// </summary>
    [TypeConverter(typeof(UniversalTypeConverter<CommandControlData>))]
    public class CommandControlData : ImageTextPatternData
    {
        [Browsable(true)]
        public new string TextCommand
        {
            get { return base.TextCommand; }
            set { base.TextCommand = value; }
        }
    }
}
