/*
 * Registers the roll-a-ball view models and controllers in the IOC container. Each controller
 * property creates its instance the first time it is read. Load then registers a view model
 * manager before each controller. The root view model is registered last under "RollABallRoot",
 * the name the service injects.
 */
using uFrame.IOC;
using MatchThree;
using uFrame.MVVM;
using uFrame.Kernel;
using UniRx;

namespace MatchThree {
public class RollABallSystemLoaderBase : SystemLoader {
	private RollABallRootViewModel _RollABallRoot;

	private RollABallRootController _RollABallRootController;
	private RollABallBoardController _RollABallBoardController;
	private RollABallItemController _RollABallItemController;
	private RollABallHintArrowController _RollABallHintArrowController;
	private GameRootBaseController _GameRootBaseController;
				
	
	public RollABallSystemLoaderBase()
	{
	}

	/// <summary>
	/// The setter ignores its value, so the root is always the one created here through
	/// CreateViewModel.
	/// </summary>
	[Inject("RollABallRoot")]
	public virtual RollABallRootViewModel RollABallRoot
	{
		get {
			if (_RollABallRoot == null)
			{
				_RollABallRoot = this.CreateViewModel<RollABallRootViewModel>("RollABallRoot");
			}
			return _RollABallRoot;
		}
		set { }
	}
	
			
	[Inject()]
	public virtual RollABallRootController RollABallRootController
	{
		// Created through the container the first time it is read; the setter can supply one
		// first.
		get {
			if (_RollABallRootController == null)
			{
				_RollABallRootController = Container.CreateInstance(typeof(RollABallRootController)) as RollABallRootController;
			}
			return _RollABallRootController;
		}
		set {
			_RollABallRootController = value;
        }
	}
	
	[Inject()]
	public virtual RollABallBoardController RollABallBoardController
	{
		get {
			if (_RollABallBoardController == null)
			{
				_RollABallBoardController = Container.CreateInstance(typeof(RollABallBoardController)) as RollABallBoardController;
			}
			return _RollABallBoardController;
		}
		set {
			_RollABallBoardController = value;
        }
	}
	
	[Inject()]
	public virtual RollABallItemController RollABallItemController
	{
		get {
			if (_RollABallItemController == null)
			{
				_RollABallItemController = Container.CreateInstance(typeof(RollABallItemController)) as RollABallItemController;
			}
			return _RollABallItemController;
		}
		set {
			_RollABallItemController = value;
        }
	}
	
	[Inject()]
	public virtual RollABallHintArrowController RollABallHintArrowController
	{
		get {
			if (_RollABallHintArrowController == null)
			{
				_RollABallHintArrowController = Container.CreateInstance(typeof(RollABallHintArrowController)) as RollABallHintArrowController;
			}
			return _RollABallHintArrowController;
		}
		set {
			_RollABallHintArrowController = value;
        }
	}
	
	[Inject()]
	public virtual GameRootBaseController GameRootBaseController
	{
		get {
			if (_GameRootBaseController == null)
			{
				_GameRootBaseController = Container.CreateInstance(typeof(GameRootBaseController)) as GameRootBaseController;
			}
			return _GameRootBaseController;
		}
		set {
			_GameRootBaseController = value;
        }
	}
				
	/// <summary>
	/// Reading each controller property here creates the controller before it is registered.
	/// </summary>
	public override void Load()
	{
			this.RegisterViewModelManager<RollABallRootViewModel>(Container,new ViewModelManager<RollABallRootViewModel>());
			this.RegisterController<RollABallRootController>(Container, this.RollABallRootController);

			this.RegisterViewModelManager<RollABallBoardViewModel>(Container,new ViewModelManager<RollABallBoardViewModel>());
			this.RegisterController<RollABallBoardController>(Container, this.RollABallBoardController);

			this.RegisterViewModelManager<RollABallItemViewModel>(Container,new ViewModelManager<RollABallItemViewModel>());
			this.RegisterController<RollABallItemController>(Container, this.RollABallItemController);

			this.RegisterViewModelManager<RollABallHintArrowViewModel>(Container,new ViewModelManager<RollABallHintArrowViewModel>());
			this.RegisterController<RollABallHintArrowController>(Container, this.RollABallHintArrowController);

			this.RegisterViewModelManager<GameRootBaseViewModel>(Container,new ViewModelManager<GameRootBaseViewModel>());
			this.RegisterController<GameRootBaseController>(Container, this.GameRootBaseController);

			// Reading RollABallRoot here creates the root view model if it does not exist yet.
			this.RegisterViewModel<RollABallRootViewModel>(Container, RollABallRoot, "RollABallRoot");
	}
}
/// <summary>
/// Adds nothing to the base load.
/// </summary>
public class RollABallSystemLoader : RollABallSystemLoaderBase {
	
	public RollABallSystemLoader()
	{
	}
	
	public override void Load()
	{
		base.Load();
	}
}
}
