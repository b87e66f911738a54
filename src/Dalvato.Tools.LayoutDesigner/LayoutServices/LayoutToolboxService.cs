/*
 * Toolbox service that is also the visible list box: toolbox items are stored directly as list
 * entries and drawn by the control. Categories, creators and linked items are accepted but
 * ignored, so every query returns the whole list. A placeholder entry, recognized by its
 * translated display name, counts as "no selection". The design panel's cursor shows a cross while
 * a real item is picked. When the designer reports the selected item as used, the selection is
 * cleared so the next click does not create another one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation;
using Dalvato.Go.Constants;
using System.Windows.Forms;
using System.Drawing.Design;
using Dalvato.Tools.LayoutDesigner.Properties;
using System.Drawing;
using Dalvato.Go.BusinessObjects;
using Dalvato.Tools.LayoutObjectsLibrary;

namespace Dalvato.Tools.LayoutDesigner.LayoutServices
{
    public class LayoutToolboxService : ListBox, IToolboxService
    {
        public LayoutToolboxService()
        {
            // Owner-draw mode makes the list call OnDrawItem for every row, with a fixed row
            // height.
            DrawMode = DrawMode.OwnerDrawFixed;
            SelectionMode = SelectionMode.One;
        }

        [Browsable(false)]
        public Control DesignPanel { get; set; }

        private int _verticalOffset;

        /// <summary>
        /// Each read adds 2 to the stored offset and returns the new value, so successive reads
        /// yield 2, 4, 6 and so on.
        /// </summary>
        [Browsable(false)]
        public int VerticalOffset
        {
            get
            {
                return _verticalOffset += 2;
            }
        }

        #region IToolboxService
        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {}
        public void AddCreator(ToolboxItemCreatorCallback creator, string format, System.ComponentModel.Design.IDesignerHost host)
        {}
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, System.ComponentModel.Design.IDesignerHost host)
        {}
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, System.ComponentModel.Design.IDesignerHost host)
        {}
        
        public void AddToolboxItem(ToolboxItem toolboxItem)
        {
            this.Items.Add(toolboxItem);
        }
        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            AddToolboxItem(toolboxItem);
        }

        /// <summary>
        /// Inverse of SerializeToolboxItem: expects a DataObject holding the item under its
        /// ToolboxItem type, and throws on any other object.
        /// </summary>
        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            DataObject o = (DataObject)serializedObject;
            return (ToolboxItem)o.GetData(typeof(ToolboxItem));
        }
        public ToolboxItem DeserializeToolboxItem(object serializedObject, System.ComponentModel.Design.IDesignerHost host)
        {
            return DeserializeToolboxItem(serializedObject);
        }

        /// <summary>
        /// The placeholder check uses Contains on the translated text, so any item whose name
        /// includes that text is also treated as no selection and returns null.
        /// </summary>
        public ToolboxItem GetSelectedToolboxItem()
        {
            if (SelectedIndex == -1 || SelectedItem == null)
            {
                return null;
            }
            ToolboxItem tbs = (ToolboxItem)this.SelectedItem;
            if (tbs.DisplayName.Contains(Translation.Translate(DictionaryConstants.UNSELECT_OBJECT_TO_DESIGN)))
            {
                return null;
            }
            return tbs;
        }
        public ToolboxItem GetSelectedToolboxItem(System.ComponentModel.Design.IDesignerHost host)
        {
            return GetSelectedToolboxItem();
        }

        public ToolboxItemCollection GetToolboxItems()
        {
            ToolboxItem[] itemsArray = new ToolboxItem[Items.Count];
            Items.CopyTo(itemsArray, 0);
            return new ToolboxItemCollection(itemsArray);
        }
        public ToolboxItemCollection GetToolboxItems(System.ComponentModel.Design.IDesignerHost host)
        {
            return GetToolboxItems();
        }
        public ToolboxItemCollection GetToolboxItems(string category)
        {
            return GetToolboxItems();
        }
        public ToolboxItemCollection GetToolboxItems(string category, System.ComponentModel.Design.IDesignerHost host)
        {
            return GetToolboxItems();
        }

        /// <summary>
        /// Both overloads accept every object and filter regardless of content.
        /// </summary>
        public bool IsSupported(object serializedObject, System.ComponentModel.Design.IDesignerHost host)
        {
            return true;
        }
        public bool IsSupported(object serializedObject, ICollection filterAttributes)
        {
            return true;
        }

        /// <summary>
        /// Always false, so dragged data is never recognized as a toolbox item through this check.
        /// </summary>
        public bool IsToolboxItem(object serializedObject)
        {
            return false;
        }
        public bool IsToolboxItem(object serializedObject, System.ComponentModel.Design.IDesignerHost host)
        {
            return IsToolboxItem(serializedObject);
        }

        public void Refresh()
        {}
        public void RemoveCreator(string format)
        {}
        public void RemoveCreator(string format, System.ComponentModel.Design.IDesignerHost host)
        {}
        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
            Items.Remove(toolboxItem);
        }
        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
            RemoveToolboxItem(toolboxItem);
        }

        /// <summary>
        /// Called after an item has been placed; clearing the selection returns the cursor logic to
        /// its default state.
        /// </summary>
        public void SelectedToolboxItemUsed()
        {
            SelectedIndex = -1;
        }
        
        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            return new DataObject(toolboxItem);
        }

        /// <summary>
        /// Sets a cross cursor on DesignPanel when a real item is selected and the default cursor
        /// when nothing is selected; without a DesignPanel the cursor is left alone. Returns false
        /// only when the selected entry is the placeholder.
        /// </summary>
        public bool SetCursor()
        {
            if (SelectedIndex == -1)
            {
                if(DesignPanel != null)
                {
                    DesignPanel.Cursor = Cursors.Default;
                }
            }
            else
            {
                if(DesignPanel != null)
                {
                    ToolboxItem tbs = this.GetSelectedToolboxItem();
                    // The placeholder yields null from GetSelectedToolboxItem, so the method
                    // returns false here and the cursor stays as it was.
                    if (tbs == null) { return false; } 
                    if (tbs.DisplayName.Equals(Translation.Translate(DictionaryConstants.UNSELECT_OBJECT_TO_DESIGN)))
                    {
                        DesignPanel.Cursor = Cursors.Default;
                    }
                    else
                    {
                        DesignPanel.Cursor = Cursors.Cross;
                    }
                }
            }
            return true;
        }
        public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
            SelectedItem = toolboxItem;
        }

        /// <summary>
        /// No categories are kept, so the category members return null or an empty string and
        /// ignore assignments.
        /// </summary>
        public CategoryNameCollection CategoryNames
        {
            get
            {
                return null;
            }
        }

        public string SelectedCategory
        {
            get
            {
                return string.Empty;
            }
            set
            {
                
            }
        }
        #endregion

        /// <summary>
        /// Each row gets a 16x16 icon one pixel below its top edge and the display name 18 pixels
        /// to the right. An item with a non-empty Description is drawn with the resource icon
        /// instead of its own bitmap. Drawing errors are shown to the user instead of breaking the
        /// paint.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            try
            {
                e.DrawBackground();
                if (Items.Count >= 1)
                {
                    ToolboxItem currentItem = (ToolboxItem)Items[e.Index];
                    Bitmap btm;
                    if(!string.IsNullOrEmpty(currentItem.Description))
                    {
                        btm = Properties.Resources.contact_new;
                    }
                    else
                    {
                        btm = currentItem.Bitmap;
                    }
                    Rectangle r1 = new Rectangle(
                        e.Bounds.X, e.Bounds.Y + 1, 16, 16);
                    e.Graphics.DrawImage(btm, r1);

                    Rectangle r2 = new Rectangle(
                        e.Bounds.X + 18, e.Bounds.Y + 2, e.Bounds.Width + 50, 16);
                    e.Graphics.DrawString(currentItem.DisplayName, e.Font,
                        new System.Drawing.SolidBrush(e.ForeColor), r2);
                }
                base.OnDrawItem(e);
            }
            catch (Exception ex)
            {
                Dalvato.Tools.LayoutObjectsLibrary.EnvironmentHost.UIService.ShowError(ex);
            }
        }

        private object Load(object sender, EventArgs e)
        {
            return null;
        }

        /// <summary>
        /// Following the ShouldSerialize naming convention, returning false keeps the designer from
        /// writing the Items list into generated code.
        /// </summary>
        private bool ShouldSerializeItems()
        {
            return false;
        }
    }
}
