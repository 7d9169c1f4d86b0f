/*
 * Carries the inspector-set starting values for a board view model and copies them into a
 * RollABallBoardViewModel in InitializeViewModel. Bind then connects the model's Items collection
 * to child views, if _BindItems is set. Item views are created through ItemsCreateView, with
 * ItemsAdded and ItemsRemoved as hooks that subclasses override. The Execute methods wrap each
 * command, set its Sender to the bound board model, and push it into the matching RAB_ command
 * stream with OnNext. They all reach that model through RollABallBoard, so they only work once a
 * RollABallBoardViewModel is bound.
 */
using UnityEngine;
using UnityEngine.Serialization;
using uFrame.MVVM;

namespace MatchThree
{
    public class RollABallBoardViewBase : ViewBase
    {

        #region View Model Properties

        /// <summary>
        /// The underscored fields in this region are only seed values; once InitializeViewModel has
        /// run, the view model's own properties hold the live state.
        /// </summary>
        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public RollABallLevel _LevelDescriptor;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Boolean _IsPlaying;

        /// <summary>
        /// A view, not a model: InitializeViewModel swaps it for that view's
        /// RollABallItemViewModel.
        /// </summary>
        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public ViewBase _CurrentItem;

        /// <summary>
        /// Handled like _CurrentItem, but resolved to a RollABallHintArrowViewModel.
        /// </summary>
        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public ViewBase _HintArrow;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Int32 _CurrentHintStep;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Boolean _IsHinting;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Boolean _Busy;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public UnityEngine.Vector2 _BoardSize;

        
        #endregion


        #region Inspector Properties

        [UFGroup("Items")]
        [HideInInspector()]
        [SerializeField()]
        [FormerlySerializedAs("_Itemsparent")]
        protected Transform _ItemsParent = null;

        [UFGroup("Items")]
        [HideInInspector()]
        [SerializeField()]
        [FormerlySerializedAs("_ItemsviewFirst")]
        protected bool _ItemsViewFirst = false;

        /// <summary>
        /// This field has no SerializeField attribute, but Unity still serializes it because it is
        /// public. When false, Bind skips the Items collection completely.
        /// </summary>
        [UFGroup("Items")]
        [HideInInspector()]
        [UFToggleGroup("Items")]
        public bool _BindItems = true;

        #endregion


     
        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }

        public override System.Type ViewModelType
        {
            get
            {
                return typeof(RollABallBoardViewModel);
            }
        }
     
        public RollABallBoardViewModel RollABallBoard
        {
            get
            {
                // A direct cast, so this throws InvalidCastException if another view model type is
                // bound, and returns null while none is bound.
                return (RollABallBoardViewModel)this.ViewModelObject;
            }
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            // A direct cast: passing a model of any other type throws here, before any field is
            // copied.
            var typedModel = (RollABallBoardViewModel)model;

            typedModel.LevelDescriptor = this._LevelDescriptor;
            typedModel.IsPlaying = this._IsPlaying;
            // A null view gives null. A view whose model is not a RollABallItemViewModel also
            // gives null, because of the as cast, rather than throwing.
            typedModel.CurrentItem = this._CurrentItem == null ? null : uFrame.MVVM.Services.ViewService.FetchViewModel(this._CurrentItem) as RollABallItemViewModel;
            typedModel.HintArrow = this._HintArrow == null ? null : uFrame.MVVM.Services.ViewService.FetchViewModel(this._HintArrow) as RollABallHintArrowViewModel;
            typedModel.CurrentHintStep = this._CurrentHintStep;
            typedModel.IsHinting = this._IsHinting;
            typedModel.Busy = this._Busy;
            typedModel.BoardSize = this._BoardSize;
        }

        public override void Bind()
        {
            // The base Bind runs first, so the framework's own bindings are in place before the
            // Items collection is attached.
            base.Bind();
		    if (this._BindItems)
		    {
		         // ItemsCreateView builds each child view. ItemsAdded and ItemsRemoved are called
		         // as views come and go, and new views go under _ItemsParent.
		         uFrame.MVVM.Bindings.ViewBindings.BindToViewCollection<RollABallItemViewModel>(this, this.RollABallBoard.Items, ItemsCreateView, ItemsAdded, ItemsRemoved, this._ItemsParent, this._ItemsViewFirst);
		    }
        }

