/*
 * Answers board questions for the roll-a-ball view model from its active items and level
 * descriptor: whether every path's line ends where the level says, which cells the ball rolls
 * through, and which neighbours of a cell are free to move into. IsWin and GetBallMovePath copy
 * the active items into Tile values and hand them to RollABallHelper.GetLineStartFrom together
 * with a path's start point. The hint overrides feed the computed hint properties set up in the
 * base class's Bind, picking a hint step counted from the end of HintSteps, and the bitmask is
 * derived from the two points they produce.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MatchThree;
using UnityEngine;
using UnityEngine.UI;
using uFrame.IOC;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.Serialization;
using uFrame.MVVM.Collections;
using uFrame.MVVM.Services;


namespace MatchThree {
    public class RollABallBoardViewModel : RollABallBoardViewModelBase {
        
        public RollABallBoardViewModel(IEventAggregator aggregator) : 
                base(aggregator) {
        }

        /// <summary>
        /// Returns true when, for each path, the line traced from the path's first point ends on
        /// the path's last point; the loop stops at the first mismatch, and a level with no paths
        /// counts as won.
        /// </summary>
        public bool IsWin()
        {
            bool isWin = true;

            List<Tile> activeItems = new List<Tile>();

            foreach (var item in this.Items)
            {
                if (item.Active)
                {
                    // Only active items are passed on, so inactive cells take no part in tracing
                    // the line.
                    activeItems.Add(new Tile() {Mask = item.Bitmask, Point = item.Point});
                }
            }

            foreach (var path in this.LevelDescriptor.Paths)
            {
                var path_points = RollABallHelper.GetLineStartFrom(activeItems, this.LevelDescriptor.GetPointFromIndex(path.Points.First()));
                
                if (path_points.Last() != this.LevelDescriptor.GetPointFromIndex(path.Points.Last()))
                {
                    isWin = false;
                    break;
                }
            }
            return isWin;
        }

        public List<Point> GetBallMovePath()
        {
            List<Tile> activeItems = new List<Tile>();

            foreach (var item in this.Items)
            {
                if (item.Active)
                {
                    activeItems.Add(new Tile() {Mask = item.Bitmask, Point = item.Point});
                }
            }

            // Only the first path is traced, because the loop returns on its first pass; null
            // comes back when the level has no paths.
            foreach (var path in this.LevelDescriptor.Paths)
            {
                return RollABallHelper.GetLineStartFrom(activeItems, this.LevelDescriptor.GetPointFromIndex(path.Points.First()));
            }

            return null;
        }

        public override Point ComputeHintFromPoint()
        {
            // Steps are read from the end of the list: with 5 hint steps, step 0 reads index 4 and
            // step 4 reads index 0; a step outside that range, or hinting switched off, yields
            // null.
            if (IsHinting && CurrentHintStep >= 0 && CurrentHintStep < LevelDescriptor.HintSteps.Count)
                return LevelDescriptor.HintSteps[LevelDescriptor.HintSteps.Count - 1 - CurrentHintStep].point2.ToPoint();
                
            return null;
        }

        public override Point ComputeHintToPoint()
        {
            // Uses point1 of the same step whose point2 ComputeHintFromPoint returns, so the hint
            // runs from point2 to point1 of the stored step.
            if (IsHinting && CurrentHintStep >= 0 && CurrentHintStep < LevelDescriptor.HintSteps.Count)
                return LevelDescriptor.HintSteps[LevelDescriptor.HintSteps.Count - 1 - CurrentHintStep].point1.ToPoint();

            return null;
        }

        public override int ComputeHintBitmaskOut()
        {
            // Gives -1 when hinting is off or either endpoint is null, otherwise the bitmask
            // SubAsBitmask derives from the two computed hint points.
            if (IsHinting && HintFromPoint != null && HintToPoint != null)
                return HintToPoint.SubAsBitmask(HintFromPoint);

            return -1;
        }

        /// <summary>
        /// Packs which active, free neighbours of CurrentItem exist into four bits: 1 for Row-1, 2
        /// for Col+1, 4 for Row+1, 8 for Col-1. With only the left and right cells free the result
        /// is 2 + 8 = 10; without a current item it is 0.
        /// </summary>
        public int MovableMask()
        {
            if (CurrentItem == null)
                return 0;

            List<RollABallItemViewModel> items = Items.ToList();

            RollABallItemViewModel left = items.Find(x => x.Active && x.Point == new Point(CurrentItem.Point.Col - 1, CurrentItem.Point.Row));
            RollABallItemViewModel right = items.Find(x => x.Active && x.Point == new Point(CurrentItem.Point.Col + 1, CurrentItem.Point.Row));
            RollABallItemViewModel front = items.Find(x => x.Active && x.Point == new Point(CurrentItem.Point.Col, CurrentItem.Point.Row + 1));
            RollABallItemViewModel back = items.Find(x => x.Active && x.Point == new Point(CurrentItem.Point.Col, CurrentItem.Point.Row - 1));

            return Convert.ToInt16(back != null && back.isFree()) +
                   (Convert.ToInt16(right != null && right.isFree()) << 1) +
                   (Convert.ToInt16(front != null && front.isFree()) << 2) +
                   (Convert.ToInt16(left != null && left.isFree()) << 3);

        }

        /// <summary>
        /// Checks the single neighbour of rootPoint picked by the direction value: Left is Col-1,
        /// Right Col+1, Bottom Row+1 and Top Row-1, the same offsets MovableMask calls left, right,
        /// front and back. Any other value returns false.
        /// </summary>
        public bool MovableAtDirection(Point rootPoint, int bitmaskDirection)
        {
            List<RollABallItemViewModel> items = Items.ToList();

            if (bitmaskDirection == (int)RAB_DirectionEnum.Left)
            {
                RollABallItemViewModel left = items.Find(x => x.Active && x.Point == new Point(rootPoint.Col - 1, rootPoint.Row));
                return left != null && left.isFree();
            }
                
            if (bitmaskDirection == (int)RAB_DirectionEnum.Bottom)
            {
                RollABallItemViewModel front = items.Find(x => x.Active && x.Point == new Point(rootPoint.Col, rootPoint.Row + 1));
                return front != null && front.isFree();
            }
                
            if (bitmaskDirection == (int)RAB_DirectionEnum.Right)
            {
                RollABallItemViewModel right = items.Find(x => x.Active && x.Point == new Point(rootPoint.Col + 1, rootPoint.Row));
                return right != null && right.isFree();
            }
            
            if (bitmaskDirection == (int)RAB_DirectionEnum.Top)
            {
                RollABallItemViewModel back = items.Find(x => x.Active && x.Point == new Point(rootPoint.Col, rootPoint.Row - 1));
                return back != null && back.isFree();
            }
            
            return false;
        }
        
    }
}
