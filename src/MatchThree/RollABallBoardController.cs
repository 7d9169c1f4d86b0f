using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using UniRx;
using MatchThree;

namespace MatchThree
{
    public class RollABallBoardController : RollABallBoardControllerBase
    {
        [Inject]
        public RollABallItemController RollABallItemController;

        /// <summary>
        /// The moves made since the board was set up, the last on top: the tile and the free cell
        /// it went into.
        /// </summary>
        private readonly Stack<KeyValuePair<RollABallItemViewModel, RollABallItemViewModel>> _moves = new Stack<KeyValuePair<RollABallItemViewModel, RollABallItemViewModel>>();

        /// <summary>
        /// Lays out the level's scrambled board, one item per cell.
        /// </summary>
        public override void RAB_InitItems(RollABallBoardViewModel viewModel)
        {
            base.RAB_InitItems(viewModel);
            var level = viewModel.LevelDescriptor;
            Point.TotalCols = level.Cols;
            Point.TotalRows = level.Rows;
            _moves.Clear();
            viewModel.IsHinting = false;
            viewModel.Busy = false;
            viewModel.CurrentItem = null;
            viewModel.Items.Clear();
            var cells = level.InitItems();
            for (int i = 0; i < cells.Length; i++)
            {
                var item = RollABallItemController.CreateRollABallItem();
                item.Id = i;
                item.Point = level.GetPointFromIndex(i);
                item.Bitmask = cells[i].Bitmask;
                item.Type = cells[i].TileType;
                item.Active = true;
                item.Display = true;
                viewModel.Items.Add(item);
            }
        }

        public override void RAB_MouseOnItem(RollABallBoardViewModel viewModel, RollABallItemViewModel arg)
        {
            base.RAB_MouseOnItem(viewModel, arg);
            viewModel.CurrentItem = arg;
        }

        /// <summary>
        /// Moves the current tile; when that joins the paths, the ball rolls.
        /// </summary>
        public override void RAB_MoveItem(RollABallBoardViewModel viewModel, RAB_DirectionEnum arg)
        {
            base.RAB_MoveItem(viewModel, arg);
            if (viewModel.IsPlaying && !viewModel.IsHinting && !viewModel.Busy && Move(viewModel, viewModel.CurrentItem, (int)arg) && viewModel.IsWin())
            {
                viewModel.RAB_DoRoll.Publish();
            }
        }

        /// <summary>
        /// Moves a movable tile into the free cell next to it in that direction and counts the move.
        /// </summary>
        private bool Move(RollABallBoardViewModel board, RollABallItemViewModel item, int direction)
        {
            if (item == null || item.Type != ItemType.Normal || !board.MovableAtDirection(item.Point, direction))
                return false;
            var offset = RollABallHelper.directionPoints[direction];
            var to = new Point(item.Point.Col + offset.Col, item.Point.Row + offset.Row);
            var free = board.Items.First(x => x.Active && x.Point == to);
            Swap(item, free);
            _moves.Push(new KeyValuePair<RollABallItemViewModel, RollABallItemViewModel>(item, free));
            RollABallRoot.nMoves += 1;
            return true;
        }

        private static void Swap(RollABallItemViewModel a, RollABallItemViewModel b)
        {
            var point = a.Point;
            a.Point = b.Point;
            b.Point = point;
        }

        /// <summary>
        /// Takes back the last move, and its count.
        /// </summary>
        public override void RAB_DoUndo(RollABallBoardViewModel viewModel)
        {
            base.RAB_DoUndo(viewModel);
            if (_moves.Count == 0) return;
            var move = _moves.Pop();
            Swap(move.Key, move.Value);
            RollABallRoot.nMoves -= 1;
        }

        public override void RAB_DoHint(RollABallBoardViewModel viewModel)
        {
            base.RAB_DoHint(viewModel);
            Observable.FromCoroutine(() => PlayHint(viewModel)).Subscribe();
        }

        /// <summary>
        /// Plays the hint steps from the reset board, the arrow on each move before it is made.
        /// </summary>
        private IEnumerator PlayHint(RollABallBoardViewModel board)
        {
            board.IsHinting = true;
            for (int step = 0; step < board.LevelDescriptor.HintSteps.Count; step++)
            {
                board.CurrentHintStep = step;
                var from = board.HintFromPoint;
                var direction = from.SubAsBitmask(board.HintToPoint);
                board.HintArrow.RootPoint = from;
                board.HintArrow.Direction = (RAB_DirectionEnum)direction;
                yield return new WaitForSeconds(0.5f);
                Move(board, board.Items.First(x => x.Active && x.Point == from), direction);
            }
            board.IsHinting = false;
            if (board.IsWin())
            {
                board.RAB_DoRoll.Publish();
            }
        }

        /// <summary>
        /// The ball rolls its path, a tenth of a second a cell, then the level is won.
        /// </summary>
        public override void RAB_DoRoll(RollABallBoardViewModel viewModel)
        {
            base.RAB_DoRoll(viewModel);
            viewModel.Busy = true;
            Observable.Timer(TimeSpan.FromSeconds(0.1f * viewModel.GetBallMovePath().Count)).Subscribe(_ =>
            {
                viewModel.Busy = false;
                viewModel.RAB_Win.Publish();
            });
        }

        public override void RAB_Win(RollABallBoardViewModel viewModel)
        {
            base.RAB_Win(viewModel);
            Publish(new GameEndEvent() { Win = true });
        }
    }
}
