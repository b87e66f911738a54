/*
 * Fills the designer's toolbox and manages the aggregate objects stored as subfolders of
 * LayoutHelper.PATH_AGGREGATIONS. AddItems adds a placeholder entry, the built-in widget types and
 * then one AggregateControl entry per subfolder, whose folder name becomes the entry's
 * Description. The menu from CreateContextMenu lets the user rescan those folders, hide the
 * selected entry, or delete it together with its folder. All members reach the toolbox through one
 * static LayoutToolbox property set by the constructor, so an instance must be built before the
 * static AddAggregateControlToToolbox is called, and the most recently built instance decides the
 * shared service.
 */
using Dalvato.Tools.LayoutDesigner.LayoutServices;
using Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget;
using Dalvato.Tools.LayoutObjectsLibrary.PictureWidget;
using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;
using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary;

namespace Dalvato.Tools.LayoutDesigner.Managers
{
    public class ToolboxManager
    {

        /// <summary>
        /// Display name and description are both the folder name, and OnDelete later rebuilds the
        /// folder path from that Description.
        /// </summary>
        public static void AddAggregateControlToToolbox(string customName)
        {
            ToolboxItem item = new ToolboxItem(typeof(AggregateControl));

            // Imposto il nome di visualizzazione
            item.DisplayName = customName;
            item.Description = customName;

            // Se non è già presente, lo aggiungo
            if (!ItemsCollection.Contains(item))
            {
                LayoutToolbox.AddToolboxItem(item);
            }
        }

        /// <summary>
        /// Sets the static service shared by every instance and by the static helpers, replacing
        /// any service set by an earlier instance.
        /// </summary>
        public ToolboxManager(LayoutToolboxService layoutToolbox)
        {
            LayoutToolbox = layoutToolbox;
        }

        /// <summary>
        /// Adds entries in a fixed order: the untyped placeholder first, then the built-in widget
        /// types, then the aggregates found on disk.
        /// </summary>
        public void AddItems()
        {
            // Aggiungo l'elemento di default "seleziona qualcosa dalla toolbox!"
            ToolboxItem selectSomethingFomToolbox = new ToolboxItem();
            selectSomethingFomToolbox.DisplayName = Translation.Translate(DictionaryConstants.UNSELECT_OBJECT_TO_DESIGN);
            selectSomethingFomToolbox.Bitmap = Properties.Resources.noimagesource;
            LayoutToolbox.AddToolboxItem(selectSomethingFomToolbox);

            // Aggiungo l'elemento etichetta dinamica
            ToolboxItem dynamicLabel = new ToolboxItem(typeof(TextBoxControl));
            dynamicLabel.DisplayName = Translation.Translate(DictionaryConstants.DYNAMIC_LABEL);
            dynamicLabel.Bitmap = Properties.Resources.model_label;
            LayoutToolbox.AddToolboxItem(dynamicLabel);

            // Carico la libreria
            var assembly = Assembly.Load("Dalvato.Tools.LayoutObjectsLibrary");

            // Aggiungo elemento immagine
            ToolboxItem image = new ToolboxItem(typeof(PictureBoxControl));
            image.DisplayName = Translation.Translate(DictionaryConstants.IMAGE);
            image.Bitmap = LayoutObjectsLibrary.Properties.Resources.Picture;
            LayoutToolbox.AddToolboxItem(image);

            // Aggiungo elemento immagine con testo
            ToolboxItem pictureText = new ToolboxItem(typeof(ImageTextPattern));
            pictureText.DisplayName = Translation.Translate(DictionaryConstants.IMAGE_WITH_DINAMIC_LABEL);
            pictureText.Bitmap = LayoutObjectsLibrary.Properties.Resources.Picture_Text;
            LayoutToolbox.AddToolboxItem(pictureText);

            // Aggiungo elemento digital
            ToolboxItem digital = new ToolboxItem(typeof(DigitalResource));
            digital.DisplayName = Translation.Translate(DictionaryConstants.DYNAMIC_IMAGE);
            digital.Bitmap = LayoutObjectsLibrary.Properties.Resources.Digital;
            LayoutToolbox.AddToolboxItem(digital);

            // Aggiungo elemento analog
            ToolboxItem analog = new ToolboxItem(typeof(AnalogResource));
            analog.DisplayName = Translation.Translate(DictionaryConstants.ANALOG_INDICATOR);
            analog.Bitmap = LayoutObjectsLibrary.Properties.Resources.AnalogSlider;
            LayoutToolbox.AddToolboxItem(analog);

            // Aggiungo elemento devicestatus
            ToolboxItem deviceStatus = new ToolboxItem(typeof(DeviceStatus));
            deviceStatus.DisplayName = Translation.Translate(DictionaryConstants.DEVICE_STATUS);
            deviceStatus.Bitmap = LayoutObjectsLibrary.Properties.Resources.DeviceStatus;
            LayoutToolbox.AddToolboxItem(deviceStatus);

            // Aggiungo elemento parameter
            ToolboxItem parameter = new ToolboxItem(typeof(TextBoxParameterControl));
            parameter.DisplayName = Translation.Translate(DictionaryConstants.PARAMETER);
            parameter.Bitmap = LayoutObjectsLibrary.Properties.Resources.Parameters;
            LayoutToolbox.AddToolboxItem(parameter);

            // Aggiungo elemento command
            ToolboxItem command = new ToolboxItem(typeof(TextBoxCommandControl));
            command.DisplayName = Translation.Translate(DictionaryConstants.COMMAND);
            command.Bitmap = LayoutObjectsLibrary.Properties.Resources.Commands;
            LayoutToolbox.AddToolboxItem(command);

            // Aggiungo elementi aggregato
            LoadAllAggregateObject();
        }

