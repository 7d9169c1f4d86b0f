/*
 * Passes the item view model to the base controller's setup without adding behavior.
 */
using MatchThree;
using UniRx;
using UnityEngine;

namespace MatchThree {
public class RollABallItemController : RollABallItemControllerBase 
{	
	public override void InitializeRollABallItem(RollABallItemViewModel viewModel)
	{
		base.InitializeRollABallItem(viewModel);
	}
}
}
