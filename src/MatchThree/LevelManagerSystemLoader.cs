/*
 * Wires a level-selection screen into a uFrame MVVM container and defines the view models it binds
 * to. The loader's Load registers a view-model manager and a controller for each of five
 * view-model kinds, then registers one shared LevelSelectRoot instance under the name
 * "LevelSelectRoot". The root holds category groups, which hold categories, and pages, which hold
 * level slots; GetLevelSlot maps a flat level index onto a page and a slot, creating pages on
 * demand through the injected page and slot controllers. Every view model builds its observable
 * properties, collections and signals in Bind, so Bind must run before any value accessor, Read,
 * Write or Execute call. Read and Write mirror each other key by key, and object references and
 * child collections are written or read only when the stream is in deep mode.
 */
using System;
using UnityEngine;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Invert.Data;
using Invert.MVVM;

namespace MatchThree
{
    /// <summary>
    /// Each controller property is built lazily through Container.CreateInstance on first read and
    /// kept in its backing field, so Load and any later reader share one instance per controller
    /// type; the setters let injection replace that instance.
    /// </summary>
    public class LevelManagerSystemLoaderBase : SystemLoader
    { 
	    /// <summary>
	    /// Backing field for the root view model; it is filled on the first read of LevelSelectRoot
	    /// and never by assignment, since that property's setter discards its value.
	    /// </summary>
	    private LevelSelectRootViewModel _LevelSelectRoot;
	    private LevelSelectRootController _LevelSelectRootController;
	    private LevelSlotController _LevelSlotController;
	    private CategoryController _CategoryController;
	    private PageController _PageController;
	    private CategoryGroupController _CategoryGroupController;