        public virtual ViewBase ItemsCreateView(ViewModel viewModel)	
		{
		    // Subclasses can override this to pick a different prefab or view per item model.
		    return this.InstantiateView(viewModel);
		}
	
		public virtual void ItemsAdded(ViewBase view)
		{
		}
		
		public virtual void ItemsRemoved(ViewBase view)
		{
		}
		
        #region Command Methods
        
        public virtual void ExecuteRAB_InitItems()
        {
            // The parameterless Execute methods each build a fresh command whose only field set is
            // Sender.
            RollABallBoard.RAB_InitItems.OnNext(new RAB_InitItemsCommand() {Sender = RollABallBoard});
        }
    
        public virtual void ExecuteRAB_Win()
        {
            RollABallBoard.RAB_Win.OnNext(new RAB_WinCommand() {Sender = RollABallBoard});
        }
    
        public virtual void ExecuteRAB_DoHint()
        {
            RollABallBoard.RAB_DoHint.OnNext(new RAB_DoHintCommand() {Sender = RollABallBoard});
        }
    
        public virtual void ExecuteRAB_DoUndo()
        {
            RollABallBoard.RAB_DoUndo.OnNext(new RAB_DoUndoCommand() {Sender = RollABallBoard});
        }
    
        public virtual void ExecuteRAB_DoRoll()
        {
            RollABallBoard.RAB_DoRoll.OnNext(new RAB_DoRollCommand() {Sender = RollABallBoard});
        }

        public virtual void ExecuteRAB_InitItems(RAB_InitItemsCommand command)
        {
            // Any Sender the caller already set is overwritten. The same holds for every overload
            // that takes a command.
            command.Sender = RollABallBoard;
            RollABallBoard.RAB_InitItems.OnNext(command);
        }
    
        public virtual void ExecuteRAB_MoveItem(RAB_MoveItemCommand command)
        {
            command.Sender = RollABallBoard;
            RollABallBoard.RAB_MoveItem.OnNext(command);
        }
    
        public virtual void ExecuteRAB_Win(RAB_WinCommand command)
        {
            command.Sender = RollABallBoard;
            RollABallBoard.RAB_Win.OnNext(command);
        }
    
        public virtual void ExecuteRAB_MouseOnItem(RAB_MouseOnItemCommand command)
        {
            command.Sender = RollABallBoard;
            RollABallBoard.RAB_MouseOnItem.OnNext(command);
        }
    
        public virtual void ExecuteRAB_DoHint(RAB_DoHintCommand command)
        {
            command.Sender = RollABallBoard;
            RollABallBoard.RAB_DoHint.OnNext(command);
        }
    
        public virtual void ExecuteRAB_DoUndo(RAB_DoUndoCommand command)
        {
            command.Sender = RollABallBoard;
            RollABallBoard.RAB_DoUndo.OnNext(command);
        }
    
        public virtual void ExecuteRAB_DoRoll(RAB_DoRollCommand command)
        {
            command.Sender = RollABallBoard;
            RollABallBoard.RAB_DoRoll.OnNext(command);
        }
    
        public virtual void ExecuteRAB_MoveItem(RAB_DirectionEnum arg)
        {
            // MoveItem and MouseOnItem take their payload as Argument, so these overloads wrap a
            // bare value into a new command.
            RollABallBoard.RAB_MoveItem.OnNext(new RAB_MoveItemCommand() {Sender = RollABallBoard, Argument = arg});
        }
    
        public virtual void ExecuteRAB_MouseOnItem(RollABallItemViewModel arg)
        {
            RollABallBoard.RAB_MouseOnItem.OnNext(new RAB_MouseOnItemCommand() {Sender = RollABallBoard, Argument = arg});
        }
    
        #endregion
    }
}
