/*
 * Describes a mask's image, placement, offsets, blink and key-press timings, and its named
 * elements and buttons, with lookups that throw for unknown names. NetworkHandle and Address are
 * not set by the constructor and stay zero until assigned.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Common.RVD {
    [Serializable]
    public sealed class MaskInfo {
        #region Constructors

        /// <summary>
        /// The dictionaries are stored as given, not copied, so later changes by the caller show
        /// through; a null dictionary makes its lookup method throw NullReferenceException.
        /// </summary>
        public MaskInfo(string imageUrl, int left, int top, int offsetX, int offsetY, int blinkTime, int keyPressTime, IDictionary<string, ElementInfo> elements, IDictionary<string, ButtonInfo> buttons) {
            ImageUrl = imageUrl;
            Top = top;
            Left = left;
            Elements = elements;
            Buttons = buttons;
            OffsetX = offsetX;
            OffsetY = offsetY;
            BlinkTime = blinkTime;
            KeyPressTime = keyPressTime;
        }

        #endregion

        #region Properties

        public int NetworkHandle { get; set; }
        public int Address { get; set; }
        public string ImageUrl { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public IDictionary<string, ElementInfo> Elements { get; set; }
        public IDictionary<string, ButtonInfo> Buttons { get; set; }
        public int BlinkTime { get; set; }
        public int KeyPressTime { get; set; }

        #endregion

        /// <summary>
        /// Checking the key first turns a missing name into an ArgumentException with a message
        /// instead of the indexer's KeyNotFoundException.
        /// </summary>
        public ElementInfo GetElementByName(string elementName) {
            if (Elements.ContainsKey(elementName))
                return Elements[elementName];
            throw new ArgumentException("Element with that key does not exists");
        }

        /// <summary>
        /// Same pattern as GetElementByName, applied to Buttons.
        /// </summary>
        public ButtonInfo GetButtonByName(string buttonName) {
            if (Buttons.ContainsKey(buttonName))
                return Buttons[buttonName];
            throw new ArgumentException("Button with that key does not exists");
        }
    }
}