        /// <summary>
        /// The injection name matches the name used in Load's final registration. Because the
        /// setter is empty, an injected or assigned value is dropped, and the getter keeps
        /// returning the instance it built itself with CreateViewModel.
        /// </summary>
        [Inject("LevelSelectRoot")]
        public virtual LevelSelectRootViewModel LevelSelectRoot
        {
            get
            {
                if (_LevelSelectRoot == null)
                    _LevelSelectRoot = this.CreateViewModel<LevelSelectRootViewModel>("LevelSelectRoot");
                return _LevelSelectRoot;
            }
            set { }
        }
        /// <summary>
        /// Returns the held instance if there is one; otherwise it asks the container to construct
        /// one. The "as" cast yields null rather than throwing if the created object is not this
        /// type, and since the field then stays null, the next read tries again.
        /// </summary>
        [Inject]
        public virtual LevelSelectRootController LevelSelectRootController
        {
            get
            {
                if (_LevelSelectRootController == null)
                    _LevelSelectRootController = Container.CreateInstance(typeof(LevelSelectRootController)) as LevelSelectRootController;
                return _LevelSelectRootController;
            }
            set { _LevelSelectRootController = value; }
        }
        [Inject]
        public virtual LevelSlotController LevelSlotController
        {
            get
            {
                if (_LevelSlotController == null)
                    _LevelSlotController = Container.CreateInstance(typeof(LevelSlotController)) as LevelSlotController;
                return _LevelSlotController;
            }
            set { _LevelSlotController = value; }
        }
        [Inject]
        public virtual CategoryController CategoryController
        {
            get
            {
                if (_CategoryController == null)
                    _CategoryController = Container.CreateInstance(typeof(CategoryController)) as CategoryController;
                return _CategoryController;
            }
            set { _CategoryController = value; }
        }
        [Inject]
        public virtual PageController PageController
        {
            get
            {
                if (_PageController == null)
                    _PageController = Container.CreateInstance(typeof(PageController)) as PageController;
                return _PageController;
            }
            set { _PageController = value; }
        }
        [Inject]
        public virtual CategoryGroupController CategoryGroupController
        {
            get
            {
                if (_CategoryGroupController == null)
                    _CategoryGroupController = Container.CreateInstance(typeof(CategoryGroupController)) as CategoryGroupController;
                return _CategoryGroupController;
            }
            set { _CategoryGroupController = value; }
        }
        /// <summary>
        /// Reading each controller property here triggers its lazy creation before the instance is
        /// handed to the container. Each view-model type has its manager registered just before its
        /// controller.
        /// </summary>
        public override void Load()
        {
            Container.RegisterViewModelManager<LevelSelectRootViewModel>(new ViewModelManager<LevelSelectRootViewModel>());
            Container.RegisterController<LevelSelectRootController>(LevelSelectRootController);
            Container.RegisterViewModelManager<LevelSlotViewModel>(new ViewModelManager<LevelSlotViewModel>());
            Container.RegisterController<LevelSlotController>(LevelSlotController);
            Container.RegisterViewModelManager<CategoryViewModel>(new ViewModelManager<CategoryViewModel>());
            Container.RegisterController<CategoryController>(CategoryController);
            Container.RegisterViewModelManager<PageViewModel>(new ViewModelManager<PageViewModel>());
            Container.RegisterController<PageController>(PageController);
            Container.RegisterViewModelManager<CategoryGroupViewModel>(new ViewModelManager<CategoryGroupViewModel>());
            Container.RegisterController<CategoryGroupController>(CategoryGroupController);

            // Reading LevelSelectRoot here creates the root view model if nothing has yet, and
            // registers it under the same name its Inject attribute asks for, so later injections
            // of that name receive this one instance.
            Container.RegisterViewModel<LevelSelectRootViewModel>(LevelSelectRoot, "LevelSelectRoot");
        }
    }
    /// <summary>
    /// Adds nothing beyond the base registrations; code added here should keep the base.Load call
    /// first, so controllers and the root exist before anything uses them.
    /// </summary>
    public class LevelManagerSystemLoader : LevelManagerSystemLoaderBase
    { 
        public override void Load()
        {
            base.Load();
		
        }
    }
    /// <summary>
    /// Root state of the screen: the current category, a popup flag, the page size, and two child
    /// collections.
    /// </summary>
    public class LevelSelectRootViewModelBase : ViewModel
    {
	    /// <summary>
	    /// These wrappers stay null until Bind runs. The plain accessors below dereference them, so
	    /// reading CurrentCategory, DisplayPopup or MaxLevelInAPage before Bind throws
	    /// NullReferenceException.
	    /// </summary>
	    private P<CategoryViewModel> _CurrentCategoryProperty;
	    private P<Boolean> _DisplayPopupProperty;
	    /// <summary>
	    /// Page size: the number of level slots on each page, used as both divisor and modulus when
	    /// GetLevelSlot splits a flat level index.
	    /// </summary>
	    private P<Int32> _MaxLevelInAPageProperty;
	    private ModelCollection<CategoryGroupViewModel> _CategoryGroups;
	    private ModelCollection<PageViewModel> _Pages;


        public LevelSelectRootViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
    
        public virtual P<CategoryViewModel> CurrentCategoryProperty
        {
            get { return _CurrentCategoryProperty; }
            set { _CurrentCategoryProperty = value;  }
        }
        public virtual P<Boolean> DisplayPopupProperty
        {
            get { return _DisplayPopupProperty; }
            set { _DisplayPopupProperty = value;  }
        }
        public virtual P<Int32> MaxLevelInAPageProperty
        {
            get { return _MaxLevelInAPageProperty; }
            set { _MaxLevelInAPageProperty = value;  }
        }
        public virtual CategoryViewModel CurrentCategory
        {
            get { return CurrentCategoryProperty.Value; }
            set { CurrentCategoryProperty.Value = value;  }
        }
        public virtual Boolean DisplayPopup
        {
            get { return DisplayPopupProperty.Value; }
            set { DisplayPopupProperty.Value = value;  }
        }
        public virtual Int32 MaxLevelInAPage
        {
            get { return MaxLevelInAPageProperty.Value; }
            set { MaxLevelInAPageProperty.Value = value;  }
        }
        public virtual ModelCollection<CategoryGroupViewModel> CategoryGroups
        {
            get { return _CategoryGroups; }
            set { _CategoryGroups = value;  }
        }
        public virtual ModelCollection<PageViewModel> Pages
        {
            get { return _Pages; }
            set { _Pages = value;  }
        }

