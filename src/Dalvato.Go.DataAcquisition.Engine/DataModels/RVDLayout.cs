/*
 * Builds a display layout from parsed RVD item specifications. AddItem numbers every incoming item
 * with a running counter and routes it by its internal type. Public items are wrapped in element
 * objects (background, general info, buttons and graphic items) that IRVDLayout exposes, while
 * initialization, refresher and preread specifications are kept for internal use.
 * BuildMemoryAddresses collects the memory addresses from the preread programs and graphic item
 * conditions on its first call and caches them, so items added after that call are not included.
 * The Conversion namespace holds the element wrappers, which forward their values from the wrapped
 * specification.
 */
using Conversion;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    public class RVDLayout : IRVDLayout
    {
        /// <summary>
        /// Incremented once for every item passed to AddItem, including non-public and rejected
        /// ones, so public element ids can have gaps: an initialization item followed by a
        /// background and a button gives the background id 2 and the button id 3.
        /// </summary>
        private int _objectCounter;
        private RvdInitializationItemSpecification _rvdInitialization;
        private readonly List<BufferDisplayPrereadSpecification> _bufferDisplayPreread;
        private RVDRefresherItemSpecification _refresher;
        private BackgroundElement _background;
        private GeneralInfoElement _generalInfo;
        private MemoryAddressCollection _allAddresses;
        /// <summary>
        /// Keyed by the counter-derived id, which is never reused, so Add here cannot meet a
        /// duplicate key.
        /// </summary>
        private readonly Dictionary<int, ButtonElement> _buttons = new Dictionary<int, ButtonElement>();
        private readonly List<GraphicElement> _graphicItems = new List<GraphicElement>();
        /// <summary>
        /// Holds the same GraphicElement objects as _graphicItems, in the same order, typed for
        /// IRVDLayout callers.
        /// </summary>
        private readonly List<IRVDGraphicItem> _graphicItemsInterface = new List<IRVDGraphicItem>();
        /// <summary>
        /// Holds the same ButtonElement objects as the values of _buttons, in insertion order.
        /// </summary>
        private readonly List<IRVDButton> _buttonsListInterface = new List<IRVDButton>();

        public RVDLayout()
        {
            _bufferDisplayPreread = new List<BufferDisplayPrereadSpecification>();
        }

        #region Interface Implementation

        /// <summary>
        /// Null until a GeneralInfo item has been added; a later one replaces it.
        /// </summary>
        IRVDGeneralInfo IRVDLayout.GeneralInfo => _generalInfo;

        IRVDBackground IRVDLayout.Background => _background;

        List<IRVDButton> IRVDLayout.Buttons => _buttonsListInterface;

        List<IRVDGraphicItem> IRVDLayout.GraphicItems => _graphicItemsInterface;

        #endregion

        #region Internal Members

        /// <summary>
        /// Returns false only when the internal type matches no case, and the counter has already
        /// advanced by then.
        /// </summary>
        internal bool AddItem(RVDItemSpecification item)
		{
            // an auto number is assigned to the object
            _objectCounter += 1;

            switch (item.InternalType)
            {
                case InternalRVDType.Public:
                    {
                        AddPublicRvdObject(_objectCounter, item as PublicRVDItem);
                        break;
                    }
                case InternalRVDType.Initialization:
                    {
                        // Only one initialization item is kept: a later one overwrites an earlier
                        // one.
                        _rvdInitialization = item as RvdInitializationItemSpecification;
                        break;
                    }
                case InternalRVDType.BufferDisplayPreread:
                    {
                        // Unlike initialization and refresher items, preread items accumulate in
                        // arrival order.
                        _bufferDisplayPreread.Add(item as BufferDisplayPrereadSpecification);
                        break;
                    }
                case InternalRVDType.Refresher:
                    {
                        // A later refresher item overwrites an earlier one.
                        _refresher = item as RVDRefresherItemSpecification;
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }

            return true;
        }

        /// <summary>
        /// Builds the collection only when none is cached, then returns the same instance on every
        /// later call.
        /// </summary>
        internal MemoryAddressCollection BuildMemoryAddresses()
        {
            if (_allAddresses == null)
            {
                var Addresses = new MemoryAddressCollection();
                foreach (var Buf in _bufferDisplayPreread)
                {
                    // Preread items without a program add no addresses and are skipped.
                    if (Buf.PrereadProgram != null)
                    {
                        Buf.PrereadProgram.AddAddresses(Addresses);
                    }
                }

                foreach (var item in _graphicItems)
                {

                    // Only the blink and on conditions of graphic items are scanned; buttons,
                    // background and general info add no addresses.
                    var conditions = new []
                    {
                        item.Specification.BlinkCondition ,
                        item.Specification.OnCondition
                    };
                    foreach (var condition in conditions)
                    {
                        // Either condition may be null, in which case nothing is added for it.
                        condition?.AddAddresses(Addresses);
                    }
                }

                // Cached only after both loops complete, so the test above stays true until the
                // whole build has finished.
                _allAddresses = Addresses;
            }

            return _allAddresses;
        }

        /// <summary>
        /// Gets the rvd initialization.
        /// </summary>
        /// <value>The rvd initialization.</value>
        internal RvdInitializationItemSpecification InitializationItem => _rvdInitialization;

        /// <summary>
        /// Gets the buffer display preread.
        /// </summary>
        /// <value>The buffer display preread.</value>
        internal List<BufferDisplayPrereadSpecification> PrereadItems => _bufferDisplayPreread;

        internal RVDRefresherItemSpecification RefresherItem => _refresher;

        internal List<GraphicElement> GraphicElements => _graphicItems;

        internal Dictionary<int, ButtonElement> ButtonElements => _buttons;

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds a \PublicRvdObject Type object tu object List
        /// </summary>
        private bool AddPublicRvdObject(int id, PublicRVDItem item)
        {
            // Background and general info are single slots that a later item of the same type
            // replaces, while graphic items and buttons are appended in arrival order; an
            // unmatched type returns false and stores nothing.
            switch (item.RVDType)
            {
                case RVDType.Background:
                    {
                        _background = new BackgroundElement(id, item as BackgroundItemSpecification);
                        break;
                    }
                case RVDType.GraphicItem:
                    {
                        var gI = new GraphicElement(id, item as GraphicItemSpecification);
                        _graphicItems.Add(gI);
                        _graphicItemsInterface.Add(gI);
                        break;
                    }
                case RVDType.Button:
                    {
                        var button = new ButtonElement(id, item as ButtonItemSpecification);
                        // The dictionary entry and the interface list entry are the same object,
                        // so both views stay in step.
                        _buttons.Add(id, button);
                        _buttonsListInterface.Add(button);
                        break;
                    }
                case RVDType.GeneralInfo:
                    {
                        var gi = new GeneralInfoElement(id, item as GeneralInfoSpecification);
                        _generalInfo = gi;
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }

            return true;
        }

		

		#endregion
    }
}

namespace Conversion
{
    /// <summary>
    /// Exposes a button through IRVDButton by reading the shared image and size fields of its
    /// specification, with the down image taken from the on/down field and the up image from the
    /// off/up field.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "It's better to contain this rule here.")]
    internal class ButtonElement : RvdElementBase<ButtonItemSpecification>, IRVDButton
    {
        public ButtonElement(int id, ButtonItemSpecification specification)
            : base(id, specification)
        { }

        public string DownImage => Specification.OnOrDownImage;

        public string UpImage => Specification.OffOrUpImage;

        public int XDim => Specification.XDim;

        public int YDim => Specification.YDim;

        /// <summary>
        /// The function code is the layout counter value assigned in AddItem; a button arriving as
        /// the fifth item gets function code 5.
        /// </summary>
        public int FunctionCode => Id;
    }

    /// <summary>
    /// Background wrapper whose image comes from the specification's on/down image field.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "It's better to contain this rule here.")]
    internal class BackgroundElement : RvdElementBase<BackgroundItemSpecification>, IRVDBackground
    {
        public BackgroundElement(int id, BackgroundItemSpecification specification)
            : base(id, specification)
        { }

        public string BackgroundImage => Specification.OnOrDownImage;

        public int XOffset => Specification.XOffset;

        public int YOffset => Specification.YOffset;
    }

    /// <summary>
    /// General info wrapper that forwards blink and key-press times unchanged from its
    /// specification.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "It's better to contain this rule here.")]
    internal class GeneralInfoElement : RvdElementBase<GeneralInfoSpecification>, IRVDGeneralInfo
    {
        public GeneralInfoElement(int id, GeneralInfoSpecification specification)
            : base(id, specification)
        { }

        public int BlinkTime => Specification.BlinkTime;

        public int KeyPressedTime => Specification.KeyPressedTime;
    }

    /// <summary>
    /// Immutable status value: id, blinking and on flags are fixed at construction and only read
    /// afterwards.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "It's better to contain this rule here.")]
    internal class GraphicItemStatus : IRVDGraphicItemStatus
    {
        private readonly int _id;
        private readonly bool _isBlinking;
        private readonly bool _isOn;
        
        internal GraphicItemStatus(int id, bool isBlinking, bool isOn)
        {
            _id = id;
            _isBlinking = isBlinking;
            _isOn = isOn;
        }

        public int Id => _id;

        public bool IsBlinking => _isBlinking;

        public bool IsOn => _isOn;
    }

    /// <summary>
    /// Graphic item wrapper; the blink and on conditions used for address collection are reached
    /// through Specification.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "It's better to contain this rule here.")]
    internal class GraphicElement : RvdElementBase<GraphicItemSpecification>, IRVDGraphicItem
    {
        public GraphicElement(int id, GraphicItemSpecification specification)
            : base(id, specification)
        { }

        /// <summary>
        /// The on image reads the specification's on/down field.
        /// </summary>
        public string OnImage => Specification.OnOrDownImage;

        /// <summary>
        /// The blink image reads the off/up field, the same field a button uses for its up image.
        /// </summary>
        public string BlinkImage => Specification.OffOrUpImage;
    }

    /// <summary>
    /// Shared base that stores the id given by the layout and the typed specification; every
    /// position and type value is read from the specification on each access rather than copied.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "It's better to contain this rule here.")]
    internal abstract class RvdElementBase<T> : IRVDElement where T: PublicRVDItem
    {
        private int _id;
        private T _specification;

        public RvdElementBase(int id, T specification)
        {
            _id = id;
            _specification = specification;
        }

        /// <summary>
        /// Id
        /// </summary>
        public int Id => _id;

        /// <summary>
        /// Gets the X pos.
        /// </summary>
        /// <value>The X pos.</value>
        public int XPos => _specification.XPos;

        /// <summary>
        /// Gets the Y pos.
        /// </summary>
        /// <value>The Y pos.</value>
        public int YPos => _specification.YPos;

        /// <summary>
        /// Comes from the specification, so it matches the case in AddPublicRvdObject that created
        /// this element.
        /// </summary>
        public RVDType RVDType => _specification.RVDType;

        /// <summary>
        /// Exposed so derived wrappers and the layout can reach type-specific fields such as images
        /// and conditions.
        /// </summary>
        public T Specification => _specification;
    }
}