        /// <summary>
        /// The collection initializer calls MenuItems.Add(text, handler) for each pair, giving the
        /// entries load, hide and delete in that order.
        /// </summary>
        public ContextMenu CreateContextMenu()
        {
            ContextMenu contextMenu = new ContextMenu { MenuItems = {
                    { Translation.Translate(DictionaryConstants.LOAD_AGGREGATED_OBJECT), OnLoad },
                    { Translation.Translate(DictionaryConstants.HIDE_SELECTED_OBJECT), OnRemove },
                    { Translation.Translate(DictionaryConstants.DELETE_SELECTED_OBJECT), OnDelete }
                }
            };

            return contextMenu;
        }

        /// <summary>
        /// Reads the toolbox contents fresh on every access, so the check in
        /// AddAggregateControlToToolbox sees items added just before.
        /// </summary>
        private static ToolboxItemCollection ItemsCollection
        {
            get { return LayoutToolbox.GetToolboxItems(); }
        }

        private static LayoutToolboxService LayoutToolbox { get; set; }

        /// <summary>
        /// Deletes the aggregate's folder and everything inside it; the folder name is taken from
        /// the item's Description.
        /// </summary>
        private static void DeleteAggregateObject(ToolboxItem aggregateItem)
        {
            DirectoryInfo didi = new DirectoryInfo(Path.Combine(LayoutHelper.PATH_AGGREGATIONS, aggregateItem.Description));
            didi.Delete(true);
        }

        /// <summary>
        /// Queried again on each access, so each use in OnDelete and OnRemove reads the toolbox's
        /// current selection.
        /// </summary>
        private ToolboxItem ToolboxItemSelected => LayoutToolbox.GetSelectedToolboxItem();

        /// <summary>
        /// Each immediate subfolder of the aggregations folder becomes one toolbox entry named
        /// after it; nested folders are not scanned.
        /// </summary>
        private void LoadAllAggregateObject()
        {
            foreach (string subDir in Directory.GetDirectories(LayoutHelper.PATH_AGGREGATIONS))
            {
                AddAggregateControlToToolbox(((new DirectoryInfo(subDir)).Name));
            }
        }
        private void OnDelete(object sender, EventArgs e)
        {
            // Only a Yes answer goes on; No and Cancel leave both the folder and the toolbox entry
            // untouched.
            DialogResult dialogResult = LayoutObjectsLibrary.EnvironmentHost.UIService.ShowInfo(Translation.Translate(DictionaryConstants.PERMANENTLY_REMOVE_OBJECT), Translation.Translate(DictionaryConstants.CONFIRM_REMOVE_OBJECT), MessageBoxButtons.YesNoCancel);
            if (dialogResult == DialogResult.Yes)
            {
                if (ToolboxItemSelected != null)
                {
                    // An empty Description means the entry has no aggregation folder behind it, so
                    // it is skipped without any message.
                    if (!String.IsNullOrEmpty(ToolboxItemSelected.Description))
                    {
                        // The folder is deleted before the entry is removed, so if deletion
                        // throws, the entry stays in the toolbox.
                        DeleteAggregateObject(ToolboxItemSelected);
                        LayoutToolbox.RemoveToolboxItem(ToolboxItemSelected);
                    }
                }
                else
                {
                    LayoutObjectsLibrary.EnvironmentHost.UIService.ShowInfo(Translation.Translate(DictionaryConstants.SELECT_ITEM_BEFORE_DELETE_IT));
                }
            }
        }

        /// <summary>
        /// Rescans the aggregations folder, bringing back entries hidden with OnRemove and adding
        /// any new folders.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            LoadAllAggregateObject();
        }

        /// <summary>
        /// Hides the entry from the toolbox only; its folder stays on disk, so the next OnLoad
        /// shows it again.
        /// </summary>
        private void OnRemove(object sender, EventArgs e)
        {
            if (ToolboxItemSelected != null)
            {
                if (!String.IsNullOrEmpty(ToolboxItemSelected.Description))
                {
                    LayoutToolbox.RemoveToolboxItem(ToolboxItemSelected);
                }
            }
            else
            {
                LayoutObjectsLibrary.EnvironmentHost.UIService.ShowInfo(Translation.Translate(DictionaryConstants.SELECT_ITEM_BEFORE_REMOVE_IT));
            }
        }
    }
}