        /// <summary>
        /// The names given to the wrappers are the same strings used as serialization keys in Read
        /// and Write.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            _CurrentCategoryProperty = new P<CategoryViewModel>(this, "CurrentCategory");
            _DisplayPopupProperty = new P<Boolean>(this, "DisplayPopup");
            _MaxLevelInAPageProperty = new P<Int32>(this, "MaxLevelInAPage");
            _CategoryGroups = new ModelCollection<CategoryGroupViewModel>(this, "CategoryGroups");
            _Pages = new ModelCollection<PageViewModel>(this, "Pages");
        }

        /// <summary>
        /// Keys are read in the order Write writes them. The category reference and both
        /// collections are read only in deep mode; otherwise they keep their current contents. In
        /// deep mode each collection is cleared before it is refilled, so reading twice does not
        /// duplicate entries.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            if (stream.DeepSerialize)
            {
                CurrentCategory = stream.DeserializeObject<CategoryViewModel>("CurrentCategory");
            }
            DisplayPopup = stream.DeserializeBool("DisplayPopup");
            MaxLevelInAPage = stream.DeserializeInt("MaxLevelInAPage");
            if (stream.DeepSerialize)
            {
                CategoryGroups.Clear();
                CategoryGroups.AddRange(stream.DeserializeObjectArray<CategoryGroupViewModel>("CategoryGroups"));
            }
            if (stream.DeepSerialize)
            {
                Pages.Clear();
                Pages.AddRange(stream.DeserializeObjectArray<PageViewModel>("Pages"));
            }
        }

        /// <summary>
        /// A shallow stream gets only DisplayPopup and MaxLevelInAPage; the current category and
        /// both collections need DeepSerialize.
        /// </summary>
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            if (stream.DeepSerialize)
            {
                stream.SerializeObject("CurrentCategory", CurrentCategory);
            }
            stream.SerializeBool("DisplayPopup", DisplayPopup);
            stream.SerializeInt("MaxLevelInAPage", MaxLevelInAPage);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<CategoryGroupViewModel>("CategoryGroups", CategoryGroups);
            }
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<PageViewModel>("Pages", Pages);
            }
        }

        /// <summary>
        /// Adds no commands of its own, because the root declares no signals.
        /// </summary>
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // The first flag is set for the category reference and the two collections, and the
            // second flag only for the collections, which is the same pattern the other view
            // models in this file follow.
            list.Add(new ViewModelPropertyInfo(_CurrentCategoryProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(_DisplayPopupProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_MaxLevelInAPageProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_CategoryGroups, true, true, false, false));
            list.Add(new ViewModelPropertyInfo(_Pages, true, true, false, false));
        }
    }
    /// <summary>
    /// Adds page lookup and on-demand page creation on top of the generated root state.
    /// </summary>
    public class LevelSelectRootViewModel : LevelSelectRootViewModelBase
    {

        /// <summary>
        /// Filled by injection. GetPageOfLevel calls CreatePage on it only when a page must be
        /// added, so a missing injection shows up only then.
        /// </summary>
        [Inject]
	    public PageController PageController;
	    /// <summary>
	    /// Filled by injection; it supplies the empty slots that GetPageOfLevel puts on each new
	    /// page.
	    /// </summary>
	    [Inject]
	    public LevelSlotController LevelSlotController;

        public LevelSelectRootViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    
        /// <summary>
        /// ToList copies Pages before filtering, and the result is a new list, so adding to or
        /// removing from it leaves Pages unchanged. An empty Pages gives an empty list.
        /// </summary>
        public List<PageViewModel> ActivePages()
        {
            return Pages.ToList().Where(page => page.Active).ToList();
        }
        /// <summary>
        /// Returns the slot for a zero-based level index. It creates the missing pages, with empty
        /// slots, when the page is not yet held. MaxLevelInAPage must be above zero, because the integer
        /// modulo below throws DivideByZeroException on zero.
        /// </summary>
        public LevelSlotViewModel GetLevelSlot(int levelIndex)
        {
            // With MaxLevelInAPage 10, level 23 gives slot 3 on page 2, and level 9 gives slot 9
            // on page 0.
            var slotIndex = levelIndex % MaxLevelInAPage;
            return GetPageOfLevel(levelIndex).LevelSlots[slotIndex];
        }

        /// <summary>
        /// Turns a level index into a page, growing Pages when the index lies past the last held
        /// page. Each call adds at most one page and then calls itself again, so the recursion
        /// depth equals the number of pages still missing.
        /// </summary>
        private PageViewModel GetPageOfLevel(int levelIndex)
        {

            // The float division followed by a floor equals integer division for non-negative
            // indexes: level 23 with 10 per page gives 2.3, floored to 2.
            var pageIndex = Mathf.FloorToInt((float)levelIndex / MaxLevelInAPage);
            // With three pages held and pageIndex 2, the held page is returned at once and nothing
            // is created.
            if (pageIndex < Pages.Count)
            {
                return Pages[pageIndex];
            }

            // A new page is appended at the end of Pages, so it gets index Pages.Count. Pages are
            // appended until one sits at pageIndex.
            var page = PageController.CreatePage();
            // A new page starts active, so ActivePages includes it, while its slots start
            // inactive.
            page.Active = true;
            Pages.Add(page);

            // Exactly MaxLevelInAPage slots are added, so any slotIndex from GetLevelSlot, which
            // lies from 0 to MaxLevelInAPage minus 1, is in range on a page made here. Pages read
            // from a stream hold whatever slot count was saved.
            for (int i = 0; i < MaxLevelInAPage; i++)
            {
                var slot = LevelSlotController.CreateLevelSlot();
                slot.Active = false;
                page.LevelSlots.Add(slot);
            }
            // Trace with 10 per page, level 23 and one held page: this call adds page 1 and
            // recurses, the next call adds page 2 and recurses, and the third finds pageIndex 2
            // below a Count of 3 and returns that page.
            return GetPageOfLevel(levelIndex);
        }
    }
    /// <summary>
    /// State of one level button: visibility, level id, star count, unlock state, score, and two
    /// signals.
    /// </summary>
    public class LevelSlotViewModelBase : ViewModel
    {
	    private P<Boolean> _ActiveProperty;
	    private P<Int32> _LevelIdProperty;
	    private P<Int32> _nStarProperty;
	    private P<Boolean> _IsUnlockedProperty;
	    private P<Int32> _ScoreProperty;
        /// <summary>
        /// Signals are created in Bind; the Execute methods below call OnNext on them, so executing
        /// before Bind throws NullReferenceException.
        /// </summary>
        private Signal<UpdateLevelSlotViewCommand> _UpdateLevelSlotView;
        private Signal<LevelSelectCommand> _LevelSelect;


        public LevelSlotViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
    
        public virtual P<Boolean> ActiveProperty
        {
            get { return _ActiveProperty; }
            set { _ActiveProperty = value;  }
        }
        public virtual P<Int32> LevelIdProperty
        {
            get { return _LevelIdProperty; }
            set { _LevelIdProperty = value;  }
        }
        public virtual P<Int32> nStarProperty
        {
            get { return _nStarProperty; }
            set { _nStarProperty = value;  }
        }
        public virtual P<Boolean> IsUnlockedProperty
        {
            get { return _IsUnlockedProperty; }
            set { _IsUnlockedProperty = value;  }
        }
        public virtual P<Int32> ScoreProperty
        {
            get { return _ScoreProperty; }
            set { _ScoreProperty = value;  }
        }
        public virtual Boolean Active
        {
            get { return ActiveProperty.Value; }
            set { ActiveProperty.Value = value;  }
        }
        public virtual Int32 LevelId
        {
            get { return LevelIdProperty.Value; }
            set { LevelIdProperty.Value = value;  }
        }
        public virtual Int32 nStar
        {
            get { return nStarProperty.Value; }
            set { nStarProperty.Value = value;  }
        }
        public virtual Boolean IsUnlocked
        {
            get { return IsUnlockedProperty.Value; }
            set { IsUnlockedProperty.Value = value;  }
        }
        public virtual Int32 Score
        {
            get { return ScoreProperty.Value; }
            set { ScoreProperty.Value = value;  }
        }
        public virtual Signal<UpdateLevelSlotViewCommand> UpdateLevelSlotView
        {
            get { return _UpdateLevelSlotView; }
            set { _UpdateLevelSlotView = value;  }
        }
        public virtual Signal<LevelSelectCommand> LevelSelect
        {
            get { return _LevelSelect; }
            set { _LevelSelect = value;  }
        }

        /// <summary>
        /// Signals are created before the property wrappers, after the base Bind call; all of them
        /// are null until this method runs.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            UpdateLevelSlotView = new Signal<UpdateLevelSlotViewCommand>(this);
            LevelSelect = new Signal<LevelSelectCommand>(this);
            _ActiveProperty = new P<Boolean>(this, "Active");
            _LevelIdProperty = new P<Int32>(this, "LevelId");
            _nStarProperty = new P<Int32>(this, "nStar");
            _IsUnlockedProperty = new P<Boolean>(this, "IsUnlocked");
            _ScoreProperty = new P<Int32>(this, "Score");
        }
    
        /// <summary>
        /// Each call pushes a new command object through the signal and carries no argument.
        /// </summary>
        public virtual void ExecuteUpdateLevelSlotView()
        {
            UpdateLevelSlotView.OnNext(new UpdateLevelSlotViewCommand());
        }
        public virtual void ExecuteLevelSelect()
        {
            LevelSelect.OnNext(new LevelSelectCommand());
        }

        /// <summary>
        /// All five values are plain scalars, so they are read in every mode, in the same order
        /// Write uses.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            Active = stream.DeserializeBool("Active");
            LevelId = stream.DeserializeInt("LevelId");
            nStar = stream.DeserializeInt("nStar");
            IsUnlocked = stream.DeserializeBool("IsUnlocked");
            Score = stream.DeserializeInt("Score");
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("Active", Active);
            stream.SerializeInt("LevelId", LevelId);
            stream.SerializeInt("nStar", nStar);
            stream.SerializeBool("IsUnlocked", IsUnlocked);
            stream.SerializeInt("Score", Score);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // ParameterType is void for both commands, matching the parameterless Execute methods
            // above.
            list.Add(new ViewModelCommandInfo("UpdateLevelSlotView", UpdateLevelSlotView) { ParameterType = typeof (void) });
            list.Add(new ViewModelCommandInfo("LevelSelect", LevelSelect) { ParameterType = typeof (void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_ActiveProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_LevelIdProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_nStarProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_IsUnlockedProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ScoreProperty, false, false, false, false));
        }
    }
    /// <summary>
    /// Adds only a constructor; the slots on each page come from
    /// LevelSlotController.CreateLevelSlot in GetPageOfLevel.
    /// </summary>
    public class LevelSlotViewModel : LevelSlotViewModelBase
    {

        public LevelSlotViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
    /// <summary>
    /// State of one category: id, descriptor, unlock state, progress, play mode, and a select
    /// signal.
    /// </summary>
    public class CategoryViewModelBase : ViewModel
    {
	    private P<Int32> _IdProperty;
	    /// <summary>
	    /// The descriptor is held in memory only: Read and Write skip it, so it is not restored
	    /// from a stream.
	    /// </summary>
	    private P<CategoryBase> _DescriptorProperty;
	    private P<Boolean> _IsUnlockedProperty;
	    private P<Int32> _ProgressProperty;
	    private P<CategoryPlayMode> _PlayModeProperty;
        private Signal<CategorySelectCommand> _CategorySelect;


        public CategoryViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
    
        public virtual P<Int32> IdProperty
        {
            get { return _IdProperty; }
            set { _IdProperty = value;  }
        }
        public virtual P<CategoryBase> DescriptorProperty
        {
            get { return _DescriptorProperty; }
            set { _DescriptorProperty = value;  }
        }
        public virtual P<Boolean> IsUnlockedProperty
        {
            get { return _IsUnlockedProperty; }
            set { _IsUnlockedProperty = value;  }
        }
        public virtual P<Int32> ProgressProperty
        {
            get { return _ProgressProperty; }
            set { _ProgressProperty = value;  }
        }
        public virtual P<CategoryPlayMode> PlayModeProperty
        {
            get { return _PlayModeProperty; }
            set { _PlayModeProperty = value;  }
        }
        public virtual Int32 Id
        {
            get { return IdProperty.Value; }
            set { IdProperty.Value = value;  }
        }
        public virtual CategoryBase Descriptor
        {
            get { return DescriptorProperty.Value; }
            set { DescriptorProperty.Value = value;  }
        }
        public virtual Boolean IsUnlocked
        {
            get { return IsUnlockedProperty.Value; }
            set { IsUnlockedProperty.Value = value;  }
        }
        public virtual Int32 Progress
        {
            get { return ProgressProperty.Value; }
            set { ProgressProperty.Value = value;  }
        }
        public virtual CategoryPlayMode PlayMode
        {
            get { return PlayModeProperty.Value; }
            set { PlayModeProperty.Value = value;  }
        }
        public virtual Signal<CategorySelectCommand> CategorySelect
        {
            get { return _CategorySelect; }
            set { _CategorySelect = value;  }
        }

        /// <summary>
        /// Creates the select signal and the five property wrappers; until this runs, every
        /// accessor and ExecuteCategorySelect would dereference null.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            CategorySelect = new Signal<CategorySelectCommand>(this);
            _IdProperty = new P<Int32>(this, "Id");
            _DescriptorProperty = new P<CategoryBase>(this, "Descriptor");
            _IsUnlockedProperty = new P<Boolean>(this, "IsUnlocked");
            _ProgressProperty = new P<Int32>(this, "Progress");
            _PlayModeProperty = new P<CategoryPlayMode>(this, "PlayMode");
        }
    
        public virtual void ExecuteCategorySelect()
        {
            CategorySelect.OnNext(new CategorySelectCommand());
        }

        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            Id = stream.DeserializeInt("Id");
            IsUnlocked = stream.DeserializeBool("IsUnlocked");
            Progress = stream.DeserializeInt("Progress");
            // The enum is stored as its integer value and Write uses the matching cast, so
            // renumbering the CategoryPlayMode members changes what previously stored numbers
            // mean.
            PlayMode = ((CategoryPlayMode)(stream.DeserializeInt("PlayMode")));
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("Id", Id);
            stream.SerializeBool("IsUnlocked", IsUnlocked);
            stream.SerializeInt("Progress", Progress);
            stream.SerializeInt("PlayMode", ((int)(PlayMode)));
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("CategorySelect", CategorySelect) { ParameterType = typeof (void) });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_IdProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_DescriptorProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_IsUnlockedProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ProgressProperty, false, false, false, false));
            // PlayMode is the only entry with the third flag set, and the only enum-typed property
            // in this file.
            list.Add(new ViewModelPropertyInfo(_PlayModeProperty, false, false, true, false));
        }
    }
    public class CategoryViewModel : CategoryViewModelBase
    {

        public CategoryViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
    /// <summary>
    /// State of one page: an active flag and its level slots.
    /// </summary>
    public class PageViewModelBase : ViewModel
    {
	    private P<Boolean> _ActiveProperty;
	    private ModelCollection<LevelSlotViewModel> _LevelSlots;


        public PageViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
    
        public virtual P<Boolean> ActiveProperty
        {
            get { return _ActiveProperty; }
            set { _ActiveProperty = value;  }
        }
        public virtual Boolean Active
        {
            get { return ActiveProperty.Value; }
            set { ActiveProperty.Value = value;  }
        }
        public virtual ModelCollection<LevelSlotViewModel> LevelSlots
        {
            get { return _LevelSlots; }
            set { _LevelSlots = value;  }
        }

        public override void Bind()
        {
            base.Bind();
            _ActiveProperty = new P<Boolean>(this, "Active");
            _LevelSlots = new ModelCollection<LevelSlotViewModel>(this, "LevelSlots");
        }

        /// <summary>
        /// Active is read in every mode; the slot list is replaced only in deep mode and cleared
        /// first, so entries are not doubled.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            Active = stream.DeserializeBool("Active");
            if (stream.DeepSerialize)
            {
                LevelSlots.Clear();
                LevelSlots.AddRange(stream.DeserializeObjectArray<LevelSlotViewModel>("LevelSlots"));
            }
        }

        /// <summary>
        /// Shallow streams carry only Active; the slots, with their scores and stars, are written
        /// only in deep mode.
        /// </summary>
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("Active", Active);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<LevelSlotViewModel>("LevelSlots", LevelSlots);
            }
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_ActiveProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_LevelSlots, true, true, false, false));
        }
    }
    /// <summary>
    /// Adds only a constructor; pages are made by PageController.CreatePage in GetPageOfLevel.
    /// </summary>
    public class PageViewModel : PageViewModelBase
    {

        public PageViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
    public class CategoryGroupViewModelBase : ViewModel
    {
	    /// <summary>
	    /// Name is created in Bind, but neither Read nor Write touches it, so after a stream is
	    /// read Name keeps whatever value it held before.
	    /// </summary>
	    private P<String> _NameProperty;
	    private P<Int32> _GroupIdProperty;
	    private ModelCollection<CategoryViewModel> _Categories;


        public CategoryGroupViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
    
        public virtual P<String> NameProperty
        {
            get { return _NameProperty; }
            set { _NameProperty = value;  }
        }
        public virtual P<Int32> GroupIdProperty
        {
            get { return _GroupIdProperty; }
            set { _GroupIdProperty = value;  }
        }
        public virtual String Name
        {
            get { return NameProperty.Value; }
            set { NameProperty.Value = value;  }
        }
        public virtual Int32 GroupId
        {
            get { return GroupIdProperty.Value; }
            set { GroupIdProperty.Value = value;  }
        }
        public virtual ModelCollection<CategoryViewModel> Categories
        {
            get { return _Categories; }
            set { _Categories = value;  }
        }

        public override void Bind()
        {
            base.Bind();
            _NameProperty = new P<String>(this, "Name");
            _GroupIdProperty = new P<Int32>(this, "GroupId");
            _Categories = new ModelCollection<CategoryViewModel>(this, "Categories");
        }

        /// <summary>
        /// GroupId is read in every mode; the categories are read only in deep mode and cleared
        /// before the refill.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            GroupId = stream.DeserializeInt("GroupId");
            if (stream.DeepSerialize)
            {
                Categories.Clear();
                Categories.AddRange(stream.DeserializeObjectArray<CategoryViewModel>("Categories"));
            }
        }

        /// <summary>
        /// Mirrors Read: GroupId always, categories only in deep mode, and Name in neither case.
        /// </summary>
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("GroupId", GroupId);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<CategoryViewModel>("Categories", Categories);
            }
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_NameProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_GroupIdProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_Categories, true, true, false, false));
        }
    }
    /// <summary>
    /// Adds only a constructor to the generated group state.
    /// </summary>
    public class CategoryGroupViewModel : CategoryGroupViewModelBase
    {

        public CategoryGroupViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
