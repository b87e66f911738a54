/*
 * Binds the properties of an object of type T that carry BindToGUIAttribute to auto-sized check
 * boxes on a parent WinForms control, treating their values as Boolean. Link must come first: it
 * removes boxes from any previous link, creates one box per attribute by reflection and lays them
 * out in columns. ToControls and ToObject then copy values between the boxes and the object, and
 * EnableAll and DisableAll switch all boxes at once. The static Clear resets every bound property
 * to false through a throwaway link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common.GUIBinding;
using System.Diagnostics;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.GUI
{
    public class CBField<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private T _ParentObject; // type T must be a class
        public T ParentObject
        {
            get
            {
                return _ParentObject;
            }
            private set
            {
                _ParentObject = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Control _ParentControl;
        private Control ParentControl
        {
            get
            {
                return _ParentControl;
            }
            set
            {
                _ParentControl = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Pair<CheckBox, PropertyInfo>> _Links;
        private List<Pair<CheckBox, PropertyInfo>> Links
        {
            get
            {
                return _Links;
            }
            set
            {
                _Links = value;
            }
        }

        /// <summary>
        /// On the first Link, ParentControl is still null, so Links is never read while it is null
        /// too.
        /// </summary>
        private void disposeControls()
        {
            if (ParentControl != null)
            {
                foreach (Pair<CheckBox, PropertyInfo> item in Links)
                {
                    ParentControl.Controls.Remove(item.FirstItem);
                }
            }
        }
        /// <summary>
        /// The first box of each column is the widest box in it, and that box's width alone sets
        /// where the next column begins. A column holds itemsPerRow + 2 boxes: with a 200-pixel
        /// height and 20-pixel boxes, itemsPerRow is 8, boxes sit at y = 20 through 200, and the
        /// eleventh box opens a new column.
        /// </summary>
        private void buildControls()
        {
            Int32 initialHeight = ParentControl.DisplayRectangle.Height;
            // Starting at 1 keeps the division below from dividing by zero when there are no
            // boxes.
            Int32 controlHeight = 1; // dummy initializer
            List<ComparableItem<CheckBox>> boxes = new List<ComparableItem<CheckBox>>();
            foreach (Pair<CheckBox, PropertyInfo> item in Links)
            {
                CheckBox control = item.FirstItem;
                if (control.Height > controlHeight)
                {
                    controlHeight = control.Height;
                }
                boxes.Add(new ComparableItem<CheckBox>(control, control.Width));
            }
            // The boxes are ordered by the width passed as their key, then reversed so the widest
            // come first.
            boxes.Sort();
            boxes.Reverse();

            // If the parent is less than two box heights tall, itemsPerRow is negative and every
            // box starts its own column.
            Int32 itemsPerRow = (initialHeight / controlHeight) - 2; // -2, not to overlap message bar
            // The first column and the top row are inset by one box height from the parent's
            // edges.
            Int32 xPositionCurrentColumn = controlHeight;
            Int32 xPositionFollowingColumn = controlHeight;
            Int32 yPosition = controlHeight;

            Int32 itemsCounter = Int32.MaxValue; // so that at the first iteration a new column gets started providing proper padding
            foreach (ComparableItem<CheckBox> item in boxes)
            {
                CheckBox control = item.Item;
                if (itemsCounter > itemsPerRow)
                {
                    xPositionCurrentColumn = xPositionFollowingColumn;
                    xPositionFollowingColumn = xPositionFollowingColumn + control.Width;
                    yPosition = controlHeight;
                    itemsCounter = 0;
                }
                else
                {
                    yPosition += controlHeight;
                    itemsCounter++;
                }
                control.Location = new System.Drawing.Point(xPositionCurrentColumn, yPosition);
            }
        }
        /// <summary>
        /// A property with several BindToGUIAttribute instances gets one box per attribute, each
        /// bound to the same property.
        /// </summary>
        private static List<Pair<CheckBox, PropertyInfo>> createFields(Control control)
        {
            List<Pair<CheckBox, PropertyInfo>> result = new List<Pair<CheckBox, PropertyInfo>>();
            Type type = typeof(T);
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo p in properties)
            {
                Object[] attributes = p.GetCustomAttributes(typeof(BindToGUIAttribute), true);
                foreach (Object attribute in attributes)
                {
                    BindToGUIAttribute bindToGUIAttribute = attribute as BindToGUIAttribute;
                    if (bindToGUIAttribute != null)
                    {
                        CheckBox cb = new CheckBox();
                        control.Controls.Add(cb);
                        cb.AutoSize = true;
                        cb.Text = bindToGUIAttribute.Description;
                        Pair<CheckBox, PropertyInfo> link = new Pair<CheckBox, PropertyInfo>(cb, p);
                        result.Add(link);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The order matters: the old boxes leave the old parent before Links is replaced, and the
        /// layout reads the new parent's height. Linking twice to the same control replaces the
        /// boxes rather than duplicating them.
        /// </summary>
        public void Link(Control control, T obj)
        {
            disposeControls();
            ParentControl = control;
            ParentObject = obj;
            Links = createFields(control);
            buildControls(); // to re-display all the controls in an ordered fashion
        }
        /// <summary>
        /// A null property value leaves its box unchanged, while a non-Boolean value throws
        /// InvalidCastException on the unboxing cast.
        /// </summary>
        public void ToControls()
        {
            foreach (Pair<CheckBox, PropertyInfo> link in Links)
            {
                CheckBox cb = link.FirstItem;
                PropertyInfo p = link.SecondItem;
                Object val = p.GetValue(ParentObject, null);
                if (val != null)
                {
                    Boolean value = (Boolean)val;
                    cb.Checked = value;
                }
            }
        }
        /// <summary>
        /// Every bound property is overwritten, whether or not its box is enabled.
        /// </summary>
        public void ToObject()
        {
            foreach (Pair<CheckBox, PropertyInfo> link in Links)
            {
                CheckBox cb = link.FirstItem;
                PropertyInfo p = link.SecondItem;
                Boolean value = cb.Checked;
                p.SetValue(ParentObject, value, null);
            }
        }
        public void DisableAll()
        {
            foreach (Pair<CheckBox, PropertyInfo> link in Links)
            {
                CheckBox cb = link.FirstItem;
                cb.Enabled = false;
            }
        }
        public void EnableAll()
        {
            foreach (Pair<CheckBox, PropertyInfo> link in Links)
            {
                CheckBox cb = link.FirstItem;
                cb.Enabled = true;
            }
        }

        /// <summary>
        /// Newly created boxes start unchecked, so ToObject sets every bound property of obj to
        /// false; the throwaway Control is never shown.
        /// </summary>
        public static void Clear(T obj)
        {
            CBField<T> temp = new CBField<T>();
            temp.Link(new Control(), obj);
            temp.ToObject();
        }
    }
}
